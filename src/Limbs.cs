/*
 * Collects the body parts found by scene name into BodyParts, six slots indexed by (int)LimbType.
 * While prop.dead is false it keeps each slot's cached position and rotation current, and Aim and
 * Propulsion read those values. Each frame it also switches on the bleed emitter of any part whose
 * hinge is gone, and calls state.Kill when the Torso slot's hinge is null. The public methods
 * weaken, cut or break limbs and hide or restore the whole body. DisableLimbs and EnableLimbs also
 * flip Propulsion's launched and disableControls flags.
 */
using UnityEngine;
 
public class Limbs : MonoBehaviour {
 
	/// <summary>
	/// Value type: code writes fields through BodyParts[i].field, which changes the array element
	/// in place. Copying an element into a local and editing it would not update the array.
	/// </summary>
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
 
	/// <summary>
	/// Six slots, and every loop runs over all of them, so each slot needs its bodyPart and pEmit
	/// set before Update or the other methods run.
	/// </summary>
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
 
	/// <summary>
	/// GameObject.Find returns only active objects and null otherwise. Every named object must
	/// therefore exist and be active when this runs, or the chained member access throws.
	/// </summary>
	void Awake () {
		Rocket = GameObject.Find("Dr. Rocket");
		stach = GameObject.Find("Moustache");
		rEye = GameObject.Find("REye");
		lEye = GameObject.Find("LEye");
		bleed = GameObject.Find("BloodParticle").GetComponent<ParticleEmitter>();
		
		BodyParts[(int)LimbType.Head].bodyPart = GameObject.Find("Head");
		// bodyPos and bodyRot start as this snapshot and are refreshed in Update. Propulsion uses
		// bodyRot as the starting rotation of its per-step Lerp.
		BodyParts[(int)LimbType.Head].bodyPos = BodyParts[(int)LimbType.Head].bodyPart.transform.position;
		BodyParts[(int)LimbType.Head].bodyRot = BodyParts[(int)LimbType.Head].bodyPart.transform.rotation;
		BodyParts[(int)LimbType.Head].pEmit = GameObject.Find("HeadEmit").particleEmitter;
		BodyParts[(int)LimbType.Head].rigidbody = BodyParts[(int)LimbType.Head].bodyPart.rigidbody;
		BodyParts[(int)LimbType.Head].hinge = BodyParts[(int)LimbType.Head].bodyPart.hingeJoint;
		
		BodyParts[(int)LimbType.Torso].bodyPart = GameObject.Find("Torso");
		BodyParts[(int)LimbType.Torso].bodyPos = BodyParts[(int)LimbType.Torso].bodyPart.transform.position;
		BodyParts[(int)LimbType.Torso].bodyRot = BodyParts[(int)LimbType.Torso].bodyPart.transform.rotation;
		BodyParts[(int)LimbType.Torso].pEmit = GameObject.Find("TorsoEmit").particleEmitter;
		BodyParts[(int)LimbType.Torso].rigidbody = BodyParts[(int)LimbType.Torso].bodyPart.rigidbody;
		BodyParts[(int)LimbType.Torso].hinge = BodyParts[(int)LimbType.Head].bodyPart.hingeJoint;
		
		BodyParts[(int)LimbType.LArm].bodyPart = GameObject.Find("LArm");
		BodyParts[(int)LimbType.LArm].bodyPos = BodyParts[(int)LimbType.LArm].bodyPart.transform.position;
		BodyParts[(int)LimbType.LArm].bodyRot = BodyParts[(int)LimbType.LArm].bodyPart.transform.rotation;
		BodyParts[(int)LimbType.LArm].pEmit = GameObject.Find("LArmEmit").particleEmitter;
		BodyParts[(int)LimbType.LArm].rigidbody = BodyParts[(int)LimbType.LArm].bodyPart.rigidbody;
		BodyParts[(int)LimbType.LArm].hinge = BodyParts[(int)LimbType.LArm].bodyPart.hingeJoint;
		
		BodyParts[(int)LimbType.RArm].bodyPart = GameObject.Find("RArm");
		BodyParts[(int)LimbType.RArm].bodyPos = BodyParts[(int)LimbType.RArm].bodyPart.transform.position;
		BodyParts[(int)LimbType.RArm].bodyRot = BodyParts[(int)LimbType.RArm].bodyPart.transform.rotation;
		BodyParts[(int)LimbType.RArm].pEmit = GameObject.Find("RArmEmit").particleEmitter;
		BodyParts[(int)LimbType.RArm].rigidbody = BodyParts[(int)LimbType.RArm].bodyPart.rigidbody;
		BodyParts[(int)LimbType.RArm].hinge = BodyParts[(int)LimbType.RArm].bodyPart.hingeJoint;
		
		BodyParts[(int)LimbType.LLeg].bodyPart = GameObject.Find("LLeg");
		BodyParts[(int)LimbType.LLeg].bodyPos = BodyParts[(int)LimbType.LLeg].bodyPart.transform.position;
		BodyParts[(int)LimbType.LLeg].bodyRot = BodyParts[(int)LimbType.LLeg].bodyPart.transform.rotation;
		BodyParts[(int)LimbType.LLeg].pEmit = GameObject.Find("LLegEmit").particleEmitter;
		// Only the two legs get a trail; the other slots keep trail null, and DisableLimbs,
		// EnableLimbs and Propulsion touch only these two.
		BodyParts[(int)LimbType.LLeg].trail = GameObject.Find("LTrailEmit").GetComponent<TrailRenderer>();
		BodyParts[(int)LimbType.LLeg].rigidbody = BodyParts[(int)LimbType.LLeg].bodyPart.rigidbody;
		BodyParts[(int)LimbType.LLeg].hinge = BodyParts[(int)LimbType.LLeg].bodyPart.hingeJoint;
		
		BodyParts[(int)LimbType.RLeg].bodyPart = GameObject.Find("RLeg");
		BodyParts[(int)LimbType.RLeg].bodyPos = BodyParts[(int)LimbType.RLeg].bodyPart.transform.position;
		BodyParts[(int)LimbType.RLeg].bodyRot = BodyParts[(int)LimbType.RLeg].bodyPart.transform.rotation;
		BodyParts[(int)LimbType.RLeg].pEmit = GameObject.Find("RLegEmit").particleEmitter;
		BodyParts[(int)LimbType.RLeg].trail = GameObject.Find("RTrailEmit").GetComponent<TrailRenderer>();
		BodyParts[(int)LimbType.RLeg].rigidbody = BodyParts[(int)LimbType.RLeg].bodyPart.rigidbody;
		BodyParts[(int)LimbType.RLeg].hinge = BodyParts[(int)LimbType.RLeg].bodyPart.hingeJoint;
		
		// Every bleed emitter starts inactive; Update, CutOffLimb and NoLimbs switch them on.
		for (int index = 0; index < BodyParts.GetLength(0); index++){
			BodyParts[index].pEmit.gameObject.active = false;
        }
		
		// Read from this same GameObject; Update dereferences prop, and FindLimbs uses state, prop
		// and soundLibrary.
		state = GetComponent<StateMachine>();
		prop = GetComponent<Propulsion>();
		GameObject findSoundLibary = GameObject.Find("SoundLibrary");
		soundLibrary = findSoundLibary.GetComponent<SoundLibrary>();
	}
	
	//Find body limbs again after collision failed to find them the first time.
	public void FindLimbs() {
		// Repeats the Awake lookups, then restarts flight. The lookups must refill BodyParts
		// first, because UberBoost reads the Torso rigidbody and sets its velocity and drag to 0.
		// Clearing both dead flags lets Update resume refreshing poses and lets Boost run again.
		Rocket = GameObject.Find("Dr. Rocket");
		stach = GameObject.Find("Moustache");
		rEye = GameObject.Find("REye");
		lEye = GameObject.Find("LEye");
		bleed = GameObject.Find("BloodParticle").GetComponent<ParticleEmitter>();
		
		BodyParts[(int)LimbType.Head].bodyPart = GameObject.Find("Head");
		BodyParts[(int)LimbType.Head].bodyPos = BodyParts[(int)LimbType.Head].bodyPart.transform.position;
		BodyParts[(int)LimbType.Head].bodyRot = BodyParts[(int)LimbType.Head].bodyPart.transform.rotation;
		BodyParts[(int)LimbType.Head].pEmit = GameObject.Find("HeadEmit").particleEmitter;
		BodyParts[(int)LimbType.Head].rigidbody = BodyParts[(int)LimbType.Head].bodyPart.rigidbody;
		BodyParts[(int)LimbType.Head].hinge = BodyParts[(int)LimbType.Head].bodyPart.hingeJoint;
		
		BodyParts[(int)LimbType.Torso].bodyPart = GameObject.Find("Torso");
		BodyParts[(int)LimbType.Torso].bodyPos = BodyParts[(int)LimbType.Torso].bodyPart.transform.position;
		BodyParts[(int)LimbType.Torso].bodyRot = BodyParts[(int)LimbType.Torso].bodyPart.transform.rotation;
		BodyParts[(int)LimbType.Torso].pEmit = GameObject.Find("TorsoEmit").particleEmitter;
		BodyParts[(int)LimbType.Torso].rigidbody = BodyParts[(int)LimbType.Torso].bodyPart.rigidbody;
		BodyParts[(int)LimbType.Torso].hinge = BodyParts[(int)LimbType.Head].bodyPart.hingeJoint;
		
		BodyParts[(int)LimbType.LArm].bodyPart = GameObject.Find("LArm");
		BodyParts[(int)LimbType.LArm].bodyPos = BodyParts[(int)LimbType.LArm].bodyPart.transform.position;
		BodyParts[(int)LimbType.LArm].bodyRot = BodyParts[(int)LimbType.LArm].bodyPart.transform.rotation;
		BodyParts[(int)LimbType.LArm].pEmit = GameObject.Find("LArmEmit").particleEmitter;
		BodyParts[(int)LimbType.LArm].rigidbody = BodyParts[(int)LimbType.LArm].bodyPart.rigidbody;
		BodyParts[(int)LimbType.LArm].hinge = BodyParts[(int)LimbType.LArm].bodyPart.hingeJoint;
		
		BodyParts[(int)LimbType.RArm].bodyPart = GameObject.Find("RArm");
		BodyParts[(int)LimbType.RArm].bodyPos = BodyParts[(int)LimbType.RArm].bodyPart.transform.position;
		BodyParts[(int)LimbType.RArm].bodyRot = BodyParts[(int)LimbType.RArm].bodyPart.transform.rotation;
		BodyParts[(int)LimbType.RArm].pEmit = GameObject.Find("RArmEmit").particleEmitter;
		BodyParts[(int)LimbType.RArm].rigidbody = BodyParts[(int)LimbType.RArm].bodyPart.rigidbody;
		BodyParts[(int)LimbType.RArm].hinge = BodyParts[(int)LimbType.RArm].bodyPart.hingeJoint;
		
		BodyParts[(int)LimbType.LLeg].bodyPart = GameObject.Find("LLeg");
		BodyParts[(int)LimbType.LLeg].bodyPos = BodyParts[(int)LimbType.LLeg].bodyPart.transform.position;
		BodyParts[(int)LimbType.LLeg].bodyRot = BodyParts[(int)LimbType.LLeg].bodyPart.transform.rotation;
		BodyParts[(int)LimbType.LLeg].pEmit = GameObject.Find("LLegEmit").particleEmitter;
		BodyParts[(int)LimbType.LLeg].trail = GameObject.Find("LTrailEmit").GetComponent<TrailRenderer>();
		BodyParts[(int)LimbType.LLeg].rigidbody = BodyParts[(int)LimbType.LLeg].bodyPart.rigidbody;
		BodyParts[(int)LimbType.LLeg].hinge = BodyParts[(int)LimbType.LLeg].bodyPart.hingeJoint;
		BodyParts[(int)LimbType.RLeg].bodyPart = GameObject.Find("RLeg");
		BodyParts[(int)LimbType.RLeg].bodyPos = BodyParts[(int)LimbType.RLeg].bodyPart.transform.position;
		BodyParts[(int)LimbType.RLeg].bodyRot = BodyParts[(int)LimbType.RLeg].bodyPart.transform.rotation;
		BodyParts[(int)LimbType.RLeg].pEmit = GameObject.Find("RLegEmit").particleEmitter;
		BodyParts[(int)LimbType.RLeg].trail = GameObject.Find("RTrailEmit").GetComponent<TrailRenderer>();
		BodyParts[(int)LimbType.RLeg].rigidbody = BodyParts[(int)LimbType.RLeg].bodyPart.rigidbody;
		BodyParts[(int)LimbType.RLeg].hinge = BodyParts[(int)LimbType.RLeg].bodyPart.hingeJoint;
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
        		// Skipped once prop.dead is set, so bodyPos and bodyRot freeze at the last live
        		// pose that Aim and Propulsion keep reading.
        		BodyParts[index].bodyPos = BodyParts[index].bodyPart.transform.position;
        		BodyParts[index].bodyRot = BodyParts[index].bodyPart.transform.rotation;
			}
		}
 
		//When limb hinge breaks emitt blood
		if(!prop.dead && !prop.slide){
		 	for (int index = 0; index < BodyParts.GetLength(0); index++){
			 	// Unity destroys a HingeJoint when it breaks, and a destroyed component compares
			 	// equal to null, so null here means the joint has broken.
			 	if(BodyParts[index].hinge == null) {
					// Set again on every frame while the hinge stays broken and neither dead nor
					// slide is set.
					BodyParts[index].pEmit.gameObject.active= true;
					BodyParts[index].pEmit.emit = true;
		 		}
			}
					
			if(BodyParts[(int)LimbType.Torso].hinge == null) {
			 	// Runs on each Update in which the Torso slot's hinge is null and prop.dead and
			 	// prop.slide are both false.
			 	state.Kill();
		}
     	}
	}
	
	//Break limb when damaged
	public void DamageLimb(int limbNum) {
		// Only indexes below (int)LimbType.LLeg with an intact hinge are weakened; LLeg and
		// anything at or above it are ignored. The low break thresholds let a later hit snap the
		// joint.
		if(limbNum<(int)LimbType.LLeg && BodyParts[limbNum].hinge != null) {
				BodyParts[limbNum].hinge.breakForce = 20;
				BodyParts[limbNum].hinge.breakTorque = 22;
			}
	}
	
	//Cut off limb of limb number
	//Array limb numbers are [0]head, [1]body, [2]leftarm, [3]rightarm, [4]leftleg, [5]rightleg
	public void CutOffLimb(int limbNum) {
        // No null check, so limbNum must be 0 to 5 with an intact hinge. A breakForce of 0 makes
        // Unity break the joint as soon as any force acts on it, after which Update also sees the
        // null hinge.
        BodyParts[limbNum].hinge.breakForce = 0;
     	BodyParts[limbNum].pEmit.gameObject.active= true;
		BodyParts[limbNum].pEmit.emit = true;
	}
	
	//Cut off all limbs
	public void NoLimbs() {
		//Loop through limb array to break all limbs and set on ground layer so they can't be collected
		for (int index = 0; index < BodyParts.GetLength(0); index++){
			// The null check skips hinges that already broke, and emitters already emitting are
			// left alone.
			if(BodyParts[index].hinge != null) {
        		BodyParts[index].hinge.breakForce = 0;
			}
			
			if(!BodyParts[index].pEmit.emit) {
     			BodyParts[index].pEmit.gameObject.active= true;
				BodyParts[index].pEmit.emit = true;
			}
			
			// Layer 8 is set on every part, broken or not.
			BodyParts[index].bodyPart.layer = 8;
        }
    }
		
	//Disable body
	public void DisableLimbs() {
		// Clearing launched stops Propulsion.FixedUpdate from applying forces and rotations, and
		// disableControls blocks its steering; EnableLimbs sets both back.
		prop.launched = false;
		prop.disableControls = true;
 
		//Turn off rigidbodies and renderers of each part
		for (int index = 0; index < BodyParts.GetLength(0); index++){
			// Kinematic parts stop responding to physics, and hidden renderers leave the body
			// invisible while it stays where it was.
			BodyParts[index].bodyPart.rigidbody.isKinematic = true;
        	BodyParts[index].bodyPart.renderer.enabled = false;
		}
		//Turn off eyes, stach, and boost trail gameobjects
		lEye.active = false;
		rEye.active = false;
		stach.active = false;
		// Needs both leg trails, which are assigned only in Awake and FindLimbs.
		BodyParts[(int)LimbType.LLeg].trail.enabled = false;
		BodyParts[(int)LimbType.RLeg].trail.enabled = false;
	}

	// Set body back to normal state
	public void EnableLimbs() {
		prop.launched = true;
		prop.disableControls = false;
 
		//Turn on rigidbodies and renderers of each part
		for (int index = 0; index < BodyParts.GetLength(0); index++){
			// Turns physics and rendering back on for every part; velocities and rotations are not
			// reset here.
			BodyParts[index].bodyPart.rigidbody.isKinematic = false;
        	BodyParts[index].bodyPart.renderer.enabled = true;
		}
		//Turn on eyes, stach, and boost trail gameobjects
		lEye.active = true;
		rEye.active = true;
		stach.active = true;
		BodyParts[(int)LimbType.LLeg].trail.enabled = true;
		BodyParts[(int)LimbType.RLeg].trail.enabled = true;
	}
}
