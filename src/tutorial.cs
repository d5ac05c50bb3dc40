/*
 * Runs the tutorial as a chain of steps that show and hide scene objects. Start hides everything
 * and schedules step 1 after 3 seconds. Later steps are called from other objects: the power-ups
 * call 3B, 3C, 3D and 4A, and the target calls 4B and 6A. The moves into steps 2 and 3 are delayed
 * by 0.7 seconds through Invoke. TutorialEnd loads the first scene in the build list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class tutorial : MonoBehaviour
{
    [Header("Paso 1")]
    [SerializeField] private GameObject _meteoritoGrande;
    [SerializeField] private GameObject _tituloPaso1;
    [SerializeField] private GameObject _textoPaso1a;
    [SerializeField] private GameObject _flecha1;

    [Header("Paso 2")]
    [SerializeField] private GameObject _tituloPaso2;
    [SerializeField] private GameObject _meteoritoPequeño1;
    [SerializeField] private GameObject _meteoritoPequeño2;
    [SerializeField] private GameObject _textoPaso2a;
    [SerializeField] private GameObject _flecha2;

    [Header("Paso 3")]
    [SerializeField] private GameObject _player;
    [SerializeField] private GameObject _powerUpDer;
    [SerializeField] private GameObject _powerUpIzq;
    [SerializeField] private GameObject _tituloPaso3a;
    [SerializeField] private GameObject _textoPaso3a;
    [SerializeField] private GameObject _flechaPaso3A;

    [SerializeField] private GameObject _tituloPaso3b;
    [SerializeField] private GameObject _textoPaso3b;
    [SerializeField] private GameObject _flechaPaso3B;

    [Header("Paso 4")]
    [SerializeField] private GameObject _diana;

    [SerializeField] private GameObject _tituloPaso4a;
    [SerializeField] private GameObject _textoPaso4a;

    [SerializeField] private GameObject _tituloPaso4b;

    [Header("Paso 6")]
    [SerializeField] private GameObject _espadaIcon;

    [SerializeField] private GameObject _textoPaso6a;
    [SerializeField] private GameObject _textoPaso6b;
    [SerializeField] private GameObject _textoPaso6c;
    [SerializeField] private GameObject _textoPaso6d;

    void Start()
    {
        // Desactivar todo el tutorial:
        _meteoritoGrande.SetActive(false);
        _tituloPaso1.SetActive(false);
        _textoPaso1a.SetActive(false);
        _flecha1.SetActive(false);

        _tituloPaso2.SetActive(false);
        _meteoritoPequeño1.SetActive(false);
        _meteoritoPequeño2.SetActive(false);
        _textoPaso2a.SetActive(false);
        _flecha2.SetActive(false);

        // The player is hidden too and appears only in Paso3B, after the right power-up lands.
        _player.SetActive(false);
        _powerUpDer.SetActive(false);
        _powerUpIzq.SetActive(false);
        _tituloPaso3a.SetActive(false);
        _textoPaso3a.SetActive(false);
        _flechaPaso3A.SetActive(false);
        _tituloPaso3b.SetActive(false);
        _textoPaso3b.SetActive(false);
        _flechaPaso3B.SetActive(false);

        _diana.SetActive(false);
        _tituloPaso4a.SetActive(false);
        _textoPaso4a.SetActive(false);
        _tituloPaso4b.SetActive(false);

        _textoPaso6a.SetActive(false);
        _textoPaso6b.SetActive(false);
        _textoPaso6c.SetActive(false);
        _textoPaso6d.SetActive(false);

        _espadaIcon.SetActive(false);

        // Invoke looks the method up by its name string, so renaming Paso1A, Paso2A or Paso3A
        // breaks the delayed calls without a compile error. It also reaches private methods such
        // as Paso1A.
        Invoke("Paso1A", 3f);
    }

    private void Paso1A()
    {
        _tituloPaso1.SetActive(true);
        _flecha1.SetActive(true);
        _textoPaso1a.SetActive(true);
        _meteoritoGrande.SetActive(true);
    }

    public void Transicion1a2()
    {
        _tituloPaso1.SetActive(false);
        _textoPaso1a.SetActive(false);
        _meteoritoGrande.SetActive(false);
        _flecha1.SetActive(false);

        Invoke("Paso2A", 0.7f);
    }

    public void Paso2A()
    {
        _meteoritoPequeño1.SetActive(true);
        _meteoritoPequeño2.SetActive(true);
        _tituloPaso2.SetActive(true);
        _flecha2.SetActive(true);
        _textoPaso2a.SetActive(true);
    }

    public void Paso2B()
    {
        _tituloPaso2.SetActive(false);
        _textoPaso2a.SetActive(false);
        _meteoritoPequeño1.SetActive(false);
        _meteoritoPequeño2.SetActive(false);
        _flecha2.SetActive(false);
        // Paso3A only shows the right power-up; the step 3 texts wait until it lands, which
        // TutorialPU reports by calling Paso3B.
        Invoke("Paso3A", 0.7f);
    }

    //Se activa el powerUp de disparar der.
    public void Paso3A()
    {
        _powerUpDer.SetActive(true);
    }

    public void Paso3B()
    {
        _player.SetActive(true);
        // FindObjectOfType skips inactive objects, so the player has to be activated on the line
        // above before it can be found. The landed power-up calls this method every frame, so
        // PlayingTutorial is called repeatedly.
        FindObjectOfType<Player>().PlayingTutorial();
        _tituloPaso3a.SetActive(true);
        _textoPaso3a.SetActive(true);
        _flechaPaso3A.SetActive(true);
    }

    //Se activa el powerUp de disparar izq.
    public void Paso3C()
    {
        _tituloPaso3a.SetActive(false);
        _textoPaso3a.SetActive(false);
        _flechaPaso3A.SetActive(false);

        // The left power-up then triggers Paso3D when it lands and Paso4A when collected.
        _powerUpIzq.SetActive(true);
    }

    public void Paso3D()
    {
        _tituloPaso3b.SetActive(true);
        _textoPaso3b.SetActive(true);
        _flechaPaso3B.SetActive(true);
    }

    //Cambio a paso 4.
    public void Paso4A()
    {
        _tituloPaso3b.SetActive(false);
        _textoPaso3b.SetActive(false);
        _flechaPaso3B.SetActive(false);

        // From here the target drives the tutorial: a resistance of exactly 300 calls Paso4B, and
        // its destruction calls Paso6A.
        _diana.SetActive(true);
        _tituloPaso4a.SetActive(true);
        _textoPaso4a.SetActive(true);
    }

    /// <summary>
    /// This may be called every frame while the target stays at 300; the SetActive calls are the
    /// same each time, so the repeats change nothing.
    /// </summary>
    public void Paso4B()
    {
        _tituloPaso4a.SetActive(false);
        _textoPaso4a.SetActive(false);
        _tituloPaso4b.SetActive(true);
    }

    public void Paso6A()
    {
        _tituloPaso4b.SetActive(false);

        FindObjectOfType<Player>().TableroOn();

        _textoPaso6a.SetActive(true);
    }

    /// <summary>
    /// Paso6B through Paso6D each hide the previous text and show the next. The sword icon is
    /// visible only during Paso6C's text.
    /// </summary>
    public void Paso6B()
    {
        _textoPaso6a.SetActive(false);
        _textoPaso6b.SetActive(true);
    }

    public void Paso6C()
    {
        _textoPaso6b.SetActive(false);
        _textoPaso6c.SetActive(true);
        _espadaIcon.SetActive(true);
    }

    public void Paso6D()
    {
        _espadaIcon.SetActive(false);
        _textoPaso6c.SetActive(false);
        _textoPaso6d.SetActive(true);
    }

    public void TutorialEnd()
    {
        // Index 0 is the first scene in the build settings list, not a scene chosen by name.
        SceneManager.LoadScene(0);
    }
}
