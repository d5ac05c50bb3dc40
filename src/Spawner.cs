/*
 * Four and a half seconds after Start, SpawnerDelay creates one big meteor and starts three
 * coroutines. One coroutine spawns small meteors at the _segundosMeteorito interval. Another
 * spawns power-ups, and the third is a chain that keeps shortening the meteor interval. All of
 * them share the _courutineisPaused flag. SpawnerStopEnemies sets that flag and stops the chain,
 * and SpawnerPlay clears it after 1.7 seconds and restarts the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField] private float _segundosIncremento;
    [SerializeField] private float _segundosMeteorito;


    [Header("Meteoritos por Nivel")]
    [SerializeField] private GameObject[] _meteorPequeño;
    [SerializeField] private GameObject[] _meteorGrande;

    [Header("PowerUps por Nivel")]
    [SerializeField] private GameObject[] _powerUp;

    private bool _courutineisPaused;
    private Coroutine _ordenarIncremento;
    [Header("Caractaristicas Spawner")]
    [SerializeField] private float _segundosPowerUpPe = 1.8f;
    [SerializeField] private float _segundosPowerUpWe = 1.8f;
    [SerializeField] private float _segundosPowerUpEf = 1.8f;

    [Header("Velocidad Meteoritos Pequeños")]
    [SerializeField] private float _segundosMeteoritoActualizado = 1.8f;


    // Start is called before the first frame update
    void Start()
    {
        // The working interval starts from the Inspector value of _segundosMeteoritoActualizado,
        // which replaces whatever _segundosMeteorito held.
        _segundosMeteorito = _segundosMeteoritoActualizado;
        _courutineisPaused = false;
        Invoke("SpawnerDelay", 4.3f);
    }

    private void SpawnerDelay()
    {
        // An int Random.Range excludes its upper bound, so only index 0 or 1 is picked, and
        // _meteorGrande needs at least two entries.
        int _randomMeteor = Random.Range(0, 2);
        Instantiate(_meteorGrande[_randomMeteor]); //Crea al dragon que se encuentra en la misma escena del universo
        StartCoroutine(SmallmeteorsSpawn());
        StartCoroutine(PowerUps());
        _ordenarIncremento = StartCoroutine(OrdenarIncremento());
    }

    private IEnumerator SmallmeteorsSpawn() //crea metoritoso pequeño luego de un tiempo determindao y de forma random
    {

        while (true)
        {
            // The index is drawn before any pause is waited out, so the first meteor after
            // resuming is the one chosen before the pause.
            int _randomMeteor = Random.Range(0, _meteorPequeño.Length);
            // While paused, the coroutine yields every frame without spawning and checks the flag
            // again each frame.
            while (_courutineisPaused)
            {
                yield return null;
            }
            if (!_courutineisPaused)
            {
                Instantiate(_meteorPequeño[_randomMeteor]);
                yield return new WaitForSeconds(_segundosMeteorito);
            }
           
        }
    }

    private IEnumerator PowerUps()
    {

        while (true)
        {
            // The inner loop never ends, so this first wait happens once. After it, power-ups
            // follow every _segundosPowerUpPe seconds.
            yield return new WaitForSeconds(_segundosPowerUpPe);
            while (true)
            {
                int _randomPowerUp = Random.Range(0, _powerUp.Length);
                while (_courutineisPaused)
                {
                    yield return null;
                }
                if (!_courutineisPaused)
                {
                    // Power-ups appear at a random x between -4.95 and 4.95, at height 11.3.
                    Instantiate(_powerUp[_randomPowerUp], new Vector2(Random.Range(-4.95f, 4.95f), 11.3f), Quaternion.identity);
                    yield return new WaitForSeconds(_segundosPowerUpPe);
                }
            }
        }

    }

    public void SpawnerStopEnemies()
    {
        _courutineisPaused = true;
        // Stopping the chain keeps the spawn interval fixed during the pause. The spawn coroutines
        // keep running but sit idle on the flag.
        StopCoroutine(_ordenarIncremento);
    }

    public void SpawnerPlay() //resetea la program
    {
        // For 1.7 seconds after this call, spawning stays paused.
        Invoke("SpawnerPlayDelay", 1.7f);
    }
    public void SpawnerPlayDelay()
    {
       
        _courutineisPaused = false;
        // Starts the speed-up chain again after a pause, since the pause stopped it.
        _ordenarIncremento = StartCoroutine(OrdenarIncremento());
    }
    /// <summary>
    /// Each run waits one _segundosIncremento period and speeds spawning up once.
    /// IncrementandoVelocidad then starts a fresh run, so the effect is a chain rather than a loop.
    /// </summary>
    private IEnumerator OrdenarIncremento()
    {
        if (!_courutineisPaused)
        {
            yield return new WaitForSeconds(_segundosIncremento); // cada determinado tiempo aumneta la velocida de spawneo de meteortios
            IncrementandoVelocidad();
        }
        else if (_courutineisPaused)
        {
            yield return null;
        }
    }



    private void IncrementandoVelocidad()
    {
            // Each step multiplies the interval by 0.98. From 1.8 seconds it goes to 1.764, then
            // to about 1.729, with no lower limit.
            float _incrementandoVelocidad = _segundosMeteoritoActualizado *0.98f;
            _segundosMeteoritoActualizado = _incrementandoVelocidad;
            // SmallmeteorsSpawn picks up the new interval only at its next wait, because the
            // current WaitForSeconds was already created.
            _segundosMeteorito = _segundosMeteoritoActualizado;
            _ordenarIncremento = StartCoroutine(OrdenarIncremento());
    }
}
