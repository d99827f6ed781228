/*
 * Each frame copies the target's position, except axes whose lockAxis value is exactly 1 keep
 * their own; (0,0,1) holds z.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {
	public GameObject target;
	public Vector3 lockAxis;
	private Vector3 targetVect;
	
	void Update () {
		targetVect = target.transform.position;
		
		if (lockAxis.x == 1) {
			targetVect.x = transform.position.x;
		}
		
		if (lockAxis.y == 1) {
			targetVect.y = transform.position.y;
		}
		
		if (lockAxis.z == 1) {
			targetVect.z = transform.position.z;
		}
		
		transform.position = targetVect;
	}
}
