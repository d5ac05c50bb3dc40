/*
 * Tracks this object's resistance against meteors and ends the game when it runs out. Trigger hits
 * subtract each meteor's DamageDealer damage, spawn effects, shake the camera and update the fill
 * bar. Update checks resistance every frame. The player entering or leaving toggles the cat
 * animator's Light flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Biblioteca : MonoBehaviour
{
    [SerializeField] private GameObject _smallExplosionEffect;
    [SerializeField] private GameObject _papersExplosionEffect;

    public Canvas _biblioUI;
    public Image _resistenciaBar;
    
    private float _resistencia;

    [SerializeField] private float _startResistencia = 300.0f;

    public Animator _catAnim;
    private CameraEffects _shake;


    private void Start()
    {
        _shake = GameObject.FindGameObjectWithTag("CameraEffects").GetComponent<CameraEffects>();
        _resistencia = _startResistencia;
    }

    private void Update()
    {
        // Runs every frame, so resistance at zero or below ends the game on the next Update.
        Destroy();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        DamageDealer damageDealer = other.gameObject.GetComponent<DamageDealer>();

        // Papers and big-meteor explosions appear at this fixed world position, not where the
        // meteor hit.
        Vector3 pos2 = new Vector3(4.6f, -5.28f, 1.43f);

        if (other.gameObject.tag == "SmallMeteor")
        {
            Destroy(other.gameObject);
            GameObject smallExplosionEffect = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            GameObject papersExplosionEffect = Instantiate(_papersExplosionEffect, pos2, Quaternion.identity);

            _resistencia -= damageDealer.GetDamage();
            _biblioUI.enabled = true;
            // The fill shows the remaining fraction: a start of 300 minus 50 damage gives 250/300,
            // about 0.83.
            _resistenciaBar.fillAmount = _resistencia / _startResistencia;
            _shake.CameraShake();
            Destroy(smallExplosionEffect, 3.7f);
        }

        // A big meteor ends the game at once, whatever resistance remains, and the meteor itself
        // is not destroyed here.
        if (other.gameObject.tag == "BigMeteor")
        {
            GameObject bigExplosionEffect = Instantiate(_smallExplosionEffect, pos2, Quaternion.identity);
            _shake.CameraShake();
            _resistencia -= damageDealer.GetDamage();
            Destroy(bigExplosionEffect, 3.7f);
            FindObjectOfType<ManagerScenes>().GameOver();
        }

        if(other.gameObject.tag == "Player")
        {
            CatBright();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            CatDark();
        }
    }

    private void Destroy()
    {
        if (_resistencia <= 0.0f)
        {
            Destroy(gameObject);
            FindObjectOfType<ManagerScenes>().GameOver();
        }
    }

    public void CatBright()
    {
        _catAnim.SetBool("Light", true);
    }

    public void CatDark()
    {
        _catAnim.SetBool("Light", false);
    }
}
