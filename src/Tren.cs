/*
 * Keeps the train animation object active in repeated 47-second cycles, starting a new cycle as
 * soon as each one ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tren : MonoBehaviour
{
    [SerializeField]private GameObject _animacionTren;

    // Start is called before the first frame update
    void Start()
    {
        _animacionTren.SetActive(false);
        TrigerAnimacion();
    }

    private void TrigerAnimacion()
    {
        StartCoroutine(AnimacionTren());
    }

    private IEnumerator AnimacionTren()
    {
        _animacionTren.SetActive(true);
        yield return new WaitForSeconds(47f);
        // The next cycle turns the object on again in the same frame, so there is no visible gap
        // between cycles.
        _animacionTren.SetActive(false);
        TrigerAnimacion();
    
    }
}
