using UnityEngine;

/// <summary>
/// Keeps one time controller across scene loads; extra copies destroy themselves in Start.
/// </summary>
public class TimeController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        SetupSingleton();
    }

    private void SetupSingleton()
    {
        // Any copy after the first finds more than one instance and destroys itself.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void NormalTime()
    {
        Time.timeScale = 1;
    }

    public void PausedTime()
    {
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Invoke runs on scaled time, so the 0.6 second delay lasts about 6 real seconds at a 0.1
    /// scale.
    /// </summary>
    public void DoSlowMotion()
    {
        Time.timeScale = 0.1f;
        Invoke("NormalTime", 0.6f);
    }
}
