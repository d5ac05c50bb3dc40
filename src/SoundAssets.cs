/*
 * Inspector settings for one named sound; _source is hidden there and is filled in from code.
 */
using UnityEngine.Audio;
using UnityEngine;

[System.Serializable]
public class SoundAssets
{
    public string _name;
    public AudioClip _clip;
    public bool _loop;
    [Range(0, 3)]
    public float _volume;
    [Range(0, 1)]
    public float _pitch;
    public AudioMixerGroup _audioMixer;
    [HideInInspector] public AudioSource _source;

}
