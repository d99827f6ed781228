/*!
 *  Asteroid(*):
 *  
 *	Moves an asteroid in a random direction.
 *	This class also checks for collision with the body parts:
 *		Nose and Body, and then triggers a Crash.
 */

using UnityEngine;

public class Asteroid : MonoBehaviour {
	public float storedDist;
	public float storedX;
	public bool move = true;
	public bool getPos = true;
	
	private Vector2 dir;
	
	private Limbs limbs;
	private StateMachine state;
	
	private float mSpeed = 0.5F;
	private float sDir;
	private float sSpeed = 1;
	void Awake () {
		
		// Direction
		float x = Random.Range (-10, 10);
		float y = Random.Range (-10, 0);
		// Spin Direction
		sDir = Random.Range (-10, 10);
		
		dir = new Vector2 (x, y);
		
		var rocketObj = GameObject.Find ("RocketControl");
		limbs = rocketObj.GetComponent <Limbs> ();
		state = rocketObj.GetComponent <StateMachine> ();
	}
	
	void FixedUpdate () {
		if (getPos) {
			// Get the latest y location
			var yLoc = transform.parent.parent.parent.transform.position.y;

			// Store the offset from the section parent transform 
			storedDist = transform.position.y - yLoc;
			storedX = transform.position.x;

			getPos = false;
		}
		if (move == true) {
			// Constant velocity
			rigidbody.velocity = dir * mSpeed;
			// Constant spinning
			rigidbody.angularVelocity = new Vector3 (0, 0, sDir) * sSpeed;
			move = false;
		}
	}
	
	void OnCollisionEnter (Collision info) {
		if (info.collider == limbs.BodyParts[(int)LimbType.Torso].bodyPart.collider || info.collider == limbs.BodyParts[(int)LimbType.Head].bodyPart.collider) {
			var col_x = info.impactForceSum.x * 0.7F;
			var col_y = info.impactForceSum.y * 0.7F;
			
			if (col_x < 0)
				col_x = -col_x;
			
			if (col_y < 0)
				col_y = -col_y;

			state.impactForce = col_x + col_y;
			
			ContactPoint point = info.contacts[0];
			state.hitPoint = point.point;

			state.Crash ();
		} 
	}
	
	public void ResetPos () {
		// Reset the velocity
		rigidbody.velocity = Vector3.zero;

		// Apply the stored offsets, paired with latest section position
		var yLoc = transform.parent.parent.parent.transform.position.y;
		transform.position = new Vector3 (storedX, storedDist + yLoc, 0);

		// Reset some variables 
		move = true;
		getPos = true;
	}
}
