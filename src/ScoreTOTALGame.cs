using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Shows the running total score; refreshed every frame like the scene score display.
/// </summary>
public class ScoreTOTALGame : MonoBehaviour
{
    private TextMeshProUGUI _scoreText;
    private GameSession _gameSession;
    // Start is called before the first frame update
    void Start()
    {
        _scoreText = GetComponent<TextMeshProUGUI>();
        _gameSession = FindObjectOfType<GameSession>();
    }

    // Update is called once per frame
    void Update()
    {
        SceneTotalScore();
    }

    public void SceneTotalScore()
    {
        // Reads from the GameSession found in Start, so it relies on one existing when the scene
        // loads.
        _scoreText.text = _gameSession.GetTotalScore().ToString();
    }
}
