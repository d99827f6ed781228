/*
 * Represents one level as a parent object whose children hold its sections. Enabling places the
 * level above the player's torso and switches its children on, disabling switches every descendant
 * off, and resetting restores pickups, colliders, moved planes and asteroids so the level can be
 * played again. The played flag marks the levels that LevelLoader resets when returning to the
 * menu.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour {

    public bool played = false;
    public int GearNumber;
    public string LevelTime;
    public float startPos = 100.0f;			// 상대적인 시작높이 (현재 비행기 높이 + startPos)


    public void EnableLevel (){

		Limbs rLimbs = GameObject.Find("RocketControl").GetComponent<Limbs>();
        // The level's height follows the torso's current height, and x and z are always 0; e.g. a
        // torso at y 250 with the default startPos of 100 puts the level at y 350.
        transform.position = new Vector3(0, rLimbs.BodyParts[(int)LimbType.Torso].bodyPos.y + startPos, 0);

        // Only direct children are switched on here, while DisableLevel switches off whole
        // subtrees.
        foreach (Transform currentChild in transform)
        {
            currentChild.gameObject.active = true;
        }

        played = true;

    }

    public void DisableLevel()
    {
        foreach (Transform currentChild in transform)
        {
            currentChild.gameObject.SetActiveRecursively(false);
        }
    }

    public void ResetLevel(){

        foreach (Transform currentChild in transform)
        {
            // Each direct child is expected to carry a SectionOcclude, and its activated flag is
            // cleared for the next run.
            SectionOcclude sectionOclude = currentChild.gameObject.GetComponent<SectionOcclude>();
            sectionOclude.activated = false;

            foreach (Transform currentSection in currentChild.transform)
            {
                foreach (Transform currentSectionChild in currentSection.transform)
                {
                    
					// The walk goes three levels deep (level, child, section, section child).
					// Pickups named Point or Fuel get their renderer and collider back.
					if (currentSectionChild.name == "Point" || currentSectionChild.name == "Fuel")
                    {
                        if (!currentSectionChild.renderer.enabled)
                        {
                            currentSectionChild.renderer.enabled = true;
                        }

                        if (!currentSectionChild.collider.enabled)
                        {
                            currentSectionChild.collider.enabled = true;
                        }
                    }

                    if (currentSectionChild.name.Contains("Collider"))
                    {
                        if (!currentSectionChild.collider.enabled)
                        {
                            currentSectionChild.collider.enabled = true;

                        }
                    }
 
                
                    if (currentSectionChild.name == "Plane")
                    {
                        AirPlane airPlane = currentSectionChild.gameObject.GetComponent<AirPlane>();
                        // Only planes flagged as moving are put back at their stored position with
                        // zero velocity and marked still.
                        if (airPlane.move == true)
                        {
                              currentSectionChild.rigidbody.velocity = Vector3.zero;

                              currentSectionChild.gameObject.transform.position = airPlane.storedPos;

                              airPlane.move = false;
                        }
                    }
                }

                
                if (currentSection.name == "Roid")
                {
                    Asteroid astroid = currentSection.gameObject.GetComponent<Asteroid>();
                    if (astroid.getPos == false)
                    {
                        astroid.ResetPos();
                    }
                }
			} // 안쪽 foreach문


        } // 바깥쪽 foreach문

    }

}
