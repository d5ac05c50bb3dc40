using UnityEngine;

/// <summary>
/// Decorative floor that only destroys small meteors with effects, with no resistance or score.
/// </summary>
public class SurfaceDeco : MonoBehaviour
{
    [SerializeField] private GameObject _smallExplosionEffect;
    [SerializeField] private GameObject _expEffect;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    private void OnTriggerEnter2D(Collider2D other) //cuando el rayo de piso detecta un objeto con el tag pequeño meteoro se destruye y se genera un efecto de explosion
    {
        DamageDealer damageDealer = other.gameObject.GetComponent<DamageDealer>();
        // The second effect sits 0.25 units below the meteor's contact point.
        Vector3 extraDestrution = new Vector3(other.transform.position.x, other.transform.position.y - 0.25f, other.transform.position.z);
        if (other.gameObject.tag == "SmallMeteor")
        {
            Destroy(other.gameObject);
            GameObject smallexplosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            GameObject expsample = Instantiate(_expEffect, extraDestrution, Quaternion.identity);
            Destroy(smallexplosion, 3.7f);
            Destroy(expsample, 1.5f);
        }
    }
}
