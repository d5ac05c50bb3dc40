/*
 * Drives a falling pickup that drops at a fixed speed until a short downward raycast finds ground,
 * then plays a landing trigger and stops moving. Projectiles wear down its resistance until it is
 * destroyed. Touching the player calls the time controller's DoSlowMotion and removes the pickup,
 * and touching a surface schedules its removal four seconds later.
 */
using UnityEngine;

public class EffectsPowerUps : MonoBehaviour
{
    [SerializeField]
    private GameObject _smallExplosionEffect;
    [SerializeField]
    private LayerMask _groundLayer;
    public Animator _PowerUpAnimator;
    [SerializeField]
    private float _resistencia = 200;
    [SerializeField]
    private float _speed = 5f;

    private bool _grounded;
    private CameraEffects _shake;

    public TimeController _timeController;

    void Start()
    {
        _shake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();
    }

    /// <summary>
    /// Grounded runs last, so the ground check made in this frame decides whether Move drops the
    /// pickup in the next frame.
    /// </summary>
    void Update()
    {
        Move();
        Limits();
        Destroy();
        Grounded();
    }

    private void Limits()
    {
        if(transform.position.y <= -11.3f)
        {
            Destroy(gameObject);
        }
    }

    private void Move()
    {
        if (!_grounded)
        {
            transform.Translate(Vector2.down * _speed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Each projectile subtracts its damage. With the default 200 and a damage of 50, the
        // fourth hit brings it to 0, and Destroy removes the pickup on the next Update.
        if (other.gameObject.tag == "projectile")
        {
            DamageDealer _damageDealer = other.gameObject.GetComponent<DamageDealer>();
            _resistencia -= _damageDealer.GetDamage();
            Destroy(other.gameObject);
            GameObject _explosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            _shake.CameraShake();
            Destroy(_explosion, 3.7f);
        }

        if (other.gameObject.tag == "Player")
        {
            _timeController.DoSlowMotion();
            Destroy(gameObject);
        }

        if (other.gameObject.tag == "Surface")
        {
            Destroy(gameObject, 4);
        }
    }

    private void Grounded()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, .3f, _groundLayer.value);
        Debug.DrawRay(transform.position, Vector2.down * .3f, Color.green);

        // While the pickup stays on ground, the Grounded trigger is set again every frame.
        if (hit.collider != null)
        {
            _PowerUpAnimator.SetTrigger("Grounded");
            _grounded = true;
        }
        else
        {
            _grounded = false;
        }
    }

    private void Destroy()
    {
        if (_resistencia <= 0)
        {
            Destroy(gameObject);
        }
    }
}
