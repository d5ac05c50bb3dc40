using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class CSpawner : MonoBehaviour
{
    //Variables para instanciar el Moai, Se generó para que sea de manera aleatoria las posiciones,
    //por eso también se tuvo que hacer en un principio con una lista
    [Header("Challenge 1, Moai")]
    [SerializeField] private List<ChallengeWaveConfig> _wavesPrices;
    [SerializeField] private int _startingWave;
    [SerializeField] private GameObject _tornadoEffectObject;
    public ParticleSystem _tornadoEffect;
    [SerializeField] private GameObject _moai;
    [SerializeField] private float _moaiMinX;
    [SerializeField] private float _moaiMinY;
    [SerializeField] private float _moaiMaxX;
    [SerializeField] private float _moaiMaxY;

    //Variables para instanciar los premios de la Challenge2 'Lluvia', donde el jugador debe evitar
    //las bombas y recoger los premios, se involuvraron dos listas, para hacer aparecer unos premios
    //mejores que otros, y se variables de los tiempos entre el spawn de dichos premios.
    [Header("Challenge 2, Lluvia")]
    [SerializeField] private GameObject[] _pricesChallenge2;
    [SerializeField] private GameObject[] _pricesChallengePU2;
    [SerializeField] private float _segundosSpawnChallenge2 = 1.8f;
    [SerializeField] private float _segundosSpawnPUChallenge2 = 2.7f;

    //Variables que se usan para hacer aparecer el Challenge3 'Diana': las tres plataformas
    //y el buho.
    [Header("Challenge 3, Diana")]
    [SerializeField] private GameObject _plataformaAlta;
    [SerializeField] private GameObject _plataformaMedia;
    [SerializeField] private GameObject _plataformaBaja;
    [SerializeField] private GameObject _buo;

    //variables de programador.
    [Header("Proframación")]
    bool _isChallengeActive;

    // Start is called before the first frame update
    void Start()
    {
        // Start is also re-invoked by name from StopPriceSapwner, so setting the flag here ends
        // the cleanup window that the stop opened.
        _isChallengeActive = true;
        _tornadoEffect.Stop();
        // The tornado object is hidden only if no moai challenge has started its effect again when
        // this 3.7 s timer fires.
        Invoke("DeactivateGameObjectTornado", 3.7f);
    }

    // Update is called once per frame
    void Update()
    {
        // Both cleanups do nothing while a challenge is active. While it is not, they search by
        // tag every frame, so DestroyTimeOut can be called again on the same object on later
        // frames until it is gone.
        DestroyNormalPricesTimeOut();
        DestroyLluviaPricesTimeOut();
    }

    //Son los stops de los desafios, que se activan al finalizar cada uno de los desafios, lo que hace
    //que se deten todos los spaewns de los prefabs que estan en este codigo.
    public void StopPriceSapwner()
    {
        // This ends the endless spawn loops of challenges 1 and 2. Pending Invoke calls are not
        // cancelled by it.
        StopAllCoroutines();
        _isChallengeActive = false;
        // This is called by string, so renaming Start breaks it without a compile error. The
        // cleanup runs during the 2 s before this restart.
        Invoke("Start", 2f);
    }

    private void DeactivateGameObjectTornado()
    {
        if (!_tornadoEffect.isPlaying)
        {   
            _tornadoEffectObject.SetActive(false);
        }
    }

    //Son dos ciclos 'foreach' que recogen los tags de los prefabs que no han sido tocados o recogidos
    //y se activan cuando el desafio finaliza, siendo parte de la optimizacion, pues evita que estos
    //prefabs queden en el juego por un largo tiempo.
    public void DestroyNormalPricesTimeOut()
    {   
        if (_isChallengeActive == false)
        {
            GameObject[] prices = GameObject.FindGameObjectsWithTag("Price");

            foreach (GameObject price in prices)
            {
                // Every object tagged "Price" must carry a Price component, otherwise this throws.
                price.GetComponent<Price>().DestroyTimeOut();
            }
        }
        if (_isChallengeActive == false)
        {
            GameObject[] moais = GameObject.FindGameObjectsWithTag("moai");
            
            foreach (GameObject moai in moais)
        
            {
                moai.GetComponent<moai>().DestroyTimeOut();
            }
        }
    }

    //Son cuatro ciclos 'foreach' que recogen los tags de los prefabs del Challenge2 que quedan en
    //el juego y se activan cuando el desafio finaliza.
    //Son parte de la optimización, pues evitan que estos prefabs queden en el juego por un largo tiempo.
    public void DestroyLluviaPricesTimeOut()
    {  
        if (_isChallengeActive == false)
        {
            GameObject[] pricesLluvia = GameObject.FindGameObjectsWithTag("GoodPriceLluvia");

            foreach (GameObject pricesLluvias in pricesLluvia)
            {
                pricesLluvias.GetComponent<PremioNuevo>().DestroyTimeOut();
            }

            GameObject[] pricesLluviaB = GameObject.FindGameObjectsWithTag("BadPriceLluvia");
            foreach (GameObject pricesLluviasB in pricesLluviaB)
            {
                pricesLluviasB.GetComponent<PremioNuevo>().DestroyTimeOut();
            }

            GameObject[] diablilloSpawner = GameObject.FindGameObjectsWithTag("DiablilloWayPoint");
            foreach (GameObject diablillos in diablilloSpawner)
            {
               // Waypoints are destroyed at once instead of through DestroyTimeOut.
               Destroy(diablillos);
            }
            
            GameObject[] pricesChallengePU = GameObject.FindGameObjectsWithTag("challengePU");
            foreach (GameObject pricesChallengePUs in pricesChallengePU)
            {
                pricesChallengePUs.GetComponent<PremioChallenge2>().DestroyTimeOut();
            }
        }   
    }

    //Logica para el Challenge1 (Moai).
    //Challenge1Delay activa el tornado y tras un momento llama a Challenge1Coroutine.
    //Challenge1Coroutine es donde se instancia el prefab del Moai donde se establece la posición del mismo.
    //Challenge1 y WavesinChallenge1 son ciclos de IEnumerator para generar aleatoriedad en cuando los prefabs que se trabajan en el Challenge1.
    public void Challenge1Delay()
    {   
        _isChallengeActive = true;
        // A stop within these 0.7 s does not cancel the Invoke, so the spawn loop still starts
        // afterwards.
        Invoke ("Challenge1Coroutine", 0.7f);
        _tornadoEffectObject.SetActive(true);
        _tornadoEffect.Play();
    }

    public void Challenge1Coroutine()
    {
        // The float Random.Range includes both bounds. Min must not exceed max on either axis.
        Vector2 _nuevaPosicion = new Vector2(Random.Range(_moaiMinX, _moaiMaxX), Random.Range(_moaiMinY, _moaiMaxY));
        Instantiate(_moai, _nuevaPosicion, Quaternion.identity);

        StartCoroutine(Challenge1());
    }

    IEnumerator Challenge1()
    {
        while (true)
        {
            // The int Random.Range excludes its maximum, so the index stays in 0..Count-1. An
            // empty list throws here.
            ChallengeWaveConfig _currentWave = _wavesPrices[Random.Range(0, _wavesPrices.Count)];
            // Each wave finishes before the next one is picked, so waves never overlap.
            yield return StartCoroutine(WavesinChallenge1(_currentWave));
        }
    }

    //El IEnumerator que instancia los premios de una oleada en el primer punto de su recorrido.
    IEnumerator WavesinChallenge1(ChallengeWaveConfig challengeWaveConfig)
    {
        {
            // The wait also follows the last prize. For example, 5 prizes with 0.5 s between them
            // keep the wave busy for 2.5 s.
            for (int _priceCount = 0; _priceCount < challengeWaveConfig.GetNumberofPrices(); _priceCount++)
            {
                // Each wave needs at least one waypoint.
                GameObject _newPrice = Instantiate(challengeWaveConfig.GetPrices(), challengeWaveConfig.GetWayPoints()[0].transform.position, Quaternion.identity);
                _newPrice.GetComponent<PricePathing>().SetWave(challengeWaveConfig);

                yield return new WaitForSeconds(challengeWaveConfig.GetTimeBetween());
            }
        }
    }


    //Aquí inicia el Challenge2 'Lluvia', donde al entrar a dicha escena se activa este método y llama dos
    //ciclos inumerator que es los que se encargan de realizar el spawn de los premios.
    public void Challenge2Delay()
    {
        _isChallengeActive = true;
        Invoke("Challenge2Coroutine", 0.7f);
    }

    public void Challenge2Coroutine()
    {
        // Both loops spawn at once and then run on their own periods. With 1.8 s and 2.7 s they
        // coincide every 5.4 s, after 3 normal and 2 PU prizes.
        StartCoroutine(SpawnRainChallenge2());
        StartCoroutine(SpawnRainChallengePU2());
    }

    //Se tiene un par de Ienumerator que recorren y escogen la lista que se le asigne dependiendo
    //de los valores que se tenga.
    private IEnumerator SpawnRainChallenge2()
    {
        while (true)
        {
            // An empty prefab array throws on the indexing below.
            int _randomPrice = Random.Range(0, _pricesChallenge2.Length);
            Instantiate(_pricesChallenge2[_randomPrice], new Vector3(Random.Range(-4.95f, 4.95f), 11.3f, -0.2f), Quaternion.identity);
            yield return new WaitForSeconds(_segundosSpawnChallenge2);
        }
           
    }

    private IEnumerator SpawnRainChallengePU2()
    {
       while (true)
        {
            int _randomPricesPU = Random.Range(0, _pricesChallengePU2.Length);
            Instantiate(_pricesChallengePU2 [_randomPricesPU], new Vector3(Random.Range(-4.95f, 4.95f), 11.3f, -0.2f), Quaternion.identity);
            yield return new WaitForSeconds(_segundosSpawnPUChallenge2);
        }
    }

    //Aquí inicia el Challenge3 'Diana', donde se instancian las tres plataformas y el buho.
    public void Challenge3()
    {   
        _isChallengeActive = true;
        GameObject _plataformaSpawnedAlta = Instantiate(_plataformaAlta, transform.position, Quaternion.identity);
        GameObject _plataformaSpawnedMedia = Instantiate(_plataformaMedia, transform.position, Quaternion.identity);
        GameObject _plataformaSpawnedBaja = Instantiate(_plataformaBaja, transform.position, Quaternion.identity);
        GameObject _buoSpawned = Instantiate(_buo, new Vector2 (0f, 5.75f), Quaternion.identity);
        
    }
    
    //Destruye el buho y las plataformas del Challenge3.
    public void DeactivateChallenge3()
    {
        // This finds only one Buo and throws if there is none. Calling Challenge3 twice leaves an
        // extra owl behind.
        FindObjectOfType<Buo>().DestroyTimeOut();
        GameObject[] plataformas = GameObject.FindGameObjectsWithTag("Plataforma");
        foreach (GameObject plataforma in plataformas)
        { 
           plataforma.GetComponent<AutoDestroyPlataforma>().DestroyTimeOut();
        }
    }
}
