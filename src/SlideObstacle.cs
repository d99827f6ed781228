/*!
 * When the player model collides with the Obstacles (walls),
 * it triggers Slide, in StateMachine.
 */

using UnityEngine;

public class SlideObstacle : MonoBehaviour {
	StateMachine state;
	
	void Awake () {
		state = GameObject.Find("RocketControl").GetComponent <StateMachine>();
	}
	
	void OnCollisionEnter (Collision info) {
		if (info.gameObject.layer == 8) {
			state.Slide(20);
		}
	}
}
