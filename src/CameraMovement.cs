/*
 * Drives the game camera from mode methods and a physics-step follow. MenuCam, StartRoundCam,
 * EndRoundCam and DeathCam aim at the torso and set zoom, offsets, pan and tightness. FixedUpdate
 * then builds a target from them (the torso, or the head and torso midpoint while dead), eases the
 * zoom, slides X, and slerps toward the target plus a vertical lead and any shake. The mode
 * methods need Limbs, which Start finds.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {
	
	//Camera Stuff////
	public GameObject focusObject;
	private GameObject camObject;
	public Camera mainCamera;
	public bool center;
	public bool centered;
	public bool dead;
	public bool score;
	private float curYPan;
	/// <summary>
	/// Cap on the upward look-ahead: in play curYPan equals this, so the camera aims 20 above the
	/// focus and upward speed adds at most 20 more.
	/// </summary>
	private float maxYPan = 20;
	private float curXPan;
	private float maxXPan;
	private float scoreOffsetX;
	public float zOffset = -60;
	public float yOffset;
	public float xOffset;
	
	public float cameraFollowLag = 0.25f;
	private float xPanSpeed = 0.5f;
	public Vector3 deathAverage;
	public Vector3 deathVelocity;
	
	public float inPosX;
	public float inPosY;
	public float inVelY;
	public float velocity;
	private float lastYPos;
	
	public float curOrthAmount = 10;
	public float scoreOrthAmount = 10;
	public float playOrthAmount = 45;
	public float menuOrthAmount = 12;
	public float deathOrthAmount = 35;
	private float orthoVel;
	private float camZoomSpeed = 0.5f;
	
	//For Shake/////
	public bool shake;
	public float shakeAmount;
	public float stepAmount = 0.4f;
	public float shakeLength = 0.1f;
	public float lagTightness = 1.25f;
	private float playTight = 1.25f;
	private float roundEndTight = 10;
	
	public bool loop;
	
	Limbs limbs;
	
	void Start () {
		limbs = GameObject.Find("RocketControl").GetComponent<Limbs>();
		camObject = GameObject.Find("GameCam");
		mainCamera = camObject.GetComponent<Camera>();
		MenuCam (); 
	}
	
	public void ResetFocusObject (Vector3 pos) {
		focusObject = limbs.BodyParts[(int)LimbType.Torso].bodyPart;
		// Teleports the camera, so the next step's slerps start from pos instead of easing in from
		// afar.
		camObject.transform.position = pos;
	}
	
	public void SetCameraPosition (float newCamY) {
		camObject = GameObject.Find ("GameCam");
		mainCamera = camObject.GetComponent<Camera>();
		camObject.transform.position = new Vector3(0, newCamY, -60);
	}
	
	public void EndRoundCam() {
		focusObject = limbs.BodyParts[(int)LimbType.Torso].bodyPart;
		dead = false;
		center = true;
		centered = false;
		score = true;
		
		// With the 0.175 lag left by StartRoundCam the follow factor becomes 0.02 / 0.175 * 10,
		// about 1.14, and Slerp clamps it, so the camera lands on its target each step.
		lagTightness = roundEndTight;
		curOrthAmount = scoreOrthAmount;
		curYPan = 0;
		curXPan = 10;
		yOffset = 2;
	}
	
	public void StartRoundCam () {
		focusObject = limbs.BodyParts[(int)LimbType.Torso].bodyPart;
		dead = false;
		center = false;
		centered = false;
		
		lagTightness = playTight;
		curOrthAmount = playOrthAmount;
		cameraFollowLag = 0.175f;
		curYPan = maxYPan;
		curXPan = maxXPan;
		yOffset = 0;
		scoreOffsetX = 0;
	}
	
	public void MenuCam () {
		focusObject = limbs.BodyParts[(int)LimbType.Torso].bodyPart;
		dead = false;
		center = true;
		centered = false;
		
		curOrthAmount = menuOrthAmount;
		lagTightness = 1.25f;
		cameraFollowLag = 0.15f;
		curYPan = 0;
		curXPan = 0;
		yOffset = 12;
		scoreOffsetX = 0;
	}
	
	public void DeathCam() {
		focusObject = limbs.BodyParts[(int)LimbType.Torso].bodyPart;
		dead = true;
		
		curOrthAmount = deathOrthAmount;
		yOffset = 0;
	}
	
	void FixedUpdate () {
		if(shake) { Shake(); }
		
		if(dead) {
			DeathAverage();
			inPosX = deathAverage.x;
			inPosY = deathAverage.y;
			inVelY = deathVelocity.y + curYPan;
		} else if (!center) {
			inPosX = scoreOffsetX;
			inPosY = (focusObject.transform.position.y + curYPan);
			inVelY = focusObject.rigidbody.velocity.y;
		} else if (center) {
			
			// Centre mode tracks the focus x every step; outside score mode, arriving within 0.1
			// switches to play tracking, which then holds this last scoreOffsetX.
			scoreOffsetX = focusObject.transform.position.x + curXPan;
			inPosX = scoreOffsetX;
			inPosY = (focusObject.transform.position.y + curYPan);
			inVelY = focusObject.rigidbody.velocity.y;
			
			float distx = scoreOffsetX - camObject.transform.position.x;
			if(distx < 0) { distx = -distx; }
			
			if(distx < 0.1f) {
				if(!score) {
					center = false;
					centered = true;
				}
			}
		}
		
		float posx = inPosX;
		float posy = inPosY;
		
		//calculate orth amount for smoothness//
		mainCamera.orthographicSize = Mathf.SmoothDamp (mainCamera.orthographicSize, curOrthAmount, ref orthoVel, camZoomSpeed); 
		
		//End-of-Round Look//
		camObject.transform.position = Vector3.Slerp(camObject.transform.position, new Vector3(posx, camObject.transform.position.y, zOffset), Time.deltaTime / xPanSpeed);
		
		//Camera Offset//
		if(focusObject.rigidbody != null) {
			// The lead never exceeds curYPan upward; downward it is unlimited until the fall case
			// below.
			if(inVelY > curYPan) { inVelY = curYPan; }
			posy += inVelY;
			
			// In a fast fall the camera holds 25 below the height it had when the fall began;
			// lastYPos 0 means no height is stored yet.
			if(inVelY < -50) {
				if(lastYPos == 0) {
					lastYPos = camObject.transform.position.y;
				}
				posy = lastYPos - 25;
			} else if(lastYPos != 0) {
				lastYPos = 0;
			}
		}
		
		// shakeAmount is added to both axes, so a shake jolts diagonally.
		float inPosXCam = posx + xOffset + shakeAmount;
		float inPosYCam = posy + yOffset + shakeAmount;
		
		//CAMERA LAG//
		camObject.transform.position = Vector3.Slerp(camObject.transform.position, new Vector3(inPosXCam, inPosYCam, zOffset), Time.deltaTime / cameraFollowLag * lagTightness);
	}
	
	
	private void DeathAverage() {
		float averageX = 0;
		float averageY = 0;
		float averageVelX = 0;
		float averageVelY = 0;
		
		averageX += (limbs.BodyParts[(int)LimbType.Head].bodyPart.transform.position.x);
		averageX += (limbs.BodyParts[(int)LimbType.Torso].bodyPart.transform.position.x);
		averageY += (limbs.BodyParts[(int)LimbType.Head].bodyPart.transform.position.y);
		averageY += (limbs.BodyParts[(int)LimbType.Torso].bodyPart.transform.position.y);
		
		averageVelX += (limbs.BodyParts[(int)LimbType.Head].rigidbody.velocity.x);
		averageVelX += (limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity.x);
		averageVelY += (limbs.BodyParts[(int)LimbType.Head].rigidbody.velocity.y);
		averageVelY += (limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity.y);
		
		averageX *= 0.5f;
		averageY *= 0.5f;
		averageVelX *= 0.5f;
		averageVelY *= 0.5f;
		
		deathAverage = new Vector3(averageX, averageY, 0);
		deathVelocity = new Vector3(averageVelX, averageVelY, 0);
	}
	
	private void Shake () {
		// Each step trims shakeLength by the step time; whenever it falls under stepAmount the
		// offset shrinks by a quarter and flips sign, and stepAmount drops 0.1. From the reset
		// values 0.1 and 0.9 at 0.02 s steps that gives about five flips before the offset is
		// zeroed.
		shakeLength -= Mathf.Clamp01(Time.deltaTime * 1.0f);
		if(shakeLength < stepAmount) {
			shakeAmount *= 0.75f;
			shakeAmount *= -1;
			stepAmount -= 0.1f;
		}
		
		if(shakeLength <= 0) {
			shakeAmount = 0;
			shakeLength = 0.1f;
			stepAmount = 0.9f;
			shake = false;
		}
	}
}
