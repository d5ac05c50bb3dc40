/*
 * A stationary target whose Update only checks whether projectile hits have drained _resistencia
 * to zero. When they have, the Player gets _munitionValue as challenge munition, the munition
 * effects play, and MusicPlayer plays PriceBuenoC1 or PriceMaloC1 depending on _goodPrice. A good
 * price touched by an object tagged "moai" is removed without reward, with a timeout explosion at
 * the moai's position and a camera shake. DestroyTimeOut is public for outside callers.
 */
using UnityEngine;

public class Price : MonoBehaviour
{
    [SerializeField]
    private float _resistencia = 100;
    [SerializeField]
    private GameObject _smallExplosionEffect;
    [SerializeField]
    private GameObject _smallExplosionTimeOut;
    [SerializeField]
    private int _munitionValue = 50;
    [SerializeField]
    private bool _goodPrice;
    [SerializeField]
    private GameObject _munitionEffect;

    private CameraEffects _shake;

    // Start is called before the first frame update
    void Start()
    {
        _shake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();
    }

    // Update is called once per frame
    void Update()
    {
        Destroy();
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
        // Only good prices react to a moai; bad ones ignore it.
        if (other.gameObject.tag == "moai")
        {
            if(_goodPrice)
            {
                GameObject explosion = Instantiate(_smallExplosionTimeOut, other.transform.position, Quaternion.identity);
                _shake.CameraShake();
                Destroy(explosion, 3.7f);
                Destroy(this.gameObject);
            }  
        }
    }

    /// <summary>
    /// Public, so other code can call it, but it acts only once resistance is at or below zero.
    /// </summary>
    public void Destroy()
    {
        if (_resistencia <= 0)
        {
            FindObjectOfType<Player>().AddMunitionChallenge(_munitionValue);
            FindObjectOfType<GameSession>().EfectoMunition();
            Instantiate(_munitionEffect, transform.position, Quaternion.identity);
            // The reward comes from _munitionValue either way; _goodPrice only picks which sound
            // plays.
            if(_goodPrice)
            {
                FindObjectOfType<MusicPlayer>().PriceBuenoC1();
            }
            else if (_goodPrice == false)
            {
                FindObjectOfType<MusicPlayer>().PriceMaloC1();
            }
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
