/*
 * Controls the main menu's popups and icons. Awake doubles as a reset: it hides every popup, shows
 * the standard icons and schedules a re-read of the tutorial flag 1 s later. Each popup method
 * calls it first and then shows its own panel, so only one popup is open at a time.
 * Locked-universe popups also hide navigation and info icons and show the store icon, which the
 * next reset undoes.
 */
using UnityEngine;

public class MenusManager : MonoBehaviour
{

    [SerializeField] GameObject _instructions;
    [SerializeField] GameObject _settingsPop;
    [SerializeField] GameObject _creditsPop;
    [SerializeField] GameObject _universoI;
    
    [SerializeField] GameObject _universoBloqueado;
    [SerializeField] GameObject _universoBloqueadoIII;


    [SerializeField] GameObject _fondoDecoNivelBloqueado;

    [SerializeField] GameObject _flechaAtras;
    [SerializeField] GameObject _salir;
    [SerializeField] GameObject _iconoTienda;
    [SerializeField] GameObject _iconoSettings;
    [SerializeField] GameObject _iconoCreditos;
    [SerializeField] GameObject _iconoPPrivacidad;
    [SerializeField] GameObject _tutorial;

    /// <summary>
    /// Holds whatever GameSession.FirstTimeBool returned; each reset re-reads it 1 s later and
    /// overwrites any value set in between.
    /// </summary>
    public bool _tutorialPassed = false;

    

    public void Awake()
    {
        
        _instructions.SetActive(false);
        _settingsPop.SetActive(false);
        _creditsPop.SetActive(false);
        _universoBloqueado.SetActive(false);
        _universoBloqueadoIII.SetActive(false);
        _universoI.SetActive(false);
        _fondoDecoNivelBloqueado.SetActive(false);

        _flechaAtras.SetActive(true);
        _salir.SetActive(true);
        _iconoCreditos.SetActive(true);
        _iconoSettings.SetActive(true);
        _iconoPPrivacidad.SetActive(true);
        _iconoTienda.SetActive(false);
        _tutorial.SetActive(false);

        // Scheduled on every reset, not only at load, because the popup methods call Awake again.
        Invoke("TutorialisorNotPassed", 1f);


        
        
    }

    public void InstructionsPopup()
    {
        
        Awake();
        _instructions.SetActive(true);

    }
    public void SettingsPopUp()
    {
        
        Awake();
        _settingsPop.SetActive(true);


    }
    public void CreditPopUp()
    {
        
        Awake();
        _creditsPop.SetActive(true);


    }

    /// <summary>
    /// When passed, this opens the universe panel with its music; otherwise it opens the tutorial,
    /// sets the flag and tells the session. The first branch never changes the flag, so only one
    /// branch runs per call.
    /// </summary>
    public void Universo1PopUp()
    {
        if(_tutorialPassed == true)
        {
            Awake();
            _universoI.SetActive(true);

            FindObjectOfType<MusicPlayer>().Universe1Music();

            _flechaAtras.SetActive(false);
            _salir.SetActive(false);
        }
        if (_tutorialPassed == false)
        {
            Awake();
            _tutorial.SetActive(true);
            _tutorialPassed = true;
            FindObjectOfType<GameSession>().NotFirstTime();

            _flechaAtras.SetActive(false);
            _salir.SetActive(false);
            
        }



    }
    /// <summary>
    /// Opens the universe panel directly from the tutorial prompt while still marking the session
    /// as not first time.
    /// </summary>
    public void RefuseTutorial()
    {
        Awake();
        _universoI.SetActive(true);
        FindObjectOfType<GameSession>().NotFirstTime();
        FindObjectOfType<MusicPlayer>().Universe1Music();

        _flechaAtras.SetActive(false);
        _salir.SetActive(false);
    }

    public void TutorialisorNotPassed()
    {
        // The GameSession is found at call time; this runs 1 s after each reset.
        GameSession gameSession = FindObjectOfType<GameSession>();
        _tutorialPassed = gameSession.FirstTimeBool();

    }

    public void CloseTabUniverso1()
    {

        Awake();
        FindObjectOfType<MusicPlayer>().Universe1MusicCloseTAB();

    }


    /// <summary>
    /// Hides the back, exit, credits, settings and privacy controls and shows the store icon;
    /// Universo3PopUPBLOQ does the same with the third-universe panel.
    /// </summary>
    public void Universo2PopUPBLOQ()
    {


        Awake();
        _universoBloqueado.SetActive(true);
        _fondoDecoNivelBloqueado.SetActive(true);
        FindObjectOfType<MusicPlayer>().UniversosBLOQUEADOMusic();

        _flechaAtras.SetActive(false);
        _salir.SetActive(false);

        _iconoCreditos.SetActive(false);
        _iconoSettings.SetActive(false);
        _iconoPPrivacidad.SetActive(false);

        _iconoTienda.SetActive(true);
    }
    public void Universo3PopUPBLOQ()
    {


        Awake();
        _universoBloqueadoIII.SetActive(true);
        _fondoDecoNivelBloqueado.SetActive(true);
        FindObjectOfType<MusicPlayer>().UniversosBLOQUEADOMusic();

        _flechaAtras.SetActive(false);
        _salir.SetActive(false);

        _iconoCreditos.SetActive(false);
        _iconoSettings.SetActive(false);
        _iconoPPrivacidad.SetActive(false);

        _iconoTienda.SetActive(true);

    }




    /// <summary>
    /// Resets the menu and tells the music player that the locked-universe tab closed.
    /// </summary>
    public void CloseTabUniversoBLOQ()
    {

        Awake();
        FindObjectOfType<MusicPlayer>().UniverseBloqueadoCloseTAB();

    }





    /// <summary>
    /// Plain reset with no music change.
    /// </summary>
    public void CloseTabs()
    {
       
        Awake();


    }
    









}
