/*
 * Central sound player: four channels found by name (0 spoken clips, 1 engine, 2 one-shot effects,
 * 3 wind) plus a pool of instantiated sources for pickups. Update keeps engine and wind running
 * and tied to speed while the rocket is launched and alive; event methods pick a clip, often at
 * random, and play it unless effects are muted. ResetActive and StartSounds restore the pitch and
 * volumes that pickups and RoundOver change.
 */
using UnityEngine;

public class SoundLibrary : MonoBehaviour {
	
	private Propulsion prop;
	private Speed speed;
	
	public AudioSource[] ActiveAud = new AudioSource[5];
	public AudioSource[] basicAud = new AudioSource[4];
	
	//Big Rocket Sounds//
	public AudioClip rHaha;
	public AudioClip rRumble;
	public AudioClip rEruble;
	public AudioClip rBur;
	
	//Scientist Sounds//
	public AudioClip forBurScience;
	public AudioClip forSciShort;
	public AudioClip forSciLong;
	public AudioClip forSciLongReverb;
	public AudioClip sciShort;
	public AudioClip sciLong;
	public AudioClip scithroatLong;
	public AudioClip scithroatShort;
	public AudioClip sciforNormal;
	
	//Player Rocket Sounds//
	public AudioClip pEughh;
	public AudioClip pCoughEuuh;
	public AudioClip pEukuh;
	public AudioClip pSplatBlood;
	public AudioClip psplat;
	
	public AudioClip eWind;
	public AudioClip eBoom;
	public AudioClip eRocket;
	public AudioClip eSlide;
	public AudioClip eSlideOut;
	
	public AudioClip oPlane;
	public AudioClip oAsteroid;
	public AudioClip oGears;
	public AudioClip iGear;
	public AudioClip iFuel;
	public AudioClip coinAud;
	
	public AudioSource rockItem;
	
	public GameObject itemAudio;
	
	public int audNum;
	public int maxAudNum = 4;
	private float storePitch = 0.5f;
	
	public bool playRocket = true;
	public bool playItems = true;
	
	public float pointVolume = 0.5f;
	public float engineVolume = 0.075f;
	public float envVolume = 0.5f;
	public float sayVolume = 0.25f;
	public float altVolume = 0.25f;
	public bool fadeOut;
	public bool fadeIn;
	public bool muteEffect;
	public bool muteMusic;
	
	// Use this for initialization
	void Start () {
		GameObject findRocket = GameObject.Find("RocketControl");
		prop = findRocket.GetComponent<Propulsion>();
		speed = findRocket.GetComponent<Speed>();
		FindSounds();
	}
	
	public void FindSounds () {
		basicAud[0] = GameObject.Find("RChanSay").GetComponent<AudioSource>();
		basicAud[1] = GameObject.Find("RChanNoise").GetComponent<AudioSource>();
		basicAud[2] = GameObject.Find("RChanAlt").GetComponent<AudioSource>();
		basicAud[3] = GameObject.Find("EnvChanAmb").GetComponent<AudioSource>();
		
		basicAud[1].clip = eRocket;
		basicAud[3].clip = eWind;
		
		// audNum is never reset, so only the first call fills the pool; later calls just re-find
		// the four channels.
		while(audNum < ActiveAud.Length) { 
			GameObject aud = Instantiate(itemAudio, new Vector3(0,0,0), new Quaternion(0,0,0,0)) as GameObject; 
			ActiveAud[audNum] = aud.audio;
			audNum++;
		}
	}
	
	public int starNum;
	
	void Update () {
		if(muteEffect) {
			// While muted, a missing ambient channel is re-found and, if wind is still playing,
			// all four channels are stopped.
			if(basicAud[3] == null) {
				FindSounds();
			}
			if(basicAud[3].isPlaying) {
				FindSounds();
				basicAud[0].Stop();
				basicAud[1].Stop();
				basicAud[2].Stop();
				basicAud[3].Stop();
			}
		}
		
		if(!muteEffect && !prop.dead && prop.launched && playRocket) {
			// If either engine or wind has stopped, both are restarted.
			if (!basicAud[1].isPlaying || !basicAud[3].isPlaying){ 
				basicAud[1].Play(); 
				basicAud[3].Play(); 
			}
			float playSpeed = speed.speed;
			// Speed over 500 drives both: at speed 200 pitch is 1.15 and wind volume 0.15; at 500
			// pitch would be 1.75 and is capped at 1.25.
			playSpeed /= 500;
			basicAud[1].pitch = (playSpeed + 0.75f);
			basicAud[1].volume = engineVolume;
			basicAud[3].volume = (playSpeed - 0.25f);
			
			if (basicAud[1].pitch > 1.25f) { basicAud[1].pitch = 1.25f; }
			if (basicAud[1].pitch < 0.75f) { basicAud[1].pitch = 0.75f; }
		}
	}
	
	public void GetPoint (AudioClip sound) {
		if(!muteEffect) {
			int findNum = 0;
			// Uses the first idle pool source; if all are busy the final iteration leaves findNum
			// at 0 and source 0 is cut off.
			for (int i = 0; i < ActiveAud.GetLength(0); i++) {
				findNum ++;
				if(ActiveAud[i].isPlaying == false) {
					findNum = i;
					break;
				} else {
					findNum = 0;
				}
			}
			if(ActiveAud[findNum] == null) { findNum = 0; }
			
			ActiveAud[findNum].clip = sound;
			ActiveAud[findNum].volume = pointVolume;
			// Each pickup raises the base pitch by 0.01 and stores it before a jitter of -0.2 to
			// 0.18: from 0.5 the base becomes 0.51, and a draw of 4 plays at 0.59.
			ActiveAud[findNum].pitch = storePitch + 0.01f;
			storePitch = ActiveAud[findNum].pitch;
			float randPitch = Random.Range(-10, 10);
			ActiveAud[findNum].pitch += randPitch * 0.02f;
			ActiveAud[findNum].Play();
		}
	}
	
	public void GetFuel () {
		if(!muteEffect) {
			int findNum = 0;
			// Same search without the reset, so when all are busy findNum stays 0.
			for (int i = 0; i < ActiveAud.GetLength(0); i++) {
				if(ActiveAud[i].isPlaying == false) {
					findNum = i;
					break;
				}
			}
			if(ActiveAud[findNum] == null) { findNum = 0; }
			
			ActiveAud[findNum].clip = iFuel;
			ActiveAud[findNum].volume = pointVolume;
			ActiveAud[findNum].pitch = 1;
			ActiveAud[findNum].Play();
		}
	}
	
	public void ResetActive() {
		for (int i = 0; i < ActiveAud.GetLength(0); i++) {
			ActiveAud[i].pitch = 0.5f;
		}
		storePitch = 0.5f;
	}
	
	public void Boost () {
		if(!muteEffect) {
			// Integer 0 to 79: below 10 plays sciShort, 11 to 29 rRumble, and 10 or 30 and up
			// leave the voice silent; the boom always plays.
			float randnum = Random.Range(0, 80);
			if(randnum < 10) {
				basicAud[0].clip = sciShort;
				basicAud[0].Play();
			}
			if(randnum > 10 && randnum < 30) {
				basicAud[0].clip = rRumble;
				basicAud[0].Play();
			}
			
			basicAud[0].volume = 0.25f;
			basicAud[2].volume = 0.25f;
			basicAud[2].clip = eBoom;
			basicAud[2].Play();
		}
	}
	
	public float impactForce;
	private float storedNum;
	
	public void Hurt() {
		if(!muteEffect) {
			float randnum = Random.Range(0, 40);
			
			// Rerolls until the draw differs from the previous one, so no value repeats back to
			// back.
			while(storedNum == randnum) {
				randnum = Random.Range(0, 40);
			}
			storedNum = randnum;
			
			// Draws 0 to 9, 11 to 19 and 21 to 29 pick a groan; 10, 20 and 30 to 39 play only the
			// splat.
			if(randnum < 10) {
				basicAud[0].clip = pEughh;
				basicAud[0].Play();
			}
			if(randnum > 10 && randnum < 20) {
				basicAud[0].clip = pCoughEuuh;
				basicAud[0].Play();
			}
			if(randnum > 20 && randnum < 30) {
				basicAud[0].clip = pEukuh;
				basicAud[0].Play();
			}
			
			// Crash only calls this above force 100, so volume starts above 0.1; force 300 gives
			// 0.3.
			basicAud[2].volume = impactForce * 0.001f;
			basicAud[0].volume = impactForce * 0.001f;
			
			basicAud[2].clip = psplat;
			basicAud[2].Play();
		}
	}
	
	public void Death () {
		if(!muteEffect) {
			basicAud[2].clip = pSplatBlood;
			basicAud[2].Play();
			basicAud[2].volume = 0.25f;
			
			basicAud[1].Stop();
			basicAud[3].Stop();
			
			ResetActive();
		}
	}
	
	public void RoundOver() {
		if(!muteEffect) {
			float randnum = Random.Range(0, 50);
			
			// Five clips over 0 to 49; draws of 10, 20, 30 and 40 play nothing.
			if(randnum < 10) {
				basicAud[0].clip = forBurScience;
				basicAud[0].Play();
			}
			if(randnum > 10 && randnum < 20) {
				basicAud[0].clip = forSciLong;
				basicAud[0].Play();
			}
			if(randnum > 20 && randnum < 30) {
				basicAud[0].clip = scithroatLong;
				basicAud[0].Play();
			}
			if(randnum > 30 && randnum < 40) {
				basicAud[0].clip = sciforNormal;
				basicAud[0].Play();
			}
			if(randnum > 40) {
				basicAud[0].clip = scithroatShort;
				basicAud[0].Play();
			}
			
			basicAud[0].volume = 0.25f;
			
			ResetActive();
			// Quieter pickups and engine after a round; StartSounds restores 0.5 and 0.075.
			pointVolume = 0.2f;
			engineVolume = 0.025f;
		}
	}
	
	public void GetStar() {
		if(!muteEffect) {
			basicAud[0].volume = 1.0f;
			basicAud[2].volume = 1.0f;
			// starNum 1 to 3 picks a voice clip; other values play only the boom.
			if(starNum == 1) {
				basicAud[0].clip = rRumble;
				basicAud[0].Play();
			}
			if(starNum == 2) {
				basicAud[0].clip = rEruble;
				basicAud[0].Play();
			}
			if(starNum == 3) {
				basicAud[0].clip = rHaha;
				basicAud[0].Play();
			}
		
			basicAud[2].clip = eBoom;
			basicAud[2].Play();
		}
	}
	
	public void StartSounds () {
		if(!muteEffect) {
			pointVolume = 0.5f;
			engineVolume = 0.075f;
		}
		ResetActive();
	}
}
