/*
 * Runs an optional paid challenge for the current level scene. Other scripts report state through
 * the small setter methods. When the player and big meteor both exist and the score covers the
 * level's minimum price, TableroOn shows that level's card board. AceptoReto then charges the
 * chosen card's price, starts a timed spawn coroutine and hides the boards. Each frame, Update
 * refreshes the minimum price from the scene name, destroys small meteors and poison objects while
 * a challenge runs, and checks for game over when points and ammo are both out. Start also serves
 * as a reset and is called again after challenges, deaths and level ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class CardManager : MonoBehaviour {
    
    /// <summary>
    /// One board per scene, Level1 to Level7. Start and PlayChallenge hide all seven, and TableroOn
    /// shows only the one matching the active scene name.
    /// </summary>
    [Header("CARTAS PRIMER UNIVERSO")]
    [SerializeField] private GameObject _tableroL1U1;
    [SerializeField] private GameObject _tableroL2U1;
    [SerializeField] private GameObject _tableroL3U1;
    [SerializeField] private GameObject _tableroL4U1;
    [SerializeField] private GameObject _tableroL5U1;
    [SerializeField] private GameObject _tableroL6U1;
    [SerializeField] private GameObject _tableroL7U1;

    [Header ("CARTAS GENERICAS")]

    [Header("PRECIOS CHALLENGES")]
    private int _precio;
    /// <summary>
    /// Minimum prices per level, chosen by PrecioMinimo and stored as negative numbers. With -300,
    /// the board needs a score of at least 300, and a score below 300 with no ammo can end the
    /// game.
    /// </summary>
    [SerializeField] private int _minPriceN1u1 = -300;
    [SerializeField] private int _minPriceN2u1 = -300;
    [SerializeField] private int _minPriceN3u1 = -300;
    [SerializeField] private int _minPriceN4u1 = -300;
    [SerializeField] private int _minPriceN5u1 = -300;
    [SerializeField] private int _minPriceN6u1 = -300;
    [SerializeField] private int _minPriceN7u1 = -300;

    [Header("GAMEOBJECTS")]    
    [SerializeField] private GameObject _timer;

    [Header("EFECTOS")]
    [SerializeField] private GameObject _explosion;
    [SerializeField] private Animator _sinpuntosparaComprarAnim;

    /// <summary>
    /// Length of every challenge coroutine in seconds, for all three challenge types on all levels.
    /// Cronometro counts down from its own separate 20.
    /// </summary>
    [Header("TIEMPO CHALLENGES")]
    [SerializeField] private float _timeChallengeN1U1 = 20f;

    private float _municionPlus;
    private bool _gameOver;
    

    [SerializeField] private bool _playerExist;
    [SerializeField] private bool _playerDie;
    
    [SerializeField] private bool _meteorExist;
    [SerializeField] private bool _bigMeteorisDestroyed;

    [SerializeField] private bool _snakeExist;

    [SerializeField] private bool _isChallengeActive;
    [SerializeField] private bool _noMunition;

    
    private GameObject _levelUIElements;
    /// <summary>
    /// After any Choose*Active call exactly one of these is true. AceptoReto reads them to pick the
    /// price and challenge.
    /// </summary>
    [SerializeField] private bool _choose1, _choose2, _choose3;
    /// <summary>
    /// Keeps its previous value when the scene name matches none of Level1 to Level7.
    /// </summary>
    private int _precioMinimo;

    private bool _pause;
    
    

    /// <summary>
    /// Clears the flags and hides every board and the timer. It is rerun as a reset from several
    /// methods, so anything added here runs mid-scene too, not only at load. It leaves _snakeExist
    /// unchanged.
    /// </summary>
    public void Start() {
        _choose1 = false;
        _choose2 = false;
        _choose3 = false;
        _playerExist = false;
        _meteorExist = false;
        _pause = false;
        
        _tableroL1U1.SetActive(false);
        _tableroL2U1.SetActive(false);
        _tableroL3U1.SetActive(false);
        _tableroL4U1.SetActive(false);
        _tableroL5U1.SetActive(false);
        _tableroL6U1.SetActive(false);
        _tableroL7U1.SetActive(false);
        _timer.SetActive(false);
        _bigMeteorisDestroyed = false;
        _playerDie = false;
        _noMunition = false;
        _gameOver = false;
        _isChallengeActive = false;
        FindObjectOfType<CSpawner>().StopPriceSapwner();
        
        
    }
    /// <summary>
    /// Order per frame: clear challenge leftovers, refresh the minimum price, then run the
    /// game-over check only after a player has been reported.
    /// </summary>
    public void Update() {

        DestroyAllothermeteors();
        PrecioMinimo();
        
        if (_playerExist) {
            
            GameOverNoPointsNoMunition();
        }

    }
    /// <summary>
    /// Called every frame, so a price field changed in the inspector at runtime takes effect on the
    /// next frame.
    /// </summary>
    public void PrecioMinimo() {
        Scene _currentScene = SceneManager.GetActiveScene();
        string _currentSceneName = _currentScene.name;
        if (_currentSceneName == "Level1") {
            _precioMinimo = _minPriceN1u1;
        }
        if (_currentSceneName == "Level2") {
            _precioMinimo = _minPriceN2u1;
        }
        if (_currentSceneName == "Level3") {
            _precioMinimo = _minPriceN3u1;
        }
        if (_currentSceneName == "Level4") {
            _precioMinimo = _minPriceN4u1;
        }
        if (_currentSceneName == "Level5") {
            _precioMinimo = _minPriceN5u1;
        }
        if (_currentSceneName == "Level6") {
            _precioMinimo = _minPriceN6u1;
        }
        if (_currentSceneName == "Level7") {
            _precioMinimo = _minPriceN7u1;
        }
    }
    /// <summary>
    /// These setters let other scripts report the player, meteor, snake and ammo state that
    /// TableroOn, MovemmentsarePaused and the game-over check read.
    /// </summary>
    public void PlayerExist() {
        
        
        
        _playerExist = true;
        
        
        
    }
    public void BigMeteorExist() {
        
        _meteorExist = true;
    
    }
    public void SnakeExist() {
        
        _snakeExist = true;
    }
    public void SnakeDies() {
        
        _snakeExist = false;
    }
    public void PlayerSinMunicion() {
        
        _noMunition = true;
    }
    public void PlayerConMunicion() {
        
        _noMunition = false;
    }
    public void Choose1Active() {
        
        _choose1 = true;
        _choose2 = false;
        _choose3 = false;
    }
    public void Choose2Active() {
        
        _choose1 = false;
        _choose2 = true;
        _choose3 = false;
    }
    public void Choose3Active() {
        
        _choose1 = false;
        _choose2 = false;
        _choose3 = true;
    }
    /// <summary>
    /// Opens the board only when the player is alive and present, the big meteor exists and is not
    /// destroyed, the game is not over, and the score covers the minimum price. With -300, a score
    /// of 299 fails and 300 passes. Otherwise, a dead player or destroyed meteor ends the Player's
    /// challenge, and a missing player or meteor resets this manager.
    /// </summary>
    public void TableroOn() {
        
        int _score = FindObjectOfType<GameSession>()._score;
        Scene _currentScene = SceneManager.GetActiveScene();
        string _currentSceneName = _currentScene.name;
       

        if (_playerDie == false && _playerExist && _meteorExist && !_bigMeteorisDestroyed && _gameOver == false && _score >= -_precioMinimo) {



            // Levels 1 to 6 clear _snakeExist when the board opens. Level7 keeps it and tells the
            // snake that the cards are open.
            if (_currentSceneName == "Level1") {
                
                
                _snakeExist = false;
                _tableroL1U1.SetActive(true);
                FindObjectOfType<Player>().TableroOn();
                
                
            }
            if (_currentSceneName == "Level2") {
                _snakeExist = false;
                _tableroL2U1.SetActive(true);
                FindObjectOfType<Player>().TableroOn();
            }
            if (_currentSceneName == "Level3") {
                _snakeExist = false;
                _tableroL3U1.SetActive(true);
                FindObjectOfType<Player>().TableroOn();
            }
            if (_currentSceneName == "Level4") {
                _snakeExist = false;
                _tableroL4U1.SetActive(true);
                FindObjectOfType<Player>().TableroOn();
            }
            if (_currentSceneName == "Level5") {
                _snakeExist = false;
                _tableroL5U1.SetActive(true);
                FindObjectOfType<Player>().TableroOn();
            }
            if (_currentSceneName == "Level6") {
                _snakeExist = false;
                _tableroL6U1.SetActive(true);
                FindObjectOfType<Player>().TableroOn();
            }
            if (_currentSceneName == "Level7") {
                    _tableroL7U1.SetActive(true);
                    FindObjectOfType<Player>().TableroOn();
                
                if(_snakeExist == true) {
                    FindObjectOfType<Snake>().CardsOpen();
                }
            }
            // Freezing runs 0.01 s later through Invoke, so MovemmentsarePaused repeats the whole
            // condition check before acting.
            Invoke("MovemmentsarePaused", 0.01f);
        }
        else if (_playerDie || _bigMeteorisDestroyed) {
            FindObjectOfType<Player>().ChalengeOFF();
        }
        else if (!_playerExist || !_meteorExist) {
            Start();
        }
    }
    /// <summary>
    /// Stops enemy spawning and halts the big meteor and the tagged small meteors on their paths.
    /// It also pauses poison objects when a snake exists.
    /// </summary>
    private void MovemmentsarePaused() {
        int _score = FindObjectOfType<GameSession>()._score;
        if (_playerDie == false && _playerExist && _meteorExist && !_bigMeteorisDestroyed && _gameOver == false && _score >= -_precioMinimo) {
            
            FindObjectOfType<Spawner>().SpawnerStopEnemies();
            FindObjectOfType<BigMeteor>().GetComponent<EnemyPathing>().ChallengeOn();
            StopAllSmallMeteors();
            
            if (!_isChallengeActive) {
                if (_snakeExist == true) {
                    GameObject[] _venenosEspera = GameObject.FindGameObjectsWithTag("Veneno");

                    foreach (GameObject _veneno in _venenosEspera) {
                        FindObjectOfType<venenoSnake>().PauseOn();
                    }
                }
            }


        }
        else if (!_playerExist || !_meteorExist) {
            Start();
        }
    }
    /// <summary>
    /// EnemyPathing.ChallengeOn makes its Update skip movement, so each tagged small meteor stays
    /// where it is.
    /// </summary>
    private void StopAllSmallMeteors() {
        GameObject[] _smallMeteorsWaiting = GameObject.FindGameObjectsWithTag("SmallMeteor");

        foreach (GameObject _smallMeteor in _smallMeteorsWaiting) {
            _smallMeteor.GetComponent<EnemyPathing>().ChallengeOn();
        }

        
            if (_snakeExist == true) {
                GameObject[] _venenosWaiting = GameObject.FindGameObjectsWithTag("Veneno");

                foreach (GameObject _veneno in _venenosWaiting) {
                    _veneno.GetComponent<venenoSnake>().PauseOn();
                }
            }
        
    }
    /// <summary>
    /// The choice flags map to prices crosswise. _choose3 uses GetPrice1 and Challenge1, _choose1
    /// uses GetPrice2 and Challenge2, and _choose2 uses GetPrice3 and Challenge3. With no flag set,
    /// nothing happens.
    /// </summary>
    public void AceptoReto() {

        int _score = FindObjectOfType<GameSession>()._score;
        
        if (_choose3) {
            _precio = FindObjectOfType<TableroManager>().GetPrice1();
            // The price is treated as a negative cost: a price of -200 needs a score of at least
            // 200, and then AddScore(-200) is called. On a shortfall only the no-points animation
            // fires, and the board stays shown.
            if(_score >= -_precio) {
                FindObjectOfType<GameSession>().AddScore(_precio);
                FindObjectOfType<MusicPlayer>().Click1();
                // The challenge coroutine starts before PlayChallenge restarts the timer and hides
                // the boards.
                Challenge1();
                FindObjectOfType<Player>().TableroOff();
                FindObjectOfType<MusicPlayer>().Universe1ChivatoOFF();
                PlayChallenge();

                if(_snakeExist == true) {
                    FindObjectOfType<Snake>().CardsClosed();
                }
            }
            else { 
                _sinpuntosparaComprarAnim.SetTrigger("SinPuntos!");
                return;
            }
            
        }
        else if (_choose1) {
            _precio = FindObjectOfType<TableroManager>().GetPrice2();
            if (_score >= -_precio) {
                FindObjectOfType<GameSession>().AddScore(_precio);
                FindObjectOfType<MusicPlayer>().Click1();
                Challenge2();
                FindObjectOfType<Player>().TableroOff();
                FindObjectOfType<MusicPlayer>().Universe1ChivatoOFF();
                PlayChallenge();

                if(_snakeExist == true) {
                    FindObjectOfType<Snake>().CardsClosed();
                }
            }
            else {
                _sinpuntosparaComprarAnim.SetTrigger("SinPuntos!");
                return;
            }
        }
        else if (_choose2) {
            _precio = FindObjectOfType<TableroManager>().GetPrice3();
            if (_score >= -_precio) {
                FindObjectOfType<GameSession>().AddScore(_precio);
                FindObjectOfType<MusicPlayer>().Click1();
                Challenge3();
                FindObjectOfType<Player>().TableroOff();
                FindObjectOfType<MusicPlayer>().Universe1ChivatoOFF();
                PlayChallenge();

                if(_snakeExist == true) {
                    FindObjectOfType<Snake>().CardsClosed();
                }
            }
            else {
                _sinpuntosparaComprarAnim.SetTrigger("SinPuntos!");
                return;
            }
        }
    }
    /// <summary>
    /// Shows the timer, restarts the Cronometro countdown, resets TableroManager by calling its
    /// Start, and hides all seven boards.
    /// </summary>
    public void PlayChallenge() {
        FindObjectOfType<Player>().ChalengeON();
        _timer.SetActive(true);


        FindObjectOfType<Cronometro>().GetComponent<Cronometro>().Restart();
        FindObjectOfType<TableroManager>().Start();
        _tableroL1U1.SetActive(false);
        _tableroL2U1.SetActive(false);
        _tableroL3U1.SetActive(false);
        _tableroL4U1.SetActive(false);
        _tableroL5U1.SetActive(false);
        _tableroL6U1.SetActive(false);
        _tableroL7U1.SetActive(false);

    }
    /// <summary>
    /// Setting _isChallengeActive makes Update destroy small meteors and poison every frame, and it
    /// blocks the game-over check.
    /// </summary>
    private void Challenge1() {
        _isChallengeActive = true;
        StartCoroutine(Spawners());
        
            

        
    }
    private void Challenge2() {
        _isChallengeActive = true;
        StartCoroutine(Spawners2());

        
    }
    private void Challenge3() {
        _isChallengeActive = true;
        StartCoroutine(Spawners3());
        

        
    }

    /// <summary>
    /// Starts the delayed CSpawner pattern and the meteor's challenge mode, plus the snake on
    /// Level7. After _timeChallengeN1U1 seconds it ends the challenge and calls ReStartCardManager.
    /// That method's StopAllCoroutines also cancels this wait if it is called earlier from
    /// elsewhere.
    /// </summary>
    IEnumerator Spawners() {
        FindObjectOfType<CSpawner>().Challenge1Delay();
        FindObjectOfType<BigMeteor>().ChallengeOnMeteor();
        Scene _currentScene = SceneManager.GetActiveScene();
        string _currentSceneName = _currentScene.name;
        if(_currentSceneName == "Level7" && _snakeExist == true) {
            FindObjectOfType<Snake>().ChallengeON();
        }

        yield return new WaitForSeconds(_timeChallengeN1U1);
        FindObjectOfType<BigMeteor>().GetComponent<EnemyPathing>().ChallengeOff();
        FindObjectOfType<BigMeteor>().ChallengeOffMeteor();
        FindObjectOfType<Player>().ChalengeOFF();
        FindObjectOfType<CSpawner>().StopPriceSapwner();
        _timer.SetActive(false);
        _isChallengeActive = false;
        ReStartCardManager();
    }
    IEnumerator Spawners2() {
        FindObjectOfType<CSpawner>().Challenge2Delay();
        FindObjectOfType<BigMeteor>().ChallengeOnMeteor();
        Scene _currentScene = SceneManager.GetActiveScene();
        string _currentSceneName = _currentScene.name;
        if (_currentSceneName == "Level7" && _snakeExist == true) {
            FindObjectOfType<Snake>().ChallengeON();
        }
        yield return new WaitForSeconds(_timeChallengeN1U1);
        FindObjectOfType<BigMeteor>().GetComponent<EnemyPathing>().ChallengeOff();
        FindObjectOfType<BigMeteor>().ChallengeOffMeteor();
        FindObjectOfType<CSpawner>().StopPriceSapwner();
        FindObjectOfType<Player>().ChalengeOFF();
        _timer.SetActive(false);
        _isChallengeActive = false;
        ReStartCardManager();
    }
    /// <summary>
    /// Differs from the other two by using CSpawner.Challenge3 to start and DeactivateChallenge3 to
    /// stop.
    /// </summary>
    IEnumerator Spawners3() {
        FindObjectOfType<CSpawner>().Challenge3();
        FindObjectOfType<BigMeteor>().ChallengeOnMeteor();
        Scene _currentScene = SceneManager.GetActiveScene();
        string _currentSceneName = _currentScene.name;
        if (_currentSceneName == "Level7" && _snakeExist == true) {
            FindObjectOfType<Snake>().ChallengeON();
        }
        yield return new WaitForSeconds(_timeChallengeN1U1);
        FindObjectOfType<BigMeteor>().GetComponent<EnemyPathing>().ChallengeOff();
        FindObjectOfType<BigMeteor>().ChallengeOffMeteor();
        FindObjectOfType<Player>().ChalengeOFF();
        FindObjectOfType<CSpawner>().DeactivateChallenge3();
        _timer.SetActive(false);
        _isChallengeActive = false;
        ReStartCardManager();
    }
 
    /// <summary>
    /// Runs every frame while a challenge is active, so any small meteor or poison object is
    /// destroyed in the frame it is found.
    /// </summary>
    private void DestroyAllothermeteors() {
        
        if (_isChallengeActive) {
            
            GameObject[] _smallMeteorsOnScreen = GameObject.FindGameObjectsWithTag("SmallMeteor");
            foreach (GameObject _smallMeteorOnScrenn in _smallMeteorsOnScreen) {
                Destroy(_smallMeteorOnScrenn);
            }

            GameObject[] _venenosDestroy = GameObject.FindGameObjectsWithTag("Veneno");
            foreach (GameObject _venenoDestroy in _venenosDestroy) {
                Destroy(_venenoDestroy);
            }
            
        }
    }
    /// <summary>
    /// One-shot form used at game over. It leaves poison objects in place.
    /// </summary>
    private void DestroyAllothermeteorsONCE() {
        GameObject[] _smallMeteorsOnScreen = GameObject.FindGameObjectsWithTag("SmallMeteor");
        foreach (GameObject _smallMeteorOnScrenn in _smallMeteorsOnScreen) {
            Destroy(_smallMeteorOnScrenn);
        }
    }
    /// <summary>
    /// Returns the scene to normal play: it resumes the enemy spawner, releases the big meteor,
    /// stops CSpawner, resets the Player's card challenge and, on Level7, the snake. Start clears
    /// _meteorExist, so it is set back to true so the board can open again without another
    /// BigMeteorExist call.
    /// </summary>
    public void ReStartCardManager() {
        StopAllCoroutines();
        FindObjectOfType<Spawner>().SpawnerPlay();
        FindObjectOfType<BigMeteor>().GetComponent<EnemyPathing>().ChallengeOff();
        FindObjectOfType<BigMeteor>().ChallengeOffMeteor();
        FindObjectOfType<CSpawner>().StopPriceSapwner();
        FindObjectOfType<Player>().ReStartCardChallenge();


        Scene _currentScene = SceneManager.GetActiveScene();
        string _currentSceneName = _currentScene.name;
        if(_currentSceneName == "Level7" && _snakeExist == true) {
            FindObjectOfType<Snake>().ChallengeOFF();
        }

        Start();
        _meteorExist = true;
    }
    /// <summary>
    /// Start at the end clears _bigMeteorisDestroyed again and leaves _playerExist false. The
    /// game-over check in Update then stays off until PlayerExist is called again.
    /// </summary>
    public void NextLevelisOnTheWay() {
        _bigMeteorisDestroyed = true;
        if (!_playerDie) {
            FindObjectOfType<Player>().TableroOn();
        }
        _playerExist = false;
        FindObjectOfType<MusicPlayer>().NextLevelU1();
        FindObjectOfType<ManagerScenes>().MeteorDestroyed();
        StopAllCoroutines();
        Start();

    }
    /// <summary>
    /// Start clears _playerDie again, leaving _playerExist false, which keeps TableroOn from
    /// opening the board.
    /// </summary>
    public void PlayerIsDead() {
        
        
        _playerDie = true;
        _playerExist = false;
        FindObjectOfType<CSpawner>().StopPriceSapwner();
        StopAllCoroutines();
        Start();

    }

    /// <summary>
    /// Needs all of: score below the minimum price (under 300 with -300), player present, no ammo,
    /// no challenge running, game not over, meteor not destroyed and player alive. The delayed
    /// method repeats the same check after 2.1 s, so regaining ammo or points in that window
    /// cancels the game over.
    /// </summary>
    public void GameOverNoPointsNoMunition() {
        int _score = FindObjectOfType<GameSession>()._score;
        if (_score < -_precioMinimo && _playerExist && _noMunition && !_isChallengeActive && !_gameOver && !_bigMeteorisDestroyed &&!_playerDie) {
            Invoke("GameOverNoPointsNoMunitionDelay", 2.1f);
        }
    }

    private void GameOverNoPointsNoMunitionDelay() {
        int _score = FindObjectOfType<GameSession>()._score;
        if (_score < -_precioMinimo && _playerExist && _noMunition && !_isChallengeActive && !_gameOver && !_bigMeteorisDestroyed && !_playerDie) {
            DestroyAllothermeteorsONCE();
            FindObjectOfType<Spawner>().SpawnerStopEnemies();
            FindObjectOfType<BigMeteor>().GetComponent<EnemyPathing>().ChallengeOn();
            FindObjectOfType<Player>().DestroyfromOtherSripts();
            FindObjectOfType<GameSession>().PlayerIsDead();


            if (_playerExist) {
                _levelUIElements = GameObject.FindGameObjectWithTag("LevelUI");
                _levelUIElements.SetActive(false);
            }
            _gameOver = true;


            // GameSession is told 0.1 s later, and then Start resets this manager's flags.
            Invoke("GameOverNoMunitionNoScore", 0.1f);
        }
    }
    private void GameOverNoMunitionNoScore() {
        FindObjectOfType<GameSession>().SinPuntosNiMunicion();
        Start();
    }
    /// <summary>
    /// Acts only while a snake is reported: it tells the snake to die and destroys every poison
    /// object. _snakeExist stays true until SnakeDies is called.
    /// </summary>
    public void KillSnake() {
        if(_snakeExist == true) {
        FindObjectOfType<Snake>().KillSnake();
        GameObject[] _venenosKilled = GameObject.FindGameObjectsWithTag("Veneno");
            foreach (GameObject _venenoKilled in _venenosKilled) {
                Destroy(_venenoKilled);
            }
        }
    }
}
