/*
 * Drives a target that drifts between random points inside a rectangle and reacts to objects
 * tagged "projectile". A hit while moving stops it, grants ammunition through Player and plays a
 * good or bad sound through MusicPlayer depending on _isGood. That hit also starts a timer that
 * resumes movement after 5 + 2 seconds. A hit while stopped resumes movement at once and cancels
 * that timer, and every hit destroys the projectile and leaves a small explosion that is removed
 * after 3.7 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Plataforma : MonoBehaviour
{
    [Header("GENERAL")]
    [SerializeField] private float _speed;
    [SerializeField] private int _munitionValue;
    [SerializeField] private float _startWaitTime;
    private float _waitTime;

    [Header("PROGRAMACION")]
    [SerializeField] private GameObject _munitionEffect;
    [SerializeField] private GameObject _smallExplosionEffect;
    [SerializeField] private GameObject _smallExplosionTimeOut;

    [SerializeField] private Transform _wayPoint;
    [SerializeField] private float _minX;
    [SerializeField] private float _maxX;
    [SerializeField] private float _minY;
    [SerializeField] private float _maxY;
    
    [SerializeField] private Animator _animPlataforma;
    
    public bool _moving;
    private bool _movementisRestarting;
    public bool _isGood;

    private Coroutine _desbloqueandoRoutine;
    private Coroutine _restartMovementRoutine;
    
    
    
     private void Start()
     {
         _waitTime = _startWaitTime;
         // The first waypoint doubles as the start position, so the platform appears at a random
         // point in the range rather than where it was placed.
         _wayPoint.position = new Vector2(Random.Range(_minX, _maxX), Random.Range(_minY, _maxY));
         this.transform.position = _wayPoint.transform.position;
         _moving = true;
     }

     private void Update()
     {
         if (_moving == true)
         {
             Move();
         }
     }

     private void Move()
     {
         // Clearing Bloqueado every moving frame keeps the animator out of the blocked state
         // whenever movement is active, however it resumed.
         _animPlataforma.SetBool("Bloqueado", false);
         
         transform.position = Vector2.MoveTowards(transform.position, _wayPoint.position, _speed * Time.deltaTime);

         // Within 0.2 counts as arrival; _waitTime then counts down by frame time, so with
         // _startWaitTime 2 the platform pauses about 2 s before a new random point is picked and
         // the timer is reset.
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
        // se usa en UNITY
        if (other.gameObject.tag == "projectile")
        {
            if(_moving == true)
            {
                // Clearing _moving first sends any later hit to the else branch until movement
                // resumes.
                _moving = false;
                Destroy(other.gameObject);
                
                GameObject _newSmallExplosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
                Destroy(_newSmallExplosion, 3.7f);
                
                FindObjectOfType<Player>().AddMunitionChallenge(_munitionValue);
                
                if (_isGood == true)
                {
                    FindObjectOfType<MusicPlayer>().PriceBuenoC1();
                }
                else if (_isGood == false)
                {
                    FindObjectOfType<MusicPlayer>().PriceMaloC1();
                }
                
                FindObjectOfType<GameSession>().EfectoMunition();
                Instantiate(_munitionEffect, this.transform.position, Quaternion.identity);
                Bloqueado();
            } 
            else if (_moving == false)
            {
                _moving = true;
                Destroy(other.gameObject);
                _animPlataforma.SetBool("Bloqueado", false);

                GameObject _newSmallExplosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
                Destroy(_newSmallExplosion, 3.7f);

                // Stopping both coroutines keeps a pending 5 s or 2 s timer from firing TimeOut or
                // setting _moving after this manual restart.
                if (_desbloqueandoRoutine != null)
                {
                    StopCoroutine(_desbloqueandoRoutine);
                }
                if (_restartMovementRoutine != null)
                {
                    StopCoroutine(_restartMovementRoutine);
                }
                
            }
        }
    }

    
    private void Bloqueado()
    {
        _animPlataforma.SetBool("Bloqueado", true); 
        _desbloqueandoRoutine = StartCoroutine(Desbloqueando());
    }
    
    private IEnumerator Desbloqueando()
    {
        // Movement resumes 7 s after the hit: 5 s here, then TimeOut fires and RestartMovement
        // waits 2 s more.
        yield return new WaitForSeconds(5);
        
        _restartMovementRoutine = StartCoroutine(RestartMovement());
    }
    
    private IEnumerator RestartMovement()
    {
        _animPlataforma.SetTrigger("TimeOut");
        yield return new WaitForSeconds(2);
        _moving = true;
    }

    public void DestroyTimeOut()
    {
        GameObject _newSmallExplosion = Instantiate(_smallExplosionTimeOut, this.transform.position, Quaternion.identity);
        Destroy(_newSmallExplosion, 3.7f);
        Destroy(this.gameObject);
    }
}
