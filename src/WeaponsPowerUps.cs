/*
 * A pickup that moves down at _speed until a 0.3-unit ray toward the ground layer hits, then stops
 * and sets the "Grounded" trigger. Projectiles reduce _resistencia, and it is removed at zero.
 * Touching the player only removes it; no score or reward is given here. A Surface contact
 * schedules removal after four seconds, and anything below y = -11.3 is removed at once.
 */
using UnityEngine;

public class WeaponsPowerUps : MonoBehaviour
{
    [SerializeField]
    private float _resistencia = 200;
    [SerializeField]
    private float _speed = 5f;
    [SerializeField]
    private GameObject _smallExplosionEffect;
    [SerializeField]
    private LayerMask _groundLayer;
    public Animator _PowerUpAnimator;

    private bool _grounded;
    private CameraEffects _shake;

    // Start is called before the first frame update
    void Start()
    {
        _shake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();
    }

    // Update is called once per frame
    void Update()
    {
        // Grounded runs after Move, so the flag it sets decides movement in the next frame.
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
        if(_grounded == false)
        {
            transform.Translate(Vector2.down * _speed * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
         DamageDealer dmgdealer = other.gameObject.GetComponent<DamageDealer>();

        if (other.gameObject.tag == "projectile")
        {
            _resistencia -= dmgdealer.GetDamage();
            // Destroying the projectile means each one deals its damage once; the explosion spawns
            // at the projectile and is cleaned up after 3.7 s.
            Destroy(other.gameObject);

            GameObject explosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            _shake.CameraShake();
            Destroy(explosion, 3.7f);
        }

        if (other.gameObject.tag == "Player")
        {
            Destroy(this.gameObject);
        }

        if(other.gameObject.tag == "Surface")
        {
           // Only a countdown; a projectile kill or player touch before it ends removes the pickup
           // sooner.
           Destroy(this.gameObject, 4);
        }
    }

    void Grounded()
    {
        RaycastHit2D groundcheck = Physics2D.Raycast(transform.position, Vector2.down, .3f, _groundLayer.value);
        Debug.DrawRay(transform.position, Vector2.down *.3f, Color.green);
        if (groundcheck.collider != null)
        {
            // Set every grounded frame, not only on landing.
            _PowerUpAnimator.SetTrigger("Grounded");
            _grounded = true;
        }
        else
        {
            _grounded = false;
        }
    }

    void Destroy()
    {
        if (_resistencia <=0)
        {
            Destroy(this.gameObject);
        }
    }
}
