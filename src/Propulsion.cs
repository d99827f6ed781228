using UnityEngine;

public class Propulsion : MonoBehaviour {

	//Body part propulsion controls
	public bool launched;
	public bool dead;
	public bool stun;
	public bool disableControls;
	public bool touchActive;
	public float GyroAngle;
	public bool turn;
	public bool turnLeft;
	public bool turnRight;
	public bool uberBoost;
	public bool disableBoost;
	public bool slide;
	public float slideBoost;
	public float slideLength = 1;
	public float disBoostLength = 1;
	public float stunLength = 1;
	public float xPos;
	public float turnFor = 250;
	public float torFor = 18;
	public bool Gyro = true;
	public float turnSpeed = 3;
	public float reduceCon = 0.5f;
	public float torRotSpeed = 15;
	Vector3 torProp = Vector3.up;
	public float boostSpeed = 100;
	float uberBoostSpeed = 100;
	float minBoost = 100;
	float boostMinus = 50;
	GameObject findAim;
	Limbs limbs;
	Aim aim;
	SoundLibrary soundLibrary;
	Speed speed;
	StateMachine state;

	void Awake () {
		findAim = GameObject.Find("Aim");
		aim = findAim.GetComponent<Aim>();
		limbs = GetComponent<Limbs>();
		speed = GetComponent<Speed>();
		state = GetComponent<StateMachine>();
		GameObject findSoundLibrary = GameObject.Find("SoundLibrary");
		soundLibrary = findSoundLibrary.GetComponent<SoundLibrary>();
	}

	void Update () {
		//Sets timer on stun after collision with ground
		if(stun) {
			stunLength -= Mathf.Clamp01(Time.deltaTime / 1);
			if(stunLength <=0) {
				Recover ();
				stunLength = 1;
			}
		}
		
		//Sets timer for slide boost before going back to other boost movement
		if(slide) {
			slideLength -= Mathf.Clamp01(Time.deltaTime / 1);
			if(slideLength <=0) {
				StopSlide();
				slideLength = 1;
			}
		}
	}
	
	void FixedUpdate () {
		if(!dead && launched && !stun) {
			//move camera to center between all body parts
			aim.aimX = Mathf.Lerp(aim.aimX, xPos, Time.deltaTime*turnSpeed);
			
			//keep torso upright
			limbs.BodyParts[(int)LimbType.Torso].rigidbody.AddRelativeForce((torProp*torFor)*5);
			
			//make legs contact ground after boost
			limbs.BodyParts[(int)LimbType.LLeg].rigidbody.AddRelativeForce((Vector3.up*(10)));
			limbs.BodyParts[(int)LimbType.RLeg].rigidbody.AddRelativeForce((Vector3.up*(10)));
			
			//turn each limb to face upward to give more lift and look toward rocket center
			for (int index = 0; index < limbs.BodyParts.GetLength(0); index++){
				Quaternion newRotation = Quaternion.LookRotation((limbs.BodyParts[index].bodyPos - findAim.transform.position), Vector3.forward);
				newRotation.x = 0;
				newRotation.y = 0;
				limbs.BodyParts[index].bodyPart.transform.rotation = Quaternion.Lerp(limbs.BodyParts[index].bodyRot, newRotation, Time.deltaTime*torRotSpeed);
       		}
									
			//Propulsion Control
			if (!disableControls) {
				//force torso left when left turned
				if (turnLeft && !turnRight) {
					limbs.BodyParts[(int)LimbType.Torso].rigidbody.AddForce(Vector3.left*turnFor);
				}
	                    
	        	  	//stabilize body on log flume slide
	         	 	else if (speed.velX < 0 && !slide) {
	          			limbs.BodyParts[(int)LimbType.Torso].rigidbody.AddForce(Vector3.right*(turnFor*(speed.speedX/125)));
					}
				
				//force torso right when right turned
				if (turnRight && !turnLeft) {
					limbs.BodyParts[(int)LimbType.Torso].rigidbody.AddForce(Vector3.right*turnFor);
				}
				
	         	   	//stablise body on log flume slide
	            	else if (speed.velX > 0 && !slide) {
	            		limbs.BodyParts[(int)LimbType.Torso].rigidbody.AddForce(Vector3.left*(turnFor*(speed.speedX/125)));	
					}
			}
		}
	}
	 
	//Rocket boost script
	public void Boost() {
		if(!disableBoost && !dead) {
			if(limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity.y > 0 && boostSpeed > 0) {
				//get current velocity to boost more once controlling
				Vector3 curVel = limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity;
				//Boost capability determines by boost meter + min boost current speed
				float currentBoost = boostSpeed + minBoost;
				//Add boost force in forward facing direction add to current velocity
				limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity = curVel + (limbs.BodyParts[(int)LimbType.Torso].bodyPart.transform.up*currentBoost);
				uberBoost = false;
				disableBoost = true;
				//reduce speed during use
				boostSpeed = boostSpeed - boostMinus;
			
				//Play Boost Sound
				soundLibrary.Boost();
			
				//Keep boost speed from going below zero
				if(boostSpeed<0) {
					boostSpeed = 0;
				}
			}
		}
	}
	
	//Boost sent from state machine start of game
	public void UberBoost(Vector3 boostDir) {
		//Add uber boost force in sent direction to current velocity
		Vector3 curVel = limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity;
		limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity = curVel + (boostDir*uberBoostSpeed);
		limbs.BodyParts[(int)LimbType.Torso].rigidbody.drag = 0;
		state.GetBoost();
		state.boost = true;
	}
	
	//Set variables if hit ground
	public void Crashed() {
		if(!stun) {
			stun = true;
			disableControls = true;
			//remove drag from body parts
			for (int index = 0; index < limbs.BodyParts.GetLength(0); index++){
				limbs.BodyParts[index].rigidbody.drag = 0;
				limbs.BodyParts[index].rigidbody.angularDrag = 0;
   			}
		}
	}
	
	void StopSlide() {
		//Turn trails back to normal width after boost
		limbs.BodyParts[(int)LimbType.LLeg].trail.startWidth = 0.75f;
		limbs.BodyParts[(int)LimbType.RLeg].trail.startWidth = 0.75f;
		//Reset slide bool
		slide = false;
		//reset timer amount
		slideLength = 1; 
	}
	
	void Recover() {
		//Set drag back to normal
		for (int index = 0; index < limbs.BodyParts.GetLength(0); index++){
				limbs.BodyParts[index].rigidbody.drag = 0.6f;
		}
		//Turn angular drag back up to stablise
		limbs.BodyParts[(int)LimbType.Torso].rigidbody.angularDrag = 20;
		limbs.BodyParts[(int)LimbType.Head].rigidbody.angularDrag = 10;
		//Reset bolleans so rocket can boost again
		stun = false;
		disableControls = false;
	}	
	
	//stop all current forces and prepare for next flight
	public void ResetVariables() {
		torFor = 18;
		slideLength = 1;
		stunLength = 1;
		turnFor = 250;
		torRotSpeed = 15;
		boostSpeed = 100;
		uberBoostSpeed = 100;
		boostMinus = 50;
		minBoost = 100;
		turnSpeed = 3;
		reduceCon = 0.5f;
	}
}
