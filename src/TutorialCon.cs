/*
 * Runs the tutorial prompts: trigger zones and its own timers call the Enable and Disable pairs,
 * which slow or restore time through TimeCon, drive the pulsing touch markers and choose one
 * prompt object to slide between y -2 (shown) and -5 (hidden).
 */
using UnityEngine;

public class TutorialCon : MonoBehaviour
{
	public bool tutorial = true;
	public bool gyroTut = false;
	public bool touchTut = false;
	public bool getBoostTut = false;	
	public bool boostTut = false;	
	public bool pointTut = false;	
	public bool fuelTut = false;
	
	public bool completedCon = false;
	public bool completedPoint = false;
	public bool completedFuel = false;
	
	public GameObject collectPoint;
	public GameObject boostFuel;
	public GameObject boost;
	public GameObject curTutObject;
	
	public Vector3 newTutPos;
	
	GyroControls gyroCon;
	TouchControls touchCon;
	TimeCon timeCon;
	Propulsion prop;
	StateMachine state;
	LevelLoader levelLoader;
	Pulse pulseR;
	Pulse pulseL;
	Settings settings;
	private float boostTimeTut = 12f;
	private float boostShow = 2f;
	private float fuelShow = 1f;
	private float pointShow = 1f;

	void Start()
	{
		GameObject curContrObject = GameObject.Find("Controls");
		gyroCon = curContrObject.GetComponent<GyroControls>();
		touchCon = curContrObject.GetComponent<TouchControls>();
		settings = GameObject.Find("Settings").GetComponent<Settings>();
		timeCon = GameObject.Find("TimeCon").GetComponent<TimeCon>();
		pulseR = GameObject.Find("TouchR").GetComponent<Pulse>();
		pulseL = GameObject.Find("TouchL").GetComponent<Pulse>();
		GameObject rocket = GameObject.Find("RocketControl");
		state = rocket.GetComponent<StateMachine>();
		prop = rocket.GetComponent<Propulsion>();
		levelLoader = GameObject.Find("LevelLoader").GetComponent<LevelLoader>();

		// The left marker starts pulsing first and Update starts the right one later; gyro
		// controls win if both control schemes are enabled.
		pulseL.pulse = true;
		if(gyroCon.enabled)
		{
			gyroTut = true;
		}
		else if(touchCon.enabled)
		{
			touchTut = true;
		}
	}
	
	void Update()
	{
		if(tutorial)
		{
			// While dead, every frame clears any shown prompt.
			if(state.dead)
				DisableAll();
			if(!completedCon)
			{
				// pulseL.setScale equals this value only after its ScaleDown, once it has hit
				// maxScale, so the right marker starts out of step; both compute minScale -
				// 0.025f, so the float compare matches.
				float minClamp = pulseL.minScale - 0.025f;
				if(pulseR.pulse == false && pulseL.setScale.x == minClamp)
				{
					pulseR.enabled = true;
					pulseR.pulse = true;
				}
			}
			if(curTutObject != null)
			{
				Vector3 curPos = curTutObject.transform.position;
				// Covers deltaTime/0.1 of the gap per frame, checks only y and releases the object
				// within 0.01; a later Enable or Disable call replaces it mid-slide.
				curTutObject.transform.position = Vector3.Lerp(curPos,newTutPos,Time.deltaTime / 0.1f);
				float posCheck = (curPos.y - newTutPos.y);
				if(posCheck < 0f) posCheck = -posCheck;
				if(posCheck < 0.01f)
				{
					curTutObject.transform.position = newTutPos;
					curTutObject = null;
				}
			}
		}
		// The boost delay runs only while boosting is possible in a level above 0; scaled
		// deltaTime, capped at 1 per frame, counts down 12 s, or 15 after a hidden prompt, before
		// getBoostTut is set.
		if(prop.boostSpeed > 0f && !state.dead && levelLoader.LevelPlay && !prop.disableBoost && levelLoader.CurrentLevel > 0)
		{
			if(getBoostTut == false)
				boostTimeTut -= Mathf.Clamp01(Time.deltaTime/1f);
			if(boostTimeTut < 0f && getBoostTut == false)
			{
				getBoostTut = true;
			}
			
			if(boostTut)
			{
				// A shown boost prompt hides itself after 2 game seconds, about 8 real ones once
				// time has eased to quarter speed.
				boostShow -= Mathf.Clamp01(Time.deltaTime/1f);
				if(boostShow < 0f)
				{
					boostShow = 2f;
					DisableBoostTutorial();
				}
			}
		}
		else
		{
			// Leaving any boost condition restarts the full delay and withdraws a shown prompt.
			boostTimeTut = 12f;
			boostShow = 2f;
			getBoostTut = false;
			if(boostTut)
				DisableBoostTutorial();
		}
		
		if(fuelTut)
		{
			// Fuel and point prompts auto-hide after 1 s; their Disable methods mark them
			// completed, so the Enable methods skip them afterwards.
			fuelShow -= Mathf.Clamp01(Time.deltaTime/1f);
			if(fuelShow < 0f)
			{
				fuelShow = 2f;
				DisableFuelTutorial();
			}
		}
		
		if(pointTut)
		{
			pointShow -= Mathf.Clamp01(Time.deltaTime/1f);
			if(pointShow < 0f)
			{
				pointShow = 2f;
				DisablePointTutorial();
			}
		}
	}
	public void DisablePulse()
	{
		// Snaps both markers to zero and disables them at once, unlike clearing pulse, which
		// shrinks them gradually.
		pulseL.Default();
		pulseR.Default();
	}
	public void DisableAll()
	{
		if(boostTut)
		{
			pulseL.pulse = false;
			pulseR.pulse = false;
			boostTut = false;
			curTutObject = boost;
			newTutPos = new Vector3(0f,-5f,-65f);
			DisableBoostTutorial();
		}
		if(fuelTut)
		{
			fuelTut = false;
			curTutObject = collectPoint;
			newTutPos = new Vector3(0f,-5f,-65f);
			DisableFuelTutorial();
		}
		if(pointTut)
		{
			pointTut = false;
			curTutObject = boostFuel;
			newTutPos = new Vector3(0f,-5f,-65f);
			DisablePointTutorial();
		}
		timeCon.CancelTimeMod();
	}
	public void EnableBoostTutorial()
	{
		boostTut = true;
		timeCon.QuarterSpeed();
		pulseR.enabled = true;
		pulseL.enabled = true;
		pulseR.pulse = true;
		pulseL.pulse = true;
		curTutObject = boost;
		
		newTutPos = new Vector3(0f,-2f,-65f);
	}
	
	public void DisableBoostTutorial()
	{
		boostTut = false;
		// Clearing getBoostTut keeps boostTut zones silent until the delay runs out again.
		getBoostTut = false;
		pulseR.pulse = false;
		pulseL.pulse = false;
		curTutObject = boost;
		newTutPos = new Vector3(0f,-5f,-65f);
		boostTimeTut = 15f;
		boostShow = 2f;
		timeCon.FullSpeed();
	}
	
	public void EnablePointTutorial()
	{
		if(!completedPoint)
		{
			timeCon.QuarterSpeed();
			pointTut = true;
			curTutObject = collectPoint;
			newTutPos = new Vector3(0f,-2f,-65f);
		}
	}
	
	public void DisablePointTutorial()
	{
		pointTut = false;
		curTutObject = collectPoint;
		newTutPos = new Vector3(0f,-5f,-65f);
		completedPoint = true;	
		timeCon.FullSpeed();
	}
	
	public void EnableFuelTutorial()
	{
		if(!completedFuel)
		{
			timeCon.QuarterSpeed();
			fuelTut = true;
			curTutObject = boostFuel;
			newTutPos = new Vector3(0f,-2f,-65f);
		}
	}
	
	public void DisableFuelTutorial()
	{
		fuelTut = false;
		curTutObject = boostFuel;
		newTutPos = new Vector3(0f,-5f,-65f);
		completedFuel = true;
		timeCon.FullSpeed();
	}
}
