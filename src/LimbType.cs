/*
 * Body-part kinds whose int values index Limbs.BodyParts, as the trigger zones do with Torso.
 */
using UnityEngine;

public enum LimbType
{
	Head = 0,
	Torso = 1,
	LArm = 2,
	RArm = 3,
	LLeg = 4,
	RLeg = 5
}
