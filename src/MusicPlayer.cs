/*
 * Keeps one music controller alive across scenes. Awake gives each SoundAssets entry its own
 * AudioSource and turns off all five music objects, then turns menu music back on in the "Start
 * Menu" scene and keeps only the first instance. Sound effects are played and stopped by name,
 * while background music is switched by toggling GameObjects and firing Animator triggers. Each
 * transition starts a coroutine that fires a fade trigger, waits _fadeTime seconds and then
 * disables the faded objects, and several public methods load a scene right after starting it.
 * _musicU1Slow records whether Slow was applied to the level music, so NextLevelU1 can undo it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class MusicPlayer : MonoBehaviour
{
    public SoundAssets[] _sounds;
    [SerializeField] private GameObject _objectMenuMusic;
    [SerializeField] private GameObject _objectU1Music;
    [SerializeField] private GameObject _grillosBloqueado;
    [SerializeField] private GameObject _objectLastMusic;
    [SerializeField] private GameObject _objectPalpitos;
    
    [SerializeField] private Animator _animMenuMusic;
    [SerializeField] private Animator _animU1Music;
    [SerializeField] private Animator _animLastMusic;
    [SerializeField] private Animator _animGrillosBloqueado;
    
    private bool _musicU1Slow;
    private float _fadeTime = 1.5f;

    private void Awake()
    {
        // Aqui añadimos los componentes AudioSource en base a lo que hayamos editado en el script SoundAssets
        foreach (SoundAssets s in _sounds) 
        {
            // Each entry gets its own AudioSource on this GameObject, stored back in the entry so
            // Play and Stop can reach it by name.
            s._source = gameObject.AddComponent<AudioSource>();
            s._source.clip = s._clip;
            s._source.volume = s._volume;
            s._source.pitch = s._pitch;
            s._source.loop = s._loop;
            s._source.outputAudioMixerGroup = s._audioMixer;
        }
        
        // All music objects start off, so only what GetActualSceneMusic or a later transition
        // enables is active.
        _objectMenuMusic.SetActive(false);
        _objectU1Music.SetActive(false);
        _grillosBloqueado.SetActive(false);
        _objectPalpitos.SetActive(false);
        _objectLastMusic.SetActive(false);
        
        GetActualSceneMusic();
        // Runs after the scene music is chosen, so a duplicate has already added sources and
        // toggled its own objects before it removes itself.
        SetupSingleton();
        _musicU1Slow = false;
    }

    private void GetActualSceneMusic()
    {
        Scene _currentScene = SceneManager.GetActiveScene();
        string _currentSceneName = _currentScene.name;

        if (_currentSceneName == "Start Menu")
        {
            _objectMenuMusic.SetActive(true);
        }
        else if (_currentSceneName != "Start Menu")
        {
            _objectU1Music.SetActive(false);
        }
    }

    private void SetupSingleton()
    {
        // FindObjectsOfType counts active instances of this exact class; a count above one means
        // an earlier controller already exists, so the newcomer destroys its whole GameObject.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            // The surviving instance is kept through SceneManager.LoadScene, which lets fade
            // coroutines started just before a load finish in the next scene.
            DontDestroyOnLoad(gameObject);
        }
    }

    public void Update()
    {
    }

    public void Play (string name)
    {
        // Matches _name exactly; with duplicate names the first entry in array order wins, and an
        // unknown name makes Array.Find return null, so the next line throws a
        // NullReferenceException.
        SoundAssets s = Array.Find(_sounds, SoundAssets => SoundAssets._name == name);
        s._source.Play();
    }

    public void Stop (string name)
    {
        SoundAssets s = Array.Find(_sounds, SoundAssets => SoundAssets._name == name);
        s._source.Stop();
    }
    
    public void Click1()
    {
        Play("ClickBoton");
    }

    public void PriceBuenoC1()
    {
        Play("PriceBuenoChallenge1");
    }
    public void PriceMaloC1()
    {
        Play("PriceMaloChallenge1");
    }

    public void DianaAzteca()
    {
        Play("DianaAzteca");
    }
    public void Muerte()
    {
        Play("Muerte");
    }

    // El propósito de los métodos es para tener un efecto fadeOut de las canciones y no corten de golpe
    // Además que tiene un metodo de carga de escena para ahorrar lineas en los botones del UI
    public void MenuMusic()
    {
        // StartCoroutine runs the coroutine up to its first yield at once, so its scene-name check
        // sees the scene being left, not scene 0; the remaining 1.5 s of fade completes after the
        // load.
        StartCoroutine(MusicU1FadeOut());
        _objectMenuMusic.SetActive(true);
        SceneManager.LoadScene(0);
    }
    
    public void Universe1MusicGOver()
    {
        StartCoroutine(MusicU1FadeOut());
        _objectMenuMusic.SetActive(true);
        SceneManager.LoadScene("GameOver1");
    }
    
    public void Universe1MusicGOverDesdeN4()
    {
        StartCoroutine(MusicU1FadeOut());
        _objectMenuMusic.SetActive(true);
        SceneManager.LoadScene("GameOverNivel4");
    }
    
    
    public void Universe1Chivato()
    {
        _objectPalpitos.SetActive(true);
        // Clearing Rise first keeps a pending Rise from firing after Slow; Universe1ChivatoOFF
        // mirrors this with the triggers swapped.
        _animU1Music.ResetTrigger("Rise");
        _animU1Music.SetTrigger("Slow");
        _musicU1Slow = true;
    }
        public void Universe1ChivatoOFF()
        {
            _objectPalpitos.SetActive(false);
            _animU1Music.ResetTrigger("Slow");
            _animU1Music.SetTrigger("Rise");
            _musicU1Slow = false;
        }

        public void NextLevelU1()
        {
            // Only undoes the slowdown if Universe1Chivato set it, so on a normal level the
            // animator triggers are left alone.
            if (_musicU1Slow == true)
            {
                _objectPalpitos.SetActive(false);
                _animU1Music.ResetTrigger("Slow");
                _animU1Music.SetTrigger("Rise");
                _musicU1Slow = false;
            }
        }



    public void Universe1LastLevel()
    {
        // The last-level music starts at once while the regular level music fades; after _fadeTime
        // the level music and _objectPalpitos are disabled, but _objectLastMusic stays on.
        StartCoroutine(MusicU1FadeOutforLastLevel());
        _objectLastMusic.SetActive(true);
        SceneManager.LoadScene("Level7");
    }
    public void Universe1LastLevelYOUWIN()
    {
        // No scene is loaded here; the last-level music fades out while menu music starts
        // immediately.
        StartCoroutine(MusicU1LastLevelFadeOut());
        _objectMenuMusic.SetActive(true);
    }
    public void Universe1LastLevelGAMEOVER()
    {
        StartCoroutine(MusicU1LastLevelFadeOut());
        _objectMenuMusic.SetActive(true);
        SceneManager.LoadScene("GameOverNivel4");
    }

    
    
        private IEnumerator MusicMenuFadeOut()
        {
            _animMenuMusic.SetTrigger("FadeOut");

            yield return new WaitForSeconds(_fadeTime);

            _objectMenuMusic.SetActive(false);
            _objectU1Music.SetActive(true);
        }

        private IEnumerator MusicMenuFadeIn()
        {
            // Fades the level music rather than the menu music, then after _fadeTime swaps the two
            // objects so menu music plays again.
            _animU1Music.SetTrigger("FadeOut");

            yield return new WaitForSeconds(_fadeTime);

            _objectMenuMusic.SetActive(true);
            _objectU1Music.SetActive(false);
        }

        private IEnumerator MusicU1FadeOut()
        {

            Scene _currentScene = SceneManager.GetActiveScene();
            string _currentSceneName = _currentScene.name;

            // Level7 uses _objectLastMusic, so its animator gets Slow instead; either way all
            // three level music objects are disabled after _fadeTime.
            if (_currentSceneName == "Level7")
            {
                _animLastMusic.SetTrigger("Slow");
            }
            else
            {
                _animU1Music.SetTrigger("FadeOut");
            }
            
            yield return new WaitForSeconds(_fadeTime);

            _objectU1Music.SetActive(false);
            _objectPalpitos.SetActive(false);
            _objectLastMusic.SetActive(false);
        }
        
        private IEnumerator MusicU1FadeOutforLastLevel()
        {
            _animU1Music.SetTrigger("FadeOut");

            yield return new WaitForSeconds(_fadeTime);

            _objectU1Music.SetActive(false);
            _objectPalpitos.SetActive(false);
        }

        private IEnumerator MusicU1LastLevelFadeOut()
        {
            _animLastMusic.SetTrigger("Slow");
            
            yield return new WaitForSeconds(_fadeTime);

            _objectLastMusic.SetActive(false);
            _objectPalpitos.SetActive(false);
        }
        
        
    //En el menú, al seleccionar el universo bloqueado, se encarga de hacer el fadeOut de la música
    public void UniversosBLOQUEADOMusic()
    {
        StartCoroutine(MusicMenuFadeOutaGrillos());
    }
    
    //Al cerrar el pop-up del universo bloqueado, se encarga de hacer el fadeIn de la música
    public void UniverseBloqueadoCloseTAB()
    {
        StartCoroutine(MusicMenuFadeInfromGRILLOS());
    }

        private IEnumerator MusicMenuFadeOutaGrillos()
        {
            _animMenuMusic.SetTrigger("FadeOut");

            yield return new WaitForSeconds(_fadeTime);
            
            _objectMenuMusic.SetActive(false);
            // The locked-universe audio starts only after the menu music has had _fadeTime to
            // fade, unlike Universe1Music, which enables its target immediately.
            _grillosBloqueado.SetActive(true);
        }

        private IEnumerator MusicMenuFadeInfromGRILLOS()
        {
            _animGrillosBloqueado.SetTrigger("FadeOut");

            yield return new WaitForSeconds(_fadeTime);
            
            _grillosBloqueado.SetActive(false);
            _objectMenuMusic.SetActive(true);
        }
        
        
    public void Universe1Music()
    {
        StartCoroutine(MusicMenuFadeOut());
        // Enabled at once so level music overlaps the menu fade; the coroutine sets it active
        // again after 1.5 s.
        _objectU1Music.SetActive(true);
    }
    
    public void Universe1MusicCloseTAB()
    {
        StartCoroutine(MusicMenuFadeIn());
    }
}
