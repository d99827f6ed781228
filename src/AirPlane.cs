/*!
 * Moves an air plane when the player is somewhat close.
 */

using UnityEngine;

public class AirPlane : MonoBehaviour {
	public bool disable;
	public float speed = 1000;
	
	public bool move;
	public Vector3 storedPos;
	
	private float iniVel = 100;
	private Limbs limbs;
	private StateMachine state;
	
	void Awake () {
		var rocketObj = GameObject.Find ("RocketControl");
		limbs = rocketObj.GetComponent <Limbs> ();
		state = rocketObj.GetComponent <StateMachine> ();
	}
	
	void FixedUpdate () {
		if (!disable && !move) {
			var yDist = transform.position.y - limbs.BodyParts[(int)LimbType.Torso].bodyPos.y;
			
			if (yDist < 100 && yDist > 0 && !move){
				// Store the location.
				StorePosition();
				
				// Create an initial velocity to push the plane forwards.
				rigidbody.velocity = transform.TransformDirection (Vector3.left * iniVel);
				
				move = true;
			}
		} 
		
		if (move) {
			// Move with a constant force.
			rigidbody.AddRelativeForce(Vector3.left * speed);
		}
	}
	
	void StorePosition () {
		// Get the latest y location
		var yLoc = transform.parent.parent.parent.transform.position.y;
		
		// Store the offset from the section parent transform 
		var yDist = transform.position.y - yLoc;
		
		storedPos = new Vector3 (transform.position.x, yLoc + yDist, 0);
	}

	void OnCollisionEnter (Collision info)
	{
		var col_x = info.impactForceSum.x;
		var col_y = info.impactForceSum.y;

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
