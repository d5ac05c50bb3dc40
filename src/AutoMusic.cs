using UnityEngine;

public class AutoMusic : MonoBehaviour
{
    [SerializeField] private AudioClip _audio;

    private void Start()
    {
        // Copies the assigned clip once at start; _audio must be set in the inspector.
        AudioClip audio = Instantiate(_audio, transform.position, Quaternion.identity);
    }
}
