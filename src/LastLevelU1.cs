/*
 * Runs the last level's opening effects on timers and, once TheEnd is called, keeps removing the
 * snake. After 1 s the light shows, the snakes appear 0.75 s later, and the light goes off 3 s
 * after showing. The end flag blocks the light and snake steps but not the switch-off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class LastLevelU1 : MonoBehaviour
{
    [SerializeField] GameObject _lastLevelLight;
    [SerializeField] GameObject _snakeFloor;
    [SerializeField] GameObject _snakeStand;

    bool _gameEnd;
    void Start()
    {
        _gameEnd = false;
        _lastLevelLight.SetActive(false);
        _snakeFloor.SetActive(false);
        _snakeStand.SetActive(false);

        Invoke("PartyStarts", 1f);
    }

    // Update is called once per frame
    void Update()

     
    {
        // Nothing here clears the flag, so after TheEnd every frame searches for a Snake and
        // destroys any it finds.
        if (_gameEnd)
        {
            DestroySnakes();
        }
        
    }
    void PartyStarts()
    {
        if (!_gameEnd)
        {
            _lastLevelLight.SetActive(true);
            Invoke("SnakeBorns", 0.75f);
            Invoke("DisableEffects", 3f);
        }

        
    }
    void SnakeBorns()
    {
        if (!_gameEnd)
        {
            _snakeFloor.SetActive(true);
            _snakeStand.SetActive(true);
        }
    }
    void DisableEffects()
    {
        _lastLevelLight.SetActive(false);
    }
    public void TheEnd()
    {
        _gameEnd = true;

    }
    void DestroySnakes()
    {
        // Once the snake is gone (or before it was born) there is none to find.
        Snake snake = FindObjectOfType<Snake>();
        if (snake != null)
        {
            snake.DestroySnake();
        }
    }


}
