/*
 * Freezes a body once it has nearly stopped. When the summed absolute x and y speeds drop below 5,
 * the rigidbody becomes kinematic; nothing here turns that back.
 */
using UnityEngine;

public class Gotosleep : MonoBehaviour {
	public float RigidBodyTimer = 1.0f;
	public float ColliderTimer = 1.0f;

	void FixedUpdate () {
		float xVelocity = rigidbody.velocity.x;
		float yVelocity = rigidbody.velocity.y;
		if (xVelocity < 0)
		{
			xVelocity = -xVelocity;
		}
		if (yVelocity < 0)
		{
			yVelocity = -yVelocity;
		}
		float velocityAdd = xVelocity + yVelocity;
		if (velocityAdd < 5)
		{
			rigidbody.isKinematic = true;
		}
	}
}
