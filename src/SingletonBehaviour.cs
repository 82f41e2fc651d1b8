/*
 * Base class giving each subclass a scene instance, found by type on first access and cached.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	protected static T instance_;
	public static T instance {
		get {
			if(instance_ == null) instance_ = FindObjectOfType(typeof(T)) as T;
			return instance_;
		}
	}
}
