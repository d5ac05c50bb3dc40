using UnityEngine;

/// <summary>
/// Small meteor that players shoot; it loses resistance per hit and awards its score once
/// resistance reaches zero.
/// </summary>
public class SmallMeteor : MonoBehaviour
{
    [SerializeField] private GameObject _smallExplosionEffect;
    [SerializeField] private GameObject _scoreEffect;
    [HideInInspector] public bool _meteorDestroyed; //Cuando el meteorito se destruye, genera un efecto de color que cae a la piso, para que solo genere 
    private CameraEffects _shake;

    [SerializeField] private float _resistencia = 200f;
    [SerializeField] private int _scoreValue = 100;

    void Start()
    {
        _shake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();
        _meteorDestroyed = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The death check runs every frame, so a hit that brings resistance to zero is handled on
        // the next Update.
        Destroy();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        DamageDealer damageDealer = other.gameObject.GetComponent<DamageDealer>();



        if (other.gameObject.tag == "projectile") // cuando un proectil el toca, resta la experiencia del proyectil a la resistencia del meteorito y desstruye el proyectil, crea un ex{losion y hace shake de camara
        {
            // Assumes every "projectile" carries a DamageDealer; without one this throws.
            _resistencia -= damageDealer.GetDamage();
            Destroy(other.gameObject);
            GameObject smallexplosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            _shake.CameraShake();
            Destroy(smallexplosion, 3.7f);
        }
    }

    public void Destroy()
    {
        // Example: with 200 resistance and projectiles dealing 50, the fourth hit destroys the
        // meteor and adds 100 points.
        if (_resistencia <= 0)
        {
            FindObjectOfType<GameSession>().AddScore(_scoreValue);
            _meteorDestroyed = true;
            Instantiate(_scoreEffect, transform.position, Quaternion.identity);
            // Destroying the object here stops Update from running again, so the score is added
            // only once.
            Destroy(this.gameObject);
        }
    }
}
