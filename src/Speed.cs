/*!
 * Speed. Obviously.
 */

using UnityEngine;

public class Speed : MonoBehaviour {
	public float speed;
	public float guiSpeed;
	public float speedX;
	public float speedY;
	public float velX;
	private Limbs limbs;
	
	void Awake () {
		limbs = GameObject.Find ("RocketControl").GetComponent <Limbs> ();
	}
	
	void FixedUpdate () {	
		if (limbs.BodyParts[(int)LimbType.Torso].bodyPart != null) {		
			speedX = limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity.x;
			speedY = limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity.y;
			// velX keeps the signed x before it is made positive.
			velX = speedX;
			
			if (speedX < 0)
				speedX *= -1;
			
			if (speedY < 0)
				speedY *= -1;
			
			// Speed is |vx| + |vy|, not the vector length, truncated toward zero; velocity (-3.5,
			// 4.2) gives 7. This line also leaves that sum in speedX.
			speed = speedX += speedY;
			speed = (int)speed;
		}
	}
}
