/*!
 * The Loop Obstacle is where you need to go at high speed.
 */

using UnityEngine;

public class LoopObstacle : MonoBehaviour  {
	private Limbs limbs;
	private StateMachine state;
	private Propulsion prop;

	void OnCollisionEnter (Collision info) {
		// The components are looked up on the first collision and reused afterwards.
		if (limbs == null) {
			var rocketObj = GameObject.Find ("RocketControl");
			limbs = rocketObj.GetComponent <Limbs>();
	
			state = rocketObj.GetComponent <StateMachine> ();
			prop = rocketObj.GetComponent <Propulsion> ();
		}

		// Only the torso triggers a slide of 50 and a boost; the null check covers a torso that is
		// missing.
		if (limbs.BodyParts[(int)LimbType.Torso].bodyPart != null) {
			if (info.collider == limbs.BodyParts[(int)LimbType.Torso].bodyPart.collider) {
				state.Slide (50);
				prop.Boost ();	
			}
		}
	}
}
