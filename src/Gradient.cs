/*
 * Tints the environment camera background and a gradient material from a level number, darkening
 * at higher levels, and keeps a star emitter level with the camera.
 */
using UnityEngine;

public class Gradient : MonoBehaviour {
	
	public Color startColor = new Color (0.475f, 1, 1, 0);
	public Color outColor;
	public Material gradBack;
	private float reduceR = 0.03f;
	private float reduceG = 0.05f;
	private float reduceB = 0.1f;
	public float colorR = 1;
	public float colorG = 1;
	public float colorB = 1;
	public float minR = 0.01f;
	public float minG = 0.01f;
	public float minB = 0.1f;
	public float maxR = 0.6f;
	public float maxG = 1;
	public float maxB = 1;
	public ParticleEmitter starParticle;
	public GameObject camPos;
	public Camera envCam;
	
	void Awake () {
		ResetColor();
	}
	
	void Update () {
		// Stars follow only the camera's height, at x 0 and depth 250.
		starParticle.transform.position = new Vector3 (0, camPos.transform.position.y, 250);
	}
	 
	private void SetColor(Color newColor) {
		gradBack.SetColor("_EmisColor", newColor);
	}
	
	/// <summary>
	/// Channels scale with 20 minus the level: level 10 gives 0.3, 0.5, 1.0, while level 0 gives
	/// blue 2.0, which MinMax caps at 1.
	/// </summary>
	public void SetColor(float levelNum) {
		float curDiff = 20;
		curDiff -= levelNum;
		colorR = reduceR * curDiff;
		colorG = reduceG * curDiff;
		colorB = reduceB * curDiff;
		
		MinMax();
	}
	
	/// <summary>
	/// Clamps each channel before applying; levels past 20 go negative and land on the minimums.
	/// </summary>
	public void MinMax () {
		if(colorR < minR) { colorR = minR; }
		if(colorG < minG) { colorG = minG; }
		if(colorB < minB) { colorB = minB; }
		
		if(colorR > maxR) { colorR = maxR; }
		if(colorG > maxG) { colorG = maxG; }
		if(colorB > maxB) { colorB = maxB; }
		
		Color setColor = new Color (colorR, colorG, colorB);
		envCam.backgroundColor = setColor;
		SetColor(setColor);
	}
	
	public void ResetColor() {
		colorR = maxR;
		colorG = maxG;
		colorB = maxB;
		
		Color setColor = new Color (colorR, colorG, colorB);
		envCam.backgroundColor = setColor;
		SetColor(setColor);
		
		starParticle.emit = false;
	}
}
