/*
 * Hub for scene loads, level completion and game over, calling other components found at call time
 * by type or tag. Level loaders reset the score, restart the CardManager, play a click and clear
 * the passed flag. MeteorDestroyed sets that flag, which makes Update clear leftover meteors and
 * power-ups, and after 0.2 s hands off to the next-level or universe-complete transition.
 * Game-over methods show a fade and pick music by scene name a second later. Invoke calls several
 * methods by name string, so those names must stay as they are.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManagerScenes : MonoBehaviour
{
    [Header("General")]
    int _scoreSceneValue;
    NextLevelEffects _nextLevel;
    GameOverEffects _gameOverEffectNoMunition;
    GameObject _spawner;
    GameObject _levelUIElements;
    NextLevelEffects _loadData;
    CameraEffects _finalShake;

    [SerializeField] GameObject _gameOverFade;
    [SerializeField] GameObject _noMunitionGameOverFade;
    
    /// <summary>
    /// Set when the level's meteor is destroyed; while it is true, Update deletes meteors and
    /// power-ups every frame. Each level loader sets it back to false.
    /// </summary>
    bool _islevelPassed;


    public void Start()
    {
        _islevelPassed = false;
        _gameOverFade.SetActive(false);
        _noMunitionGameOverFade.SetActive(false);
        
    }
    
   
    //Update is called once per frame
    public void Update()
    {
        DestroyAllothermeteors();
        
    }
    /// <summary>
    /// Marks the session as not first time and saves before switching to the tutorial scene.
    /// </summary>
    public void LoadTutorial()
    {
        FindObjectOfType<GameSession>().NotFirstTime();
        FindObjectOfType<GameSession>().SaveData();
        SceneManager.LoadScene("Tutorial");

    }


    /// <summary>
    /// Restores time, reloads session data, removes the player, restarts the card manager and
    /// switches to menu music; it loads no scene itself.
    /// </summary>
    public void LoadStartMenu() {
        Time.timeScale = 1;
        Click1();
        FindObjectOfType<GameSession>().LoadData();
        FindObjectOfType<Player>().DestroyfromOtherSripts();
        FindObjectOfType<CardManager>().Start();

        FindObjectOfType<MusicPlayer>().MenuMusic();
    }
    
    public void ReStartUniverso1fromGameOver()
    {
        // Time scale must be 1 before the Invoke below, because Invoke counts scaled time and
        // would never fire while time is stopped.
        Time.timeScale = 1;
        Click1();
        FindObjectOfType<GameSession>().ResetLevelScore();

        

        FindObjectOfType<MusicPlayer>().Universe1Music();

        // After 1 s, LoadScene resets score and time again and loads Level1.
        Invoke("LoadScene", 1f);



    }
    public void ReStartUniverso1fromGameOverfromN4()
    {
        Time.timeScale = 1;
        Click1();
        FindObjectOfType<GameSession>().ResetLevelScore();

        

        FindObjectOfType<MusicPlayer>().Universe1Music();

        // Same flow as the method above, but it restarts from Level4.
        Invoke("LoadStartScene4", 1f);



    }





    public void LoadScene()
    {

        Time.timeScale = 1;
        FindObjectOfType<GameSession>().ResetLevelScore();

        Click1();
        // The scene switch completes later, so the calls after it still run against objects in the
        // current scene.
        SceneManager.LoadScene("Level1");
        FindObjectOfType<CardManager>().Start();
        _islevelPassed = false;


    }
    public void LoadStartScene2()
    {
        // Levels 2, 4, 6 and 7 request an ad; LoadScene and levels 3 and 5 do not.
        NewRegularAd();
        SceneManager.LoadScene("Level2");
        Click1();
        FindObjectOfType<GameSession>().ResetLevelScore();

        Time.timeScale = 1.0f;
        FindObjectOfType<CardManager>().Start();
        _islevelPassed = false;
    }
    public void LoadStartScene3()
    {
        SceneManager.LoadScene("Level3");
        Click1();
        FindObjectOfType<GameSession>().ResetLevelScore();

        Time.timeScale = 1.0f;
        FindObjectOfType<CardManager>().Start();
        _islevelPassed = false;

    }
    public void LoadStartScene4()
    {
        NewRegularAd();
        SceneManager.LoadScene("Level4");
        Click1();
        FindObjectOfType<GameSession>().ResetLevelScore();

        Time.timeScale = 1.0f;
        FindObjectOfType<CardManager>().Start();
        _islevelPassed = false;


    }
    public void LoadStartScene5()
    {
        SceneManager.LoadScene("Level5");
        Click1();
        FindObjectOfType<GameSession>().ResetLevelScore();

        Time.timeScale = 1.0f;
        FindObjectOfType<CardManager>().Start();
        _islevelPassed = false;

    }
    public void LoadStartScene6()
    {
        NewRegularAd();
        SceneManager.LoadScene("Level6");
        Click1();
        FindObjectOfType<GameSession>().ResetLevelScore();

        Time.timeScale = 1.0f;
        FindObjectOfType<CardManager>().Start();
        _islevelPassed = false;
    }
    public void LoadStartScene7()
    {
        // Resets level state, requests an ad and switches to last-level music without loading a
        // scene here.
        Time.timeScale = 1;
        FindObjectOfType<GameSession>().ResetLevelScore();
        Click1();
        FindObjectOfType<CardManager>().Start();
        _islevelPassed = false;
        NewRegularAd();
        FindObjectOfType<MusicPlayer>().Universe1LastLevel();

    }


    /// <summary>
    /// Called when the level's meteor is destroyed. Level7 leads to UniverseONEpassed and any other
    /// scene to NextLevel, both after 0.2 s.
    /// </summary>
    public void MeteorDestroyed()
    {
        
        Scene currentScene = SceneManager.GetActiveScene();
        string sceneName = currentScene.name;

        // Set before the delay so the cleanup in Update starts on the next frame, ahead of the
        // transition.
        _islevelPassed = true;
        

        if (sceneName == "Level7")
        {
            Invoke("UniverseONEpassed", 0.2f);
        }
        else
        {
            Invoke("NextLevel", 0.2f);
        }
        
    }
    /// <summary>
    /// Removes every active object tagged SmallMeteor or one of the four power-up tags. It does
    /// nothing until the level is passed, then repeats each frame and so also catches objects that
    /// appear later.
    /// </summary>
    void DestroyAllothermeteors()
    {
        if (_islevelPassed)
        {
            GameObject[] meteors = GameObject.FindGameObjectsWithTag("SmallMeteor");
            foreach (GameObject meteor in meteors)
            {
                Destroy(meteor);
            }


            GameObject[] PU1 = GameObject.FindGameObjectsWithTag("PowerUP");
            foreach (GameObject UPI in PU1)
            {
                Destroy(UPI);
            }
            GameObject[] PU2 = GameObject.FindGameObjectsWithTag("PowerUpWe2");
            foreach (GameObject UPII in PU2)
            {
                Destroy(UPII);
            }
            GameObject[] PU3 = GameObject.FindGameObjectsWithTag("PowerUpWe3");
            foreach (GameObject UPIII in PU3)
            {
                Destroy(UPIII);
            }
            GameObject[] PU4 = GameObject.FindGameObjectsWithTag("PowerUpWe4");
            foreach (GameObject UPIV in PU4)
            {
                Destroy(UPIV);
            }



        }

    }


    /// <summary>
    /// Finds the transition canvas and spawner by tag at call time, saves, stops the spawner, and
    /// hides the level UI 0.2 s later while the transition plays.
    /// </summary>
    public void NextLevel()
    {
        Time.timeScale = 1;
        _nextLevel = GameObject.FindGameObjectWithTag("NextLevelCanvas").GetComponent<NextLevelEffects>();
        _spawner = GameObject.FindGameObjectWithTag("Spawner");

        FindObjectOfType<GameSession>().SaveData();

        _spawner.SetActive(false);
        Invoke("NextLevelDisableLements", 0.2f);
        _nextLevel.NextLevelTransition();


    }
    /// <summary>
    /// Same flow as NextLevel, except the universe is marked passed before saving, the win music
    /// plays and the snake is removed through CardManager.
    /// </summary>
    public void UniverseONEpassed()
    {
        Time.timeScale = 1;
        _nextLevel = GameObject.FindGameObjectWithTag("NextLevelCanvas").GetComponent<NextLevelEffects>();
        _spawner = GameObject.FindGameObjectWithTag("Spawner");

        // Marked before SaveData so the save includes it.
        FindObjectOfType<GameSession>().UniverseOnePassed();
        FindObjectOfType<GameSession>().SaveData();


        FindObjectOfType<MusicPlayer>().Universe1LastLevelYOUWIN();
        FindObjectOfType<CardManager>().KillSnake();


        _spawner.SetActive(false);
        Invoke("NextLevelDisableLements", 0.2f);
        _nextLevel.NextLevelTransition();
        

    }
    public void GoStartMenufromUniverse1Passed()
    {
        SceneManager.LoadScene("Start Menu");


    }

    /// <summary>
    /// Invoked by name from both completion paths. FindGameObjectWithTag only finds active objects,
    /// so the LevelUI object must still be active here.
    /// </summary>
    public void NextLevelDisableLements()
    {
        _levelUIElements = GameObject.FindGameObjectWithTag("LevelUI");
        _levelUIElements.SetActive(false);

    }

    /// <summary>
    /// Each game-over entry shows its own fade, then both share GameOverDelay after 1 s.
    /// </summary>
    public void GameOver()
    {
        
        _gameOverFade.SetActive(true);
        Invoke("GameOverDelay", 1f);

    }
    public void GameOverNoMunitionNoScore()
    {
        _noMunitionGameOverFade.SetActive(true);
        Invoke("GameOverDelay", 1f);


    }
    /// <summary>
    /// Picks game-over music by the active scene name, with one call each for Level1–3, Level4–6
    /// and Level7; other scenes get no music change. For example, game over in Level5 calls
    /// Universe1MusicGOverDesdeN4.
    /// </summary>
    public void GameOverDelay() {

        Scene currentScene = SceneManager.GetActiveScene();
        string sceneName = currentScene.name;
        
        if (sceneName == "Level1" || sceneName == "Level2" || sceneName == "Level3")
        {
            FindObjectOfType<MusicPlayer>().Universe1MusicGOver();
        }
        if (sceneName == "Level4" || sceneName == "Level5" || sceneName == "Level6")
        {
            FindObjectOfType<MusicPlayer>().Universe1MusicGOverDesdeN4();
        }
        if (sceneName == "Level7")
        {
            FindObjectOfType<MusicPlayer>().Universe1LastLevelGAMEOVER();
        }


    }

    /// <summary>
    /// Plays the click sound through whichever MusicPlayer is found.
    /// </summary>
    public void Click1()
    {
        FindObjectOfType<MusicPlayer>().Click1();


    }

    /// <summary>
    /// Application.Quit has no effect when running in the editor.
    /// </summary>
    public void Quit()
    {
        Application.Quit();

    }
    /// <summary>
    /// The ad request goes through the AdsManager found at call time.
    /// </summary>
    void NewRegularAd()
    {
        FindObjectOfType<AdsManager>().NewRegularAd();
    }



}
