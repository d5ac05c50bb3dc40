/*
 * Removes this button with an explosion at the world origin and a click sound; the explosion
 * object is destroyed after 3.7 seconds.
 */
using UnityEngine;

public class TutorialNextButton : MonoBehaviour
{

    [SerializeField] GameObject _explosion;

    void Start()
    {
        
    }

    public void Destroy()
    {
        GameObject exp = Instantiate(_explosion, new Vector3(0f, 0f, 0f), Quaternion.identity);
        FindObjectOfType<MusicPlayer>().Click1();
        Destroy(exp, 3.7f);
        Destroy(this.gameObject);
    }
}
