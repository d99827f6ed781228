/*
 * Trigger zone that hides one tutorial prompt through TutorialCon when the torso of the Limbs on
 * RocketControl enters it.
 */
using UnityEngine;

public class DisableTutorial : MonoBehaviour
{
	public bool disableBoost = false;
	public bool disablePoint = false;
	public bool disableFuel = false;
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
			// Only the first set flag acts, checked in the order boost, point, fuel.
			if(disableBoost)
				tutCon.DisableBoostTutorial();
			else if(disablePoint)
				tutCon.DisablePointTutorial();
			else if(disableFuel)
				tutCon.DisableFuelTutorial();
		}
	}
}
