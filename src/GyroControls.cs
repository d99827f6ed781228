/*
 * Turns phone tilt into steering. Each frame the accelerometer's y reading is scaled into
 * gyroAngle. Outside a 25-unit dead zone either way, it sets Propulsion's turnRight or turnLeft, a
 * sideways force written back into prop.turnFor, and the Aim offsets. The force is doubled when
 * steering against fast sideways motion. Boost fires when both screen halves hold a stationary
 * touch, and reverse flips the tilt direction.
 */
using UnityEngine;

 public class GyroControls : MonoBehaviour {
//Enables/Disables controls
	 public bool reverse;
	 public bool disable;
	 private Aim aim;
	 private Propulsion prop;
	 private Speed speed;
	 private float xForce;
	 private float maxAimY = 100;
	 public float gyroAngle;
		 
	 void Awake () {
		 GameObject findControl = GameObject.Find("RocketControl");
		 prop = findControl.GetComponent<Propulsion>();
		 speed = findControl.GetComponent<Speed>();
		 GameObject findAim = GameObject.Find("Aim");
		 aim = findAim.GetComponent<Aim>();
		 Input.gyro.enabled = true;
	 }
	
	 void Update () {
		 xForce = prop.turnFor;
		 if(!disable) {
			 if (!reverse) {
				 gyroAngle = -Input.acceleration.y;
			 }
			
			 if (reverse) {
				 gyroAngle = Input.acceleration.y;
			 }
		 
			 // Example: acceleration.y of -0.2 with reverse off gives 100. That sets aimY to 100 -
			 // 25 - 25 = 50, aimX to 75 (clamped to 50 below) and xForce to 100.
			 gyroAngle = gyroAngle*500;
			 gyroAngle = Mathf.Round(gyroAngle);
		 
			 float turnAngle = maxAimY;
			 float findAngle;
			 
			 if(gyroAngle > 25) {
				 findAngle = gyroAngle*.25f;
				 turnAngle = maxAimY - findAngle - 25;
				 aim.aimX = gyroAngle - 25;
				 xForce = gyroAngle;
				 prop.turnRight = true;	
			 }
			 else {
				 prop.turnRight = false;	
			 }
			 
			 if(gyroAngle < -25) {
				 findAngle = -gyroAngle*.25f;
				 turnAngle = maxAimY - findAngle - 25;
				 aim.aimX = gyroAngle + 25;
				 xForce = -gyroAngle;
				 prop.turnLeft = true;
			 }
			 else {
				prop.turnLeft = false;
			}
			
			// At exactly 25 or -25 none of the three branches run, so aimX keeps its previous
			// value while both turn flags are cleared.
			if(gyroAngle > -25 && gyroAngle < 25) {
				aim.aimX = 0;
				turnAngle = maxAimY;
				xForce = prop.turnFor;
			}
			 
			 // Doubling needs a turn flag, so it only follows a tilt branch that just reset xForce
			 // from gyroAngle and never compounds across frames.
			 if (speed.velX < -15 && prop.turnRight && !prop.turnLeft) {
				  xForce *= 2;
			 }
			 
			 if (speed.velX > 15 && prop.turnLeft && !prop.turnRight) {
				 xForce *= 2;
			 }
			
			aim.aimY = turnAngle;
			
			//Limit camera view
			if(aim.aimX < -50) {
				aim.aimX = -50;
			}
			
			if(aim.aimX > 50) {
				aim.aimX = 50;
			}
			
			if(aim.aimY < 10) {
				aim.aimY = 10;
			}
			
			if(aim.aimY > maxAimY) {
				aim.aimY = maxAimY;
			}
			
			 //prevent too many x forces
			 if (xForce > 250) {
				 xForce = 250;
			 }
			 
			 if (xForce < -250) {
				 xForce = -250;
			 }
			 
			 bool boostLeft = false;
			 bool boostRight = false;
			 
			 foreach (Touch touch in Input.touches) {
				 if(touch.position.x < Screen.width/2 && (touch.phase == TouchPhase.Stationary)) {
					 boostLeft = true;
				 }
				 
				 if(touch.position.x > Screen.width/2 && (touch.phase == TouchPhase.Stationary)) {
					 boostRight = true;
				 }
			}
			
			if(!prop.disableBoost && boostLeft && boostRight) {
					prop.Boost();
				}
		
			prop.turnFor = xForce;
		 }
	 }	
}
