using UnityEngine;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{
    [Header("Publicidad")]

    private InterstitialAd _regularAd;
    private string _appID = "ca-app-pub-0000000000000000~0000000000";
    private string _regularAdID = "ca-app-pub-0000000000000000/0000000000";

    void Awake()
    {
        MobileAds.Initialize(_appID); //La inicializamos
    }

    void Start()
    {
        SetupSingleton(); //Setup singleton pattern
        RegularAd(); //Load regular ad
    }

    void SetupSingleton()
    {
        // If another AdsManager already exists this one removes itself, so only one persists
        // across scene loads.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
            DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        // A duplicate that SetupSingleton removes releases the ad its Start loaded.
        _regularAd.Destroy();
    }

    void RegularAd()
    {
        _regularAd = new InterstitialAd(_regularAdID); //Establecemos el ad

        AdRequest request = new AdRequest.Builder().Build(); //Creamos una petición para crear una ad

        _regularAd.LoadAd(request); //Cargamos la petición que hemos hecho
    }

    /// <summary>
    /// Shows the current ad, then discards it and starts loading the next one for the following
    /// call.
    /// </summary>
    public void NewRegularAd()
    {
        _regularAd.Show(); //La mostramos

        _regularAd.Destroy(); //La eliminamos después de enseñar

        RegularAd(); //Cargamos una nueva ad
    }
}
