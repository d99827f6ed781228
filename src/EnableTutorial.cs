/*
 * Trigger zone that asks TutorialCon to show a prompt when the torso of RocketControl's Limbs
 * enters it.
 */
using UnityEngine;

public class EnableTutorial : MonoBehaviour
{
	public bool firstBoost = false;
	public bool boostTut = false;
	public bool pointTut = false;
	public bool fuelTut = false;
	Limbs limbs;
	TutorialCon tutCon;
	void Awake()
	{
		limbs = GameObject.Find("RocketControl").GetComponent<Limbs>();
		tutCon = GameObject.Find("Tutorial").GetComponent<TutorialCon>();
	}
	void OnTriggerEnter(Collider info)
	{
		if(info.gameObject == limbs.BodyParts[(int)LimbType.Torso].bodyPart)
		{
			// firstBoost shows the boost prompt at once, while boostTut waits until TutorialCon's
			// boost timer has set getBoostTut.
			if(firstBoost)
				tutCon.EnableBoostTutorial();
			else if(boostTut && tutCon.getBoostTut)
				tutCon.EnableBoostTutorial();
			else if(pointTut)
				tutCon.EnablePointTutorial();
			else if(fuelTut)
				tutCon.EnableFuelTutorial();
		}
	}
}
