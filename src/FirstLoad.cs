/*!
 * Loads the game scene once the first fade-in has finished.
 */

using UnityEngine;

public class FirstLoad : MonoBehaviour {
	Fade fade;
	public bool loaded;
	
	void Awake () {
		fade = GameObject.Find ("FadeGUI").GetComponent <Fade> ();
	}

	void Update () {
		if (!fade.fadeIn) {
			Application.LoadLevelAsync ("01Game");
			gameObject.active = false;
			
			loaded = true;
		}
	}
}
