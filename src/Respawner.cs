/*!
 * Respawn function.
 * Respawns the player after death.
 * Relies on LevelLoader.
 */

using UnityEngine;

public class Respawner : MonoBehaviour {	
	public GameObject cached;
	public GameObject spawned;
	public Vector3 spawnPos;
	public bool damaged;
	public bool respawn;
	public bool respawned;	//! Cooldown for respawning
	public float resTime = 3;
	/// <summary>
	/// resedTime starts at 2 but is set to 3 after each cooldown, so the first cooldown is shorter
	/// than later ones.
	/// </summary>
	public float resedTime = 2;
	public float health = 250;	//! You get destroyed if this drops below 0.
	public bool infiHealth;
	public float crashForce;
	public Texture hurtText;
	public Texture normalText;
	public Material rockMat;
	
	private StateMachine state;
	private Limbs limbs;
	private Propulsion prop;
	private Aim aim;
	private Fade fade;
	private LevelLoader levelLoader;
	private Timer timer;
	private GameGUI gameGUI;
	private CameraMovement camMove;
	
	void Awake () {
		var rockObj = GameObject.Find ("RocketControl");
		state = rockObj.GetComponent <StateMachine> ();
		limbs = rockObj.GetComponent <Limbs> ();
		levelLoader = GameObject.Find ("LevelLoader").GetComponent <LevelLoader> ();
		fade = GameObject.Find ("FadeGUI").GetComponent <Fade> ();
		timer = GameObject.Find ("Timer").GetComponent <Timer> ();
		gameGUI = GameObject.Find ("GameGUI").GetComponent <GameGUI> ();
		camMove = GameObject.Find ("CameraMovement").GetComponent <CameraMovement> ();
	}
	
	void Start () {
		Reset();
	}
	
	void Update () {
 		if (state.dead == true) {
			// Respawn stuff
			if (respawn && !fade.fadeOut && !levelLoader.Loading) {
				// Counts down by about one unit per second, at most one per frame, so the reload
				// starts roughly three seconds after death.
				resTime -= Mathf.Clamp01(Time.deltaTime / 1);
				
				if (resTime < 0) {
					timer.stopTime = true;
					fade.fadeOut = true;
					
					// Trigger level reload
					levelLoader.LevelReload = true;
					levelLoader.Loading = true;
					
					gameGUI.enabled = false;
			
					// resTime is readied for the next death; the Loading flag set above stops this
					// branch from counting again in the meantime.
					resTime = 3;
				}
			}
			
			// Once the loader reports LoadMenu, the new model is spawned, which also clears
			// respawn.
			if (respawn && levelLoader.LoadMenu) {
				Respawn ();
			}
		}
		
		// respawned is a grace period after a respawn; Spikes ignores hits while it is set.
		if (respawned) {
			resedTime -= Mathf.Clamp01(Time.deltaTime / 1);
			
			if (resedTime < 0) {
				resedTime = 3;
				respawned = false;
			}
		}
	}
	
	public void Damage ()
	{
		if (infiHealth == false) {
			health -= crashForce;
		
			// With 250 health and crashForce 120, one hit leaves 130, which brings in the hurt
			// texture and damages every limb from LArm on; the third hit drops below 0, calls Kill
			// and clamps health to 0.
			if (health < 150) {
				rockMat.SetTexture ("_MainTex", hurtText);
				
				for (int i = (int)LimbType.LArm; i < limbs.BodyParts.GetLength(0); i++) {
					limbs.DamageLimb(i);
				}
			}
				
			if (health < 0) {
				state.Kill();
				health = 0;
			}
			
			damaged = true;
		}
	}
	
	
	//! Called from when the player model needs to respawn.
	public void Respawn () {
		var DrRocket = GameObject.Find ("Dr. Rocket");
		// DestroyImmediate removes the old model at once, so the name is free for the new instance
		// renamed just below.
		DestroyImmediate (DrRocket);
			
		spawned = Instantiate (cached, new Vector3 (spawnPos.x, spawnPos.y + 10, 0), new Quaternion (0, 0,0,0)) as GameObject;
					
		spawned.name = "Dr. Rocket";
			
		Reset ();			
			
		aim = GameObject.Find("Aim").GetComponent <Aim> ();
		aim.aimX = 0;
		aim.aimY = 50;
		
		Physics.gravity = new Vector3 (0, -9.8F, 0);
		
		respawn = false;
		respawned = true;
		
		// Limbs are looked up again only after the new model exists and carries its name.
		limbs.FindLimbs();
		
		camMove.ResetFocusObject(new Vector3(0, spawnPos.y, -60));
		
		System.GC.Collect ();
	}
	
	
	//! Called when the game needs to reset anything damaged
	public void Reset () {
		rockMat.SetTexture ("_MainTex", normalText);
		FullHealth();
	}
	
	public void FullHealth () {
		health = 250;
		damaged = false;
	}
}
