/*
 * After a one-second delay, spawns a random prefab from _meteorPequeño every _segundosMeteorito
 * seconds for as long as the object exists. There is no pause and no speed-up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnerDeco : MonoBehaviour
{
    [SerializeField] private GameObject[] _meteorPequeño;
    [SerializeField] private float _segundosMeteorito = 1.8f;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("StartDecoDelay", 1f);
    }

    private void StartDecoDelay()
    {
        StartCoroutine(SmallmeteorsSpawn());
    }

    private IEnumerator SmallmeteorsSpawn()
    {

        while (true)
        {
            // The array must not be empty, since the upper bound of the int range is excluded.
            int _randomMeteor = Random.Range(0, _meteorPequeño.Length);
       
            Instantiate(_meteorPequeño[_randomMeteor]);
            yield return new WaitForSeconds(_segundosMeteorito);

        }
    }

}
