/*
 * Wraps the child Animator so the player script can set the move speed, trigger fire and death,
 * and force idle.
 */
using UnityEngine;


public class PlayerAnimation : MonoBehaviour
{
    private Animator _anim;


    void Start()
    {
        _anim = GetComponentInChildren<Animator>();
    }

    #region Controlador_animaciones
    public void Move( float move)
    {
        // Uses the absolute value, so leftward moves drive the same speed parameter.
        _anim.SetFloat("Move", Mathf.Abs(move));
    }

    public void Fire()
    {
        _anim.SetTrigger("Fire");
    }

    public void ForceIdle()
    {
        _anim.SetTrigger("Idle");
        _anim.SetFloat("Move", 0);
    }

    public void Die()
    {
        _anim.SetTrigger("Die");
    }
    #endregion
}
