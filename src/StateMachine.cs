/*
 * Game-state rules for the player body: counts pickups, runs the boost and boost-disable timers,
 * and handles crashes, slides and death by updating Propulsion, Respawner, CameraMovement and
 * SoundLibrary in turn. Falling more than 150 below the camera kills the player.
 */
using UnityEngine;

public class StateMachine : MonoBehaviour {
	
	Limbs limbs;
	Propulsion prop;
	CameraMovement camMove;
	Respawner respawner;
	SoundLibrary soundLibrary;
	GameGUI gameGUI;
	
	public bool gibDeath = true;
	public bool dead;
	public bool hurt;
	public bool activeVacum;
	public bool hitBoosters;
	public float damageMulti = 0.2f;
	
	public int itemNum;
	public int pointNum;
	public int fuelNum;
	public int levelPointNum;
	
	public float vacDist = 5; //Max vac distance
	
	public bool boost;
	public float boostLength = 2;
	
	public Vector3 hitPoint;
	public float impactForce;
	
	public bool changeLevel;
	public bool check;
	
	public float maxBoost = 150;
	public float forceMulti = 180;
	private float boostAdd = 25;
	
	void Awake () {
		camMove = GameObject.Find("CameraMovement").GetComponent<CameraMovement>();
		soundLibrary = GameObject.Find("SoundLibrary").GetComponent<SoundLibrary>();
		gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUI>();
		
		prop = GetComponent<Propulsion>();
		limbs = GetComponent<Limbs>();
		respawner = GetComponent<Respawner>();
	}
	
	void Update () {
		if(boost) {
			// Dividing by 0.5 drains 2 units per second, so the first boost from 2 lasts 1 s and
			// later ones, reset to 1, last 0.5 s.
			boostLength -= Mathf.Clamp01(Time.deltaTime / 0.5f); //0.5f is the boost length
			if(boostLength <= 0) {
			
				// When the boost ends, linear and angular drag on the body parts are put back.
				for (int i = 0; i < limbs.BodyParts.GetLength(0); i++) {
					limbs.BodyParts[i].rigidbody.drag = 0.6f;
				}
				
				limbs.BodyParts[(int)LimbType.Torso].rigidbody.angularDrag = 20;
				limbs.BodyParts[(int)LimbType.Head].rigidbody.angularDrag = 10;
				
				boostLength = 1;
				boost = false;
			}
		}
		
		if(prop.disableBoost) {
			// Same drain rate, so each unit lasts 0.5 s; on expiry the leg trail widths are
			// restored.
			prop.disBoostLength -= Mathf.Clamp01(Time.deltaTime / 0.5f); //0.5f is the boost length
			
			if(prop.disBoostLength <= 0) {
				prop.disBoostLength = 1;
				prop.disableBoost = false;
				limbs.BodyParts[(int)LimbType.LLeg].trail.startWidth = 1;
				limbs.BodyParts[(int)LimbType.RLeg].trail.startWidth = 1;
			}
		}
		
		if(!dead) {
			float partHeight = limbs.BodyParts[(int)LimbType.Torso].bodyPart.transform.position.y;
			float camHeight = camMove.mainCamera.transform.position.y - 150;
			if(partHeight < camHeight) {
				Kill();
			}
		}
	}
	
	public void Crash() {
		// Only impacts over 100 count; force 300 gives 1.5 stun, shake 150 and, at damageMulti
		// 0.2, damage 60.
		if(!dead && impactForce > 100) { 
			prop.stunLength = impactForce * 0.005f;
					
			camMove.shakeAmount = impactForce * 0.5f;
			camMove.shake = true;
			
			limbs.bleed.transform.position = limbs.BodyParts[(int)LimbType.Torso].bodyPos;
			limbs.bleed.Emit(20);
			
			respawner.crashForce = impactForce * damageMulti;
			respawner.Damage();
			
			prop.Crashed();
			
			soundLibrary.impactForce = impactForce;
			soundLibrary.Hurt();
		}
	}
	
	public void Slide(float velMod) {
		if(!dead) {		
			Vector2 slideVel = limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity;
			
			// Adds velMod in the direction of travel, zero speed counting as rightward, and zeroes
			// z.
			if(slideVel.x < 0) {
				limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity = new Vector3(slideVel.x - velMod, slideVel.y, 0);
			} else {
				limbs.BodyParts[(int)LimbType.Torso].rigidbody.velocity = new Vector3(slideVel.x + velMod, slideVel.y, 0);
			}
			
			prop.slide = true;
			prop.slideLength = 1;
		}
	}
	
	public void GetBoost () {
		gameGUI.EmitF(1);
	
		fuelNum ++;
		if(!dead) {
			// The cap is checked before adding 25, so 140 becomes 165; pickups while dead still
			// count and play sound.
			if(prop.boostSpeed < maxBoost) {
				prop.boostSpeed = prop.boostSpeed + boostAdd;
			}
		}
		soundLibrary.GetFuel();
	}
	
	public void GetPoint () {
		gameGUI.EmitP(1);
		
		itemNum ++;
		pointNum ++;
		soundLibrary.GetPoint(soundLibrary.iGear);
	}
	
	public void Reset () {
		pointNum = 0;
		fuelNum = 0;
		itemNum = 0;
	}
	
	public void Kill() {
		// Guarded by dead, so repeated calls from Update or elsewhere do nothing.
		if(!dead) {
			// Changes global gravity for every rigidbody in the scene, not just this body.
			Physics.gravity = new Vector3(0, -75.0f, 0);
			for (int i = 0; i < limbs.BodyParts.GetLength(0); i++) {
				limbs.BodyParts[i].rigidbody.drag = 0;
				limbs.BodyParts[i].rigidbody.angularDrag = 0;
			}
			
			limbs.BodyParts[(int)LimbType.LLeg].trail.time = 0;
			limbs.BodyParts[(int)LimbType.RLeg].trail.time = 0;
			
			limbs.bleed.transform.position = limbs.BodyParts[(int)LimbType.Torso].bodyPos;
			limbs.bleed.Emit(20);
			
			camMove.DeathCam();
			if(gibDeath) { limbs.NoLimbs(); }
			
			prop.dead = true;
			dead = true;
		
			soundLibrary.Death();
			
			respawner.respawn = true;
		}
	}
}
