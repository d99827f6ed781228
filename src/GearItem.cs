/*
 * Awards a point through the rocket's StateMachine on any trigger entry, then turns off its
 * collider and renderer.
 */
using UnityEngine;

public class GearItem : MonoBehaviour {
	StateMachine state;
	
	void Awake () {
		var rocketObj = GameObject.Find ("RocketControl");
		state = rocketObj.GetComponent <StateMachine> ();
	}
	
	void OnTriggerEnter (Collider other) {
		state.GetPoint();
		
		gameObject.collider.enabled = false;
		gameObject.renderer.enabled = false;
	}
}
