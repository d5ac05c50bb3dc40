using UnityEngine;

public class BolcanoSurface : MonoBehaviour
{
   
    [SerializeField] private GameObject _smallExplosionEffect;
    private CameraEffects _shake;

    // Start is called before the first frame update
    void Start()
    {
        _shake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only meteors tagged "SmallMeteor" trigger the effect; the meteor itself is left alone
        // here.
        if(other.gameObject.tag == "SmallMeteor")
        {
            GameObject explosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            // Needs the "CameraEffects" tagged object found in Start.
            _shake.CameraShake();
            Destroy(explosion, 3.7f);
        }
    }
}
