/*
 * Passes slider values to the exposed "Volume" parameter of two separate mixers, one for music and
 * one for effects.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SettingsMenu : MonoBehaviour
{
    public AudioMixer _audioMixerMusic;
    public AudioMixer _audioMixerEffects;

    public void SetMusicVolume(float volume)
    {
        _audioMixerMusic.SetFloat("Volume", volume);
    }

    public void SetSoundsVolume(float volume)
    {
        _audioMixerEffects.SetFloat("Volume", volume);
    }
}
