/*
 * Spins the object about z by dirSpeed degrees every physics step.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	public float dirSpeed = 5f;
	void FixedUpdate()
	{
		transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,transform.eulerAngles.z + dirSpeed);
	}
}
