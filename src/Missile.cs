/*
 * Homing projectile: every physics step it faces the tracked body part and pushes itself forward.
 * When it hits an object on layer 11, it deactivates itself and sets the camera shake flag.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	Limbs limbs;
	CameraMovement camMove;
	Vector3 bodyPos;
	float missileSpeed = 2250f;
	public bool destroy = false;
	
	void Awake () {
		Fired();
	}
	
	void Fired()
	{
		limbs = FindObjectOfType(typeof(Limbs)) as Limbs;
		camMove = GameObject.Find("CameraMovement").GetComponent<CameraMovement>();
	}
	
	void FixedUpdate () {
		// While destroy is set, the missile stops steering and thrusting.
		if (destroy != true)
		{
			bodyPos = limbs.BodyParts[(int)LimbType.Torso].bodyPos;
			transform.LookAt(bodyPos, Vector3.right);
			rigidbody.AddRelativeForce(Vector3.forward * missileSpeed);
		}
	}
	
	void OnCollisionEnter(Collision info)
	{
		if (info.gameObject.layer == 11)
		{
			gameObject.active = false;
			camMove.shake = true;
		}
	}
}
