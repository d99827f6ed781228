/*!
 * Trigger at the end section, when colliding with the player, boosts it up a bit. Simple.
 */

using UnityEngine;

public class EndTrig : MonoBehaviour {	
	Limbs limbs;
	StateMachine state;
	LevelLoader levelLoader;
	
	float boostSpeed = 600;
	
	void Awake () {
		var rocketObj = GameObject.Find ("RocketControl");
		limbs = rocketObj.GetComponent <Limbs> ();
		state = rocketObj.GetComponent <StateMachine> ();
		
		// The LevelLoader is taken from this object's great-grandparent, so the trigger must sit
		// three levels below it.
		levelLoader = gameObject.transform.parent.parent.parent.gameObject.GetComponent <LevelLoader> ();
	}
	
	void OnTriggerEnter (Collider other) {
		// Nothing happens while the torso is gone, while the player is dead or while a level load
		// is under way.
		if (limbs.BodyParts[(int)LimbType.Torso].bodyPart != null) {
		  if (!state.dead && !levelLoader.Loading) {
			if (other.collider == limbs.BodyParts[(int)LimbType.Torso].bodyPart.collider) {
				levelLoader.EndingLevel ();
				
				// Adds boostSpeed along this trigger's up direction to the torso's current
				// velocity, and zeroes its drag so the push is not damped.
				var vel = limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity;
				limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity = vel + transform.up * boostSpeed;
				limbs.BodyParts[(int)LimbType.Torso].rigidbody.drag = 0F;
					
				state.GetBoost();
				state.boost = true;
			}
		  }
		}
	}
}
