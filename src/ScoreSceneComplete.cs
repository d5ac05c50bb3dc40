using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Shows the current scene score; rewritten every frame, so it follows any change without needing
/// an event.
/// </summary>
public class ScoreSceneComplete : MonoBehaviour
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
        SceneScore();
    }

    public void SceneScore()
    {
        // Needs a GameSession in the scene by Start; without one this throws each frame.
        _scoreText.text = _gameSession.GetSceneScore().ToString();
    }
}
