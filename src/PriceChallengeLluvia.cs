/*
 * A creature that falls at _fallOutSpeed until it enters a "Surface" trigger, then walks back and
 * forth between two waypoint objects it spawns one unit to each side of its landing spot. While
 * the player is inside its trigger, it damages the player through the AttackingDamage coroutine,
 * and _isDamaging keeps more than one such coroutine from running at once. Projectiles lower
 * _resistencia; at zero the Player gets _munitionValue as challenge munition and the munition
 * effects play. Landing plays _landingAudio and makes the CircleCollider2D solid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PriceChallengeLluvia : MonoBehaviour
{
    /// <summary>
    /// Chosen anew on each AttackingDamage run from the two serialized values below.
    /// </summary>
    private int _damageValue;
    [SerializeField]
    private int _damageValueFalling;
    [SerializeField]
    private int _damageValueAttacking;
    [SerializeField]
    private GameObject _munitionEffect;
    [SerializeField]
    private GameObject _smallExplosionEffect;
    [SerializeField]
    private bool _isPlayerTouching;
    
    [Header("GENERAL")]
    [SerializeField]
    private float _resistencia = 200;
    [SerializeField]
    private int _munitionValue = 50;

    [Header("FALLING OUT")]
    [SerializeField]
    private float _fallOutSpeed = 5f;
    [SerializeField]
    private float _moveSpeed = 5f;

    [Header("GROUNDED")]
    [SerializeField]
    private bool _isGrounded;

    [Header("PROGRAMACION")]
    [SerializeField]
    private GameObject _smallExplosionTimeOut;
    [SerializeField]
    private Animator _priceAnim;
    [SerializeField]
    private AudioSource _landingAudio;
    [SerializeField]
    private LayerMask _groundLayer;
    [SerializeField]
    private GameObject _wayPoint;

    /// <summary>
    /// Spawned once, on the first grounded frame; walking uses the cached positions below, not
    /// these objects.
    /// </summary>
    private GameObject _naceWayPoint0;
    private GameObject _naceWayPoint1;
    private Vector3 _Point0Position;
    private Vector3 _Point1Position;
    private SpriteRenderer _sprite;
    /// <summary>
    /// _justLanded, _justStartWalking and _isWalking form a one-way sequence run by Move: each is
    /// cleared as the next is set.
    /// </summary>
    public bool _justLanded;
    public bool _justStartWalking;
    public bool _isWalking;
    /// <summary>
    /// When false, it walks toward the right-hand waypoint with the sprite flipped; when true,
    /// toward the left-hand one.
    /// </summary>
    public bool _switch;
    public bool _isAttacking;
    private bool _grounded;
    /// <summary>
    /// Stays true for the life of one AttackingDamage run, so Update does not start another.
    /// </summary>
    private bool _isDamaging;
    private CameraEffects _shake;

    void Start()
    {
        _landingAudio.Stop();
        _shake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();
        // Start overwrites these serialized flags, so Inspector values for them have no effect.
        _isGrounded = false;
        _isPlayerTouching = false;
        _justLanded = true;
        _justStartWalking = false;
        _isWalking = false;
        _isAttacking = false;
        _sprite = GetComponentInChildren<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // After landing it never falls again, because nothing clears _isGrounded.
        if(!_isGrounded)
        {
            FallOut();
        }
        else if(_isGrounded)
        {
            Move();
        }
        if(_isAttacking && !_isDamaging)
        {
            _Attacking();
        }

        Limits();
        Destroy();
    }

    void Limits()
    {
       

        if (transform.position.y <=-11.3f)
        {
            Destroy(this.gameObject);
        }
    }

    void FallOut()
    {
        transform.Translate(Vector2.down * _fallOutSpeed * Time.deltaTime);
    }

    void Move()
    {
        if(_justLanded)
        {
            // Points lie one unit left and right and 0.5 lower on z. For example, landing at (3,
            // -4, 0) gives waypoints at (2, -4, -0.5) and (4, -4, -0.5).
            var _point0 = new Vector3(transform.position.x -1, transform.position.y, transform.position.z + -.5f);
            var _point1 = new Vector3(transform.position.x + 1, transform.position.y, transform.position.z + -.5f);

            _naceWayPoint0 = Instantiate(_wayPoint, _point0, Quaternion.identity);
            _naceWayPoint1 = Instantiate(_wayPoint, _point1, Quaternion.identity);

            _Point0Position = _naceWayPoint0.transform.position;
            _Point1Position = _naceWayPoint1.transform.position;

            var targetPosition = (Vector2)_naceWayPoint0.transform.position;
            // Assigning a Vector2 result to transform.position sets z to 0; this single step
            // toward the left waypoint happens only on the landing frame.
            transform.position = Vector2.MoveTowards(transform.position, targetPosition, _moveSpeed * Time.deltaTime);
            _justLanded = false;
            _justStartWalking = true;
        }
        if (_justStartWalking)
        {
            // Picks the first walking direction with even odds.
            _switch = Random.value > .5f;
            _justStartWalking = false;
            _isWalking = true;
        }
        if (_isWalking && !_isAttacking)
        {
            // This trigger is set on every walking frame.
            _priceAnim.SetTrigger("Grounded");
            if (!_switch)
            {
                _sprite.flipX = true;
                transform.position = Vector2.MoveTowards(transform.position, _Point1Position, _moveSpeed * Time.deltaTime);
                
            }
            else if (_switch)
            {
                _sprite.flipX = false;
                transform.position = Vector2.MoveTowards(transform.position, _Point0Position, _moveSpeed * Time.deltaTime);
              
            }
        }
    }

    void _Attacking()
    {
        
        // Both branches do the same thing; a new coroutine starts once the last one is done, so
        // contact damage repeats every 0.07 s, whatever the frame rate.
        if(!_grounded)
        {
            StartCoroutine(AttackingDamage());
        }
        else if(_grounded)
        {
            StartCoroutine(AttackingDamage());
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
      
        DamageDealer dmgdealer = other.gameObject.GetComponent<DamageDealer>();

        // This only starts the attack loop in Update; the damage itself comes from
        // AttackingDamage.
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("está tocando");
            _isAttacking = true;
        }

        if (other.gameObject.tag == "projectile")
        {
            _resistencia -= dmgdealer.GetDamage();
            Destroy(other.gameObject);

            GameObject explosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            _shake.CameraShake();
            Destroy(explosion, 3.7f);
        }
        if (other.gameObject.tag == "Surface")
        {
            _isGrounded = true;
            _landingAudio.Play();
            // From here the circle collider blocks physically; trigger callbacks now fire only
            // when the other collider is a trigger.
            GetComponent<CircleCollider2D>().isTrigger = false;
            
        }
     
        // MoveTowards stops at the waypoint, so the creature waits there for the one-second delay
        // before the direction flips and it heads back.
        if(other.gameObject.tag == "DiablilloWayPoint")
        {
            if(_switch)
            {
                StartCoroutine(ChangeSwithctoFALSE());
            }
            else if (!_switch)
            {
                StartCoroutine(ChangeSwithctoTRUE());
            }
        }

    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Clearing this also makes a pending AttackingDamage skip its damage.
            _isAttacking = false;
        }
    }
    IEnumerator AttackingDamage()
    {
        // Falling damage until it has landed, attacking damage once it walks.
        _isDamaging = true;
        _damageValue = _isGrounded ? _damageValueAttacking : _damageValueFalling;        
        // Damage lands 0.07 s after the run starts, and only if the player is still touching by
        // then.
        yield return new WaitForSeconds(0.07f);
        if(_isAttacking)
        {
            FindObjectOfType<Player>().GetDamageChallenge(_damageValue);

        }
        _isDamaging = false;
    }

    IEnumerator ChangeSwithctoTRUE()
    {
        yield return new WaitForSeconds(1);
        _switch =true;
    }
    IEnumerator ChangeSwithctoFALSE()
    {
        yield return new WaitForSeconds(1);
        _switch =false;
    }

    void Destroy()
    {
        if (_resistencia <= 0)
        {
            FindObjectOfType<Player>().AddMunitionChallenge(_munitionValue);
            FindObjectOfType<GameSession>().EfectoMunition();
            Instantiate(_munitionEffect, transform.position, Quaternion.identity);
            // The reward is handed out in the same frame that removal is requested, before the
            // object leaves the scene.
            Destroy(this.gameObject);
        }
    }

    public void DestroyTimeOut()
    {
        GameObject explosion = Instantiate(_smallExplosionTimeOut, transform.position, Quaternion.identity);
        Destroy(explosion, 3.7f);
        Destroy(this.gameObject);
    }
    public void IsPlayerDead()
    {   
    }

    public void IsBigMeteorDestroyed()
    {
    }
}
