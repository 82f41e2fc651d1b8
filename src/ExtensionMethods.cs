/*
 * Generic wrappers over Object.FindObjectOfType(s) that cast results to T; the extended object
 * itself is ignored.
 */
using UnityEngine;

public static class ExtensionMethods {
	public static T FindObjectOfType<T>(this Object unityObject) where T: Object {
		return Object.FindObjectOfType(typeof(T)) as T;
	}
	
	public static T[] FindObjectsOfType<T>(this Object unityObject) where T: Object {
		return Object.FindObjectsOfType(typeof(T)) as T[];
	}
}
