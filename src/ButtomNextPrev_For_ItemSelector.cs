using UnityEngine;

public class ButtomNextPrev_For_ItemSelector : MenuButton 
{
	public bool next = true;
	
	// Use this for initialization
	void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void OnTouch ()
	{
		// The direction must be set before the parent's OnTouch reads it; this needs an
		// ItemSelector on the parent.
		transform.parent.GetComponent<ItemSelector>().next = next;
		transform.parent.GetComponent<ItemSelector>().OnTouch();
	}
}
