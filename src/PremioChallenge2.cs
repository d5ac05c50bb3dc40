/*
 * A prize that falls each frame unless a 0.518-unit downward ray hits the ground layer, in which
 * case it sets the "Grounded" trigger and stays put. Projectiles drain _resistencia, and it is
 * removed at zero with no reward. When the player touches it, GameSession's munition effect, a
 * munition effect object and MusicPlayer's PriceBuenoC1 are triggered, and the Player gets
 * _munitionValue added as challenge munition before the object is removed. DestroyTimeOut is
 * public for outside callers and leaves an explosion effect that is cleaned up after 3.7 seconds.
 */
using UnityEngine;

public class PremioChallenge2 : MonoBehaviour
{
    [SerializeField]
    private int _munitionValue;

    [SerializeField]
    private float _resistencia = 200;
    [SerializeField]
    private float _speed = 5f;
    [SerializeField]
    private GameObject _smallExplosionEffect;
    [SerializeField]
    private GameObject _smallExplosionTimeOut;
    [SerializeField]
    private GameObject _munitionEffect;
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
        Move();
        Limits();
        Destroy();
        // Grounded runs last, so the flag it sets decides whether Move translates the object in
        // the next frame.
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
         // Looked up for every trigger, but read only in the projectile branch.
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
            FindObjectOfType<GameSession>().EfectoMunition();
            // Destroy takes effect at the end of the frame, so transform.position is still valid
            // for spawning the effect here.
            Instantiate(_munitionEffect, transform.position, Quaternion.identity);
            FindObjectOfType<MusicPlayer>().PriceBuenoC1();
            FindObjectOfType<Player>().AddMunitionChallenge(_munitionValue);
            Destroy(this.gameObject);
        }

        if(other.gameObject.tag == "Surface")
        {
           // Landing only starts a 4-second countdown; a player touch or a projectile kill inside
           // that window removes the object sooner.
           Destroy(this.gameObject, 4);
        }
    }

    void Grounded()
    {
        // The 0.518-unit ray decides when falling stops; the debug ray drawn below it has the same
        // length.
        RaycastHit2D groundcheck = Physics2D.Raycast(transform.position, Vector2.down, .518f, _groundLayer.value);
        Debug.DrawRay(transform.position, Vector2.down *.518f, Color.green);
        if (groundcheck.collider != null)
        {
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
            // Running out of resistance removes the prize without the munition reward that player
            // contact gives.
            Destroy(this.gameObject);
        }
    }

    public void DestroyTimeOut()
    {
        GameObject explosion = Instantiate(_smallExplosionTimeOut, transform.position, Quaternion.identity);
        Destroy(explosion, 3.7f);
        Destroy(this.gameObject);
    }
}
