/*
 * Static events for menu screens keyed by an int id. OnShow hides the previously shown id, then
 * raises update and show for the new id and records it as previous.
 */
using UnityEngine;

public class EventDispatcherMainMenu : MonoBehaviour {
	static public int summary = 0;
	public static int previousID = -1;

	public delegate void EventHandler(int id);
	public static event EventHandler Show;
	public static event EventHandler Hide;
	public static event EventHandler EventUpdate;

	protected static EventDispatcherMainMenu instance;
	public void Start() {}

	public static EventDispatcherMainMenu Instance {
		get {
			if (instance == null) {
				instance = (EventDispatcherMainMenu) FindObjectOfType(typeof(EventDispatcherMainMenu));
				if (instance == null) {
				}
			}
            
            return instance; 
		}
	}
	
	public static void OnUpdate(int id) {
		if(EventUpdate != null)
        	EventUpdate(id);
    }
    
    public static void OnShow(int id) {
        // On the first call previousID is still -1, so Hide handlers receive -1.
        OnHide(previousID);
		
		// EventUpdate is raised here only when Show has subscribers.
		if(Show != null) {
        	OnUpdate(id);
        	Show(id);
		}
		
        // Recorded even when no Show handler exists.
        previousID = id;
    }

    public static void OnHide(int id) {
		if(Hide != null) {
        	Hide(id);
		}
    }
}
