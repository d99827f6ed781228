/*
 * Touch version of the arrow-key steering: a stationary touch on the left or right half of the
 * screen sets turnLeft or turnRight. The camera and boost logic then match the key handling.
 */
using UnityEngine;

public class TouchControls : MonoBehaviour {
//Enables/Disables controls
	public bool disable;
	private Aim aim;
	private Propulsion prop;
	private Speed speed;
	private float xForce;
		
	void Awake () {
		GameObject findControl = GameObject.Find("RocketControl");
		prop = findControl.GetComponent<Propulsion>();
		speed = findControl.GetComponent<Speed>();
		GameObject findAim = GameObject.Find("Aim");
		aim = findAim.GetComponent<Aim>();
	}
	
	void Update () {
		if(!disable) {
			// Flags latch. Only a Stationary touch sets one, and only an Ended touch in the same
			// half clears it, so Began and Moved phases leave it unchanged. A touch exactly on the
			// midline affects neither.
			foreach (Touch touch in Input.touches) {
				if(touch.position.x < Screen.width/2 && (touch.phase == TouchPhase.Stationary)) {
					prop.turnLeft = true;
				}
				if (touch.position.x < Screen.width/2 && touch.phase == TouchPhase.Ended) {
					prop.turnLeft = false;
				}
				if(touch.position.x > Screen.width/2 && (touch.phase == TouchPhase.Stationary)) {
					prop.turnRight = true;				
				}
				if (touch.position.x > Screen.width/2 && touch.phase == TouchPhase.Ended) {
					prop.turnRight = false;
				}
			}
		
			// turnFor is read here and written back unchanged below.
			xForce = prop.turnFor;
		
			if (prop.turnRight && !prop.turnLeft) {
				aim.aimY = 10;
				prop.xPos = 50;
			}
			
			if (prop.turnLeft && !prop.turnRight) {
				aim.aimY = 10;
				prop.xPos = -50;
			}
			
			if ((prop.turnLeft && prop.turnRight) || (!prop.turnLeft && !prop.turnRight)) {
								
				if(speed.velX < -15) {
					prop.xPos = speed.velX*-1;
					aim.aimY = 25;
				}
				if(speed.velX > 15) {
					prop.xPos = speed.velX*-1;
					aim.aimY = 25;
				}
				if(speed.velX < 15 && speed.velX > -15) {
					prop.xPos = 0;
					aim.aimY = 50;
				}		
			}		
		
		prop.turnFor = xForce;
		
		if(!prop.disableBoost && prop.turnLeft && prop.turnRight) {
				prop.Boost();
			}
		}
	}	
}
