using UnityEngine;
using UnityEngine.UI;

public class CameraSwitch : MonoBehaviour 
{
    //the different camera modes we will show
    public GameObject[] objects;
	//the text field
	public UnityEngine.UI.Text text;
    
    private int m_CurrentActiveObject;

    private void OnEnable()
    {
        //display the name of the current mode
        text.text = objects[m_CurrentActiveObject].name;
    }

    // Select next mode	
	public void NextCamera()
	{
		// Wraps to index 0 after the last entry, e.g. with 3 objects index 2 goes to 0.
		int nextactiveobject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

		// Exactly one object stays active and all others are turned off.
		for (int i = 0; i < objects.Length; i++)
		{
			objects[i].SetActive(i == nextactiveobject);
		}

		m_CurrentActiveObject = nextactiveobject;
        //display the name of the new current camera mode
        text.text = objects[m_CurrentActiveObject].name;
	}
}
