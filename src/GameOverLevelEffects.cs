/*
 * Hides the night game-over object and shows the night-to-day one when leaving game over for the
 * menu.
 */
using UnityEngine;

public class GameOverLevelEffects : MonoBehaviour
{
    public GameObject _gameOverNight;
    public GameObject _gameOverNighttoDay;


    public void FromGameOvertoMenu() {
        _gameOverNight.SetActive(false);
        _gameOverNighttoDay.SetActive(true);
    }






}
