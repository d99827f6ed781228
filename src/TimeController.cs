/*
 * Each frame either freezes time or applies timeSpeed, floored at 0, to both time scale and the
 * 0.02 s physics step.
 */
using UnityEngine;

public class TimeController : MonoBehaviour {
		
	public bool stopTime;
	public float timeSpeed = 1; // Normal Speed 1
	
	void Update () {
		if(stopTime) {
			Time.timeScale = 0.0f;
		} else {
			if(timeSpeed < 0) { timeSpeed = 0; } // Doesn't Go Below 0
			
			Time.timeScale = timeSpeed;
			Time.fixedDeltaTime = timeSpeed * 0.02f;
		}
	}
}
