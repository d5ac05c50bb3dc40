/*
 * Gives other scripts named entry points that fire animator triggers on the camera and a panel.
 * Callers such as meteors and surfaces can shake the camera or play start, back and game-over
 * animations without knowing the trigger names.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraEffects : MonoBehaviour
{

   public Animator _camAnim;
   public Animator _panelAnim;
   public GameObject _ButtonEffect;


    public void CameraShake()
    {
        _camAnim.SetTrigger("Shake");
    }

    public void GameOver()
    {
        _camAnim.SetTrigger("GameOverExplosion");
    }

    public void GameOverFall()
    {
        _camAnim.SetTrigger("GameOverFall");
    }

    public void CameraStart()
    {
        _ButtonEffect.SetActive(true);
        _camAnim.SetTrigger("Play");
        _panelAnim.SetTrigger("Play");

        // Invoke calls ButtonEffectoff by its string name after 4 seconds, so renaming that method
        // breaks the hide with no compile error.
        Invoke("ButtonEffectoff", 4f);
    }

    public void CameraStart2()
    {
        _camAnim.SetTrigger("Play2");
        _panelAnim.SetTrigger("Play2");
        _ButtonEffect.SetActive(true);
        Invoke("ButtonEffectoff", 4f);
    }

    public void CameraBack()
    {
        _camAnim.SetTrigger("Back");
        _panelAnim.SetTrigger("Back");
    }

    public void CameraBack2()
    {
        _camAnim.SetTrigger("Back2");
        _panelAnim.SetTrigger("Back2");
    }

    public void ButtonEffectoff()
    {
        _ButtonEffect.SetActive(false);
    }

}
