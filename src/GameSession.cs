/*
 * Keeps one session object alive across scene loads. It holds the current level score, the saved
 * total score and progress flags, and it drives the score, ammo and low-resource UI effects. Awake
 * keeps a single instance and then restores saved progress through SaveSystem; when nothing can be
 * loaded, it writes the current values so a file exists. Flags reach disk only when SaveData is
 * called, which AlreadyRated and NotFirstTime do themselves. The player script reports presence
 * and ammo state each frame, and Update uses that to show or hide the warning for low points and
 * ammo.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

/// <summary>
/// Snapshot of the persisted fields: the constructor copies them from a live GameSession, and
/// LoadData copies them back.
/// </summary>
[System.Serializable]
public class DataGameSession
{
    [HideInInspector]
    public int _totalScore;

    [SerializeField]
    public bool _UniverseOnePassed;
    [SerializeField]
    public bool _UniverseTwoPassed;
    [SerializeField]
    public bool _UniverseThreePassed;
    [SerializeField]
    public bool _itsrated;
    [SerializeField]
    public bool _tutorialPassed;

    public DataGameSession (GameSession gameSession)  
    {
        _totalScore = gameSession._totalScore;
        _UniverseOnePassed = gameSession._UniverseOnePassed;
        _UniverseTwoPassed = gameSession._UniverseTwoPassed;
        _UniverseThreePassed = gameSession._UniverseThreePassed;
        _itsrated = gameSession._itsrated;
        _tutorialPassed = gameSession._tutorialPassed;
    }

}

public class GameSession : MonoBehaviour
{
    // Variables globales nivel

    [SerializeField]
    public int _score;
    [SerializeField]
    public int _sceneScore;
    [SerializeField]
    public int _restartScore;
    public int _totalScore;
    [HideInInspector]
    public bool _UniverseOnePassed;
    [HideInInspector]
    public bool _UniverseTwoPassed;
    [HideInInspector]
    public bool _UniverseThreePassed;
    private GameObject _LevelCanvas;
    [SerializeField]
    private GameObject _scoreEffectIN;
    [SerializeField]
    private GameObject _munitionEffectIN;
    [SerializeField]
    private GameObject _pocosPuntosyMunicionChivato;
    [SerializeField]
    private Animator _NoPointsNoMunitionAnim;
    [SerializeField]
    private GameObject _NoPointsNoMunitionAnimPIEDRA;
    [SerializeField]
    private GameObject _rateWindow;
    private int _minPriceScore;
    private bool _pocaMunicion;
    private bool _isPlayerActive;
    public bool _itsrated;
    public bool _tutorialPassed;

    private void Awake()
    {
        SetUpSingleton();
        LoadData();
        _pocaMunicion = false;
        _rateWindow.SetActive(false);
    }

    private void SetUpSingleton()
    {
        // A second session that arrives with a newly loaded scene destroys itself, so the first
        // one and its score survive.
        int _numberGameSessions = FindObjectsOfType<GameSession>().Length;
        if (_numberGameSessions > 1) 
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad (gameObject);
        }
    }

    private void Update()
    {
        ChivatoPocosPuntosOn();
    }

    // Booleanos para mundos pasados.

    public void UniverseOnePassed()
    {
        _UniverseOnePassed = true;
    }

    public void UniverseTwoPassed()
    {
        _UniverseTwoPassed = true;
    }

    public void UniverseThreePassed()
    {
        _UniverseThreePassed = true;
    }

    public void AddScore(int _scoreValue)
    {
        _score += _scoreValue;
        EfectoScore();
    }

    public int GetScore ()
    {
        return _score;
    }

    public int GetSceneScore()
    {
        // Side effect: this also overwrites _sceneScore with the current level score.
        _sceneScore = _score;
        return _sceneScore;
    }

    // Puntuacion total

    public void AddTotalScore(int _scoreValue)
    {
        _totalScore += _scoreValue;

        // Until the player has rated, any total-score addition made while the active scene is
        // named Level1 reopens the rate window.
        if (!_itsrated)
        {
            Scene _scene = SceneManager.GetActiveScene();

            string _sceneName = _scene.name;

            if (_sceneName == "Level1")
            {
                OpenRateWindow();
            }
        }
    }

    public int GetTotalScore()
    {
        return _totalScore;
    }

    public void ResetLevelScore()
    {
        // Restores the level score to the configured restart value, not to zero.
        _score = _restartScore;
    }

    public void SaveData()
    {
        SaveSystem.SaveData(this);
    }

    public void LoadData()
    {
        DataGameSession _data = SaveSystem.LoadData();

        // A null result means there is no readable save, so writing one now gives the next load a
        // file to read.
        if(_data != null)
        {
            _totalScore = _data._totalScore;
            _UniverseOnePassed = _data._UniverseOnePassed;
            _UniverseTwoPassed = _data._UniverseTwoPassed;
            _UniverseThreePassed = _data._UniverseThreePassed;
            _itsrated = _data._itsrated;
            _tutorialPassed = _data._tutorialPassed;
        }
        else
        {
            SaveData();
        }
    }

    public void EfectoScore()
    {
        _scoreEffectIN.SetActive(true);
        // Invoke looks the method up by its name string, so renaming ScoreEffectOff stops the 1.3
        // s auto-hide.
        Invoke("ScoreEffectOff", 1.3f);
    }

    private void ScoreEffectOff()
    {
        _scoreEffectIN.SetActive(false);
    }

    public void EfectoMunition()
    {
        _munitionEffectIN.SetActive(true);
        Invoke("MunitionEffectOff", 1.3f);
    }

    private void MunitionEffectOff()
    {
        _munitionEffectIN.SetActive(false);
    }

    public void PlayerExist()
    {
        _isPlayerActive = true;
    }

    public void PlayerIsDead()
    {
        _isPlayerActive = false;
        _pocaMunicion = false;
    }

    public void PocaMunicion()
    {
        _pocaMunicion = true;
    }

    public void SuficienteMunicion()
    {
        _pocaMunicion = false;
    }

    public void ChivatoPocosPuntosOn()
    {
        // The warning shows only when the score is under 300, ammo is low and a player exists. For
        // example, a score of 250 with low ammo shows it, and a score of 300 hides it. The else-if
        // condition is the exact opposite of this one, so every other case hides it.
        if (_score < 300 && _pocaMunicion && _isPlayerActive)
        {
            _pocosPuntosyMunicionChivato.SetActive(true);
        }
        else if(_score >= 300 || (!_pocaMunicion || !_isPlayerActive))
        {
            _pocosPuntosyMunicionChivato.SetActive(false);
        }
    }

    public void SinPuntosNiMunicion()
    {
        _NoPointsNoMunitionAnimPIEDRA.SetActive(true);
        Invoke("GOGameOverNoMunition", 1.2f);
    }

    public void GOGameOverNoMunition()
    {
        // Runs 1.2 s after SinPuntosNiMunicion and hides the stone animation once the game-over
        // scene change has been requested.
        FindObjectOfType<ManagerScenes>().GameOverNoMunitionNoScore();
        _NoPointsNoMunitionAnimPIEDRA.SetActive(false);
    }

    public void OpenRateWindow()
    {
        _rateWindow.SetActive(true);
    }

    public void CloseRateWindow()
    {
        _rateWindow.SetActive(false);
    }

    public void AlreadyRated()
    {
        _itsrated = true;
        SaveData();
        CloseRateWindow();
    }

    public void NotFirstTime()
    {
        _tutorialPassed = true;
        SaveData();
    }

    public bool FirstTimeBool()
    {
        return _tutorialPassed;
    }
}
