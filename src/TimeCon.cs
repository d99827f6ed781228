/*
 * Eases Time.timeScale toward setTime, clamped to 0.25–1, and keeps fixedDeltaTime at 0.02 times
 * the scale so physics still runs 50 steps per game second.
 */
using UnityEngine;

public class TimeCon : MonoBehaviour
{
	public bool timeModify = false;
	public float setTime = 0f;
	Menu menu;
	float maxTime = 1f;
	float minTime = 0.25f;
	void Awake()
	{
		menu = GameObject.Find("Menu").GetComponent<Menu>();
	}
	
	void Update ()
	{
		// Leaving the menu pause while the scale is still 0 restores full speed.
		if(!menu.pause && Time.timeScale == 0.0f)
		{
			Time.timeScale = 1.0f;
			Time.fixedDeltaTime = Time.timeScale * 0.02f;
			timeModify = false;
			setTime = 1f;
		}
		
		if(Time.timeScale != setTime)
		{
			timeModify = true;
		}
		
		if(timeModify)
		{
			float timeSlow = Time.timeScale;
			// Moves deltaTime/0.25 of the gap per frame, so going from 1 toward 0.25 with a 0.02 s
			// frame gives 0.94; it snaps to the target once within 0.025.
			timeSlow = Mathf.Lerp(timeSlow,setTime,Time.deltaTime / 0.25f);
			float curTest = (timeSlow - setTime);
			if(timeSlow > maxTime)
			{
				timeSlow = maxTime;
			}
			if(timeSlow < minTime)
			{
				timeSlow = minTime;
			}
			if(curTest < 0)
			{
				curTest = -curTest;
			}
			if(curTest < 0.025f)
			{
				timeSlow = setTime;
				timeModify = false;
			}

			Time.timeScale = timeSlow;
			Time.fixedDeltaTime = timeSlow * 0.02f;
		}
	}
	
	public void QuarterSpeed()
	{
		setTime = 0.25f;
		timeModify = true;
	}
	public void HalfSpeed()
	{
		setTime = 0.5f;
		timeModify = true;
	}
	public void FullSpeed()
	{
		setTime = 1f;
		timeModify = true;
	}
	public void CancelTimeMod()
	{
		setTime = 1f;
		timeModify = false;
		// Jumps straight to full speed without easing.
		Time.timeScale = 1f;
		Time.fixedDeltaTime = Time.timeScale * 0.02f;
	}
}
