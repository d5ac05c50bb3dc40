/*
 * Fires the "Shake" trigger on the assigned Animator whenever Tembleque is called.
 */
using UnityEngine;

public class textoTembleque : MonoBehaviour
{
    [SerializeField] private Animator _anim;

    public void Tembleque()
    {
        _anim.SetTrigger("Shake");
    }
}
