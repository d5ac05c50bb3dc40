using UnityEngine;
using TMPro;

public class MunitionDisplay : MonoBehaviour
{
    TextMeshProUGUI _MunitionText;
    Player _player;
    [SerializeField] Animator _animDisplay;
    // Start is called before the first frame update
    void Start()
    {
        _MunitionText = GetComponent<TextMeshProUGUI>();
        // Player is looked up once here; a Player created later is not picked up.
        _player = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {

        MunitionScore();

    }


    public void MunitionScore()
    {
        // Rewritten every frame, so no change event from Player is needed.
        _MunitionText.text = _player._municion.ToString();
    }

    public void ShootingAnimation()
    {
        _animDisplay.SetTrigger("Shooting");
    }
}
