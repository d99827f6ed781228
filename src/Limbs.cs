using UnityEngine;
 
public class Limbs : MonoBehaviour {
 
	public struct CollisionElements {
		public GameObject bodyPart;
        public Vector3 bodyPos;
		public Quaternion bodyRot;
		public HingeJoint hinge;
		public Rigidbody rigidbody;
		public TrailRenderer trail;
		public ParticleAnimator pAnimator;
		public ParticleEmitter pEmit;
	}
 
	public CollisionElements[] BodyParts = new CollisionElements[6];
	public ParticleEmitter bleed;
	public ParticleEmitter pointP;
	public ParticleEmitter fuelP;
	public GameObject lEye;
	public GameObject rEye;
	public GameObject stach;
	public GameObject Rocket;
	private StateMachine state;
	private Propulsion prop;
	private SoundLibrary soundLibrary;
 
	void Awake () {
		Rocket = GameObject.Find("Dr. Rocket");
		stach = GameObject.Find("Moustache");
		rEye = GameObject.Find("REye");
		lEye = GameObject.Find("LEye");
		bleed = GameObject.Find("BloodParticle").GetComponent<ParticleEmitter>();
		
		BodyParts[0].bodyPart = GameObject.Find("Head");
		BodyParts[0].bodyPos = BodyParts[0].bodyPart.transform.position;
		BodyParts[0].bodyRot = BodyParts[0].bodyPart.transform.rotation;
		BodyParts[0].pEmit = GameObject.Find("HeadEmit").particleEmitter;
		BodyParts[0].rigidbody = BodyParts[0].bodyPart.rigidbody;
		BodyParts[0].hinge = BodyParts[0].bodyPart.hingeJoint;
		
		BodyParts[1].bodyPart = GameObject.Find("Torso");
		BodyParts[1].bodyPos = BodyParts[1].bodyPart.transform.position;
		BodyParts[1].bodyRot = BodyParts[1].bodyPart.transform.rotation;
		BodyParts[1].pEmit = GameObject.Find("TorsoEmit").particleEmitter;
		BodyParts[1].rigidbody = BodyParts[1].bodyPart.rigidbody;
		BodyParts[1].hinge = BodyParts[0].bodyPart.hingeJoint;
		
		BodyParts[2].bodyPart = GameObject.Find("LArm");
		BodyParts[2].bodyPos = BodyParts[2].bodyPart.transform.position;
		BodyParts[2].bodyRot = BodyParts[2].bodyPart.transform.rotation;
		BodyParts[2].pEmit = GameObject.Find("LArmEmit").particleEmitter;
		BodyParts[2].rigidbody = BodyParts[2].bodyPart.rigidbody;
		BodyParts[2].hinge = BodyParts[2].bodyPart.hingeJoint;
		
		BodyParts[3].bodyPart = GameObject.Find("RArm");
		BodyParts[3].bodyPos = BodyParts[3].bodyPart.transform.position;
		BodyParts[3].bodyRot = BodyParts[3].bodyPart.transform.rotation;
		BodyParts[3].pEmit = GameObject.Find("RArmEmit").particleEmitter;
		BodyParts[3].rigidbody = BodyParts[3].bodyPart.rigidbody;
		BodyParts[3].hinge = BodyParts[3].bodyPart.hingeJoint;
		
		BodyParts[4].bodyPart = GameObject.Find("LLeg");
		BodyParts[4].bodyPos = BodyParts[4].bodyPart.transform.position;
		BodyParts[4].bodyRot = BodyParts[4].bodyPart.transform.rotation;
		BodyParts[4].pEmit = GameObject.Find("LLegEmit").particleEmitter;
		BodyParts[4].trail = GameObject.Find("LTrailEmit").GetComponent<TrailRenderer>();
		BodyParts[4].rigidbody = BodyParts[4].bodyPart.rigidbody;
		BodyParts[4].hinge = BodyParts[4].bodyPart.hingeJoint;
		
		BodyParts[5].bodyPart = GameObject.Find("RLeg");
		BodyParts[5].bodyPos = BodyParts[5].bodyPart.transform.position;
		BodyParts[5].bodyRot = BodyParts[5].bodyPart.transform.rotation;
		BodyParts[5].pEmit = GameObject.Find("RLegEmit").particleEmitter;
		BodyParts[5].trail = GameObject.Find("RTrailEmit").GetComponent<TrailRenderer>();
		BodyParts[5].rigidbody = BodyParts[5].bodyPart.rigidbody;
		BodyParts[5].hinge = BodyParts[5].bodyPart.hingeJoint;
		
		for (int index = 0; index < BodyParts.GetLength(0); index++){
			BodyParts[index].pEmit.gameObject.active = false;
        }
		
		state = GetComponent<StateMachine>();
		prop = GetComponent<Propulsion>();
		GameObject findSoundLibary = GameObject.Find("SoundLibrary");
		soundLibrary = findSoundLibary.GetComponent<SoundLibrary>();
	}
	
	//Find body limbs again after collision failed to find them the first time.
	public void FindLimbs() {
		Rocket = GameObject.Find("Dr. Rocket");
		stach = GameObject.Find("Moustache");
		rEye = GameObject.Find("REye");
		lEye = GameObject.Find("LEye");
		bleed = GameObject.Find("BloodParticle").GetComponent<ParticleEmitter>();
		
		BodyParts[0].bodyPart = GameObject.Find("Head");
		BodyParts[0].bodyPos = BodyParts[0].bodyPart.transform.position;
		BodyParts[0].bodyRot = BodyParts[0].bodyPart.transform.rotation;
		BodyParts[0].pEmit = GameObject.Find("HeadEmit").particleEmitter;
		BodyParts[0].rigidbody = BodyParts[0].bodyPart.rigidbody;
		BodyParts[0].hinge = BodyParts[0].bodyPart.hingeJoint;
		
		BodyParts[1].bodyPart = GameObject.Find("Torso");
		BodyParts[1].bodyPos = BodyParts[1].bodyPart.transform.position;
		BodyParts[1].bodyRot = BodyParts[1].bodyPart.transform.rotation;
		BodyParts[1].pEmit = GameObject.Find("TorsoEmit").particleEmitter;
		BodyParts[1].rigidbody = BodyParts[1].bodyPart.rigidbody;
		BodyParts[1].hinge = BodyParts[0].bodyPart.hingeJoint;
		
		BodyParts[2].bodyPart = GameObject.Find("LArm");
		BodyParts[2].bodyPos = BodyParts[2].bodyPart.transform.position;
		BodyParts[2].bodyRot = BodyParts[2].bodyPart.transform.rotation;
		BodyParts[2].pEmit = GameObject.Find("LArmEmit").particleEmitter;
		BodyParts[2].rigidbody = BodyParts[2].bodyPart.rigidbody;
		BodyParts[2].hinge = BodyParts[2].bodyPart.hingeJoint;
		
		BodyParts[3].bodyPart = GameObject.Find("RArm");
		BodyParts[3].bodyPos = BodyParts[3].bodyPart.transform.position;
		BodyParts[3].bodyRot = BodyParts[3].bodyPart.transform.rotation;
		BodyParts[3].pEmit = GameObject.Find("RArmEmit").particleEmitter;
		BodyParts[3].rigidbody = BodyParts[3].bodyPart.rigidbody;
		BodyParts[3].hinge = BodyParts[3].bodyPart.hingeJoint;
		
		BodyParts[4].bodyPart = GameObject.Find("LLeg");
		BodyParts[4].bodyPos = BodyParts[4].bodyPart.transform.position;
		BodyParts[4].bodyRot = BodyParts[4].bodyPart.transform.rotation;
		BodyParts[4].pEmit = GameObject.Find("LLegEmit").particleEmitter;
		BodyParts[4].trail = GameObject.Find("LTrailEmit").GetComponent<TrailRenderer>();
		BodyParts[4].rigidbody = BodyParts[4].bodyPart.rigidbody;
		BodyParts[4].hinge = BodyParts[4].bodyPart.hingeJoint;
		BodyParts[5].bodyPart = GameObject.Find("RLeg");
		BodyParts[5].bodyPos = BodyParts[5].bodyPart.transform.position;
		BodyParts[5].bodyRot = BodyParts[5].bodyPart.transform.rotation;
		BodyParts[5].pEmit = GameObject.Find("RLegEmit").particleEmitter;
		BodyParts[5].trail = GameObject.Find("RTrailEmit").GetComponent<TrailRenderer>();
		BodyParts[5].rigidbody = BodyParts[5].bodyPart.rigidbody;
		BodyParts[5].hinge = BodyParts[5].bodyPart.hingeJoint;
		for (int index = 0; index < BodyParts.GetLength(0); index++){
			BodyParts[index].pEmit.gameObject.active = false;
        }
		
		soundLibrary.FindSounds();
		state.dead = false;
		prop.dead = false;
		prop.UberBoost(Vector3.up);
	}
	
 
	void Update () {
		//Update body part positions
		if(!prop.dead){
			for (int index = 0; index < BodyParts.GetLength(0); index++){
        		BodyParts[index].bodyPos = BodyParts[index].bodyPart.transform.position;
        		BodyParts[index].bodyRot = BodyParts[index].bodyPart.transform.rotation;
			}
		}
 
		//When limb hinge breaks emitt blood
		if(!prop.dead && !prop.slide){
		 	for (int index = 0; index < BodyParts.GetLength(0); index++){
			 	if(BodyParts[index].hinge == null) {
					BodyParts[index].pEmit.gameObject.active= true;
					BodyParts[index].pEmit.emit = true;
		 		}
			}
					
			if(BodyParts[1].hinge == null) {
			 	state.Kill();
		}
     	}
	}
	
	//Break limb when damaged
	public void DamageLimb(int limbNum) {
		if(limbNum<4 && BodyParts[limbNum].hinge != null) {
				BodyParts[limbNum].hinge.breakForce = 20;
				BodyParts[limbNum].hinge.breakTorque = 22;
			}
	}
	
	//Cut off limb of limb number
	//Array limb numbers are [0]head, [1]body, [2]leftarm, [3]rightarm, [4]leftleg, [5]rightleg
	public void CutOffLimb(int limbNum) {
        BodyParts[limbNum].hinge.breakForce = 0;
     	BodyParts[limbNum].pEmit.gameObject.active= true;
		BodyParts[limbNum].pEmit.emit = true;
	}
	
	//Cut off all limbs
	public void NoLimbs() {
		//Loop through limb array to break all limbs and set on ground layer so they can't be collected
		for (int index = 0; index < BodyParts.GetLength(0); index++){
			if(BodyParts[index].hinge != null) {
        		BodyParts[index].hinge.breakForce = 0;
			}
			
			if(!BodyParts[index].pEmit.emit) {
     			BodyParts[index].pEmit.gameObject.active= true;
				BodyParts[index].pEmit.emit = true;
			}
			
			BodyParts[index].bodyPart.layer = 8;
        }
    }
		
	//Disable body
	public void DisableLimbs() {
		prop.launched = false;
		prop.disableControls = true;
 
		//Turn off rigidbodies and renderers of each part
		for (int index = 0; index < BodyParts.GetLength(0); index++){
			BodyParts[index].bodyPart.rigidbody.isKinematic = true;
        	BodyParts[index].bodyPart.renderer.enabled = false;
		}
		//Turn off eyes, stach, and boost trail gameobjects
		lEye.active = false;
		rEye.active = false;
		stach.active = false;
		BodyParts[4].trail.enabled = false;
		BodyParts[5].trail.enabled = false;
	}

	// Set body back to normal state
	public void EnableLimbs() {
		prop.launched = true;
		prop.disableControls = false;
 
		//Turn on rigidbodies and renderers of each part
		for (int index = 0; index < BodyParts.GetLength(0); index++){
			BodyParts[index].bodyPart.rigidbody.isKinematic = false;
        	BodyParts[index].bodyPart.renderer.enabled = true;
		}
		//Turn on eyes, stach, and boost trail gameobjects
		lEye.active = true;
		rEye.active = true;
		stach.active = true;
		BodyParts[4].trail.enabled = true;
		BodyParts[5].trail.enabled = true;
	}
}
