/*
 * Chase camera for the target rigidbody. Awake slows time to 0.01 and starts the view from an
 * exaggerated pose: lookAbove becomes −1.5 times its set value and height 1.75 times. The
 * coroutine started in Start waits two frames, restores normal time, then eases both values back.
 * Each physics step, FixedUpdate rebuilds the position from the target and tilts the view by the
 * sideways smoothing velocity. Shake adds a short random jitter.
 */
using UnityEngine;
using System.Collections;

public class StraightEndlessCamera : SingletonBehaviour<StraightEndlessCamera>
{
    public Rigidbody target; // The object we're interested by.
    
	public float distance = 1f;
	public float height = 1f;
	public float lookAbove = 1f;
    public float speed = 4;
    
	[Range(0f, 1f)]
	public float cameraCentering = 0.9f;
	
	private float shake_decay;
	private float shake_intensity;
	private float cameraSpeed;
	
	private Transform _transform;
	
	/// <summary>
	/// Multiplies the tilt in FixedUpdate: it is 4 during the intro and 1 afterwards.
	/// </summary>
	float blabla = 1;
	
	float lookAboveVelocity;
	float heightVelocity;

	float startLookAbove;
	float startHeight;
	float startSpeed;
	
	void Awake()
	{
		_transform = transform;
		_transform.position = Vector3.zero;
		startLookAbove = lookAbove;
		startHeight = height;
		lookAbove = -lookAbove * 1.5f;
		height *= 1.75f;
		startSpeed = speed;
		Time.timeScale = 0.01f;
		
		Screen.sleepTimeout = 0;
	}
	
	void Start ()
	{
		transform.position = Vector3.forward * (target.position.z - distance) + Vector3.right * -2.5f;
		StartCoroutine(SmoothCameraStart_());
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	IEnumerator SmoothCameraStart_()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		// Each target is overshot by 0.01 so SmoothDamp actually crosses it, which triggers the
		// clamp and ends the loop. For example, lookAbove 1 starts at -1.5 and rises toward 1.01
		// until it is clamped to 1.
		Time.timeScale = 1;
		speed = 3;
		
		blabla = 4;
		
		while (lookAbove != startLookAbove || height != startHeight)
		{
			if (lookAbove >= startLookAbove)
				lookAbove = startLookAbove;
			else
				lookAbove = Mathf.SmoothDamp(lookAbove, startLookAbove + 0.01f, ref lookAboveVelocity, 0.4f);
			
			if (height <= startHeight)
				height = startHeight;
			else
				height = Mathf.SmoothDamp(height, startHeight - 0.01f, ref heightVelocity, 0.3f);
				
			yield return new WaitForFixedUpdate();
		}
		
		blabla = 1;
		speed = startSpeed;
	}
	
    void FixedUpdate()
    {
        if (target == null)
        {
            Debug.LogError("There is no camera target");
            return;
        }
        
        // A step with zero elapsed time is skipped before any smoothing runs.
        if (Time.deltaTime == 0)
		{
			Debug.Log("Time.deltaTime was 0, thanks Unity!");
            return;
		}
        
		if ( shake_intensity > 0 )
	    {
	        _transform.position += UnityEngine.Random.insideUnitSphere * shake_intensity;
	        
	        _transform.rotation = new Quaternion(
	            _transform.rotation.x + UnityEngine.Random.Range( -shake_intensity, shake_intensity ) * .2f,
	            _transform.rotation.y + UnityEngine.Random.Range( -shake_intensity, shake_intensity ) * .2f,
	            _transform.rotation.z + UnityEngine.Random.Range( -shake_intensity, shake_intensity ) * .2f,
	            _transform.rotation.w + UnityEngine.Random.Range( -shake_intensity, shake_intensity ) * .2f
	        );
	        
	        // Shake starts at 0.1 and loses 0.03 per physics step, so it lasts four steps (0.1,
	        // 0.07, 0.04, about 0.01) before going negative.
	        shake_intensity -= shake_decay;
	    }
        
        // Gets the target position and interpolate with the camera position
        _transform.position = 	Vector3.up * (height + (target.position.y * .4f)) +
								Vector3.forward * Mathf.Lerp( transform.position.z, target.position.z - distance, Time.fixedDeltaTime * 33) +
								Vector3.right * Mathf.SmoothDamp(_transform.position.x, target.position.x * cameraCentering, ref cameraSpeed, (1/speed));

        _transform.LookAt(Vector3.up * ((target.position.y*.5f) + lookAbove) + Vector3.forward * target.position.z + Vector3.right * _transform.position.x);

		// Yaw and roll are taken from the sideways velocity, so the view leans into lateral
		// movement.
		Vector3 vec = _transform.rotation.eulerAngles;
		vec.z = cameraSpeed * .5f * blabla;
		vec.y = cameraSpeed * .75f * blabla;
		_transform.rotation = Quaternion.Euler(vec);
    }
    
    public void Shake ()
    { 
        shake_intensity = .1f;
        shake_decay = .03f;
    }
}
