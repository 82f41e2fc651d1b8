/*
 * Quit button: on touch it asks the Sparrow instance to quit when one exists, and otherwise calls
 * Application.Quit.
 */
using UnityEngine;

public class ApplicationQuit : MenuButton {
	bool iphone;
	void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
		if(iphone)
			gameObject.SetActiveRecursively(false);
	}

	public override void OnTouch ()
	{
		Debug.Log("APPLICATION QUIT!");

		if(Sparrow.GetInstance() != null){
			Sparrow.GetInstance().Quit(true);
		}else{ 
			Application.Quit();
		}
	}

}
