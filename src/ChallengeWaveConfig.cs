/*
 * Asset describing one challenge wave for ChallengeSpawner and PricePathing. It holds a prefab
 * pool, a path object whose children are the waypoints, spawn spacing, speed and spawn count.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Challenge Wave Config")]
public class ChallengeWaveConfig : ScriptableObject {

   [SerializeField] GameObject[] _prices;
   [SerializeField] GameObject _pathWave;
   [SerializeField] float _timeBetweenSpawns;
   [SerializeField] float _spawnRandomFactor;
   [SerializeField] float _moveSpeed;
   [SerializeField] int _mumberOfPrices;

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so any element can be picked. The array
    /// must not be empty.
    /// </summary>
    public GameObject GetPrices() {
        return _prices[Random.Range(0, _prices.Length)];
    }
    /// <summary>
    /// Waypoints are the path object's direct children in hierarchy order, in a new list built on
    /// each call.
    /// </summary>
    public List<Transform> GetWayPoints() {
        var _waypoints = new List<Transform>();
        foreach (Transform child in _pathWave.transform) {
            _waypoints.Add(child);
        }
        return _waypoints;
    }
    public float GetTimeBetween() {
        return _timeBetweenSpawns;
    }
    public float GetSpawnRandomTime() {
        return _spawnRandomFactor;
    }
    public float GetMoveSpeed() {
        return _moveSpeed;
    }
    public int GetNumberofPrices() {
        return _mumberOfPrices;
    }
}
