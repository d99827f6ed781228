/*
 * Draws the in-game HUD: timer, best-time label, level number, a floating points label over the
 * torso and a boost bar. Awake picks fonts by screen width, and Start turns anchor fractions and
 * pixel sizes into fixed rectangles. LateUpdate follows the torso each frame to place the points
 * label and both particle emitters and to size the boost bar. OnGUI then draws everything unless
 * noGUI is set.
 */
using UnityEngine;

public class GameGUI : MonoBehaviour {
	public GUISkin inGameGUI;
	public Camera mCam;
	private GUIStyle dark;
	private GUIStyle light;
	private GUIStyle small;
	public Font hugeFont;
	public Font largeFont;
	public Font mediumFont;
	public Font smallFont;
	public string levelTime;
	public bool noGUI;
	public ParticleEmitter pEmit;
	public ParticleEmitter fEmit;
	private Vector2 pointPos;
	private Rect pRect;
	
	private Speed speed;
	private Respawner respawn;
	private Timer timer;
	private StateMachine state;
	private Limbs limbs;
	private LevelLoader levelLoader;
	private Propulsion prop;
	public Texture white;
	
	/// <summary>
	/// One HUD element: its anchor as a fraction of the screen, its size in pixels, and the derived
	/// top-left corner that centres the element on that anchor.
	/// </summary>
	public struct GUIElements {
		public float xGUI;
		public float yGUI;
		public int wideGUI;
		public int highGUI;
		
		public float newGUIX;
		public float newGUIY;
		public int newGUIWide;
		public int newGUIHigh;
	
		public int finalGUIX;
		public int finalGUIY;
	}
	/// <summary>
	/// Start fixes the index order: 0 timer, 1 best, 2 level info, 3 boost.
	/// </summary>
	public GUIElements[] GUIParts = new GUIElements[4];
	public float levelInfoX = 0.05F;
	public float levelInfoY = 0.95F;
	public int levelInfoWide = 75;
	public int levelInfoHigh = 75;
	public float timerX = 0.5F;
	public float timerY = 0.05F;
	public int timerWide = 150;
	public int timerHigh = 75;
	public float bestX = 0.65F;
	public float bestY = 0.035F;
	public int bestWide = 150;
	public int bestHigh = 100;
	public Rect levelInfoRect;
	public Rect timerRect;
	public Rect bestRect;
	
	public float boostX = 0.50F;
	public float boostY = 0.95F;
	public int boostWide;
	public int boostHigh = 5;
	public Rect boostRect;
	float boostNum;
	
	void Awake () {
		dark = inGameGUI.customStyles[0];
		light = inGameGUI.customStyles[1];
		small = inGameGUI.customStyles[2];
	
		// Fonts scale with width: below 800 pixels medium and small, 800 to 1023 large and medium,
		// 1024 and up huge and large.
		if (Screen.width < 800) {
			dark.font = mediumFont;
			light.font = mediumFont;
			small.font = smallFont;
		} 
			
		if (Screen.width >= 800 && Screen.width < 1024) {
			dark.font = largeFont;
			light.font = largeFont;
			small.font = mediumFont;
		}
		
		if (Screen.width >= 1024) {
			dark.font = hugeFont;
			light.font = hugeFont;
			small.font = largeFont;
		}
	}
	
	void Start () {
		var timerObj = GameObject.Find ("Timer");
		timer = timerObj.GetComponent <Timer> ();
	
		var rocketObj = GameObject.Find("RocketControl");
		state = rocketObj.GetComponent <StateMachine> ();
		limbs = rocketObj.GetComponent <Limbs> ();
		prop = rocketObj.GetComponent <Propulsion> ();
		
		levelLoader = GameObject.Find ("LevelLoader").GetComponent <LevelLoader> ();
		
		mCam = GameObject.Find ("GameCam").camera;
				
		// Assign the X and Y, in anchor position, to the array 
		var num = 0;
		GUIParts[num].xGUI = timerX;
		GUIParts[num].yGUI = timerY;
		GUIParts[num].wideGUI = timerWide;
		GUIParts[num].highGUI = timerHigh;
		num++;
		GUIParts[num].xGUI = bestX;
		GUIParts[num].yGUI = bestY;
		GUIParts[num].wideGUI = bestWide;
		GUIParts[num].highGUI = bestHigh;
		num++;
		GUIParts[num].xGUI = levelInfoX;
		GUIParts[num].yGUI = levelInfoY;
		GUIParts[num].wideGUI = levelInfoWide;
		GUIParts[num].highGUI = levelInfoHigh;
		num++;
		GUIParts[num].xGUI = boostX;
		GUIParts[num].yGUI = boostY;
		GUIParts[num].wideGUI = boostWide;
		GUIParts[num].highGUI = boostHigh;
		num++;
		
		Time.timeScale = 1;
		useGUILayout = false;
		
		// Calculate final X and Y according to screen resolution
		for (num = 0; num < GUIParts.GetLength (0); num++) {		
			GUIParts[num].newGUIX = Screen.width * GUIParts[num].xGUI;
			GUIParts[num].newGUIY = Screen.height * GUIParts[num].yGUI;
			
			GUIParts[num].newGUIWide = GUIParts[num].wideGUI/2;
			GUIParts[num].newGUIHigh = GUIParts[num].highGUI/2;
			
			GUIParts[num].finalGUIX = (int)GUIParts[num].newGUIX - GUIParts[num].newGUIWide;
			GUIParts[num].finalGUIY = (int)GUIParts[num].newGUIY - GUIParts[num].newGUIHigh;
		}
		
		// Create GUI areas
		var guiNum = 0;
		timerRect = new Rect (GUIParts[guiNum].finalGUIX, GUIParts[guiNum].finalGUIY, GUIParts[guiNum].wideGUI, GUIParts[guiNum].highGUI);
		guiNum++;
		bestRect = new Rect (GUIParts[guiNum].finalGUIX, GUIParts[guiNum].finalGUIY, GUIParts[guiNum].wideGUI, GUIParts[guiNum].highGUI);
		guiNum++;
		levelInfoRect = new Rect (GUIParts[guiNum].finalGUIX, GUIParts[guiNum].finalGUIY, GUIParts[guiNum].wideGUI, GUIParts[guiNum].highGUI);
		guiNum++;
		// This rect is replaced every LateUpdate, which takes its width from boostNum instead of
		// boostWide.
		boostRect = new Rect(GUIParts[guiNum].finalGUIX, GUIParts[guiNum].finalGUIY, GUIParts[guiNum].wideGUI, GUIParts[guiNum].highGUI);
		guiNum++;
	}

	void LateUpdate () {
		// Find projected position of particle
		pointPos = mCam.WorldToScreenPoint(new Vector2(limbs.BodyParts[(int)LimbType.Torso].bodyPos.x, limbs.BodyParts[(int)LimbType.Torso].bodyPos.y));
		
		// Convert to GUI position
		pRect = new Rect (pointPos.x, Screen.height - pointPos.y - 30, 128, 75);
		
		// Position the emitters accordingly
		pEmit.transform.position = new Vector3 (limbs.BodyParts[(int)LimbType.Torso].bodyPos.x + 16, limbs.BodyParts[(int)LimbType.Torso].bodyPos.y - 4.8F, -25);
		// The second emitter sits 4 units left of the torso and 2.8 above it, on the same z as the
		// first.
		fEmit.transform.position = new Vector3 (limbs.BodyParts[(int)LimbType.Torso].bodyPos.x - 4, limbs.BodyParts[(int)LimbType.Torso].bodyPos.y + 2.8F, -25);

		// Boost Bar
		boostNum = Mathf.Lerp(boostNum, prop.boostSpeed, Time.deltaTime / 0.1F);
		// boostNum eases toward prop.boostSpeed, closing deltaTime/0.1 of the gap each frame
		// (about a sixth at 60 fps); the bar is that many pixels wide, centred on the bottom edge.
		boostRect = new Rect(Screen.width/2 - boostNum/2, Screen.height - boostHigh, boostNum, boostHigh);
	}

	/// <summary>
	/// Emits the given number of particles from the emitter that LateUpdate keeps beside the torso.
	/// </summary>
	public void EmitP (int num)
	{
		pEmit.Emit(num);
	}
	
	public void EmitF (int num)
	{
		fEmit.Emit(num);
	}

	void OnGUI () {
		if (!noGUI) {
			// The level index is shown one-based, so level 0 reads as 1.
			var currentLevel = levelLoader.CurrentLevel + 1;
			var pointString = "+" + state.pointNum.ToString();
			
			GUI.DrawTexture (boostRect, white);
			
			//! Drop shadows
			GUI.color = new Color (0.0F, 0.0F, 0.0F, 1.0F);
			GUI.Label (pRect, pointString, dark);
			GUI.Label (timerRect, timer.finalTime.ToString(), dark);
			GUI.Label (levelInfoRect, currentLevel.ToString(), dark);
			
			
			GUI.color = new Color(1.25F, 1.25F, 1.25F, 1.0F);
			GUI.Label (pRect, pointString, light);
			GUI.Label (timerRect, timer.finalTime.ToString(), light);
			GUI.Label (levelInfoRect, currentLevel.ToString(), light);
			
			// The best time is drawn once, in the small style, with the tint that was set last.
			GUI.Label (bestRect, levelTime, small);
			
		}
	}
}
