/*
 * Restarts by reloading a scene when this object receives a pointer click through the EventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class LevelReset : MonoBehaviour, IPointerClickHandler
{
	// Reload the first scene when clicked
    public void OnPointerClick(PointerEventData data)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetSceneAt(0).name);
    }


    private void Update()
    {

    }
}
