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
		
		levelLoader = gameObject.transform.parent.parent.parent.gameObject.GetComponent <LevelLoader> ();
	}
	
	void OnTriggerEnter (Collider other) {
		if (limbs.BodyParts[1].bodyPart != null) {
		  if (!state.dead && !levelLoader.Loading) {
			if (other.collider == limbs.BodyParts[1].bodyPart.collider) {
				levelLoader.EndingLevel ();
				
				var vel = limbs.BodyParts[1].rigidbody.velocity;
				limbs.BodyParts[1].rigidbody.velocity = vel + transform.up * boostSpeed;
				limbs.BodyParts[1].rigidbody.drag = 0F;
					
				state.GetBoost();
				state.boost = true;
			}
		  }
		}
	}
}
