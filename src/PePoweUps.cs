/*
 * A pickup that falls each frame until a short downward raycast hits the ground layer, then stops
 * and fires the "Grounded" animator trigger. Update runs Move, Limits, Destroy and Grounded in
 * that order, so each frame's movement uses the grounded flag set in the frame before. Projectile
 * hits subtract that projectile's damage from _resistencia, and the pickup is removed once it
 * reaches zero. Touching the player adds _PUscoreValue to the GameSession score and removes the
 * pickup. Touching a "Surface" schedules removal four seconds later.
 */
using UnityEngine;

public class PePoweUps : MonoBehaviour
{
    [SerializeField]
    private float _resistencia = 200;
    [SerializeField]
    private float _speed = 5f;
    [SerializeField]
    private GameObject _smallExplosionEffect;
    [SerializeField]
    private int _PUscoreValue = 100;
    [SerializeField]
    private LayerMask _groundLayer;
    public Animator _PowerUpAnimator;

    /// <summary>
    /// Written only by Grounded each frame and read by Move, so falling stops while the ray below
    /// the pivot hits the ground layer.
    /// </summary>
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
        Move();
        Limits();
        Destroy();
        Grounded();
    }

    void Limits()
    {
       

        // Anything that falls below y = -11.3 is removed outright.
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
            Destroy(other.gameObject);

            GameObject explosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            _shake.CameraShake();
            Destroy(explosion, 3.7f);
        }

        if (other.gameObject.tag == "Player")
        {
            FindObjectOfType<GameSession>().AddScore(_PUscoreValue);
            Destroy(this.gameObject);
        }

        if(other.gameObject.tag == "Surface")
        {
           Destroy(this.gameObject, 4);
        }
    }

    void Grounded()
    {
        // The ray is 0.3 units long; with _speed 5 at 60 fps each frame moves about 0.083 units,
        // so the ray meets the ground a few frames before the pivot would.
        RaycastHit2D groundcheck = Physics2D.Raycast(transform.position, Vector2.down, .3f, _groundLayer.value);
        Debug.DrawRay(transform.position, Vector2.down *.3f, Color.green);
        if (groundcheck.collider != null)
        {
            // This trigger is set on every grounded frame, not only on the frame of landing.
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
