/*
 * Replaces this object with an explosion effect at its position when DestroyTimeOut is called.
 */
using UnityEngine;

public class AutoDestroyPlataforma : MonoBehaviour
{
    [SerializeField] private GameObject _smallExplosionTimeOut;

    public void DestroyTimeOut()
    {
        GameObject smallExplosionTimeOut = Instantiate(_smallExplosionTimeOut, transform.position, Quaternion.identity);
        // The effect clone removes itself after 3.7 seconds.
        Destroy(smallExplosionTimeOut, 3.7f);
        Destroy(gameObject);
    }

}
