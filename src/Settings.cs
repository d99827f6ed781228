/*
 * Loads the effect, music and gyro preferences, writing defaults on first run (effects and music
 * on, gyro off), and pushes them onto the sound library and the two control components. Each
 * public setter stores one value and then reapplies all three through CheckSettings. Because of
 * this, the objects looked up in Awake must exist before any setter is called.
 */
using UnityEngine;

public class Settings : MonoBehaviour {
	SoundLibrary soundLibrary;
	GyroControls gyroCon;
	TouchControls touchCon;
	Propulsion prop;
	TutorialCon tutCon;
	
	void Awake () {
		soundLibrary = GameObject.Find("SoundLibrary").GetComponent<SoundLibrary>();
		GameObject con = GameObject.Find("Controls");
		gyroCon = con.GetComponent<GyroControls>();
		touchCon = con.GetComponent<TouchControls>();
		prop = GameObject.Find("RocketControl").GetComponent<Propulsion>();
		tutCon = GameObject.Find("Tutorial").GetComponent<TutorialCon>();
		
		if (!PreviewLabs.PlayerPrefs.HasKey("Effect"))
		{
			PreviewLabs.PlayerPrefs.SetInt("Effect", 1);
		}
		
		if (!PreviewLabs.PlayerPrefs.HasKey("Music"))
		{
			PreviewLabs.PlayerPrefs.SetInt("Music", 1);
		}
		
		if (!PreviewLabs.PlayerPrefs.HasKey("Gyro"))
		{
			PreviewLabs.PlayerPrefs.SetInt("Gyro", 0);
		}
		
		// Runs after the defaults are written, so every GetInt below reads a stored value.
		CheckSettings();
		
		Screen.sleepTimeout = 0;
        iPhoneSettings.screenCanDarken = false;
	}
	
	public void SetEffect(int Value)
	{
		PreviewLabs.PlayerPrefs.SetInt("Effect", Value);
		CheckSettings();
	}
	
	public void SetMusic(int Value)
	{
		PreviewLabs.PlayerPrefs.SetInt("Music", Value);
		CheckSettings();
	}
	
	public void SetGyro(int Value)
	{
		PreviewLabs.PlayerPrefs.SetInt("Gyro", Value);
		CheckSettings();
	}
	
	/// <summary>
	/// Any value other than 1 counts as off, so 0 mutes the channel and selects touch. Choosing
	/// touch also calls ResetVariables on the propulsion component.
	/// </summary>
	void CheckSettings()
	{
		int effect = PreviewLabs.PlayerPrefs.GetInt("Effect");
		int music = PreviewLabs.PlayerPrefs.GetInt("Music");
		int gyro = PreviewLabs.PlayerPrefs.GetInt("Gyro");
		
		if (effect == 1)
		{
			soundLibrary.muteEffect = false;
		}
		else
		{
			soundLibrary.muteEffect = true;
		}

		if (music == 1)
		{
			soundLibrary.muteMusic = false;
		}
		else
		{
			soundLibrary.muteMusic = true;
		}

		if (gyro == 1)
		{
			gyroCon.enabled = true;
			touchCon.enabled = false;
		}
		else
		{
			gyroCon.enabled = false;
			touchCon.enabled = true;
			prop.ResetVariables();
		}
	}
	
	
}
