/*
 * Switches the level HUD and the per-scene pause cards. Pause picks a card by the active scene's
 * name, hides the HUD through DisableUI, freezes time and lowers the volume. Resume hides the
 * cards, restores the HUD through EnableUI and puts time and volume back. _challengeOn carries
 * whether the challenge ammo display was showing across that round trip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UILevel : MonoBehaviour
{
    [SerializeField] GameObject _puntosDisplay;
    [SerializeField] GameObject _chivatoPocoPoder;
    [SerializeField] GameObject _controles;
    [SerializeField] GameObject _nivelDeMunicionChallenge;
    [SerializeField] GameObject _nivelDeVida;
    [SerializeField] GameObject _nivelDeMunicion;
    /// <summary>
    /// Entries 0–6 serve scenes Level1–Level7 and entry 7 serves Tutorial. Start and Pause read
    /// eight entries, so a shorter array throws IndexOutOfRangeException.
    /// </summary>
    [SerializeField] GameObject[] _pauseAndCards;

    public bool _challengeOn;

    void Start()
    {
        _pauseAndCards[0].SetActive(false);
        _pauseAndCards[1].SetActive(false);
        _pauseAndCards[2].SetActive(false);
        _pauseAndCards[3].SetActive(false);
        _pauseAndCards[4].SetActive(false);
        _pauseAndCards[5].SetActive(false);
        _pauseAndCards[6].SetActive(false);
        _pauseAndCards[7].SetActive(false);

        _puntosDisplay.SetActive(true);
        _chivatoPocoPoder.SetActive(true);
        _controles.SetActive(true);
        _nivelDeVida.SetActive(true);
        _nivelDeMunicion.SetActive(true);
        _challengeOn = false;
    }

    public void DisableUI()
    {
        if (_puntosDisplay.activeInHierarchy == true)
            _puntosDisplay.SetActive(false);
        if (_chivatoPocoPoder.activeInHierarchy == true)
            _chivatoPocoPoder.SetActive(false);
        if (_controles.activeInHierarchy == true)
            _controles.SetActive(false);
        if (_nivelDeMunicionChallenge.activeInHierarchy == true)
        {
            _nivelDeMunicionChallenge.SetActive(false);
            // Remembered so EnableUI can show this display again; the other HUD items are reshown
            // unconditionally by Start.
            _challengeOn = true;
        }
        if (_nivelDeVida.activeInHierarchy == true)
            _nivelDeVida.SetActive(false);
        if (_nivelDeMunicion.activeInHierarchy == true)
            _nivelDeMunicion.SetActive(false);
    }

    public void EnableUI()
    {
        // This must come before Start, which sets _challengeOn back to false. For example, after
        // pausing a level where the challenge display showed, this line reshows it, then Start
        // clears the flag until the next DisableUI records it again.
        if (_challengeOn == true)
            _nivelDeMunicionChallenge.SetActive(true);

        // Start hides all eight cards, reshows the standard HUD and clears _challengeOn.
        Start();
    }

    public void Pause()
    {
        Scene currentScene = SceneManager.GetActiveScene();

        string sceneName = currentScene.name;
        // A scene name outside this list leaves everything untouched, so the game does not pause.
        if (sceneName == "Level1")
        {
            _pauseAndCards[0].SetActive(true);
            DisableUI();
            // timeScale 0 makes Time.deltaTime zero, which stops frame-time-based movement, and
            // the volume drops to 0.17 of full.
            Time.timeScale = 0;
            AudioListener.volume = .17f;
        }
        if (sceneName == "Level2")
        {
            _pauseAndCards[1].SetActive(true);
            DisableUI();
            Time.timeScale = 0;
            AudioListener.volume = .17f;
        }
        if (sceneName == "Level3")
        {
            _pauseAndCards[2].SetActive(true);
            DisableUI();
            Time.timeScale = 0;
            AudioListener.volume = .17f;
        }
        if (sceneName == "Level4")
        {
            _pauseAndCards[3].SetActive(true);
            DisableUI();
            Time.timeScale = 0;
            AudioListener.volume = .17f;
        }
        if (sceneName == "Level5")
        {
            _pauseAndCards[4].SetActive(true);
            DisableUI();
            Time.timeScale = 0;
            AudioListener.volume = .17f;
        }
        if (sceneName == "Level6")
        {
            _pauseAndCards[5].SetActive(true);
            DisableUI();
            Time.timeScale = 0;
            AudioListener.volume = .17f;
        }
        if (sceneName == "Level7")
        {
            _pauseAndCards[6].SetActive(true);
            DisableUI();
            Time.timeScale = 0;
            AudioListener.volume = .17f;
        }
        if (sceneName == "Tutorial")
        {
            _pauseAndCards[7].SetActive(true);
            DisableUI();
            Time.timeScale = 0;
            AudioListener.volume = .17f;
        }
    }

    public void Resume()
    {
        // Only cards 0–6 are hidden here. The Tutorial card at index 7 is hidden by Start, which
        // runs through EnableUI.
        _pauseAndCards[0].SetActive(false);
        _pauseAndCards[1].SetActive(false);
        _pauseAndCards[2].SetActive(false);
        _pauseAndCards[3].SetActive(false);
        _pauseAndCards[4].SetActive(false);
        _pauseAndCards[5].SetActive(false);
        _pauseAndCards[6].SetActive(false);

        EnableUI();
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }

    public void Abandonar()
    {
        FindObjectOfType<ManagerScenes>().LoadStartMenu();
    }
}
