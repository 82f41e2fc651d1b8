/*
 * Per-viewpoint menu settings: an id, used as the sort key through CompareTo in ascending order,
 * and a move speed.
 */
using UnityEngine;

public class CameraMenuParametrs : MonoBehaviour, System.IComparable<CameraMenuParametrs>
{
	public int id;
	public float speed = 1; 
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	public int CompareTo( CameraMenuParametrs other)
	{
		return this.id.CompareTo(other.id);
	}
}
