/*! 
 * This is simply a class that gets you the speed, when emitting particles.
 * 
 */
 
using UnityEngine;

public class ParticleSpeed : MonoBehaviour {	
	private Limbs limbs;
	private ParticleEmitter pEmit;
	
	void Awake () {
		limbs = GameObject.Find ("RocketControl").GetComponent <Limbs> ();
		
		pEmit = GetComponent <ParticleEmitter> ();
	}

	void FixedUpdate () {
		if (limbs.BodyParts[(int)LimbType.Torso].bodyPart != null) {
			transform.position = new Vector3 (0, limbs.BodyParts[(int)LimbType.Torso].bodyPos.y, transform.position.z);
			pEmit.worldVelocity = new Vector3 (0, -limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity.y, 0);
		}
	}
}
