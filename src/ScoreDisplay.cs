using UnityEngine;
using TMPro;

/// <summary>
/// Mirrors the session score into the TextMeshPro label on the same object.
/// </summary>
public class ScoreDisplay : MonoBehaviour
{
    TextMeshProUGUI _scoreText;
    GameSession _gameSession;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a TextMeshProUGUI on this object and a GameSession in the scene at Start.
        _scoreText = GetComponent<TextMeshProUGUI>();
        _gameSession = FindObjectOfType<GameSession>();
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshes every frame rather than on score change.
        LevelScore();
    }

    public void LevelScore()
    {
        _scoreText.text = _gameSession.GetScore().ToString();
    }
}
