/*
 * Drives the level lifecycle through public flags that other scripts set and this script polls
 * each frame: loading a chosen level, reloading the current one, returning to the menu, ending a
 * round and moving to the next. Menu sets fade.fadeOut along with the load, reload and menu flags,
 * and Update waits until fadeOut reads false before doing that work. The twenty level roots are
 * found by name at start. Each transition enables or disables them through LevelInfo, resets the
 * StateMachine, and toggles the GUI, timer, camera, ads and the space environment used from level
 * 12 upward.
 */
using UnityEngine;


public class LevelLoader : MonoBehaviour {

    /// <summary>
    /// Loading is true from the moment Menu queues a load, reload or menu return until the matching
    /// method finishes. Menu.SkipAd checks it to decide whether to call ExitAd.
    /// </summary>
    public bool Loading;
    
    public bool LoadMenu;
    public bool LoadLevel;

    public bool LevelReload;

    public bool LevelScore;

    public bool LevelStart;
    public bool LevelPlay;
    public bool LevelEnded;

    public bool LevelMenu;

    public int LevelToLoad;
    public int CurrentLevel;



    /// <summary>
    /// Filled in Awake from objects named Level0 to Level19, so the index equals the level number
    /// used by CurrentLevel.
    /// </summary>
    public GameObject[] levelArray = new GameObject[20];

    private Fade fade;
    private LevelInfo levelInfo;
    private ButtonPress buttonPress;
    private Respawner respawner;
    private Menu menu;
    private CameraMovement camMove;
    private StateMachine state;
    private Propulsion prop;
    private ScoreSet scoreSet;
    private SoundLibrary soundLibrary;
    private GameGUI gameGUI;
    private Timer timer;
    private ScoreCheck scoreCheck;
    private Gradient gradient;
    private TutorialCon tutCon;
    private CloudCon cloudCon;
    private AdMobAndroidAdapter adMobAdapt;

    void Awake()
    {
        fade = GameObject.Find("FadeGUI").GetComponent<Fade>();
        buttonPress = GameObject.Find("Menu").GetComponent<ButtonPress>();
        respawner = GameObject.Find("RocketControl").GetComponent<Respawner>();
        camMove = GameObject.Find("CameraMovement").GetComponent<CameraMovement>();
        scoreSet = GameObject.Find("ScoreInfo").GetComponent<ScoreSet>();
        soundLibrary = GameObject.Find("SoundLibrary").GetComponent<SoundLibrary>();
        scoreCheck = GameObject.Find("ScoreCheck").GetComponent<ScoreCheck>();
        menu = GameObject.Find("Menu").GetComponent<Menu>();
        gameGUI = GameObject.Find("GameGUI").GetComponent<GameGUI>();
        timer = GameObject.Find("Timer").GetComponent<Timer>();
        tutCon = GameObject.Find("Tutorial").GetComponent<TutorialCon>();
        adMobAdapt = GameObject.Find("AdMobAndroidBanner").GetComponent<AdMobAndroidAdapter>();

        GameObject control = GameObject.Find("RocketControl");
        prop = control.GetComponent<Propulsion>();
        state = control.GetComponent<StateMachine>();

        GameObject envMngr = GameObject.Find("EnvironmentManager");
        cloudCon = envMngr.GetComponent<CloudCon>();
        gradient = envMngr.GetComponent<Gradient>();

        for (int i = 0; i < levelArray.GetLength(0); i++){
            levelArray[i] = GameObject.Find("Level" + i.ToString());
        }
    }

    void Update(){

        if (LoadLevel)
        {
            // LoadLevel is cleared after Load even if LevelToLoad matched no index, so an
            // out-of-range request is dropped.
            if (fade.fadeOut == false)
            {
                Load();
                LoadLevel = false;
            }
        }

        // LoadMenu and LevelReload are cleared inside LoadingMenu and Reload themselves.
        if (LoadMenu && fade.fadeOut == false)
        {
            LoadingMenu();
        }

        if (LevelReload && fade.fadeOut == false)
        {
            Reload();
        }

    }


    //Level Loading -------------------------------------------------------------------
    public void Load(){

        // Scans for the index equal to LevelToLoad; a value outside 0 to 19 leaves everything
        // unchanged.
        for (int i = 0; i < levelArray.GetLength(0); i++){
            if (LevelToLoad == i){
                CurrentLevel = i;

                EnableGamePlayScripts();
 
                //enable level
                levelInfo = levelArray[i].GetComponent<LevelInfo>();
                levelInfo.EnableLevel();

                //set background
                gradient.SetColor(CurrentLevel);

                //disable ad
                adMobAdapt.DisableAd();

                //cam movement
                menu.moveCam = true;
                menu.newCamPos = new Vector3(0, 0, -60);

				// Levels 12 to 19 use the space backdrop; e.g. LevelToLoad 12 switches clouds off
				// and turns space junk and stars on.
				if (CurrentLevel > 11)
					EnableSpace();

                state.Reset();
                // The StateMachine is reset first and then given this level's gear count from
                // LevelInfo.
                state.levelPointNum = levelInfo.GearNumber;

                prop.UberBoost(Vector3.up);

                fade.fadeIn = true;
                LevelPlay = true;
                Loading = false;
                LoadMenu = false;
                LevelMenu = false;
                buttonPress.Selected = false;
                break;
            }

        }
    }
    //reload level
    public void Reload()
    {

        // A damaged or respawning player is respawned; otherwise the player is boosted upward as
        // at a level start.
        if (respawner.damaged == true || respawner.respawn == true)
        {
            respawner.Respawn();
        }
        else
        {
            prop.UberBoost(Vector3.up);
        }

        LevelInfo levelInfo = levelArray[CurrentLevel].GetComponent<LevelInfo>();
        // Reset restores pickups and moved objects, then disabling and re-enabling places the
        // level above the player's current torso height again.
        levelInfo.ResetLevel();
        levelInfo.DisableLevel();
        levelInfo.EnableLevel();

        // Called while Loading is still true, so SkipAd only slides the skip button away and does
        // not call ExitAd.
        menu.SkipAd();
        // Setting pause before Resume means Menu's slide of the mini menu back to its hidden
        // height ends with UnPause, which restores time.
        menu.pause = true;
        menu.Resume();
        scoreSet.SaveScore();
        scoreCheck.GetBasicScores();
        scoreCheck.GetAdvancedScores();

        //reset objects
        EnableGamePlayScripts();
        soundLibrary.ResetActive();
        camMove.StartRoundCam();
        state.Reset();
        tutCon.DisableAll();
        gameGUI.enabled = true;
        timer.stopTime = false;

        fade.fadeIn = true;
        LevelPlay = true;
        LevelStart = false;
        LevelReload = false;
        Loading = false;
        buttonPress.Selected = false;
    }

    //loading menu from levelEnd
    public void LoadingMenu(){
        state.Reset();
        LevelInfo levelInfo = null;
        // Every level played this session is reset, not just the current one, and only the current
        // one is then deactivated.
        for (int i = 0; i < levelArray.GetLength(0); i++)
        {
            levelInfo = levelArray[i].GetComponent<LevelInfo>();
            if (levelInfo.played == true)
            {
                levelInfo.ResetLevel();
            }
        }

        levelInfo = levelArray[CurrentLevel].GetComponent<LevelInfo>();
        levelInfo.DisableLevel();

		DisableSpace();

        scoreCheck.GetBasicScores();
        scoreCheck.GetAdvancedScores();

        state.Reset();

        tutCon.DisableAll();

        menu.SkipAd();
        menu.pause = true;
        menu.Resume();

        menu.credits.SetActiveRecursively(true);

        scoreSet.SaveScore();

        // Unlike Reload, only damage triggers a respawn here.
        if (respawner.damaged == true)
        {
            respawner.Respawn();
        }

        //enable mainmenu
        GameObject barrier = GameObject.Find("MenuBarrier");
        barrier.SetActiveRecursively(true);

        menu.MainMenu = true;
        menu.buttons.SetActiveRecursively(true);

        // After the final level (index 19), the menu goes straight on to level selection through
        // PlayGame.
        if (CurrentLevel == 19){
            menu.PlayGame();
        }

        camMove.MenuCam();

        Loading = false;
        LevelPlay = false;
        LoadMenu = false;
        LevelScore = false;
        LevelStart = false;

        fade.fadeIn = true;
        LevelMenu = true;
        buttonPress.Selected = false;
    }

    //ending levels
    public void EndingLevel(){

        //show ad
        adMobAdapt.ShowBannerAd();

        //disable level
        LevelInfo level = levelArray[CurrentLevel].GetComponent<LevelInfo>();
        // The level is switched off as the round ends. ExitAd then enables ScoreSet, raises
        // LevelEnded and drops LevelPlay.
        level.DisableLevel();

        // mute sound
        soundLibrary.ResetActive();

        //exit cam
        camMove.EndRoundCam();

        timer.stopTime = true;
        gameGUI.enabled = false;

        ExitAd();
    }

    //press next from endround menu
    public void ExitAd(){
        scoreSet.enabled = true;
        LevelEnded = true;
        LevelPlay = false;
    }

    //press next on scoreSet
    public void EndScore(){
        // Menu.Resume routes here while LevelScore is true, so resuming from the score screen
        // prepares ScoreSet for play instead of unpausing.
        soundLibrary.ResetActive();
        scoreSet.SetUpForGamePlay();
        LevelStart = true;
        LevelScore = false;
    }

    //loads the next level
    public void NextLevel()
    {

        // Levels advance in place without a fade: the next root is enabled above the player and
        // the StateMachine is reset for its gear count. Past index 19 the loader instead queues a
        // menu return, which Update runs through LoadingMenu once fadeOut reads false.
        if (CurrentLevel < 19)
        {
            CurrentLevel++;
            LevelInfo levelInfo = levelArray[CurrentLevel].GetComponent<LevelInfo>();
            levelInfo.EnableLevel();
            state.Reset();
            state.levelPointNum = levelInfo.GearNumber;
            prop.UberBoost(Vector3.up);

            EnableGamePlayScripts();

            adMobAdapt.DisableAd();

            //set background color
            gradient.SetColor(CurrentLevel);

            // The sign of cloudType flips on every level advance.
            cloudCon.cloudType = -cloudCon.cloudType;
            //cam movement to next round
            camMove.StartRoundCam();

            buttonPress.Selected = false;

            LevelPlay = true;
        }
        else
        {
            //reset to main menu
            EndScore();
            fade.fadeOut = true;
            LoadMenu = true;
        }

		// This runs after either branch. On the menu branch CurrentLevel is still 19, so space is
		// enabled until LoadingMenu calls DisableSpace.
		if (CurrentLevel > 11)
			EnableSpace();

    }

    //enables the level visuals
    public void EnableGamePlayScripts()
    {
        // Deactivating the barrier recursively and then reactivating only the barrier itself
        // leaves its children off while the barrier object stays active.
        GameObject barrier = GameObject.Find("MenuBarrier");
        barrier.SetActiveRecursively(false);
        barrier.active = true;

        gameGUI.enabled = true;

        // The GUI's level time is read from ScoreCheck.BTime at CurrentLevel, so CurrentLevel must
        // already point at the level being played.
        gameGUI.levelTime = scoreCheck.BTime[CurrentLevel];
        timer.stopTime = false;
        camMove.StartRoundCam();
    }
    public void DisableGamePlayScripts()
    {
        GameObject barrier = GameObject.Find("MenuBarrier");
        barrier.SetActiveRecursively(false);
        barrier.active = true;

        gameGUI.enabled = false;
    }

	public void EnableSpace()
	{
		GameObject envMngr = GameObject.Find("EnvironmentManager");
		JunkCon junkCon = envMngr.GetComponent<JunkCon>();
		Gradient gradient = envMngr.GetComponent<Gradient>();
		CloudCon cloudCon = envMngr.GetComponent<CloudCon>();

		//disable clouds
		cloudCon.DisableClouds();

		//enable space junk
		junkCon.EnableSpaceJunk();

		// Space junk runs and clouds stop updating. DisableSpace reverses each step, with
		// Gradient.ResetColor in place of the star emitter.
		junkCon.enabled = true;

		//enable star particles
		gradient.starParticle.emit = true;
		cloudCon.enabled = false;
	}
	public void DisableSpace()
	{
		GameObject envMngr = GameObject.Find("EnvironmentManager");
		JunkCon junkCon = envMngr.GetComponent<JunkCon>();
		Gradient gradient = envMngr.GetComponent<Gradient>();
		CloudCon cloudCon = envMngr.GetComponent<CloudCon>();

		//enable clouds
		cloudCon.EnableClouds();

		//disable space junk
		junkCon.DisableSpaceJunk();

		junkCon.enabled = false;

		//disable star particles
		gradient.ResetColor();
		cloudCon.enabled = true;
	}


}
