/*
 * Plays a timed game-over sequence in which an animator trigger fires, one object appears, then
 * another, and finally the object tagged LevelElements is hidden. Each step schedules the next
 * with Invoke.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverEffects : MonoBehaviour
{
    [SerializeField] GameObject _azMalo;
    [SerializeField] GameObject _explosionFinal;
    public Animator _GameOVERNoMunitionAnim;
    public void Start()
    {
        _explosionFinal.SetActive(false);
        _azMalo.SetActive(false);
        
    }
    public void GameOverTransition() {
        _GameOVERNoMunitionAnim.SetTrigger("GameOverAnimation");
        // Steps land 0.1 s, 1.8 s and 2.3 s after the trigger, in scaled time. Invoke calls each
        // step by its method name string, so renaming a step breaks the chain without a compile
        // error.
        Invoke("AzOn", 0.1f);
    }
    void AzOn() {
        _azMalo.SetActive(true);
        Invoke("ExplosionFinalOn", 1.7f);
    }
    void ExplosionFinalOn() {
        _explosionFinal.SetActive(true);
        Invoke("GameElementsOFF", 0.5f);
    }
    void GameElementsOFF() {
        GameObject _LevelUI = GameObject.FindGameObjectWithTag("LevelElements");
        _LevelUI.SetActive(false);
    }

}
