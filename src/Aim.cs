/*
 * Each physics step, places this object at the torso's cached position shifted by aimX and aimY,
 * with z fixed at zero.
 */
using UnityEngine;
 
public class Aim : MonoBehaviour {
 
	public float aimX;
 	public float aimY = 5;
	private Limbs limbs;
 
	void Awake () {
		GameObject findRocket = GameObject.Find("RocketControl");
		limbs = findRocket.GetComponent<Limbs>();
	}

    void FixedUpdate () {
		transform.position = new Vector3(limbs.BodyParts[(int)LimbType.Torso].bodyPos.x+aimX, limbs.BodyParts[(int)LimbType.Torso].bodyPos.y+aimY, 0);
	}
}
