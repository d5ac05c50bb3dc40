/*
 * A prize that falls at a constant _fallOutSpeed with no ground check, and rewards the player only
 * when shot down. Projectiles lower _resistencia. Once it reaches zero, the Player gets
 * _munitionValue as challenge munition, GameSession's munition effect and the PriceBuenoC1 sound
 * play, and a munition effect is spawned. Falling to the per-instance _limits height goes through
 * DestroyTimeOut instead, which leaves a timeout explosion. Only projectile triggers are handled.
 */
using UnityEngine;

public class PremioNuevo : MonoBehaviour
{
    [Header("GENERAL")]
    [SerializeField]
    private float _resistencia;
    [SerializeField]
    private int _munitionValue;
    [SerializeField]
    private GameObject _munitionEffect;
    [SerializeField]
    private float _limits;

    [Header("FALLING OUT")]
    [SerializeField]
    private float _fallOutSpeed;
    [SerializeField]
    private GameObject _smallExplosionEffect;

    [Header("PROGRAMACION")]
    [SerializeField]
    private GameObject _smallExplosionTimeOut;

    private CameraEffects _shake;

    void Start()
    {
        _shake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();
    }

    // Update is called once per frame
    void Update()
    {
        FallOut();
        Limits();
        Destroy();
    }

    void Limits()
    {
       

        // The cutoff height is set per instance; dropping past it counts as a timeout rather than
        // a loss without effect.
        if (transform.position.y <= _limits)
        {
            DestroyTimeOut();
        }
    }

    void FallOut()
    {
        transform.Translate(Vector2.down * _fallOutSpeed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        DamageDealer dmgdealer = other.gameObject.GetComponent<DamageDealer>();

        if (other.gameObject.tag == "projectile")
        {
            // Each projectile is destroyed on hit, so it lowers resistance once.
            _resistencia -= dmgdealer.GetDamage();
            Destroy(other.gameObject);

            GameObject explosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            _shake.CameraShake();
            Destroy(explosion, 3.7f);
        }
    }

    void Destroy()
    {
        if (_resistencia <= 0)
        {
            // This is checked once per Update and the object is gone after this frame, so the
            // reward is given once even when several hits land in one frame.
            FindObjectOfType<Player>().AddMunitionChallenge(_munitionValue);
            FindObjectOfType<GameSession>().EfectoMunition();
            FindObjectOfType<MusicPlayer>().PriceBuenoC1();
            Instantiate(_munitionEffect, transform.position, Quaternion.identity);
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
