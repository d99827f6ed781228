/*
 * Digit reel: Roll sets a target X angle of 36 degrees per digit. Each physics step then eases the
 * rotation toward that angle.
 */
using UnityEngine;

public class RollerNum : MonoBehaviour {
	public float curAngleX;
	public float curAngleY;
	public float curAngleZ;
	public float outAngle;
	public bool flip = false;
	
	public void Roll(int inNum)
	{
		// Ten digits times 36 degrees makes one full turn; for example, 7 targets 252 degrees.
		outAngle = inNum * 36;
	}

	void FixedUpdate () {
		transform.rotation = Quaternion.Slerp(transform.rotation, 
			Quaternion.Euler(new Vector3(outAngle, 0f, 0f)), Time.deltaTime/.1f);
	}
}
