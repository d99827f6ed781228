/*!
 * Pseudo-culling class 
 */
 
using UnityEngine;

public class SectionOcclude : MonoBehaviour {
	private GameObject cam;
	
	public bool disable;
	public bool activated;

	public float activateDist = 200;
	
	void Awake () {
		cam = GameObject.Find ("GameCam");
	}
	
	void LateUpdate () {
		if (!disable) {
			var sectionDist = 0f;

			// Get active distance
			sectionDist = transform.position.y - cam.transform.position.y; 
	
			// Uses absolute vertical distance to the camera; at exactly activateDist neither
			// branch changes anything.
			if (sectionDist < 0)
				sectionDist = -sectionDist;
	
			// Activate & deactive the model depending on the player's distance
			if (!activated && sectionDist < activateDist) {	
				// Only direct children are switched and this object stays active, so its
				// LateUpdate keeps running.
				foreach (Transform child in transform) {
					child.gameObject.active = true;
				}
				
				activated = true;
			}
	
			if (activated && sectionDist > activateDist) {
				foreach (Transform child in transform) {
					// A child named Plane stays active while the rest are hidden.
					if (child.name != "Plane")
						child.gameObject.active = false;
				}
				
				activated = false;
			}
		}
	}
}
