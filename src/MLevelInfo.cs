/*
 * Keeps the twenty level-select buttons in step with saved progress and animates them in and out
 * of view. SetLevelButtons finds each button by name, stores its position, and picks lock and star
 * materials from ScoreCheck.starArray. setVelocity drops the buttons back in from those stored
 * positions. When Menu sets exit, Update slides the buttons aside or upward and then deactivates
 * the whole selection after about a quarter second.
 */
using UnityEngine;

public class MLevelInfo : MonoBehaviour {

    public Material unlocked;
    public Material locked;
    public Material noStar;
    public Material oneStar;
    public Material twoStar;
    public Material threeStar;

    public GameObject[] lvlButtons = new GameObject[20];
    public GameObject[] starVis = new GameObject[20];

    /// <summary>
    /// Resting positions recorded by SetLevelButtons and restored by setVelocity before each
    /// drop-in.
    /// </summary>
    public Vector3[] lvlY = new Vector3[20];

    public int[] starInfo = new int[20];

    public bool exit;

    public GameObject cam;

    /// <summary>
    /// Countdown from 1 used to time the exit; it is reset to 1 once it falls below zero.
    /// </summary>
    private float forceTime = 1;

    public GameObject bottemHold;

    private LevelLoader levelLoader;
    private ScoreCheck scoreCheck;

    void Awake()
    {
        scoreCheck = GameObject.Find("ScoreCheck").GetComponent<ScoreCheck>();
        levelLoader = GameObject.Find("LevelLoader").GetComponent<LevelLoader>();
        cam = GameObject.Find("PhysicsCam");
        SetLevelButtons();
    }

    public void SetLevelButtons()
    {
        for (int i = 0; i < lvlButtons.GetLength(0); i++)
        {
            lvlButtons[i] = GameObject.Find("Lvl" + i.ToString());


            lvlY[i] = lvlButtons[i].transform.position;

            starVis[i] = lvlButtons[i].transform.FindChild("Star").gameObject;

            // starArray values map to materials: below 1 locks the button and hides its star, 1
            // shows noStar, 2 oneStar, 3 twoStar and 4 threeStar. For example, a stored 3 shows
            // the two-star material. A value above 4 unlocks the button but leaves the star
            // renderer as it was.
            if (scoreCheck.starArray[i] < 1)
            {
                //Lock level
                starVis[i].renderer.enabled = false;
                lvlButtons[i].renderer.material = locked;
            }
            else if (scoreCheck.starArray[i] > 0)
            {
                if (scoreCheck.starArray[i] == 1)
                {
                    starVis[i].renderer.enabled = true;
                    starVis[i].renderer.material = noStar;
                }
                if (scoreCheck.starArray[i] == 2)
                {
                    starVis[i].renderer.enabled = true;
                    starVis[i].renderer.material = oneStar;
                }
                if (scoreCheck.starArray[i] == 3)
                {
                    starVis[i].renderer.enabled = true;
                    starVis[i].renderer.material = twoStar;
                }
                if (scoreCheck.starArray[i] == 4)
                {
                    starVis[i].renderer.enabled = true;
                    starVis[i].renderer.material = threeStar;
                }


                //unlock level
                lvlButtons[i].renderer.material = unlocked;
            }

        }


    }

    void Update()
    {

        if (exit)
        {
            if (this.gameObject.active == true)
            {
                // Each frame removes deltaTime / 0.25, capped at 1. At 60 frames per second that
                // is about 0.067, so the object turns off after 16 frames, roughly a quarter
                // second.
                forceTime -= Mathf.Clamp01(Time.deltaTime / 0.25f);

                if (forceTime < 0)
                {
                    exit = false;
                    forceTime = 1;
                    this.gameObject.SetActiveRecursively(false);
                }
            }

            if (levelLoader.LoadLevel)
            {
                // Y position is frozen in this branch, so the check passes every frame and the
                // sideways velocities are reapplied.
                if (lvlButtons[0].rigidbody.velocity.y < 10)
                {
                    for (int i = 0; i < lvlButtons.GetLength(0); i++)
                    {
                        lvlButtons[i].rigidbody.constraints = RigidbodyConstraints.None;
                        lvlButtons[i].rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

                        // Buttons fan away from the chosen one: with LevelToLoad 5, buttons 0 to 4
                        // move at +25 on x, buttons 6 to 19 at -25, and button 5 turns kinematic
                        // and stays put.
                        if (levelLoader.LevelToLoad < i && i != levelLoader.LevelToLoad)
                        {
                            lvlButtons[i].rigidbody.velocity = new Vector3(-25, 0, 0);

                        }
                        if (levelLoader.LevelToLoad > i && i != levelLoader.LevelToLoad)
                        {
                            lvlButtons[i].rigidbody.velocity = new Vector3(25, 0, 0);
                        }

                        if (i == levelLoader.LevelToLoad)
                        {
                            lvlButtons[i].rigidbody.isKinematic = true;
                        }
                    }
                }
            }
            else
            {
                // Without a load the buttons all rise at 25. Once button 0 moves up that fast, the
                // check stops reassigning velocity.
                if (lvlButtons[0].rigidbody.velocity.y < 10)
                {
                    for (int i = 0; i < lvlButtons.GetLength(0); i++)
                    {
                        lvlButtons[i].rigidbody.velocity = new Vector3(0, 25, 0);

                    }
                }
            }
        }

    }
  public void setVelocity()
    {
        for (int i = 0; i < lvlButtons.GetLength(0); i++)
        {
            lvlButtons[i].rigidbody.isKinematic = false;
            lvlButtons[i].rigidbody.constraints = RigidbodyConstraints.None;
            // Physics is unfrozen with only the y axis left free, so the buttons fall straight
            // down at 10 from their stored positions.
            lvlButtons[i].rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationX;
           
            lvlButtons[i].transform.position = lvlY[i];
            lvlButtons[i].rigidbody.velocity = new Vector3(0, -10, 0);
        }
    }

}
