/*
 * A sack that hangs still until a projectile hits it. The first hit sets _falling, and from then
 * on it drops at _speed until a 0.3-unit ray below it hits the ground layer. Each projectile hit
 * lowers _resistencia, and it is removed at zero with no reward. A player who touches it, hanging
 * or falling, gets _munitionValue as challenge munition and the GameSession munition effect, and
 * the sack is removed. Landing on a Surface removes it seven seconds later.
 */
using UnityEngine;

public class saquitos : MonoBehaviour
{
    [Header("CARACTERISTICAS")]
    [SerializeField]
    private float _resistencia;
    [SerializeField]
    private float _speed;
    [SerializeField]
    private int _munitionValue;

    [Header("OBJETOS y PROGRAMACION")]
    [SerializeField]
    private GameObject _smallExplosionEffect;
    [SerializeField]
    private GameObject _smallExplosionTimeOut;
    [SerializeField]
    private LayerMask _groundLayer;
    public Animator _saquitoAnimator;
    
    private CameraEffects _shake;

    [Header("BOOLEANOS")]
    private bool _falling;
    private bool _grounded;

    // Start is called before the first frame update
    void Start()
    {
        _shake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();
    }

    // Update is called once per frame
    void Update()
    {
        Move();
        Limits();
        Destroy();
        Grounded();
    }

    void Limits()
    {
       

        if (transform.position.y <=-11.3f)
        {
            Destroy(this.gameObject);
        }
    }

    void Move()
    {
        // Both conditions are needed: it must have been shot at least once and have no ground
        // below.
        if(_grounded == false && _falling == true)
        {
            transform.Translate(Vector2.down * _speed * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
         DamageDealer dmgdealer = other.gameObject.GetComponent<DamageDealer>();

        if (other.gameObject.tag == "projectile")
        {
            // Set even by the hit that drops resistance to zero; Destroy in the next Update
            // removes the sack anyway.
            _falling = true;
            _resistencia -= dmgdealer.GetDamage();
            Destroy(other.gameObject);

            GameObject explosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            _shake.CameraShake();
            Destroy(explosion, 3.7f);
        }
        if (other.gameObject.tag == "Player")
        {
            FindObjectOfType<Player>().AddMunitionChallenge(_munitionValue);
            FindObjectOfType<GameSession>().EfectoMunition();
            Destroy(this.gameObject);
        }
        if(other.gameObject.tag == "Surface")
        {
           // Landed sacks stay seven seconds, during which the player can still collect them.
           Destroy(this.gameObject, 7);
        }
    }

    void Grounded()
    {
        // Unlike the hit handling, this sets no animator trigger; landing only stops the fall.
        RaycastHit2D groundcheck = Physics2D.Raycast(transform.position, Vector2.down, .3f, _groundLayer.value);
        Debug.DrawRay(transform.position, Vector2.down *.3f, Color.green);
        if (groundcheck.collider != null)
        {
            _grounded = true;
        }
        else
        {
            _grounded = false;
        }
    }

    public void DestroyTimeOut()
    {
        GameObject explosion = Instantiate(_smallExplosionTimeOut, transform.position, Quaternion.identity);
        Destroy(explosion, 3.7f);
        Destroy(this.gameObject);
    }

    void Destroy()
    {
        if (_resistencia <=0)
        {
            // Shooting the sack to zero removes it without adding munition.
            Destroy(this.gameObject);
        }
    }
}
