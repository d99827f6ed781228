/*!
 * Spikes that the player can touch, and get killed. Expensive, but looks cool.
 * Creates a joint for the player to get stuck on.
 */

using UnityEngine;

public class Spikes : MonoBehaviour {
	Limbs limbs;
	StateMachine state;
	Respawner respawner;
	LevelLoader levelLoader;
	
	GameObject stabbedObject;
	bool stabbed;
	
	void OnTriggerEnter (Collider info) {	
		levelLoader = GameObject.Find ("LevelLoader").GetComponent <LevelLoader> ();
	
		if (!levelLoader.Loading && !stabbedObject) {	
			var rocketObj = GameObject.Find ("RocketControl");
			limbs = rocketObj.GetComponent <Limbs>();
		
			state = rocketObj.GetComponent <StateMachine> ();
			respawner = rocketObj.GetComponent <Respawner> ();

			// Stabbing and killing method, and attach the hit object
			// for it to get a bit weird.
			if (!stabbed && !respawner.respawned) {
				for (int num = 0; num < limbs.BodyParts.GetLength(0); num++) {
					if (info.collider == limbs.BodyParts[num].bodyPart.collider) {
						stabbedObject = info.gameObject;
						CreateJoint ();
						stabbed = true;
						break;
					}
				}
			}
		}	
	}
	
	void CreateJoint () {
		var joint = stabbedObject.AddComponent<FixedJoint>();
				joint.connectedBody = gameObject.rigidbody;
					
				state.hitPoint = stabbedObject.transform.position;
				state.Crash();
				state.gibDeath = false;
				state.Kill();

				stabbed = false;
	}
	
	
}
