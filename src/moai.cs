using UnityEngine;

public class moai : MonoBehaviour
{
    [Header("GENERAL")]
    [SerializeField] float _resistencia;//Resistencia del enemigo
    [SerializeField] float _speed;//Velocidad de la nave
    [SerializeField] float _startWaitTime;//Tiempo de espera que toma al momento de llegar a un punto.
    float _waitTime;//Se utiliza para no sobresobreescribir el _startWaitTime.



    [Header("PROGRAMACION")]
    [SerializeField] GameObject _smallExplosionEffect;
    [SerializeField] GameObject _smallExplosionTimeOut;
    [SerializeField] Transform _wayPoint;//punto que se generara cada que la nave llegue al posicion en la que debe dirigirse
    
    [SerializeField] float _minX, _minY, _maxX, _maxY;//Min y Max para poder establecer un rango donde el wayPoint puede generarse
    [SerializeField] Animator _moaiAnim;
    // Start is called before the first frame update
    void Start()
    {
        _waitTime = _startWaitTime;

        // Random.Range on floats includes both limits, so the waypoint lands anywhere in the
        // rectangle from _minX,_minY to _maxX,_maxY.
        _wayPoint.position = new Vector2(Random.Range(_minX, _maxX), Random.Range(_minY, _maxY));
    }

    // Update is called once per frame
    void Update()
    {
        Move();
        Die();
    }
    void Move()
    {


        transform.position = Vector2.MoveTowards(transform.position, _wayPoint.position, _speed * Time.deltaTime);
        // The wait counts down only while within 0.2 units, so the enemy idles about
        // _startWaitTime seconds at each point before picking a new one.
        if (Vector2.Distance(transform.position, _wayPoint.position) < 0.2f)//Si la distancia entre la nave y el Punto es menor a 0.2f
        {
            if (_waitTime <= 0)
            {
                _wayPoint.position = new Vector2(Random.Range(_minX, _maxX), Random.Range(_minY, _maxY));//Crea una nueva ruta de navegacion que puede ir de entre un rango minimo y maximo establecido en el script.
                _waitTime = _startWaitTime;


            }
            else
            {
                _waitTime -= Time.deltaTime;
            }

        }



    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        DamageDealer damageDealer = other.gameObject.GetComponent<DamageDealer>();
        



        if (other.gameObject.tag == "projectile")
        {
            // Each projectile hit grows x and y by 0.12; from scale 1, five hits give 1.6.
            transform.localScale += new Vector3(0.12f, 0.12f);
            _moaiAnim.SetTrigger("Attacked");


            // The projectile is destroyed at frame end, so its position is still valid for the
            // explosion below.
            Destroy(other.gameObject);
            GameObject explosion = Instantiate(_smallExplosionEffect, other.transform.position, Quaternion.identity);
            Destroy(explosion, 3.7f);

        }
    }

    void Die()
    {
        if (_resistencia <= 0)

        {

            Destroy(gameObject);
        }
    }

    public void DestroyTimeOut()
    {
        
            GameObject explosion = Instantiate(_smallExplosionTimeOut, transform.position, Quaternion.identity);
            Destroy(explosion, 3.7f);

            Destroy(gameObject);

        

    }
}
