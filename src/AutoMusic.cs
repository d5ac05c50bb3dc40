using UnityEngine;

public class AutoMusic : MonoBehaviour
{
    [SerializeField] private AudioClip _audio;

    private void Start()
    {
        // Plays the assigned clip once at start; _audio must be set in the inspector.
        AudioSource.PlayClipAtPoint(_audio, transform.position);
    }
}
