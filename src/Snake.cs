using UnityEngine;

/// <summary>
/// Boss that wanders between random waypoints, fires poison at intervals, pauses during challenges
/// and cards, and dies at zero resistance.
/// </summary>
public class Snake : MonoBehaviour
{
    [Header("GENERAL")]
    [SerializeField] private float _speed;
    [SerializeField] private float _startWaitTime;
    [SerializeField] private float _startResistencia;
    [SerializeField] private float _rangoDisparoMin;
    [SerializeField] private float _rangoDisparoMax;
    private float _resistencia;
    private float _waitTime;


    [Header("OBJECTOS")]
    [SerializeField] private GameObject _snake;
    [SerializeField] private GameObject _snakeAttack;
    [SerializeField] private GameObject _objectVenenoEffect;
    [SerializeField] private GameObject _lucesRojas;
    [SerializeField] private GameObject _rayosRojos;
    [SerializeField] private Transform _wayPoint;
    [SerializeField] private ParticleSystem _venenoEffect;

    [Header("PROGRAMACION")]
    [SerializeField] private float _minX;
    [SerializeField] private float _maxX;
    [SerializeField] private GameObject _challengeEffect;
    [SerializeField] private GameObject _destroyEffect;
    [SerializeField] private GameObject _smallExplosionEffect;
    [SerializeField] private Animator _anim;
    public Collider2D _cabeza;

    private bool _die;
    private bool _cardsAreOpen;
    private bool _isChallengeOn;
    private bool _isTimeToShoot;
    // Start is called before the first frame update

    void Start()
    {
        _resistencia = _startResistencia;
        _isChallengeOn = false;
        _die = false;
        _isTimeToShoot = false;
        _waitTime = _startWaitTime;
        // Waypoint y and z stay fixed; only x is randomised within the min and max range.
        _wayPoint.position = new Vector3(Random.Range(_minX, _maxX), -0.22f, 10.42f);
        _lucesRojas.SetActive(false);
        _objectVenenoEffect.SetActive(false);
        FindObjectOfType<CardManager>().SnakeExist();
        // First attack comes 7 seconds after spawning.
        Invoke(nameof(IsTimeToShoot), 7f);

    }

    // Update is called once per frame
    void Update()
    {
        if (!_die)
        {
            Move();
        }
        // Shooting needs all three: alive, the shot timer elapsed, and no challenge running.
        if (!_die && _isTimeToShoot && !_isChallengeOn)
        {
            FireControl();
        }

        // Die is checked every frame even after death, so the trigger and CardManager call repeat
        // until DestroySnake removes the object 3.2 seconds later.
        Die();
    }


    private void Move()
    {
        transform.position = Vector3.MoveTowards(transform.position, _wayPoint.position, _speed * Time.deltaTime);
        // Within 0.2 units the snake waits _startWaitTime seconds before it picks a new x.
        if (Vector3.Distance(transform.position, _wayPoint.position) < 0.2f)
        {
            if (_waitTime <= 0)
            {
                _wayPoint.position = new Vector3(Random.Range(_minX, _maxX), -0.22f, 10.42f);
                _waitTime = _startWaitTime;
            }
            else
            {
                _waitTime -= Time.deltaTime;
            }

        }

    }

    private void IsTimeToShoot()
    {
        _isTimeToShoot = true;
        _lucesRojas.SetActive(false);
    }

    private void FireControl()
    {
        _anim.SetTrigger("Attack");
        // Cleared at once so FireControl runs a single time per cycle while Shoot is pending.
        _isTimeToShoot = false;
        _objectVenenoEffect.SetActive(true);
        _venenoEffect.Play();
        // 3.2 seconds lets the attack animation and poison effect play before the projectile
        // appears.
        Invoke("Shoot", 3.2f);
    }

    private void Shoot()
    {
        // The next shot delay is drawn even when this shot is skipped, so the cycle goes on while
        // cards are open or a challenge is on.
        float _nextShotDelay = Random.Range(_rangoDisparoMin, _rangoDisparoMax);
        if (!_die && !_cardsAreOpen && !_isChallengeOn)
        {
            _venenoEffect.Stop();
            _lucesRojas.SetActive(true);
            // Spawns above the play area at a random x between -4.95 and 4.95.
            GameObject _instance = Instantiate(_snakeAttack, new Vector3(Random.Range(-4.95f, 4.95f), 11.3f, 1f), Quaternion.identity);
        }
        _isTimeToShoot = false;
        Invoke("IsTimeToShoot", _nextShotDelay);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        DamageDealer damageDealer = other.gameObject.GetComponent<DamageDealer>();
        if (!_isChallengeOn && !_die) //Cuando this.gameobject detecta una collusion con un objeto que tenga DamageDelear y se active el boss; descuenta la cantidad que se tiene en el damagedelear y lo destruye, adicional genera un efecto de explosion.
        {

            // Takes damage only from objects tagged "projectile", which must carry a DamageDealer.
            if (other.gameObject.tag == "projectile")
            {
                _resistencia -= damageDealer.GetDamage();
                GameObject smallexplosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
                Destroy(smallexplosion, 3.7f);

                Destroy(other.gameObject);

            }

        }

    }

    private void Die()
    {
        if (_resistencia <= 0) //Cuando la resistencia de la serpiente es <=0 todas sus cabeza se destruyen y se reproducen las animaciones de muerte; adicional se destruye el veneno de las bases y se le indica al cardmanager que no hay seprientes en la escena
        {
            _die = true;
            _anim.SetTrigger("Die");
            Invoke("DestroySnake",3.2f);
            _venenoEffect.Stop();

            FindObjectOfType<CardManager>().SnakeDies();


        }
    }

    /// <summary>
    /// While a challenge is on, the snake body is hidden and FireControl is not called.
    /// </summary>
    public void ChallengeON() //cuando se active el challenge y se active como true this.gameobjec queda inavilitado y se activa el ojo
    {
        _isChallengeOn = true;
        _snake.SetActive(false);
        _challengeEffect.SetActive(true);
    }
    public void ChallengeOFF() //cuandoel challenge se desactive, resetea progrmacion de la snake para que siga disparando 
    {
        _objectVenenoEffect.SetActive(false);
        _rayosRojos.SetActive(false);
        _isChallengeOn = false;
        _snake.SetActive(true);
        _challengeEffect.SetActive(false);
        _isTimeToShoot = false;
        // Shooting resumes 5 seconds after the challenge ends.
        Invoke("IsTimeToShoot", 5f);
    }
    public void DestroySnake() //Destruye LA serpiente y efecto de muerte
    {
        GameObject _instance = Instantiate(_destroyEffect, this.transform.position, Quaternion.identity);
        // Tells the FloorSnake before the snake object is removed; a FloorSnake must exist in the
        // scene.
        FindObjectOfType<FloorSnake>().DieSnake();
        Destroy(_instance, 2f);
        Destroy(this.gameObject);
    }

    public void CardsOpen()
    {
        _cardsAreOpen = true;
    }
    public void CardsClosed()
    {
        _cardsAreOpen = false;
    }

    public void KillSnake()
    {
        Destroy(this.gameObject);
    }
}
