/*
 * Visuals for a floor snake. The challenge calls swap its normal model for a challenge effect and
 * back. DieSnake plays the Die animation, then after 2 s spawns a destroy effect and removes the
 * snake.
 */
using UnityEngine;
using TMPro;

public class FloorSnake : MonoBehaviour
{
    [SerializeField] private GameObject _challengeEffect;
    [SerializeField] private GameObject _destroyEffect;
    [SerializeField] private GameObject _floorSnake;
    [SerializeField] private Animator _anim;

    public void ChallengeON() {

        _floorSnake.SetActive(false);
        _challengeEffect.SetActive(true);
    }
   
    public void ChallengeOFF() {

        _floorSnake.SetActive(true);
        _challengeEffect.SetActive(false);
    }
    public void DieSnake() {
        _anim.SetTrigger("Die");
        Invoke("DestroySnake", 2f);
    }

    public void DestroySnake() {

        GameObject _deathEffect = Instantiate(_destroyEffect, transform.position, Quaternion.identity);
        // The effect is a separate object, so it outlives the snake and is removed on its own 2 s
        // timer.
        Destroy(_deathEffect, 2f);
        Destroy(gameObject);

    }
}
