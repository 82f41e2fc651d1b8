using UnityEngine;


/// <summary>
/// Script that will deliver functionality needed to be able to be touched by mouse p. touching device
/// Notice! Script can be only attached to gameobjects with defined box collider, and MeshRenderer(this depends on what function will be overred)
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public abstract class Touchable 
            : MonoBehaviour
{
	/// <summary>
	/// Is this button Locked?
	/// If so input manager can't interact with it
	/// </summary>
	public bool Locked = false;
	
	
	/// <summary>
	/// On Mouse Down 
	/// </summary>
	public abstract void OnTouch();
	
	/// <summary>
	/// On Mouse Up
	/// </summary>
	public virtual void OnTouchEnd()
    {
        
    }
	
	/// <summary>
	/// Called by manager with position object (from game woorld) clicked by finger
	/// </summary>
	/// <param name="position"></param>
	public virtual void OnTouch(Vector3 position)
	{		
			// Needs a scene object named "click" that has an AudioSource, or this line fails
			// before OnTouch() is reached.
			GameObject.Find("click").audio.Play();
			OnTouch();
	}
	
	/// <summary>
	/// When called this function is sended from input manager if user are constantly holding finger inside field of finger
	/// </summary>
	public virtual void OnHold()
	{
			
	}
	
	
	/// <summary>
	/// When called this function is sended from input manager if user are constantly holding finger inside field of finger
	/// </summary>
	public virtual void OnHold(Vector3 position)
	{
		// The overload that takes a position sends the call on to the one without parameters, so
		// subclasses can override either.
		OnHold(); //call standard behaviour	
	}
}
