/*
 * Hides _az at start; NextLevelTransition fires the "NextLevelAnimation" trigger and shows _az
 * half a second later through Invoke.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevelEffects : MonoBehaviour
{
    [SerializeField] private GameObject _az;
    public Animator _nextLevelAnim;
    
    public void Start()
    {
        _az.SetActive(false);
    }

    public void GameOverTransition()
    {

    }
    
    public void NextLevelTransition()
    {
        _nextLevelAnim.SetTrigger("NextLevelAnimation");
        Invoke("AzOn", 0.5f);
    }

    private void AzOn()
    {
        _az.SetActive(true);
    }
}
