/*
 * Keeps track of which of three challenge cards is selected on a board UI and shows one card or
 * explanation panel at a time. Start opens the deck panel and selects option 1. Each Choose method
 * first hides every panel through CambiodeCarta, then shows its own panel and sets exactly one of
 * the three flags. Update runs PriceController each frame, which passes the current selection on
 * to CardManager. The getters return the configured challenge prices.
 */
using UnityEngine;

public class TableroManager : MonoBehaviour
{
    /// <summary>
    /// The default prices are negative, for example -1100 for the Moai challenge, but the Inspector
    /// can override them.
    /// </summary>
    [SerializeField] private int _priceMoai = -1100;
    [SerializeField] private int _priceLluvia = -500;
    [SerializeField] private int _priceAztek = -300;
    [SerializeField] private GameObject _abrirBaraja;
    [SerializeField] private GameObject _opcion1;
    [SerializeField] private GameObject _opcion2;
    [SerializeField] private GameObject _opcion3;
    [SerializeField] private GameObject _moaiEXPLICACION;
    [SerializeField] private GameObject _lluviaEXPLICACION;
    [SerializeField] private GameObject _aztecEXPLICACION;
    [HideInInspector] public bool _Choose1;
    [HideInInspector] public bool _Choose2;
    [HideInInspector] public bool _Choose3;



    public void Start()
    {
        _abrirBaraja.SetActive(true);
        _opcion1.SetActive(false);
        _opcion2.SetActive(false);
        _opcion3.SetActive(false);
        _moaiEXPLICACION.SetActive(false);
        _lluviaEXPLICACION.SetActive(false);
        _aztecEXPLICACION.SetActive(false);
        // Option 1 starts selected, so PriceController already has a flag to act on from the first
        // frame.
        _Choose1 = true;
        _Choose2 = false;
        _Choose3 = false;
    }
    private void Update()
    {
        PriceController();
    }

    /// <summary>
    /// Hides every panel, including the deck-open one, so each caller has to activate the single
    /// panel it wants afterwards.
    /// </summary>
    public void CambiodeCarta()
    {
        _abrirBaraja.SetActive(false);
        _opcion1.SetActive(false);
        _opcion2.SetActive(false);
        _opcion3.SetActive(false);
        _moaiEXPLICACION.SetActive(false);
        _lluviaEXPLICACION.SetActive(false);
        _aztecEXPLICACION.SetActive(false);
    }
    public void ChooseOption1()
    {
        CambiodeCarta();
        _opcion1.SetActive(true);
        _Choose1 = true;
        _Choose2 = false;
        _Choose3 = false;
    }

    public void ChooseOption2()
    {
        CambiodeCarta();
        _opcion2.SetActive(true);
        _Choose1 = false;
        _Choose2 = true;
        _Choose3 = false;
    }

    public void ChooseOption3()
    {
        CambiodeCarta();
        _opcion3.SetActive(true);
        _Choose1 = false;
        _Choose2 = false;
        _Choose3 = true;
    }

    /// <summary>
    /// Each explanation variant sets the same flag as its matching option, so viewing an
    /// explanation also changes the selection.
    /// </summary>
    public void ChooseOption1EXPLIACION()
    {
        CambiodeCarta();
        _moaiEXPLICACION.SetActive(true);
        _Choose1 = true;
        _Choose2 = false;
        _Choose3 = false;
    }

    public void ChooseOption2EXPLIACION()
    {
        CambiodeCarta();
        _lluviaEXPLICACION.SetActive(true);
        _Choose1 = false;
        _Choose2 = true;
        _Choose3 = false;
    }

    public void ChooseOption3EXPLIACION()
    {
        CambiodeCarta();
        _aztecEXPLICACION.SetActive(true);
        _Choose1 = false;
        _Choose2 = false;
        _Choose3 = true;
    }

    //por si llegara a tocar los premios
    public int GetPrice1()
    {
        return _priceMoai;
    }

    public int GetPrice2()
    {
        return _priceLluvia;
    }

    public int GetPrice3()
    {
        return _priceAztek;
    }

    /// <summary>
    /// Runs every frame. The setters in this class leave only one flag true, so one CardManager
    /// call normally happens per frame. If no CardManager is in the scene, FindObjectOfType returns
    /// null and the call throws.
    /// </summary>
    public void PriceController()
    {
            if (_Choose1 == true)
                {
                    FindObjectOfType<CardManager>().Choose1Active();
                }
             if (_Choose2 == true)
                {
                    FindObjectOfType<CardManager>().Choose2Active();
                }
             if (_Choose3 == true)
                {
                    FindObjectOfType<CardManager>().Choose3Active();
                }
    }
}
