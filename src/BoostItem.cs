/*
 * Gives the rocket a boost on any trigger entry, then turns off its own collider and renderer.
 */
using UnityEngine;

public class BoostItem : MonoBehaviour {
	StateMachine state;
	
	void Awake () {
		var rocketObj = GameObject.Find ("RocketControl");
		state = rocketObj.GetComponent <StateMachine> ();
	}

	void OnTriggerEnter (Collider other) {
		state.GetBoost();
		
		gameObject.collider.enabled = false;
		gameObject.renderer.enabled = false;

	}
}
