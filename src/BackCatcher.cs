/*
 * Escape pauses the game while `Time.timeScale` is above zero and resumes it otherwise.
 */
using UnityEngine;

public class BackCatcher : MonoBehaviour
{
	void Start ()
	{	
	}
	
	void Update ()
	{	
		if ( Input.GetKeyDown( KeyCode.Escape ) ) 
		{
			if ( Time.timeScale > 0)
			{
				GUIController.instance.Pause();
			}
			else
			{
				GUIController.instance.Resume();
			}
			
			Debug.Log("ESCAPE DOWN!!");
		}
	}
}
