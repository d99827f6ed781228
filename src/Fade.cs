/*!
 * Screen fade, used with Respawner.cs and FirstLoad.cs.
 */

using UnityEngine;

public class Fade : MonoBehaviour {
	private GUITexture fade;
	
	/// <summary>
	/// alpha is the overlay's opacity and GUIAlpha the value exposed through GUIColor; both run
	/// past 0 and 1 before a fade stops.
	/// </summary>
	public float alpha = 1;
	public float GUIAlpha;
	public Color GUIColor;
	
	public bool fadeIn;
	public bool fadeOut;
	
	void Awake() {
		DontDestroyOnLoad (gameObject);
	}
	
    void Start ()
    {		
        fade = GetComponent<GUITexture> ();
        fadeIn = true;
		
		// The rect is centred on the texture's position and spans the whole screen, so the overlay
		// covers the view.
		Rect viewRect = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
		fade.pixelInset = viewRect;
    }
	
	void OnLevelWasLoaded () {
		fade = GetComponent<GUITexture> ();
        fadeIn = true;
	}
 
	void OnGUI () {
		if (fadeIn) {
			// Starting from 1, alpha passes -0.1 after roughly 1.65 seconds, which ends the
			// fade-in.
			alpha -= Mathf.Clamp01 (Time.deltaTime / 1.5F);
			GUIAlpha += Mathf.Clamp01 (Time.deltaTime / 1);
			
			fade.color = new Color (0f, 0f, 0f, alpha);
			GUIColor = new Color (0f, 0f, 0f, GUIAlpha);

			// The colour snaps to transparent, but the alpha field keeps its below-zero value.
			if (fade.color.a < -0.1F) {
				fadeIn = false;

				fade.color = new Color (0F, 0F, 0F, 0F);
				GUIColor = new Color (1F, 1F, 1F, 1F);
			}
		}
		
		if (fadeOut) {
			// From about -0.1 left by a fade-in, alpha needs roughly 1.8 seconds to pass 1.1, then
			// the overlay snaps to opaque black.
			alpha += Mathf.Clamp01 (Time.deltaTime / 1.5F);
			GUIAlpha -= Mathf.Clamp01 (Time.deltaTime / 1); 			
			
			fade.color = new Color (0f, 0f, 0f, alpha);
			GUIColor = new Color (0f, 0f, 0f, GUIAlpha);
			
			if (fade.color.a > 1.1F) {	
				fadeOut = false;

				fade.color = new Color (0F, 0F, 0F, 1F);
				GUIColor = new Color (1F, 1F, 1F, 0F);
			}
		}
    }
}
