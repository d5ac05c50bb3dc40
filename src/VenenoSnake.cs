/*
 * Runs a falling hazard whose speed is drawn once in Start from [_minspeed, _maxspeed]. Projectile
 * hits lower its resistance with an explosion and a camera shake. It removes itself below y =
 * −11.3, or when resistance reaches zero, in which case it leaves a _pistaEffect behind.
 */
using UnityEngine;

public class venenoSnake : MonoBehaviour
{
    [SerializeField] private float _resistencia;
    [SerializeField] private float _minspeed;
    [SerializeField] private float _maxspeed;
    [SerializeField] private GameObject _pistaEffect;
    private float _randomSpeed;
    [SerializeField]private GameObject _smallExplosionEffect;
    private CameraEffects _shake;
    private bool _pauseON;
    void Start()
    {
        
        _randomSpeed = Random.Range(_minspeed, _maxspeed);
        _shake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();

    }

    void Update()
    {
        // Once PauseOn sets the flag, nothing in this class clears it. Limits and the resistance
        // check still run each frame.
        if(!_pauseON)
            Move();
        Limits();
        Destroy();
    }

    private void Limits()
    {

        if( transform.position.y <= -11.3f)
        {
            Destroy(this.gameObject);
        }
    }


    private void Move()
    {
        transform.Translate(Vector2.down * _randomSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        DamageDealer damageDealer = other.gameObject.GetComponent<DamageDealer>(); 

        if(other.gameObject.tag == "projectile")
        {
            _resistencia -= damageDealer.GetDamage(); 
            Destroy(other.gameObject);

            GameObject exp = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            _shake.CameraShake();
            Destroy(exp, 3.7f);
            
        }
    }

    private void Destroy()
    {
        if(_resistencia <= 0)
        {
            Destroy(this.gameObject);
            // Object.Destroy takes effect at the end of the frame, so transform.position is still
            // valid here.
            Instantiate(_pistaEffect, transform.position, Quaternion.identity); 
        }
    }

    public void PauseOn()
    {
        _pauseON = true;
    }

}
