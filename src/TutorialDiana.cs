/*
 * Drives the tutorial target. It holds still until a projectile first hits it, then wanders
 * between random points inside a set box. Each hit lowers its resistance. When resistance is
 * exactly 300 the tutorial moves to step 4B. At zero or below the target explodes, triggers step
 * 6A and removes itself.
 */
using UnityEngine;

public class TutorialDiana : MonoBehaviour
{
    //Que hacemos en este script?
    // 1- Controlamos el movimiento de la diana.
    // 2- Controlamos como se destruye la diana y lo que provoca al destruirse.

    [Header ("GENERAL")]
    [SerializeField] float _speed;
    float _resistencia;
    [SerializeField] float _startResistencia = 400f;

    [Header ("PROGRAMACION")]
    [SerializeField] GameObject _smallExplosionEffect;
    [SerializeField] GameObject _smallExplosionTimeOut;
    [SerializeField] Animator _animBuo;
    [SerializeField] float _minX;
    [SerializeField] float _maxX;
    [SerializeField] float _minY;
    [SerializeField] float _maxY;
    [SerializeField] float _startWaitTime;
    float _waitTime;
    [SerializeField] Transform _wayPoint;
    bool _primerDisparo;

    void Start()
    {
        // The waypoint gets a fixed x of 3.71 and keeps its own y, and the target is placed on it,
        // so wandering later starts from that spot.
        _wayPoint.position = new Vector2(3.71f, _wayPoint.transform.position.y);
        transform.position = _wayPoint.transform.position;

        _waitTime = _startWaitTime;
        _resistencia = _startResistencia;
        _primerDisparo = true;
    }


    void Update()
    {
        if(_primerDisparo == false)
            Move();
        CambiarPasoTutorial();
        Destroy();
    }

    private void Move()
    {
        transform.position = Vector2.MoveTowards(transform.position, _wayPoint.position, _speed * Time.deltaTime);

        // Within 0.2 units of the waypoint, the target counts _waitTime down by frame time. Once
        // the timer runs out it picks a new random point in the [_minX,_maxX]×[_minY,_maxY] box
        // and refills the timer.
        if(Vector2.Distance(transform.position, _wayPoint.position) < 0.2f)
        {
            if(_waitTime <= 0)
            {
                _wayPoint.position = new Vector2(Random.Range(_minX, _maxX), Random.Range(_minY, _maxY));
                _waitTime = _startWaitTime;
            }
            else
            {
                _waitTime -= Time.deltaTime;
            }
        }
    }

    //Se aplica daño que recibe la diana.
    private void OnTriggerEnter2D(Collider2D other)
    {
        DamageDealer damageDealer = other.gameObject.GetComponent<DamageDealer>(); 

        if(other.gameObject.tag == "projectile")
        {
            Destroy(other.gameObject);
            GameObject exp = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            Destroy(exp, 3.7f);

            // Clearing the flag lets Update start calling Move from the next frame.
            _primerDisparo = false;
            _resistencia -= damageDealer.GetDamage();
            FindObjectOfType<MusicPlayer>().DianaAzteca();
            FindObjectOfType<GameSession>().EfectoMunition();
        }
    }

    public void CambiarPasoTutorial()
    {
        // This is an exact float comparison. From the default 400, a single hit of 100 lands on
        // it. The check runs every frame while the value stays at 300.
        if(_resistencia == 300f)
        {
            FindObjectOfType<tutorial>().Paso4B();
        } 
    }

    public void Destroy()
    {
        if(_resistencia <= 0)
        {
            GameObject exp = Instantiate(_smallExplosionTimeOut, transform.position, Quaternion.identity);
            Destroy(exp, 3.7f);
            FindObjectOfType<tutorial>().Paso6A();
            Destroy(this.gameObject);
        }
    }
}
