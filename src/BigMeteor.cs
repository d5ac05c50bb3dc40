/*
 * Runs the level's large meteor. Projectile hits wear down its resistance and briefly show a
 * health bar. Reaching zero adds the scene score and ends the level, while touching the player or
 * surface, or falling below y = -5, triggers game over. Start registers the meteor with
 * CardManager and resets its state. Update then checks for defeat each frame until _levelFinished
 * is set, and checks the fall line every frame. ChallengeOnMeteor and ChallengeOffMeteor switch a
 * mode in which projectiles do no damage and contact does not end the game, swapping which child
 * objects are visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigMeteor : MonoBehaviour
{
    private int _scoreValue;

    /// <summary>
    /// Current resistance, reset to _startResistencia in Start and lowered by each projectile's
    /// damage.
    /// </summary>
    private float _resistencia;
    [Header("Caracteristicas")]
    [SerializeField] private float _startResistencia = 3000f;
    /*
         * Caracteristicas
         * -------------------------------------------
         */
    [Header("Childs")]
    public Canvas _meteoBarraDeVida; 
    public Image _resistenciaBar;
    [SerializeField] private GameObject _bolaCHILD;
    [SerializeField] private GameObject _alphaCHILD;
    [SerializeField] private GameObject _challengeEffect;
    /*
       * Efectos
       * ------------------------------------
       */
    [Header("Efectos")]
    [SerializeField] private GameObject _smallExplosionEffect;
    [SerializeField] private GameObject _bigExplosionEffect;
    [SerializeField] private GameObject _gameOverExplosionEffect;
    private CameraEffects _shake;
    /*
       * Programacion
       * ------------------------------------
       */
    [Header("Programacion")]
    private bool _levelFinished;
    private bool _isChallengeOn;
    private CameraEffects _finalShake;


    // Start is called before the first frame update
    void Start()
    {
        _shake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();

        FindObjectOfType<CardManager>().BigMeteorExist();
        _isChallengeOn = false;
        _levelFinished = false;

        _resistencia = _startResistencia;
        _meteoBarraDeVida.enabled = false;
        _bolaCHILD.SetActive(true);
        _alphaCHILD.SetActive(true);
        _challengeEffect.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        if (!_levelFinished)
        {
            Destroy();
        }
        BridgeTraspassing();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        DamageDealer damageDealer = other.gameObject.GetComponent<DamageDealer>();

        // Projectiles are ignored while challenge mode is on, so they neither damage the meteor
        // nor get destroyed here.
        if (!_isChallengeOn && other.gameObject.tag == "projectile")
        {
            _resistencia -= damageDealer.GetDamage();
            _shake.CameraShake();
            // The bar shows the remaining fraction: with a start of 3000 and a 500 hit, 2500
            // remains and fillAmount becomes about 0.83.
            _resistenciaBar.fillAmount = _resistencia / _startResistencia;
            _meteoBarraDeVida.enabled = true;
            // The bar is shown only for 0.3 seconds after each hit before DisableUI hides it
            // again.
            Invoke("DisableUI", 0.3f);

            // Unity destroys objects at the end of the frame, so other.transform can still be read
            // for the explosion below.
            Destroy(other.gameObject);

            GameObject explosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            Destroy(explosion, 3.7f);
        }

        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Surface")
        {
            if (!_isChallengeOn)
            {
                _finalShake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();

                _finalShake.GameOver();

                // The explosion sits 1.5 units toward negative z from the contact point.
                Vector3 pos = new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z - 1.5f);
                GameObject explosion = Instantiate(_gameOverExplosionEffect, pos, Quaternion.identity);
                Destroy(explosion, 1.25f);

                Destroy(other.gameObject);
                FindObjectOfType<ManagerScenes>().GameOver();
            }

        }
    }

    /// <summary>
    /// This method's name overloads Object.Destroy. The calls inside that take one or two arguments
    /// still go to Unity's version. It acts only once resistance is zero or less.
    /// </summary>
    private void Destroy()
    {
        if (_resistencia <= 0)
        {
            Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z - 2f);
            GameObject explosion = Instantiate(_bigExplosionEffect, pos, Quaternion.identity);

            _scoreValue = FindObjectOfType<GameSession>().GetSceneScore();
            FindObjectOfType<GameSession>().AddTotalScore(_scoreValue);
            FindObjectOfType<Player>().YouWin();
            FindObjectOfType<CardManager>().NextLevelisOnTheWay();
            Destroy(explosion, 3.7f);
            Destroyed();
        }
    }

    private void BridgeTraspassing()
    {
        // This runs every frame, whatever the values of _levelFinished or challenge mode.
        if (transform.position.y <= -5)
        {
            FindObjectOfType<ManagerScenes>().GameOver();
        }
    }

    private void DisableUI()
    {
        _meteoBarraDeVida.enabled = false;
    }

    public void ChallengeOnMeteor()
    {
        _isChallengeOn = true;
        _bolaCHILD.SetActive(false);
        _alphaCHILD.SetActive(false);
        _challengeEffect.SetActive(true);
    }

    public void ChallengeOffMeteor()
    {
        _isChallengeOn = false;
        _bolaCHILD.SetActive(true);
        _alphaCHILD.SetActive(true);
        _challengeEffect.SetActive(false);
    }

    /// <summary>
    /// Setting _levelFinished stops Update from running the defeat check again before the object is
    /// removed.
    /// </summary>
    void Destroyed()
    {
        _levelFinished = true;
        FindObjectOfType<Player>().NextLevelisInyheWay();
            Destroy(gameObject);
        
    }

}
