/*
 * A bomb that explodes on hitting an object tagged Player or Obstacle: it hides its barrel,
 * removes a child collider and its rigidbody, and plays its particle effect. Hitting the player
 * also flashes the hit frame and damages the player's car by 0.1. Blow uses the children found in
 * Start, so Start must run before any collision.
 */
using UnityEngine;


public class BombBehaviour : MonoBehaviour {
	private Transform _transform;

	private Transform barrel;
	private Transform explosion;
	private Rigidbody bicycleRigidbody;
	
	private Vector3 position;
	
	// Use this for initialization
	private void Start () {
		_transform = transform;
		barrel = _transform.Find("barrel");
		explosion = _transform.Find("particle");
	}
	
	
	//Kolizja
	private void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Player" || collision.gameObject.tag == "Obstacle") {
			if(collision.gameObject.tag == "Player") {
				SingletonBehaviour<HitFrame>.instance.ShowHitFrame();
				SingletonBehaviour<GameManager>.instance.playerCarBehaviour.Damage(0.1f, true);
			}
			Blow ();
		}
	}
	
	private void Update () {
		if(_transform.position.y < 0.1717171f) {
			
		}
	}

	private void Blow() {
		barrel.gameObject.SetActive(false);
		// Removing the first child collider and the rigidbody stops the bomb taking part in
		// further physics contacts after it blows.
		Destroy(transform.GetComponentInChildren<Collider>());
		Destroy(rigidbody);
		explosion.particleSystem.Play();
	}
}
