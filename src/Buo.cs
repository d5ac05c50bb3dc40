/*
 * Wandering target that grants challenge munition to the Player when shot. Start picks a random
 * point inside the box from _minX to _maxX and _minY to _maxY, moves _wayPoint there and snaps the
 * object onto it. Move then glides toward _wayPoint and, once within 0.2 units, waits
 * _startWaitTime seconds before choosing the next random point. Hits leave the object alive; only
 * DestroyTimeOut removes it, with its own explosion.
 */
using UnityEngine;

public class Buo : MonoBehaviour
{
    [Header("GENERAL")]
    [SerializeField] int _munitionValue;
    /*
      * CARACTERISTICAS
      * --------------------------------------------
      */
    [SerializeField] float _speed;
    /*
        * PROGRAMACION
        * ----------------------------------------
        */
    [Header("PROGRAMACION")]
    [SerializeField] GameObject _munitionEffect;
    [SerializeField] GameObject _smallExplosionEffect;
    [SerializeField] GameObject _smallExplosionTimeOut;
    [SerializeField] Animator _animBuo;
    [SerializeField] private float _minX;
    [SerializeField] private float _maxX;
    [SerializeField] private float _minY;
    [SerializeField] private float _maxY;
    [SerializeField] private float _startWaitTime;
    private float _waitTime;
    [SerializeField] Transform _wayPoint;




    // Start is called before the first frame update
    void Start()
    {
        _wayPoint.position = new Vector2(Random.Range(_minX, _maxX), Random.Range(_minY, _maxY));

        transform.position = _wayPoint.transform.position;

        _waitTime = _startWaitTime;

    }

    // Update is called once per frame
    void Update()
    {
        Move();
    }

    void Move()
    {
        transform.position = Vector2.MoveTowards(transform.position, _wayPoint.position, _speed * Time.deltaTime);

        // The countdown runs only while parked near the waypoint: with _startWaitTime 1.5 at 60
        // fps, it lingers about 90 frames. Because Start snaps onto the first waypoint, the first
        // wait begins at once.
        if (Vector2.Distance(transform.position, _wayPoint.position) < 0.2f)
        {
            if (_waitTime <= 0)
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


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "projectile")
        {
            Destroy(other.gameObject);

            // The explosion uses the projectile's position, which is still readable because
            // destruction is deferred to the end of the frame.
            GameObject explosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            Destroy(explosion, 3.7f);

            FindObjectOfType<Player>().AddMunitionChallenge(_munitionValue);
            FindObjectOfType<MusicPlayer>().DianaAzteca();
            FindObjectOfType<GameSession>().EfectoMunition();


            // The munition effect spawns at the target's own position and is not scheduled for
            // removal here.
            Instantiate(_munitionEffect, transform.position, Quaternion.identity);


        }
    }

    public void DestroyTimeOut()
    {
        GameObject explosion = Instantiate(_smallExplosionTimeOut, transform.position, Quaternion.identity);
        Destroy(explosion, 3.7f);
        Destroy(gameObject);
    }



}
