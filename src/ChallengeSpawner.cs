/*
 * Spawns collectible price objects during challenges in two patterns. Challenge1Delay waits 0.7 s,
 * then runs the configured waves in order from a random start index to the end of the list. Each
 * wave instantiates its count of prefabs at the first waypoint and passes the config to
 * PricePathing. Challenge2Delay waits 0.7 s, then drops random prefabs from above without end.
 * StopPriceSapwner ends either pattern by stopping all coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChallengeSpawner : MonoBehaviour {

    [Header("Challenge Waves por Nivel")]
    [SerializeField] private List<ChallengeWaveConfig> _wavesPrices;
    private bool _isChallengeSpawnerON;
    [SerializeField] private int _startingWave;

    [SerializeField] private GameObject[] _pricesChallenge2;
    [SerializeField] private float _segundosSpawnChallenge2 = 1.8f;

    private void Start() {
        _isChallengeSpawnerON = false;
    }

    private void Update() {

        

    }
    public void StopPriceSapwner() {

        _isChallengeSpawnerON = false;
        StopAllCoroutines();
    }
    
    public void Challenge1Delay() {
        Invoke("Challenge1Coroutine", 0.7f);
    }
    public void Challenge1Coroutine() {
        _isChallengeSpawnerON = true;
        StartCoroutine(Challenge1());
    }
    IEnumerator Challenge1() {
        
        
            // The start index is 0 to 2; the waves from there to the end of the list run in order.
            int _randomStartWave = Random.Range(0, 3); 
            _startingWave = _randomStartWave;
            for (int _waveIndex = _startingWave; _waveIndex < _wavesPrices.Count; _waveIndex++) {
                var _currentWave = _wavesPrices[_waveIndex];
                yield return StartCoroutine(WavesinChallenge1(_currentWave));
            }
        
        
    }
    IEnumerator WavesinChallenge1(ChallengeWaveConfig challengeWaveConfig) {
        // GetPrices picks a random prefab for each spawn, so one wave can mix prefabs. A count of
        // 0 spawns nothing.
        for (int _priceCount = 0; _priceCount < challengeWaveConfig.GetNumberofPrices(); _priceCount++) {

            var _newPrice = Instantiate(challengeWaveConfig.GetPrices(), challengeWaveConfig.GetWayPoints()[0].transform.position, Quaternion.identity);
            _newPrice.GetComponent<PricePathing>().SetWave(challengeWaveConfig);
            yield return new WaitForSeconds(challengeWaveConfig.GetTimeBetween());
        }
    }


//----------------
//PRECIOS CHALLENGE 2
//----------------
    public void Challenge2Delay() {
        _isChallengeSpawnerON = true;
        Invoke("Challenge2Coroutine", 0.7f);
    }
    public void Challenge2Coroutine() {
        StartCoroutine(SpawnRainChallenge2());
    }

    IEnumerator SpawnRainChallenge2() {
        // Loops until StopPriceSapwner stops the coroutines.
        while (true) {
            // The index is 0 to 4, so _pricesChallenge2 needs at least five entries. X is random
            // from -4.95 to 4.95, and Y is fixed at 11.3.
            int _randomPrice = Random.Range(0, 5);
            Instantiate(_pricesChallenge2[_randomPrice], new Vector2(Random.Range(-4.95f, 4.95f), 11.3f), Quaternion.identity);
            yield return new WaitForSeconds(_segundosSpawnChallenge2);
        }
    }
}
