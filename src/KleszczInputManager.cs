using UnityEngine;

/// <summary>
/// Manager for mouse/touch input of a game
/// This units handles user interactions with objects related to their localization and types
/// </summary>
[AddComponentMenu("Input/Manager")]

public class KleszczInputManager : MonoBehaviour 
{
	/// <summary>
	/// Delegate for swipe listeners; COUNT and NONE are never raised here, only the four
	/// directions.
	/// </summary>
	public delegate void OnSwipe(ESwipeDirection swipeDirection);
	public enum ESwipeDirection { NONE, UP, DOWN, RIGHT, LEFT, COUNT };	
	
	/// <summary>
	/// Static, so every manager instance fires the same listeners; subscribers must remove
	/// themselves or they are kept alive.
	/// </summary>
	public static OnSwipe Swipe;	    
	
	public LayerMask layermask;
	
	/// <summary>
	/// Thresholds are in screen pixels, since swipe positions come straight from touch coordinates.
	/// </summary>
	public float swipeTreshholdX = 1.0f;
	public float swipeTreshholdY = 1.0f;
	
	private Vector3 begSwipePosition;
	
	private static float itemLockTime;
	private static bool imteLockTimeEnabled = false;
	
	
	
	private static bool itemsLocked = false;
	public static void LockAllItems()
	{
		itemsLocked = true;	
	}
	
	
	public static void UnlockAllItems()
	{
		itemsLocked = false;		
	}
	
	
	
	public static bool ItemsLocked
	{
		get
		{
			return itemsLocked;	
		}
	}

	/// <summary>
	/// Locks all items and unlocks them after sec seconds of frame time; a later call restarts the
	/// countdown with the new value.
	/// </summary>
	public static void LockAllItemForTime(float sec = 0.75f)
	{
		LockAllItems();
		
		imteLockTimeEnabled = true;
		itemLockTime = sec;
	}
	
	 
	/// <summary>
	/// this function checks if we need to unclocked all items 
	/// </summary>
	private static void UpdataTimeLock()
	{
		if(imteLockTimeEnabled == false)
			return;
		
		// Counts down with frame time, so the lock lasts longer in real time when frames are slow,
		// and does not run while this component is disabled.
		itemLockTime = itemLockTime - Time.deltaTime;
		if(itemLockTime > 0.0f)
			return;
		
		itemLockTime = 0.0f;
		imteLockTimeEnabled = false;
	
		UnlockAllItems();
	}
	
	// Use this for initialization
	void Start () 
	{
		

	}
	
	// Update is called once per frame
	void Update () 
	{
		// The lock timer is advanced before the lock check, so the frame the timer runs out
		// already takes input.
		UpdataTimeLock();
		
		//additional safety layer, that stop all mouse/touch from doing anything if all items are locked
		if(ItemsLocked == true)
			return;
		
		UpdateInput();
	}
	
	

	void UpdateInput()
	{
		foreach(Touch touch in Input.touches)
		{
			if(touch.phase == TouchPhase.Began)
			{
				// Every finger can tap, but only finger 0 starts a swipe, so a swipe from another
				// finger is never reported.
				UpdateTouch(touch.position);
				
				if(touch.fingerId == 0)
					UpdateSwipeBegin(touch.position); //swipe only process for one finger
			}
			
			else if(touch.phase == TouchPhase.Stationary)
			{
				// Stationary and Moved both count as holding; a held finger sends OnHold every
				// frame it stays over an item.
				UpdateHold(touch.position);
			}
			
			else if(touch.phase == TouchPhase.Moved)
			{
				UpdateHold(touch.position);
			}
			
			else if(touch.phase == TouchPhase.Ended)
			{
				// Touch end and swipe end are only handled for finger 0, so items never get
				// OnTouchEnd from other fingers.
				if(touch.fingerId == 0) //because on IPhone we need to check for end of one finger to improve 'hold' function
				{
					UpdateTouchEnd(touch.position);
					
					UpdateSwipeEnd(touch.position); //swipe only process for one finger
				}
			}
			
		}
	}
	
	
	
	
	
	
				/// <summary>
				/// find all touchable items under point and call it's OnTouch function
				/// </summary>
				/// <param name="position"></param>
				void UpdateTouch(Vector3 position)
				{
					//just in case
					position.z = 10.0f;
					
					// At most one item is returned, so these loops run zero or one time.
					Touchable[] touchables = FindTouchable(position);
					
					
					foreach(Touchable t in touchables)
					{
						
						
						if(t.Locked == false)
						{
							t.OnTouch(position);
							// Called once for each item touched, after that item's OnTouch.
							OnItemClicked();
						}
						else
							OnLockedItemClicked();
						
					}	
					
				}
	
				/// <summary>
				/// find all touchable items under point and call it's OnTouchEnd function
				/// </summary>
				/// <param name="position"></param>
				void UpdateTouchEnd(Vector3 position)
				{
					Touchable[] touchables = FindTouchable(position);
					
					
					foreach(Touchable t in touchables)
					{
						if(t.Locked == false)
						{
							t.OnTouchEnd();
							OnItemClicked();
						}
						else
							OnLockedItemClicked();
						
					}	
				}
	
	
				/// <summary>
				/// this stuff is responsible for updating 'hold' on touchable
				/// </summary>
				/// <param name="position"></param>
				void UpdateHold(Vector3 position)
				{
					Touchable[] touchables = FindTouchable(position);
					
					
					foreach(Touchable t in touchables)
					{
						if(t.Locked == false)
						{
							t.OnHold(position);
						}
						
					}
					
				}
	
	
				private void UpdateSwipeBegin(Vector3 position)
				{
					begSwipePosition = position;
				}
	
	
				private void UpdateSwipeEnd(Vector3 endSwipePosition)
				{
					// The names are swapped: begSw holds the end point and endSw holds the start,
					// so difX = end - start, and a positive value means right or up.
					float begSwX = endSwipePosition.x; 
					float begSwY = endSwipePosition.y;
					
					float endSwX = begSwipePosition.x; 
					float endSwY = begSwipePosition.y;
					
					//check distance on axis x
					float difX = begSwX - endSwX;
					float difY = begSwY - endSwY;
					
					
					
					
					//its horizontal swipe
					if(Mathf.Abs(difX) >= swipeTreshholdX)
					{
						//its right swipe
						if(difX > 0)
						{
							if(Swipe != null)
								Swipe(ESwipeDirection.RIGHT);
						}
						else
						{
							//its left swipe
							if(Swipe != null)
								Swipe(ESwipeDirection.LEFT);
							
						}
						
					}
					
					
					//its vertical swipe
					if(Mathf.Abs(difY) >= swipeTreshholdY)
					{
						//its up swipe
						if(difY > 0)
						{
							if(Swipe != null)
								Swipe(ESwipeDirection.UP);
						}
						else
						{
							//its down swipe
							if(Swipe != null)
								Swipe(ESwipeDirection.DOWN);
						}
						
	
					}
					
					
				}
	
	
				/// <summary>
				/// this function find all Touchable object under/on point in world space
				/// </summary>
				/// <param name="position">position in screen space</param>
				/// <returns></returns>
				Touchable[] FindTouchable(Vector3 position)
				{
					Touchable ret = null;
					
					
					//im just using here simple ray to check all hit
					Ray ray = Camera.main.ScreenPointToRay(position);
					
					
					Touchable[] touchables= null;
					
					RaycastHit hit = new RaycastHit();
					// Only the nearest collider within 500 units on the layermask is hit; a hit
					// object without a Touchable gives an empty array.
					if(Physics.Raycast(ray, out hit, 500.0f, layermask) == true)
					{
					
						//setup touchable array
						touchables = new Touchable[1];
						
						//try to find component of Touchable on thisgameobject
						GameObject go = hit.transform.gameObject;
						ret = go.GetComponent<Touchable>();
						
						//if it is enable, add to array
						if(ret != null)
							touchables[0] = ret;
						else
							touchables = new Touchable[0];
					}
					else
					{
						//return empty array
						touchables = new Touchable[0];
					}
					
					
					
					
					
					return touchables;	
				}
	
	/// <summary>
	/// virtual functions that can be changed in mothers
	/// </summary>
				public virtual void OnLockedItemClicked()
				{
					
				}
				
				public virtual void OnItemClicked()
				{
					
				}
	
	
	
}
