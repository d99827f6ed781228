/*
 * Tests the game end to end, one fact per feature, through the base class's launch and its text
 * commands such as tap, hit, frames, touch, key, tilt and axis. Each fact then checks fields of
 * the game's scripts, scene objects, the engine log or the saved prefs file. xUnit builds a fresh
 * instance per fact, so each starts on its own prefs file and launch. The base's Dispose also
 * fails a fact if any script threw during it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// One test per feature of the game, driven through the start program's commands.
public class GameplayTests : GameTest
{
	/// <summary>
	/// The base turns the spaces into line breaks, so the file starts with four key=value lines;
	/// with level 0 rated 4 and level 1 rated 2, the menu test expects three stars and one star,
	/// and level 2, with no entry, stays locked.
	/// </summary>
	public GameplayTests() : base("Lvl0-StarRate=4 Lvl1-StarRate=2 Lvl5-StarRate=1 Lvl11-StarRate=1") { }

	[Fact]
	public void StartFadesInThenLoadsTheGameWithTheFadeCarriedOver()
	{
		// The base constructor has already waited for 01Game, so these checks see the state right
		// after the first scene change.
		Assert.True(Get<Fade>("FadeGUI").fadeIn);
		GameObject firstLoad = Engine.Objects.Single(o => o.name == "FirstLoad");
		Assert.True(firstLoad.GetComponent<FirstLoad>().loaded);
		Assert.False(firstLoad.active);
	}

	[Fact]
	public void MenuStoresGyroAndShowsLocksAndStars()
	{
		ChooseControl("Gyro");
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("Gyro"));
		Assert.True(Get<GyroControls>("Controls").enabled);
		Assert.True(Get<Menu>("Menu").LevelSelect);
		// Maps the first three level buttons to their Star child's material name, or to "hidden"
		// where that renderer is off.
		string[] stars = Enumerable.Range(0, 3).Select(i => GameObject.Find("Lvl" + i).transform.FindChild("Star").renderer)
			.Select(r => r.enabled ? r.material.name : "hidden").ToArray();
		Assert.Equal(new[] { "threeStar", "oneStar", "hidden" }, stars);
		Assert.Equal("locked", GameObject.Find("Lvl2").renderer.material.name);
	}

	[Fact]
	public void CreditsButtonOpensTheCreditsPage()
	{
		Run("frames 5", "tap Credits");
		// The stub's OpenURL only logs "OpenURL " plus the address, so the check reads Engine.log
		// instead of opening anything.
		Assert.Contains("OpenURL http://bradatro.example/Credits.html", Engine.log);
	}

	[Fact]
	public void LevelSelectionStartsTheLevel()
	{
		// Marked shown beforehand so the last assert proves that starting a level hides the
		// banner.
		Get<AdMobAndroidAdapter>("AdMobAndroidBanner").bannerShown = true;
		StartLevel(5);
		// Takes the sixth object named Section in scene order, the one expected for level 5.
		Assert.True(Engine.Objects.Where(o => o.name == "Section").ElementAt(5).active);
		Color sky = Get<Camera>("EnvCam").backgroundColor;
		Assert.Equal("RGBA(0.45, 0.75, 1, 1)", sky.ToString());
		Assert.True(Get<GameGUI>("GameGUI").enabled);
		Assert.Equal("55:00", Get<GameGUI>("GameGUI").levelTime);
		Assert.False(Get<Timer>("Timer").stopTime);
		Assert.True(Torso.velocity.y > 50);
		Assert.False(Get<AdMobAndroidAdapter>("AdMobAndroidBanner").bannerShown);
	}

	[Fact]
	public void TouchTurnsAndBoosts()
	{
		StartLevel(0);
		float rising = Torso.velocity.y;
		Run("touch both 1");
		Assert.Equal(75, Prop.boostSpeed);
		Assert.True(Torso.velocity.y > rising + 100);
		Run("touch left 10");
		Assert.True(Torso.velocity.x < -10);
		Assert.False(Prop.turnLeft);
	}

	[Fact]
	public void TiltTurns()
	{
		StartLevel(0, "Gyro");
		Run("tilt -0.2 10");
		Assert.True(Torso.velocity.x > 10);
		Assert.Equal(50, Get<Aim>("Aim").aimX);
	}

	[Fact]
	public void KeysTurn()
	{
		StartLevel(0);
		Run("key RightArrow 10");
		Assert.True(Torso.velocity.x > 10);
		Assert.Equal(50, Prop.xPos);
	}

	[Fact]
	public void GamepadTurnsAndBoosts()
	{
		// Starts the program a second time within this fact, with a gamepad, on the same prefs
		// file the base created.
		Launch(pad: true);
		StartLevel(0);
		Run("axis -1 10");
		Assert.True(Torso.velocity.x < -10);
		Run("key JoystickButton0 1");
		Assert.Equal(75, Prop.boostSpeed);
	}

	[Fact]
	public void PickUpsCountGearsFuelAndUberBoost()
	{
		StartLevel(0);
		Run("hit Point");
		Assert.Equal(1, State.pointNum);
		// The picked-up gear object stays in the scene; only its renderer is turned off.
		Assert.False(Engine.Objects.First(o => o.name == "Point").renderer.enabled);
		int fuel = State.fuelNum;
		Run("hit Fuel");
		Assert.Equal(fuel + 1, State.fuelNum);
		Assert.Equal(150, Prop.boostSpeed);
		float rising = Torso.velocity.y;
		Run("hit UberBoost");
		Assert.True(Torso.velocity.y > rising + 90);
		Assert.True(State.boost);
	}

	[Fact]
	public void CrashDamagesAndDeathRespawnsAtTheLastSavePoint()
	{
		StartLevel(0);
		Run("hit SavePoint");
		Vector3 spawn = Get<Respawner>("RocketControl").spawnPos;
		// Sets a fast upward speed first so the hit counts as a crash; health is then compared to
		// 190 at one decimal place.
		Torso.velocity = new Vector3(0, 300, 0);
		Run("hit Collider");
		Assert.Equal(190, Get<Respawner>("RocketControl").health, 1);
		Assert.True(Prop.stun);
		Run("hit Missile Collider");
		Assert.Null(GameObject.Find("Missile"));
		Run("hit Spikes LArm");
		Assert.True(State.dead);
		GameObject oldBody = GameObject.Find("Dr. Rocket");
		Until(() => !State.dead);
		// A destroyed GameObject converts to false through the stub's bool operator, so this
		// proves the old body was removed even though the reference is still held.
		Assert.False(oldBody);
		// Precision 0 rounds to whole units: the new torso must be 10 above the saved spawn point.
		Assert.Equal(spawn.y + 10, GameObject.Find("Torso").transform.position.y, 0);
		Assert.Equal(250, Get<Respawner>("RocketControl").health);
		Assert.True(Loader.LevelPlay);
	}

	[Fact]
	public void SlideAndLoopObstaclesPushSideways()
	{
		StartLevel(0);
		Run("hit SlideObstacle");
		Assert.True(Prop.slide);
		Assert.True(Torso.velocity.x > 15);
		Run("hit LoopObstacle");
		Assert.True(Torso.velocity.x > 60);
		Assert.Equal(75, Prop.boostSpeed);
	}

	[Fact]
	public void FinishCountsTheScoreStampsRecordsAndUnlocksTheNextLevel()
	{
		StartLevel(1);
		Run("hit Point", "hit Point", "hit Point");
		FinishLevel();
		Assert.True(Get<AdMobAndroidAdapter>("AdMobAndroidBanner").bannerShown);
		Assert.Equal(4, Get<ScoreSet>("ScoreInfo").starNum);
		Assert.Equal(36, Get<RollerNum>("Percent100th").outAngle);
		Assert.Equal(0, Get<RollerNum>("Percent10th").outAngle);
		Assert.True(Get<Renderer>("NewHighScore").enabled);
		Assert.True(Get<Renderer>("NewBestTime").enabled);
		// Reads the file directly, so the score must already be written to disk by the time
		// FinishLevel's wait on SetPercent ends.
		string[] saved = File.ReadAllLines(prefsFile);
		Assert.Contains("Lvl1-BestPoint=3", saved);
		// Level 1's rating rises from the 2 in the starting prefs to 4, and level 2 gains a rating
		// of 1, which unlocks it.
		Assert.Contains("Lvl1-StarRate=4", saved);
		Assert.Contains("Lvl2-StarRate=1", saved);
	}

	[Fact]
	public void NextLevelPastElevenTurnsToSpace()
	{
		StartLevel(11);
		FinishLevel();
		Run("tap Resume");
		// Resume after level 11 must reach level 12 with play running, where space scenery
		// replaces the clouds.
		Until(() => Loader.CurrentLevel == 12 && Loader.LevelPlay);
		Assert.True(Get<JunkCon>("EnvironmentManager").enabled);
		Assert.True(GameObject.Find("SpaceJunk").active);
		Assert.Null(GameObject.Find("Clouds"));
		Assert.True(Get<ParticleEmitter>("StarParticle").emit);
	}

	[Fact]
	public void ReplayThenMenuAfterTheScore()
	{
		StartLevel(0);
		Run("hit Point");
		FinishLevel();
		Run("tap Replay");
		Until(() => Loader.LevelPlay && !Loader.Loading);
		Assert.Equal(0, State.pointNum);
		// Assert.False accepts both a null result and a destroyed board, since either converts to
		// false.
		Assert.False(GameObject.Find("ScoreBoard"));
		FinishLevel();
		Run("tap Menu");
		Until(() => Loader.LevelMenu);
		Assert.True(Get<Menu>("Menu").MainMenu);
		Assert.NotNull(GameObject.Find("PlayGame"));
	}

	[Fact]
	public void PauseMenuTogglesPersistAndResumeGoesOn()
	{
		StartLevel(0);
		Run("tap MiniMenu");
		Until(() => Get<Menu>("Menu").pause);
		// Frame scales each step by Time.timeScale, so a scale of 0 stops game time while the
		// pause menu is open.
		Assert.Equal(0, Time.timeScale);
		Run("tap EffectOn", "tap MusicOn", "tap GyroOff", "tap Resume");
		Until(() => !Get<Menu>("Menu").pause);
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(GameObject.Find("EffectOff"));
		// Quit sends OnApplicationQuit before the relaunch, so the toggled sound and gyro settings
		// must come back from the prefs file.
		Engine.Quit();
		Launch();
		SoundLibrary sound = Get<SoundLibrary>("SoundLibrary");
		Assert.True(sound.muteEffect && sound.muteMusic);
		Assert.True(Get<GyroControls>("Controls").enabled);
	}

	[Fact]
	public void TutorialPromptsSlowTimeUntilDone()
	{
		// Checked before any level starts; once a level runs, the prompt is expected to be scaled
		// to zero.
		Assert.True(Get<Pulse>("TouchL").pulse);
		StartLevel(0);
		Assert.Equal(Vector3.zero, GameObject.Find("TouchL").transform.localScale);
		Run("hit TutorialPoint", "frames 30");
		Assert.True(Time.timeScale < 0.5f);
		Assert.True(Get<TutorialCon>("Tutorial").pointTut);
		Run("hit TutorialPointEnd", "frames 60");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Get<TutorialCon>("Tutorial").completedPoint);
	}

	[Fact]
	public void HudShowsTimeLevelPointsBestAndBoost()
	{
		StartLevel(1);
		Run("hit Point", "frames 50");
		// Called directly rather than through Run, because Run requires an empty reply and show
		// returns the HUD text.
		string hud = Host.Execute("show");
		Assert.Contains(" +1\n", hud);
		Assert.Contains(" 01:", hud);
		Assert.Contains(" 2\n", hud);
		Assert.Contains(" 35:00\n", hud);
		Assert.Contains("texture (", hud);
		Run("frames 25");
		Assert.Contains(" 01:6", Host.Execute("show"));
	}

	[Fact]
	public void EnginePitchFollowsSpeedAndGearsChime()
	{
		Run("frames 20");
		AudioSource engine = Get<AudioSource>("RChanNoise");
		float speed = Get<Speed>("RocketControl").speed;
		Assert.True(engine.isPlaying);
		// Expected pitch is speed / 500 + 0.75, capped at 1.25, compared to three decimals: speed
		// 100 gives 0.95, while speed 300 would give 1.35 and is capped to 1.25.
		Assert.Equal(System.Math.Min(1.25f, speed / 500 + 0.75f), engine.pitch, 3);
		StartLevel(0);
		Run("hit Point");
		// The implicit bool skips objects with no AudioSource before their clip is read.
		Assert.Contains(Engine.Objects.Select(o => o.audio), a => a && a.isPlaying && a.clip.name == "iGear");
	}

	[Fact]
	public void CameraFollowsZoomsShakesAndWatchesDeath()
	{
		Run("frames 60");
		Camera cam = Get<Camera>("GameCam");
		// Precision 0: the camera size is 12 before play, 45 while flying and 35 once the death is
		// watched.
		Assert.Equal(12, cam.orthographicSize, 0);
		StartLevel(0);
		Run("frames 100");
		Assert.Equal(45, cam.orthographicSize, 0);
		Assert.True(System.Math.Abs(cam.transform.position.y - Torso.transform.position.y) < 30);
		Torso.velocity = new Vector3(0, 300, 0);
		Run("hit Collider");
		Assert.True(Get<CameraMovement>("CameraMovement").shake);
		Run("hit Spikes", "frames 100");
		Assert.True(Get<CameraMovement>("CameraMovement").dead);
		Assert.Equal(35, cam.orthographicSize, 0);
	}

	[Fact]
	public void SceneryMoves()
	{
		Vector3 clouds = GameObject.Find("Clouds").transform.position;
		Vector2 fuelSheet = Get<FuelSprite>("Sprites").fuel.mainTextureOffset;
		float planet = GameObject.Find("Planet").transform.eulerAngles.z;
		Run("frames 100");
		Assert.Equal(clouds.x + 25, GameObject.Find("Clouds").transform.position.x, 1);
		float camY = GameObject.Find("GameCam").transform.position.y;
		Assert.Contains(Get<CloudCon>("EnvironmentManager").fluffyClouds, c => c.transform.position.y > camY + 200);
		Assert.NotEqual(fuelSheet, Get<FuelSprite>("Sprites").fuel.mainTextureOffset);
		Assert.NotEqual(planet, GameObject.Find("Planet").transform.eulerAngles.z);
		Assert.Equal(camY, GameObject.Find("SkyDome").transform.position.y, 0);
		// Compared within a tolerance of 2, so the speed particles move opposite the torso's
		// vertical speed.
		Assert.Equal(-Torso.velocity.y, Get<ParticleEmitter>("SpeedParticle").worldVelocity.y, 2.0);
		Assert.True(Get<Rigidbody>("Debris").isKinematic);
		Assert.True(GameObject.Find("BackPanel").transform.position.y > camY - 181);
		StartLevel(0);
		Assert.NotNull(GameObject.Find("Point"));
		Assert.NotNull(GameObject.Find("Occlusion"));
		Run("frames 150");
		Assert.Null(GameObject.Find("Occlusion"));
	}

	[Fact]
	public void QuittingSavesAndTheNextStartReadsIt()
	{
		ChooseControl("Gyro");
		// The Gyro choice is not yet on disk here; only Quit writes it, as the next assert shows.
		Assert.False(File.ReadAllLines(prefsFile).Contains("Gyro=1"));
		Engine.Quit();
		Assert.Contains("Gyro=1", File.ReadAllLines(prefsFile));
		Launch();
		Assert.True(Get<GyroControls>("Controls").enabled);
		// Slot 0 holds level 0's rating of 4 from the starting prefs.
		Assert.Equal(4, Get<ScoreCheck>("ScoreCheck").starArray[0]);
	}

	[Fact]
	public void TimeControllerSetsTheGameSpeed()
	{
		// TimeCon is active, so the stub's AddComponent wakes the script at once and Start runs on
		// the next frame, which is why two frames pass before the check.
		TimeController control = GameObject.Find("TimeCon").AddComponent<TimeController>();
		control.timeSpeed = 0.5f;
		Run("frames 2");
		Assert.Equal(0.5f, Time.timeScale);
		// With a speed of 0.5 the fixed step is expected to halve from 0.02 to 0.01.
		Assert.Equal(0.01f, Time.fixedDeltaTime, 5);
		control.timeSpeed = -1;
		Run("frames 1");
		// A negative speed is expected to give a time scale of 0, not a negative one.
		Assert.Equal(0, Time.timeScale);
	}
}
