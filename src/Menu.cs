/*
 * Runs the menu side of the game. LateUpdate reads the button that ButtonPress reports as selected
 * and, depending on MainMenu, LevelSelect, showMini and LevelLoader.LevelScore, starts play, picks
 * a control scheme, opens level selection, queues loads, reloads or menu returns on LevelLoader,
 * or toggles sound and gyro settings. Most handlers clear buttonPress.Selected so a press is acted
 * on once. The same LateUpdate slides the mini menu, control picker, skip button and camera toward
 * their targets, and pauses or unpauses the game when the mini menu arrives.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
    public bool MainMenu = true;
    public bool LevelSelect;
    public bool pickControl;

    public bool showMini;
    public bool moveCam;
    public bool moveMini;
    public bool moveCon;
    public bool showCon;
    public bool moveSkip;
    public bool showAd;

    /// <summary>
    /// Set by Pause and cleared by UnPause. While it is true, time is stopped and the mini menu
    /// cannot be reopened.
    /// </summary>
    public bool pause;


    /// <summary>
    /// These targets are offsets added to targetCam's y each frame, so the mini menu, control
    /// picker and skip button follow the camera. newCamPos alone is absolute.
    /// </summary>
    public Vector3 newMiniPos = new Vector3(-3.75f, 0, -65.0f);
    public Vector3 newMiniConPos = new Vector3(-3.5f, 0.5f, -65.0f);
    public Vector3 newCamPos = new Vector3(0, 0, -60.0f);
    public Vector3 newSkipPos = new Vector3(0, -2.5f, -65.0f);

    public GameObject targetCam;
    public GameObject miniMenu;
    public GameObject miniShowBut;
    public GameObject playButton;    
    public GameObject miniControl;
    public GameObject gyroButton;
    public GameObject buttons;
    public GameObject skip;
    public GameObject credits;

    public Mesh effectOff;
    public Mesh musicOff;
    public Mesh effectOn;
    public Mesh musicOn;
    public Mesh gyroOn;
    public Mesh gyroOff;

    private ButtonPress buttonPress;
    private MLevelInfo mLevel;
    private CameraMovement camMove;
    private LevelLoader levelLoader;
    private Settings settings;
    private ScoreSet scoreSet;
    private ScoreCheck scoreCheck;
    private Fade fade;
    private Timer timer;
    private TimeCon timeCon;
    private TutorialCon tutCon;
    private GameGUI gameGUI;
    private Pulse pulseR;
    private Pulse pulseL;

    void Awake()
    {
        camMove = GameObject.Find("CameraMovement").GetComponent<CameraMovement>();
        levelLoader = GameObject.Find("LevelLoader").GetComponent<LevelLoader>();
        fade = GameObject.Find("FadeGUI").GetComponent<Fade>();
        scoreSet = GameObject.Find("ScoreInfo").GetComponent<ScoreSet>();
        gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUI>();
        timer = GameObject.Find("Timer").GetComponent<Timer>();
        tutCon = GameObject.Find("Tutorial").GetComponent<TutorialCon>();
        scoreCheck = GameObject.Find("ScoreCheck").GetComponent<ScoreCheck>();
        timeCon = GameObject.Find("TimeCon").GetComponent<TimeCon>();

        buttonPress = GetComponent<ButtonPress>();
        settings = GetComponent<Settings>();
        pulseR = GameObject.Find("TouchR").GetComponent<Pulse>();
        pulseL = GameObject.Find("TouchL").GetComponent<Pulse>();
    }

    void LateUpdate()
    {
        if (buttonPress.Selected == true)
        {
            // The credits page opens whatever state the rest of the menu is in.
            if ( buttonPress.selectedName == "Credits" )
            {
		      Application.OpenURL("http://bradatro.example/Credits.html");
		      buttonPress.Selected = false;               
            }

            if (MainMenu == true && levelLoader.Loading == false)
            {

                if (LevelSelect == false)
                {
                    // The first press of Play only brings in the control picker; PlayGame runs
                    // later, after Gyro or Touch is chosen.
                    if (buttonPress.selectedName == "PlayGame")
                    {
                        pickControl = true;
                        moveCon = true;
                        newMiniConPos = new Vector3(-3.15f, 1, -65.0f);

                        playButton.SetActiveRecursively(false);
                        credits.SetActiveRecursively(false);

                        buttonPress.Selected = false;
                    }
                }
                else if (buttonPress.Selected == true)
                {
                    // Once level selection is showing, any press is checked against the level
                    // buttons.
                    SelectLevel();
                }
            }


            // The mini menu opens only during play with nothing else showing; in every other state
            // the press is dropped. Clearing Selected does not stop the checks below in the same
            // frame, because they compare selectedName.
            if (levelLoader.LevelScore == false && pause == false && showMini == false && moveMini == false )
            {

                if ( buttonPress.selectedName == "MiniMenu" || Input.GetKeyUp(KeyCode.Escape) )
                {
                    EnableMiniMenu();
                }
            }
            else
            {
                buttonPress.Selected = false;
            }

            // Gyro and Touch set the control scheme, send the picker to y 5 above the camera and
            // go on to level selection.
            if ( (levelLoader.LevelMenu || showCon) )
            {

                if (buttonPress.selectedName == "Gyro" && MainMenu == true)
                {
                    newMiniConPos = new Vector3(-3.15f, 5, -65.0f);
                    moveCon = true;
                    EnableGyro();
                    PlayGame();
                }

                if (buttonPress.selectedName == "Touch" && MainMenu == true)
                {
                    newMiniConPos = new Vector3(-3.15f, 5, -65.0f);
                    moveCon = true;
                    DisableGyro();
                    PlayGame();
                }

            }

            // These run on the score screen or in the mini menu. Sound and gyro buttons are
            // renamed by their handlers, so the same object routes to the opposite handler on its
            // next press; e.g. pressing EffectOn calls DisableEffect, which renames it EffectOff.
            if ( (levelLoader.LevelScore || showMini) )
            {
                if (buttonPress.selectedName == "Menu" && MainMenu == false)
                {
                    EnterMainMenu();
                }

                if (buttonPress.selectedName == "Replay" && MainMenu == false)
                {
                    Replay();
                }
                else if (MainMenu == true)
                {
                    // On the main menu, Replay does nothing and the press is dropped.
                    buttonPress.Selected = false;
                }

                if (buttonPress.selectedName == "Resume")
                {
                    Resume();
                }

                if (buttonPress.selectedName == "EffectOn")
                {
                    DisableEffect();
                }

                if (buttonPress.selectedName == "EffectOff")
                {
                    EnableEffect();
                }

                if (buttonPress.selectedName == "MusicOn")
                {
                    DisableMusic();
                }

                if (buttonPress.selectedName == "MusicOff")
                {
                    EnableMusic();
                }

                if (buttonPress.selectedName == "GyroOn")
                {
                    DisableGyro();
                }

                if (buttonPress.selectedName == "GyroOff")
                {
                    EnableGyro();
                }
            }

        }
        else if (Input.GetKeyUp(KeyCode.Escape) && levelLoader.LevelScore == false && pause == false && showMini == false && moveMini == false)
        {
            // Escape with no button selected opens the mini menu under the same conditions as the
            // MiniMenu button.
            EnableMiniMenu();
        }

        if (moveMini)
        {
            Vector3 tempPos = miniMenu.transform.position;
            Vector3 newPos = new Vector3(newMiniPos.x, targetCam.transform.position.y + newMiniPos.y, newMiniPos.z);

            // Slerp clamps its factor to 1. At 60 frames per second each frame covers about a
            // third of the remaining distance, and any frame longer than 0.05 s lands on the
            // target.
            tempPos = Vector3.Slerp(tempPos, newPos, Time.deltaTime / 0.05f);

            miniMenu.transform.position = tempPos;

            float diffpos = miniMenu.transform.position.y - newPos.y;
            if (diffpos < 0)
            {
                diffpos = -diffpos;
            }

            // Arrival is judged on y only, and the menu then snaps exactly to the target. Reaching
            // it while playing and unpaused pauses the game; reaching it while paused unpauses.
            if (diffpos < 0.1f)
            {
                miniMenu.transform.position = new Vector3(newMiniPos.x, newMiniPos.y + targetCam.transform.position.y, newMiniPos.z);
                moveMini = false;

                if (levelLoader.LevelPlay && !pause)
                {
                    Pause();
                }
                else if (pause)
                {
                    UnPause();
                }
            }
        }

        // 5.8 above the camera is the height that Resume, Replay and EnterMainMenu send the mini
        // menu to, so a paused game unpauses as soon as the menu is back there.
        float tempy = 5.8f + targetCam.transform.position.y;
        if (miniMenu.transform.position.y >= tempy && pause)
        {
            UnPause();
        }


        // The control picker and the skip button move the same way, at about half the speed and
        // without a final snap.
        if (moveCon)
        {
            Vector3 tempPos = miniControl.transform.position;
            Vector3 newPos = new Vector3(newMiniConPos.x, targetCam.transform.position.y + newMiniConPos.y, newMiniConPos.z);

            tempPos = Vector3.Slerp(tempPos, newPos, Time.deltaTime / 0.1f);

            miniControl.transform.position = tempPos;

            float diffpos = tempPos.y - newPos.y;
            if (diffpos < 0)
            {
                diffpos = -diffpos;
            }

            if (diffpos < 0.1f)
            {
                moveCon = false;
            }
        }

        if (moveSkip)
        {
            Vector3 tempPos = skip.transform.position;
            Vector3 newPos = new Vector3(newSkipPos.x, targetCam.transform.position.y + newSkipPos.y, newSkipPos.z);

            tempPos = Vector3.Slerp(tempPos, newPos, Time.deltaTime / 0.1f);

            skip.transform.position = tempPos;

            float diffpos = tempPos.y - newPos.y;
            if (diffpos < 0)
            {
                diffpos = -diffpos;
            }

            if (diffpos < 0.1f)
            {
                moveSkip = false;
            }
        }


        if (moveCam)
        {
            Vector3 tempPos = targetCam.transform.position;

            // Targets here are absolute: LevelLoader.Load aims at (0, 0, -60) and PlayGame at (0,
            // 14, -60).
            tempPos = Vector3.Slerp(tempPos, newCamPos, Time.deltaTime / 0.1f);

            targetCam.transform.position = tempPos;

            float diffpos = tempPos.y - newCamPos.y;
            if (diffpos < 0)
            {
                diffpos = -diffpos;
            }

            if (diffpos < 0.1f)
            {
                targetCam.transform.position = newCamPos;
                moveCam = false;
            }
        }
    }

    public void PlayGame()
    {
        GameObject LevelSelection = GameObject.Find("LevelSelection");
        LevelSelection.SetActiveRecursively(true);
        playButton.SetActiveRecursively(false);
        credits.SetActiveRecursively(false);
        // setVelocity must run before SetLevelButtons. It moves each button back to the position
        // stored on the previous scan, and only then are positions re-read and star materials
        // refreshed.
        mLevel = GameObject.Find("LevelButtons").GetComponent<MLevelInfo>();
        mLevel.setVelocity();
        mLevel.SetLevelButtons();

        tutCon.completedCon = true;
        tutCon.DisablePulse();

        newCamPos = new Vector3(0, 14, -60.0f);

        moveCam = true;
        LevelSelect = true;
        pulseR.pulse = false;
        pulseL.pulse = false;
        // Resume restores the time scale and sends the mini menu up, or ends the score screen if
        // LevelScore is set.
        Resume();
        camMove.yOffset = 40;
        buttonPress.Selected = false;
    }

    public void SelectLevel()
    {
        for (int i = 0; i < mLevel.lvlButtons.GetLength(0); i++)
        {
            // Locked levels (starArray 0) are ignored. Selected is cleared for each non-matching
            // button passed, so a press on no level button, or on a locked one, is dropped.
            if (buttonPress.selectedObject == mLevel.lvlButtons[i] && scoreCheck.starArray[i] != 0)
            {
                // Queues the load: LevelLoader.Update calls Load once fadeOut reads false, and
                // MLevelInfo's exit animation starts at the same time.
                levelLoader.LevelToLoad = i;
                levelLoader.LoadLevel = true;
                levelLoader.Loading = true;
                fade.fadeOut = true;
                fade.fadeIn = false;

                credits.SetActiveRecursively(false);

                mLevel.exit = true;
                Resume();
                LevelSelect = false;
                MainMenu = false;
                break;
            }
            else
            {
                buttonPress.Selected = false;
            }
            
        }


        
    }

    public void EnableMiniMenu()
    {
        showMini = true;
        moveMini = true;
        // Moves the mini menu from its starting x of -3.75 to 3.75 at the camera's height.
        newMiniPos = new Vector3(3.75f, 0, -65.0f);
    }

    public void SkipAd()
    {
        buttonPress.Selected = false;
        showAd = false;
        moveSkip = true;
        newSkipPos = new Vector3(0, -4, -65.0f);
        // LevelLoader calls this while Loading is still true, so ExitAd runs only when SkipAd is
        // called outside a load.
        if (levelLoader.Loading == false)
            levelLoader.ExitAd();
    }

    public void Resume()
    {
        // On the score screen, resuming ends scoring through EndScore. Otherwise time is restored
        // first, because with a time scale of 0 Time.deltaTime is 0 and the mini menu's slide
        // would never progress.
        if (levelLoader.LevelScore)
        {
            levelLoader.EndScore();
        }
        else
        {
            Time.timeScale = 1;
            showMini = false;
            moveMini = true;
            newMiniPos.y = 5.8f;
        }
    }
    public void Replay()
    {
        fade.fadeOut = true;
        fade.fadeIn = false;
        gameGUI.enabled = false;
        timer.stopTime = true;

        // From the score screen, ScoreSet is set back up for play; otherwise time is restored so
        // the mini menu can slide. LevelLoader.Update then calls Reload once fadeOut reads false.
        if (levelLoader.LevelScore)
        {
            scoreSet.SetUpForGamePlay();
            levelLoader.LevelScore = false;
        }
        else
        {
            Time.timeScale = 1;
        }

        levelLoader.LevelReload = true;
        levelLoader.Loading = true;
        showMini = false;
        moveMini = true;
        newMiniPos.y = 5.8f;
    }
    public void EnterMainMenu()
    {
        gameGUI.enabled = false;
        timer.stopTime = true;
        // LevelLoader.Update runs LoadingMenu after the fade. The LevelScore handling below
        // mirrors Replay.
        levelLoader.LoadMenu = true;
        levelLoader.Loading = true;
        fade.fadeOut = true;
        fade.fadeIn = false;

        if (levelLoader.LevelScore)
        {
            scoreSet.SetUpForGamePlay();
            levelLoader.LevelScore = false;
        }
        else
        {
            Time.timeScale = 1;
        }

        showMini = false;
        moveMini = true;
        newMiniPos.y = 5.8f;
    }

    public void Pause()
    {
        tutCon.DisableAll();

        Time.timeScale = 0;
        // TimeCon's setTime is matched to the new time scale, and timeModify is cleared.
        timeCon.setTime = 0;
        timeCon.timeModify = false;
        pause = true;
        buttonPress.Selected = false;
    }

    public void UnPause()
    {
        Time.timeScale = 1;
        timeCon.setTime = 1;
        timeCon.timeModify = false;
        pause = false;
        buttonPress.Selected = false;
    }

    public void EnableGyro()
    {
        MeshFilter gyroMesh = gyroButton.GetComponent<MeshFilter>();
        gyroMesh.mesh = gyroOn;
        // Renaming the button makes LateUpdate route its next press, by name, to DisableGyro.
        // Settings receives 1 for on and 0 for off.
        gyroButton.name = "GyroOn";

        settings.SetGyro(1);
        buttonPress.Selected = false;
    }

    public void DisableGyro()
    {
        MeshFilter gyroMesh = gyroButton.GetComponent<MeshFilter>();
        gyroMesh.mesh = gyroOff;
        gyroButton.name = "GyroOff";

        settings.SetGyro(0);
        buttonPress.Selected = false;
    }

    public void EnableEffect()
    {
        // Effect and music toggles act on whichever object was pressed, so they need
        // buttonPress.selectedObject to be set.
        MeshFilter effectMesh = buttonPress.selectedObject.GetComponent<MeshFilter>();
        effectMesh.mesh = effectOn;
        buttonPress.selectedObject.name = "EffectOn";

        settings.SetEffect(1);
        buttonPress.Selected = false;
    }

    public void DisableEffect()
    {
        MeshFilter effectMesh = buttonPress.selectedObject.GetComponent<MeshFilter>();
        effectMesh.mesh = effectOff;
        buttonPress.selectedObject.name = "EffectOff";

        settings.SetEffect(0);
        buttonPress.Selected = false;
    }

    public void EnableMusic()
    {
        MeshFilter musicMesh = buttonPress.selectedObject.GetComponent<MeshFilter>();
        musicMesh.mesh = musicOn;
        buttonPress.selectedObject.name = "MusicOn";

        settings.SetMusic(1);
        buttonPress.Selected = false;
    }

    public void DisableMusic()
    {
        MeshFilter musicMesh = buttonPress.selectedObject.GetComponent<MeshFilter>();
        musicMesh.mesh = musicOff;
        buttonPress.selectedObject.name = "MusicOff";

        settings.SetMusic(0);		
        buttonPress.Selected = false;
    }
}
