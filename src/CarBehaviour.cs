/*
 * Drives the player car each physics step by moving the rigidbody forward at the game speed times
 * a shared speed multiplier, easing it sideways toward the x of the chosen track, tilting it from
 * its strafe velocity, and reacting to obstacle and coin-truck contacts. Braking, turbo and
 * impacts all write that one multiplier through coroutines started by name, and each start stops
 * its rivals by name. Flags for steering, braking and turbo gate the public calls. Start needs a
 * GameManager in the scene, or the car is switched off, and FixedUpdate makes nitro, field of view
 * and engine sound follow the multiplier.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Holds a wheel transform and the value AddSkidMark last returned for it, which is passed back on
/// the next call; BrakeOff_ resets it to -1.
/// </summary>
public class WheelData
{
	public Transform position;
	public int lastSkidmark = -1;
}

public class CarBehaviour : MonoBehaviour
{
	public int currentTrack = 2;

	/// <summary>
	/// Reading StrafeSpeed or DamageResistance first recomputes both fields from the base values
	/// and the current CarAddons, so the value reflects addons changed after Start.
	/// </summary>
	public float StrafeSpeed
	{
		get {
			UpdateStats();
			return strafeSpeed;
		}
	}

	public float DamageResistance
	{
		get {
			UpdateStats();
			return damageResistance;
		}
	}

	/// <summary>
	/// Awake copies this public value as the base, and UpdateStats then overwrites it with base
	/// plus addon bonus.
	/// </summary>
	public float strafeSpeed = 3.5f;
	public Transform shadow;
	/// <summary>
	/// Forward speed factor where 1 is normal, below 1 is braking or recovering from a hit, and
	/// above 1 is turbo.
	/// </summary>
	[HideInInspector]
	public float speedMultipler = 1f;

	public float brakeMultipler = .6f;
	public float turboMultipler = 1.15f;
	/// <summary>
	/// Kept in 0..1: each FixedUpdate subtracts nitroBurnRate while boosting and adds
	/// nitroRegenRate otherwise, so a full tank lasts about 1/0.023 ≈ 44 fixed steps of boost.
	/// </summary>
	public float nitro = 1f;
	public float nitroRegenRate = .005f;
	public float nitroBurnRate = .023f;
	public float turboFOV = 20f;
	public GameObject sparksPrefab;
	public float yRotationFactor = 2.75f, zRotationFactor = 3.5f;
	/// <summary>
	/// Range limits the inspector value only; UpdateStats adds 0.05 per bumper on top, so the live
	/// value can exceed 0.2.
	/// </summary>
	[Range(0f, 0.2f)]
	public float damageResistance;


	Transform _transform;
	Rigidbody _rigidbody;

	int lastTrack = 2;
	/// <summary>
	/// Extra forward factor eased by CalculateDesiredPosition; it starts at 1 and only changes
	/// while a coin truck exists.
	/// </summary>
	float cointruckDistanceSpeedMultipler = 1f;
	float currentStrafeVelocity, previousStrafeVelocity, strafeVelocityChange, smoothedStrafeVelocityChange, smoothedStrafeVelocityChangeVelocity;
	float xRotationVelocity;

	int currentGenerator;

	private bool steeringDisabled;
	private bool brakingDisabled;
	private bool turboDisabled;

	Vector3 shadowRotation;
	Vector3 shadowStartRotation;

	private float baseStrafeSpeed, baseDamageResistance;

	private Skidmarks skidmarks;
	private ParticleEmitter skidSmoke;
	private WheelData[] wheelsData;

	private float defaultFOV;
	private float desiredFOV;

	private AudioSource engineSound;
	private float engineSoundDampVelocity;
	/// <summary>
	/// Caches components and base stats before Start calls UpdateStats, which reads baseStrafeSpeed
	/// and baseDamageResistance.
	/// </summary>
	private void Awake ()
	{
		_transform = transform;
		_rigidbody = rigidbody;

		shadowStartRotation = shadow.rotation.eulerAngles;

		baseStrafeSpeed = strafeSpeed;
		baseDamageResistance = damageResistance;

		defaultFOV = Camera.main.fieldOfView;
		desiredFOV = defaultFOV;

		engineSound = GetComponent<AudioSource>();
	}
	private void Start ()
	{
		UpdateStats();

		// Without a GameManager the car is silenced, disabled and every child collider turned off,
		// and the rest of setup is skipped.
		if (FindObjectOfType(typeof(GameManager)) == null)
		{
			engineSound.volume = 0f;
			enabled = false;
			foreach (Collider col in transform.GetComponentsInChildren<Collider>())
			{
				col.enabled = false;
			}
		
			return;
		}

		DisableSteeringFor(1.25f);

		skidmarks = FindObjectOfType(typeof(Skidmarks)) as Skidmarks;
		skidSmoke = skidmarks.GetComponentInChildren<ParticleEmitter>();

		// One WheelData per WheelBehaviour child; BrakeOn_ lays a skidmark and smoke puff for
		// each.
		WheelBehaviour[] temp = GetComponentsInChildren<WheelBehaviour>();
		wheelsData = new WheelData[temp.Length];
		for (int i = 0; i < temp.Length; i++)
		{
			wheelsData[i] = new WheelData();
			wheelsData[i].position = temp[i].transform;
		}
	}
	/// <summary>
	/// Each spoiler level adds 0.1 to strafe speed and each bumper level 0.05 to resistance; e.g.
	/// base 3.5 with spoiler 2 gives 3.7.
	/// </summary>
	void UpdateStats ()
	{
		strafeSpeed = baseStrafeSpeed + GetComponent<CarAddons>().currentSpoiler * 0.1f;
		damageResistance = baseDamageResistance + GetComponent<CarAddons>().currentBumper * 0.05f;
	}

	private void OnEnable ()
	{
		StraightEndlessGenerator.OnGenerationListEOL += ChangeGenerator;
	}
	private void OnDisable ()
	{
		StraightEndlessGenerator.OnGenerationListEOL -= ChangeGenerator;
	}

	/// <summary>
	/// Eases volume toward 0 over roughly one second scaled by timeScale, looping for as long as
	/// engineSound exists.
	/// </summary>
	IEnumerator FadeEngineOut ()
	{
		while (engineSound != null)
		{
			engineSound.volume = Mathf.SmoothDamp(engineSound.volume, 0f, ref engineSoundDampVelocity, 1f * Time.timeScale);
			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Stopping the named coroutine first restarts the timer, so overlapping calls keep steering
	/// off for the latest duration.
	/// </summary>
	public void DisableSteeringFor (float time)
	{
		StopCoroutine("DisableSteeringFor_");
		StartCoroutine("DisableSteeringFor_", time);
	}
	IEnumerator DisableSteeringFor_ (float time)
	{
		steeringDisabled = true;

		yield return new WaitForSeconds(time);

		steeringDisabled = false;
	}
	/// <summary>
	/// Moves one lane in the sign of direction whatever its size, clamped to the generator's
	/// tracks; e.g. track 3 of 4 with direction 5 stays at 3.
	/// </summary>
	public void ChangeTrack (int direction)
	{
		if (steeringDisabled || direction == 0)
			return;

		lastTrack = currentTrack;

		currentTrack = Mathf.Clamp(currentTrack + (int)Mathf.Sign(direction), 0, StraightEndlessGenerator.numberOfTracks - 1);
	}

	private void FixedUpdate ()
	{
		ChunkGeneration();

		if (Time.timeScale == 0f || SingletonBehaviour<GameManager>.instance == null)
		{
			engineSound.volume = 0f;
		}
		else
		{
			// Pitch heads toward the effective speed mapped from 0..20 onto 0..1; e.g. speed 10 at
			// multiplier 1 targets 0.5, and 20 or more targets 1.
			engineSound.pitch = Mathf.Lerp(engineSound.pitch, Mathf.InverseLerp(0f, 20f, SingletonBehaviour<GameManager>.instance.speed * speedMultipler), Time.fixedDeltaTime * 4f);
			if (SingletonBehaviour<GameManager>.instance.playerHP > 0)
			{
				engineSound.volume = Mathf.Lerp(engineSound.volume, .4f, Time.fixedDeltaTime * 2f);
			}
			else
			{
				engineSound.volume = Mathf.Lerp(engineSound.volume, 0f, Time.fixedDeltaTime * 2f);
			}
		}

		// Position is computed before rotation because it updates currentStrafeVelocity and
		// strafeVelocityChange, which CalculateDesiredRotation reads.
		_rigidbody.MovePosition(CalculateDesiredPosition());
		_rigidbody.MoveRotation(CalculateDesiredRotation());

		// Keeps the shadow's x and z angles at their starting values, so only its yaw follows the
		// car.
		shadowRotation = shadow.rotation.eulerAngles;
		shadowRotation.x = shadowStartRotation.x;
		shadowRotation.z = shadowStartRotation.z;
		shadow.rotation = Quaternion.Euler(shadowRotation);

		// Boost drains nitro every fixed step. Once it reaches 0, turbo is forced off once for 0.5 s
		// and braking stays disabled until the multiplier drops back to 1 or below.
		if (speedMultipler > 1f)
		{
			// StopTurbo must run before CutTurboFor, since StopTurbo returns early once
			// turboDisabled is set; nitro reaches exactly 0 because the clamp below pins it there.
			if (nitro == 0f && !brakingDisabled)
			{
				StopTurbo();
				CutTurboFor(0.5f);
				brakingDisabled = true;
			}
			nitro = Mathf.Clamp(nitro - nitroBurnRate, 0f, 1f);
		}
		else
		{
			nitro = Mathf.Clamp(nitro + nitroRegenRate, 0f, 1f);
			brakingDisabled = false;
        }

        // Turbo cannot start while braking or recovering from a hit, since both hold the
        // multiplier below 1.
        if (speedMultipler < 1f)
		{
			turboDisabled = true;
		}
		else
		{
			turboDisabled = false;
		}

		// Field of view widens in proportion to boost; e.g. a default of 60 at multiplier 1.15
		// targets 69.
		if (speedMultipler > 1f)
		{
			desiredFOV = defaultFOV * speedMultipler;
		}
		else
		{
			desiredFOV = defaultFOV;
		}
		Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, desiredFOV, Time.fixedDeltaTime * 6.5f);

		// Leaving the x span from the outer edge of track 0 to the outer edge of track 3 counts as
		// an impact.
		if (transform.position.x < StraightEndlessGenerator.TrackX(0) - (StraightEndlessGenerator.trackWidth / 2f) || transform.position.x > StraightEndlessGenerator.TrackX(3) + (StraightEndlessGenerator.trackWidth / 2f))
		{
			SingletonBehaviour<GameManager>.instance.playerCarBehaviour.BangedOnSomething(.1f);

			currentTrack = Mathf.Clamp(currentTrack, 0, 3);
		}
	}

	private void ChunkGeneration ()
	{
		// Once the car is more than 15 units past the current node on z, the first generator
		// advances a single segment per step.
		if (StraightEndlessGenerator.currentNodePosition + 15f < _transform.position.z)
		{
			StraightEndlessGenerator.GetFirstGenerator().MoveToNextSegment();
		}
	}
	private void ChangeGenerator ()
	{
	}

	Vector3 CalculateDesiredPosition ()
	{
		Vector3 desiredPosition = _rigidbody.position;

		// Holds the car in a band behind the truck; e.g. distance 50 with the truck at z 100:
		// beyond z 90 it eases toward 0.98 (0.999 for truck 1), below z 50 toward 1.2, and
		// otherwise toward 1.
		if (coinTruckBehaviour != null)
		{
			if (desiredPosition.z > coinTruckBehaviour.transform.position.z - (SingletonBehaviour<MobManager>.instance.coinTruckDistance * 0.2f))
			{
				cointruckDistanceSpeedMultipler = Mathf.Lerp(cointruckDistanceSpeedMultipler, (SingletonBehaviour<MobManager>.instance.truckNo == 1) ? 0.999f : 0.98f, Time.fixedDeltaTime);
			}
			else if (desiredPosition.z < coinTruckBehaviour.transform.position.z - SingletonBehaviour<MobManager>.instance.coinTruckDistance)
			{
				cointruckDistanceSpeedMultipler = Mathf.Lerp(cointruckDistanceSpeedMultipler, 1.2f, Time.fixedDeltaTime);
			}
			else
			{
				cointruckDistanceSpeedMultipler = Mathf.Lerp(cointruckDistanceSpeedMultipler, 1f, Time.fixedDeltaTime);
            }
		}

		// Smooth time is 1/strafeSpeed, e.g. about 0.29 s at 3.5, with sideways speed capped at
		// 12.5; this writes currentStrafeVelocity, which drives yaw.
		desiredPosition.x = Mathf.SmoothDamp(_rigidbody.position.x, StraightEndlessGenerator.TrackX(currentTrack), ref currentStrafeVelocity, 1f / strafeSpeed, 12.5f, Time.fixedDeltaTime);

		desiredPosition.z = _rigidbody.position.z + SingletonBehaviour<GameManager>.instance.speed * speedMultipler * Time.fixedDeltaTime * cointruckDistanceSpeedMultipler;

		// The change is quantized: a velocity drop over 0.1 gives -1, a rise over 0.1 gives 1, and
		// anything else gives 0, so the roll target has a fixed size.
		strafeVelocityChange = previousStrafeVelocity - currentStrafeVelocity;
		if (strafeVelocityChange > 0.1f)
		{
			strafeVelocityChange = -1f;
		}
		else if (strafeVelocityChange < -0.1f)
		{
			strafeVelocityChange = 1f;
		}
		else
		{
			strafeVelocityChange = 0f;
		}
		previousStrafeVelocity = currentStrafeVelocity;

		return desiredPosition;
	}
	/// <summary>
	/// Pitch eases back toward 0 at a rate of 2 per second so brake and impact dips fade, yaw
	/// follows strafe velocity, and roll follows the smoothed quantized change.
	/// </summary>
	Quaternion CalculateDesiredRotation ()
	{
		Vector3 desiredEulerRotation = _rigidbody.rotation.eulerAngles;
		desiredEulerRotation.x = 0f;
		desiredEulerRotation = Quaternion.Slerp(_rigidbody.rotation, Quaternion.Euler(desiredEulerRotation), Time.fixedDeltaTime * 2f).eulerAngles;
		desiredEulerRotation.y = currentStrafeVelocity * yRotationFactor;
		smoothedStrafeVelocityChange = Mathf.SmoothDamp(smoothedStrafeVelocityChange, strafeVelocityChange, ref smoothedStrafeVelocityChangeVelocity, 0.5f / strafeSpeed);
		desiredEulerRotation.z = smoothedStrafeVelocityChange * zRotationFactor;

		return Quaternion.Euler(desiredEulerRotation);
	}

	/// <summary>
	/// Starting a brake cancels the release ramp and releasing cancels the brake ramp, so the two
	/// never run together.
	/// </summary>
	public void StartBraking ()
	{
		if (!brakingDisabled)
		{
			StopCoroutine("BrakeOff_");
			StartCoroutine("BrakeOn_");
		}
	}
	/// <summary>
	/// While braking is disabled the release ramp is not started, and the multiplier stays until
	/// another coroutine moves it.
	/// </summary>
	public void StopBraking ()
	{
		if (brakingDisabled)
		{
			return;
		}

		StopCoroutine("BrakeOn_");
		StartCoroutine("BrakeOff_");
	}
	/// <summary>
	/// Lowers the multiplier 0.045 per step to brakeMultipler, e.g. 1 to 0.6 in 9 steps; a turbo
	/// value clamps straight to 1 first, and each step dips the pitch by (multiplier −
	/// brakeMultipler)·π degrees.
	/// </summary>
	IEnumerator BrakeOn_ ()
	{
		while (speedMultipler != brakeMultipler)
		{
			speedMultipler = Mathf.Clamp(speedMultipler - 0.045f, brakeMultipler, 1f);
			rigidbody.MoveRotation(rigidbody.rotation * Quaternion.Euler((speedMultipler - brakeMultipler) * Mathf.PI, 0f, 0f));

			foreach (WheelData wheel in wheelsData)
			{
				wheel.lastSkidmark = skidmarks.AddSkidMark(
					wheel.position.position,
					Vector3.up,
					10f,
					.1f,
					wheel.lastSkidmark
				);
				skidSmoke.Emit(
					wheel.position.position - (_transform.forward / 3f),
					_rigidbody.velocity,
					0.3f,
					5f,
					new Color(1.0f, 1.0f, 1.0f, 1.0f),
					0f,
					4f
				);
			}

			yield return new WaitForFixedUpdate();
		}
	}
	/// <summary>
	/// Raises the multiplier 0.015 per step to 1, e.g. 0.6 to 1 in 27 steps, and resets each
	/// wheel's skidmark index so the next brake passes -1.
	/// </summary>
	IEnumerator BrakeOff_ ()
	{
		while (speedMultipler != 1f)
		{
			foreach (WheelData wheel in wheelsData)
			{
				wheel.lastSkidmark = -1;
			}

			speedMultipler = Mathf.Clamp(speedMultipler + 0.015f, brakeMultipler, 1f);
			yield return new WaitForFixedUpdate();
		}
	}
	/// <summary>
	/// Each call starts its own timer, and whichever finishes first sets brakingDisabled back to
	/// false.
	/// </summary>
	public void CutBrakesFor (float time)
	{
		StartCoroutine(CutBrakesFor_(time));
	}
	IEnumerator CutBrakesFor_ (float time)
	{
		brakingDisabled = true;

		yield return new WaitForSeconds(time);

		brakingDisabled = false;
	}

	/// <summary>
	/// Starting requires more than 0.2 nitro, but once running FixedUpdate burns it down to 0.
	/// </summary>
	public void StartTurbo ()
	{
		if (!turboDisabled && nitro > .2f)
		{
			StopCoroutine("TurboOff_");
			StartCoroutine("TurboOn_");
		}
	}
	public void StopTurbo ()
	{
		if (turboDisabled)
		{
			return;
		}

		StopCoroutine("TurboOn_");
		StartCoroutine("TurboOff_");
	}
	/// <summary>
	/// Climbs 0.045 per step to turboMultipler, e.g. 1 to 1.15 in 4 steps; the floor of 0 lets it
	/// also rise from a brake value.
	/// </summary>
	IEnumerator TurboOn_ ()
	{
		while (speedMultipler != turboMultipler)
		{
			speedMultipler = Mathf.Clamp(speedMultipler + 0.045f, 0f, turboMultipler);
			yield return new WaitForFixedUpdate();
		}
	}
	/// <summary>
	/// Drops 0.015 per step to 1, about 10 steps from 1.15; a value below 1 clamps straight up to
	/// 1.
	/// </summary>
	IEnumerator TurboOff_ ()
	{
		while (speedMultipler != 1f)
		{
			speedMultipler = Mathf.Clamp(speedMultipler - 0.015f, 1f, turboMultipler);
			yield return new WaitForFixedUpdate();
		}
	}
	public void CutTurboFor (float time)
	{
		StartCoroutine(CutTurboFor_(time));
	}
	IEnumerator CutTurboFor_ (float time)
	{
		turboDisabled = true;

		yield return new WaitForSeconds(time);

		turboDisabled = false;
	}

	/// <summary>
	/// Resets the pitch to 2°, stops every speed coroutine so none competes with recovery, and
	/// blocks braking for 0.06 s and turbo for 0.5 s.
	/// </summary>
	void BangedOnSomething (float targetSpeedMultipler = .1f)
	{
		rigidbody.MoveRotation(Quaternion.Euler(2f, 0f, 0f));

		StopCoroutine("BangedOnSomething_");

		StopCoroutine("BrakeOn_");
		StopCoroutine("BrakeOff_");
		StopCoroutine("TurboOn_");
		StopCoroutine("TurboOff_");

		CutBrakesFor(.06f);
		CutTurboFor(.5f);

		StartCoroutine("BangedOnSomething_", targetSpeedMultipler);
	}
	/// <summary>
	/// Climbs 0.015 per step from the target; e.g. 0.1 needs 60 steps, 1.2 s at Unity's default
	/// 0.02 s fixed step.
	/// </summary>
	IEnumerator BangedOnSomething_ (float targetSpeedMultipler)
	{
		speedMultipler = targetSpeedMultipler;
		while (speedMultipler != 1f)
		{
			speedMultipler = Mathf.Clamp(speedMultipler + 0.015f, 0f, 1f);
			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// A playerHP of exactly -1 makes this do nothing. HP drops only while above 0 and clamps at 0,
	/// e.g. 0.3 − 0.387 gives 0, which fades the engine and plays the final crash.
	/// includeResistance scales the amount by 1 − damageResistance; the collision callers here
	/// apply that factor themselves.
	/// </summary>
	public void Damage (float amount, bool includeResistance = false)
	{
		if (SingletonBehaviour<GameManager>.instance.playerHP == -1)
		{
			return;
		}

		SingletonBehaviour<HitFrame>.instance.ShowHitFrame();

		if (SingletonBehaviour<GameManager>.instance.playerHP > 0)
		{
			SingletonBehaviour<GameManager>.instance.playerHP -= amount * (includeResistance ? 1f - damageResistance : 1f);
            if (SingletonBehaviour<GameManager>.instance.playerHP < 0)
			{
				SingletonBehaviour<GameManager>.instance.playerHP = 0;
			}

			if (SingletonBehaviour<GameManager>.instance.playerHP == 0)
			{
				StartCoroutine(FadeEngineOut());

				SingletonBehaviour<EpicBeatManager>.instance.StopEpicBeat();
				SingletonBehaviour<CarSounds>.instance.PlayFinalCrash();
			}
			else
			{
				SingletonBehaviour<CarSounds>.instance.PlayCrash();
			}
		}
	}

	private void GenerateSparks (Vector3 position)
	{
		Instantiate(sparksPrefab, position, Quaternion.identity);
	}

	/// <summary>
	/// Null without a GameManager or a truck, which turns off truck pacing and the truck-specific
	/// contact handling.
	/// </summary>
	private CoinTruckBehaviour coinTruckBehaviour
	{
		get
		{
			if (SingletonBehaviour<GameManager>.instance == null)
				return null;

			return SingletonBehaviour<GameManager>.instance.coinTruckBehaviour;
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		if (SingletonBehaviour<GameManager>.instance.playerHP == -1)
		{
			return;
		}

		bool hitObstacleFromRight = false;
		bool hitObstacleFromLeft = false;
		bool hitOtherCar = false;
		// Only the first contact matching one axis case decides; e.g. normal (0.8, 0, −0.6) rounds
		// x to 1 and counts as a right hit.
		foreach (ContactPoint contact in collision.contacts)
		{
			if (Mathf.RoundToInt(contact.normal.x) == 1)
			{
				hitObstacleFromRight = true;
				break;
			}
			if (Mathf.RoundToInt(contact.normal.x) == -1)
			{
				hitObstacleFromLeft = true;
				break;
			}
			if (Mathf.RoundToInt(contact.normal.z) == -1 || Mathf.RoundToInt(contact.normal.y) == -1)
			{
				hitOtherCar = true;
				break;
			}
		}

		// Every collision except a Chest shakes the camera, including ones with no other effect.
		if (SingletonBehaviour<StraightEndlessCamera>.instance != null && collision.gameObject.tag != "Chest")
			SingletonBehaviour<StraightEndlessCamera>.instance.Shake();

		if (collision.gameObject.tag == "Obstacle" || collision.gameObject.tag == "CoinTruck")
		{
			if (hitObstacleFromRight)
			{
				// Against the truck the car is kept at least one lane right of it with no damage;
				// anything else costs 0.387 scaled by resistance.
				ChangeTrack(1);

				GenerateSparks(_transform.position + new Vector3(-.3f, .1f, 0f) + _transform.forward);

				if (coinTruckBehaviour != null && collision.gameObject.tag == "CoinTruck")
				{
					if (coinTruckBehaviour.currentTrack < currentTrack)
					{
						currentTrack = coinTruckBehaviour.currentTrack + 1;
					}
					DisableSteeringFor(1.25f / strafeSpeed);

				}
				else
				{
					DisableSteeringFor(.75f / strafeSpeed);
					Damage(0.38736486f * (1f - damageResistance));
				}
			}
			else if (hitObstacleFromLeft)
			{
				// Mirror of the right-side case: the car stays at least one lane left of the
				// truck.
				ChangeTrack(-1);

				GenerateSparks(_transform.position + new Vector3(.3f, .1f, 0f) + _transform.forward);

				if (collision.gameObject.tag == "CoinTruck")
				{
					if (coinTruckBehaviour != null && coinTruckBehaviour.currentTrack > currentTrack)
					{
						currentTrack = coinTruckBehaviour.currentTrack - 1;
					}
					DisableSteeringFor(.25f / strafeSpeed);
				}
				else
				{
					DisableSteeringFor(.25f / strafeSpeed);
					Damage(0.38736486f * (1f - damageResistance));
				}
			}
			else if (hitOtherCar)
			{
				// Head-on hits drop the multiplier to 0.1, and only non-truck hits cost HP.
				if (collision.gameObject.tag != "CoinTruck")
				{
					Damage(0.41736487f * (1f - damageResistance));
				}

				BangedOnSomething(.1f);

				if (collision.transform.position.x == -1.5f || collision.transform.position.x == -.5f)
				{
					Debug.Log(collision.transform.name);
					Damage(Mathf.PI);
				}
			}
		}
	}
	/// <summary>
	/// While touching the truck, the lane is pinned beside it on whichever side the car is,
	/// re-checked every physics step.
	/// </summary>
	void OnCollisionStay (Collision collision)
	{
		if (coinTruckBehaviour != null && collision.gameObject.tag == "CoinTruck")
		{
			if (collision.transform.position.x < transform.position.x)
			{
				currentTrack = coinTruckBehaviour.currentTrack + 1;
				SingletonBehaviour<GameManager>.instance.playerCarBehaviour.DisableSteeringFor(0.2f);
			}
			else if (collision.transform.position.x > transform.position.x)
			{
				currentTrack = coinTruckBehaviour.currentTrack - 1;
			}
		}
	}
	void OnTriggerEnter (Collider collision)
	{
		float rearHitAmount, sideHitAmount;
		if (SingletonBehaviour<MobManager>.instance.truckNo != 1)
		{
			// Hit values fall with truckNo and rise with bumper level; e.g. truckNo 3, bumper 1
			// gives rear 0.2 − 0.099 + 0.1 = 0.201 and side 0.4 − 0.15 + 0.2 = 0.45.
			rearHitAmount = .2f - (.033f * SingletonBehaviour<MobManager>.instance.truckNo) + (GetComponent<CarAddons>().currentBumper * .1f);
			sideHitAmount = .4f - (.05f * SingletonBehaviour<MobManager>.instance.truckNo) + (GetComponent<CarAddons>().currentBumper * .2f);
		}
		else
		{
			rearHitAmount = Mathf.Clamp01(.5f + (GetComponent<CarAddons>().currentBumper * .1f));
			sideHitAmount = .7f;
		}

		if (coinTruckBehaviour == null)
			return;

		if (SingletonBehaviour<StraightEndlessCamera>.instance != null && collision.tag != "Chest")
			SingletonBehaviour<StraightEndlessCamera>.instance.Shake();

		// A 'sides' trigger pins the car one lane beside the truck, takes side damage from the
		// truck clamped to 0.05..1, calls Hit with ±4 by side, and slows the car to 0.8.
		if (coinTruckBehaviour != null && collision.gameObject.name == "sides")
		{
			if (collision.transform.position.x < base.transform.position.x)
			{
				currentTrack = coinTruckBehaviour.currentTrack + 1;
				coinTruckBehaviour.hitPoints -= Mathf.Clamp(sideHitAmount, .05f, 1f);
				coinTruckBehaviour.Hit(-4);

				SingletonBehaviour<CarSounds>.instance.PlayCoinTruckHitSound();
			}
			else if (coinTruckBehaviour != null && collision.transform.position.x > base.transform.position.x)
			{
				currentTrack = coinTruckBehaviour.currentTrack - 1;
				coinTruckBehaviour.hitPoints -= Mathf.Clamp(sideHitAmount, .05f, 1f);
				coinTruckBehaviour.Hit(4);

				SingletonBehaviour<CarSounds>.instance.PlayCoinTruckHitSound();
			}
			SingletonBehaviour<GameManager>.instance.playerCarBehaviour.DisableSteeringFor(0.25f);

			BangedOnSomething(.8f);
		}
		else if (collision.gameObject.name == "rear")
		{
			BangedOnSomething(.45f);

			SingletonBehaviour<CarSounds>.instance.PlayCoinTruckHitSound();

			// A rear hit never drops the truck to 0: e.g. 0.1 HP against 0.201 damage leaves 0.03.
			if (coinTruckBehaviour.hitPoints - Mathf.Clamp(rearHitAmount, .02f, 1f) > 0f)
			{
				coinTruckBehaviour.hitPoints -= Mathf.Clamp(rearHitAmount, .02f, 1f);
			}
			else
			{
				coinTruckBehaviour.hitPoints = .03f;
            }
		}
	}
	/// <summary>
	/// Inside a 'sides' trigger, the lane is pinned beside the truck and the 0.25 s steering block
	/// refreshed every step.
	/// </summary>
	void OnTriggerStay (Collider collision)
	{
		if (coinTruckBehaviour == null)
			return;

		if (collision.gameObject.name == "sides")
		{
			if (coinTruckBehaviour.transform.position.x < base.transform.position.x)
			{
				currentTrack = coinTruckBehaviour.currentTrack + 1;
			}
			else if (coinTruckBehaviour.transform.position.x > base.transform.position.x)
			{
				currentTrack = coinTruckBehaviour.currentTrack - 1;
			}
			SingletonBehaviour<GameManager>.instance.playerCarBehaviour.DisableSteeringFor(0.25f);
		}
	}
}
