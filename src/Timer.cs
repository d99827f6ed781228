/*
 * Formats elapsed time as seconds:hundredths; while stopTime is set the start point follows the
 * current time, so timing restarts from zero.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	public float startTime;
	
	public float time;
	
	public float seconds;
	public float minutes;
	public float milSeconds;
	
	public string finalTime;
	
	public bool stopTime = true;
	
	public float timerOffset = 1;
	
	void Start () {
		startTime = Time.time;
	}

	void FixedUpdate () {
	if (stopTime) {
		finalTime = string.Format("{0:00}:{1:00}", seconds, milSeconds);
		startTime = (Time.time);
	} else {
		time = Time.time - startTime;
		
		minutes = time/60; 
		seconds = (int)time;
		// At 12.345 seconds this gives 12 and 34, shown as 12:34; from 60 seconds on the display
		// stays at 60:00.
		milSeconds = (int)(time*100)%100;
			
		if (seconds >= 60) {
			seconds = 60;
			milSeconds = 0;
		}
		
		finalTime = string.Format ("{0:00}:{1:00}", seconds, milSeconds);
	}
	}
}
