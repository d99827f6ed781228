/*!
 * This script is attached to other models, to be used as obstacles.
 * On collision enter, it triggers Crash only if this script is part of the cached models, and not the player.
 */

using UnityEngine;

public class Obstacle : MonoBehaviour {
	void OnCollisionEnter (Collision info) {
		if (info.gameObject.layer == 8) {
			var state = GameObject.Find("RocketControl").GetComponent <StateMachine>();
					
			var col_x = info.impactForceSum.x;
			var col_y = info.impactForceSum.y;
					
			if (col_x < 0)
				col_x = -col_x;
			
			if (col_y < 0)
				col_y = -col_y;

			state.impactForce = col_x + col_y;

			ContactPoint point = info.contacts[0];
			state.hitPoint = point.point;

			state.Crash();
		}
	}
}
