/*
 * Builds the game's scenes in code. Register gives the engine one builder per scene name, and
 * Host.Start registers them before it loads "00". Each builder creates named objects with Make and
 * attaches behaviours through Add, which also fills blank art and sound fields. The builder then
 * wires the references between components by hand. Helpers such as Solid, Button and Body stack on
 * Make. The larger builders for levels, the rocket prefab, the environment and the score board
 * leave many of their objects inactive or disabled at the start.
 */
using System;
using System.Reflection;
using UnityEngine;

/// The game's two scenes, built in code as the engine would load them: the objects the scripts
/// find by name, with the components they get from them and the inspector values a scene holds.
public static class Scenes
{
	public static void Register(bool pad)
	{
		Engine.RegisterScene("00", First);
		// The lambda keeps pad, so the game scene, built later, still knows whether --pad was
		// given.
		Engine.RegisterScene("01Game", () => Game(pad));
	}

	static void First()
	{
		GameObject fadeGui = Make("FadeGUI", null, 0, 0, 0);
		Add<GUITexture>(fadeGui);
		Add<Fade>(fadeGui);
		GameObject firstLoad = Make("FirstLoad", null, 0, 0, 0);
		Add<FirstLoad>(firstLoad);
		Add<DoNotDestroy>(firstLoad);
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z)
	{
		GameObject o = new GameObject(name);
		// Coordinates are the same kind of value as transform.position, not an offset from the
		// parent; Star, for example, copies its button's position instead of passing zero.
		if (parent != null)
			o.transform.parent = parent.transform;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// Adds the component and fills its empty art and sound fields with blank placeholders named
	/// after the field.
	static T Add<T>(GameObject o) where T : Component, new()
	{
		T c = o.AddComponent<T>();
		// GetFields() without flags lists the public fields, static ones included. A field is
		// filled only if it is still null after AddComponent, its type derives from
		// UnityEngine.Object (IsSubclassOf excludes the base type itself), and it is neither a
		// Component nor a GameObject. Callers wire those references themselves, as with
		// menu.targetCam.
		foreach (FieldInfo f in typeof(T).GetFields())
			if (f.GetValue(c) == null && f.FieldType.IsSubclassOf(typeof(UnityEngine.Object))
				&& !f.FieldType.IsSubclassOf(typeof(Component)) && f.FieldType != typeof(GameObject))
			{
				// Activator.CreateInstance needs a public parameterless constructor, which the
				// stub asset types such as Texture, AudioClip and Material have by default.
				UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(f.FieldType);
				// Host.Show prints a UnityEngine.Object by its name, so each blank shows up under
				// the name of its own field.
				blank.name = f.Name;
				f.SetValue(c, blank);
			}
		return c;
	}

	static GameObject Solid(string name, GameObject parent, float x, float y, float z, bool trigger)
	{
		GameObject o = Make(name, parent, x, y, z);
		// The collider is what Host's tap and hit commands need, since Target skips objects
		// without an enabled one.
		o.AddComponent<Collider>().isTrigger = trigger;
		o.AddComponent<Renderer>();
		return o;
	}

	static Rigidbody Body(GameObject o, bool gravity)
	{
		Rigidbody r = o.AddComponent<Rigidbody>();
		r.useGravity = gravity;
		return r;
	}

	static GameObject Button(string name, GameObject parent, float x, float y)
	{
		// Buttons sit at z = -65, five units in front of PhysicsCam; the 1.2 by 0.8 scale is also
		// the box that the Physics stub's Raycast tests.
		GameObject b = Solid(name, parent, x, y, -65, false);
		b.transform.localScale = new Vector3(1.2f, 0.8f, 1);
		b.AddComponent<MeshFilter>();
		return b;
	}

	static ParticleEmitter Emitter(string name, GameObject parent)
	{
		return Make(name, parent, 0, 0, 0).AddComponent<ParticleEmitter>();
	}

	static void Game(bool pad)
	{
		GameObject physicsCam = Make("PhysicsCam", null, 0, 0, -60);
		Camera menuCam = physicsCam.AddComponent<Camera>();
		// A negative near plane starts the stub's rays behind the camera: ScreenPointToRay puts
		// the origin at z = -60 + (-10) = -70 and casts along +z, so buttons at z = -65 and -66
		// lie ahead of it.
		menuCam.nearClipPlane = -10;
		GameObject gameCam = Make("GameCam", null, 0, 12, -60);
		// With the stub's orthographic camera at y = 12, this shows y from 0 to 24.
		gameCam.AddComponent<Camera>().orthographicSize = 12;
		Camera envCam = Make("EnvCam", null, 0, 0, -60).AddComponent<Camera>();

		ScoreCheck scoreCheck = Add<ScoreCheck>(Make("ScoreCheck", null, 0, 0, 0));
		// Neither this loop nor Add allocates newBTime, so it must already hold at least 20
		// entries. Level 0 gets 30, level 3 gets 45 and level 19 gets 125.
		for (int i = 0; i < 20; i++)
			scoreCheck.newBTime[i] = 30 + 5 * i;

		GameObject loaderObject = Make("LevelLoader", null, 0, 0, 0);
		Add<LevelLoader>(loaderObject).LevelMenu = true;
		// Twenty levels, matching the twenty times above and the twenty level buttons below.
		for (int i = 0; i < 20; i++)
			Level(loaderObject, i);

		GameObject menuObject = Make("Menu", null, 0, 0, -65);
		Menu menu = Add<Menu>(menuObject);
		// ButtonPress gets PhysicsCam's camera, the same one that Host's tap command uses to turn
		// a button's position into a mouse position.
		Add<ButtonPress>(menuObject).Cam = menuCam;
		Add<Settings>(menuObject);
		Add<Settings>(Make("Settings", null, 0, 0, 0));
		Add<CameraMovement>(Make("CameraMovement", null, 0, 0, 0));

		GameObject scoreInfo = Make("ScoreInfo", null, 0, 0, 0);
		ScoreSet scoreSet = Add<ScoreSet>(scoreInfo);
		// The score screen starts switched off: the component is disabled and its board and
		// barrier are inactive.
		scoreSet.enabled = false;
		scoreSet.offSetDir = ScoreBoard();
		scoreSet.barrier = Make("ScoreBarrier", null, 0, 0, -62);
		scoreSet.barrier.active = false;

		GameGUI gameGUI = Add<GameGUI>(Make("GameGUI", null, 0, 0, 0));
		gameGUI.enabled = false;
		// GUIStyle is not a UnityEngine.Object, so Add never fills these styles, and three empty
		// ones are given here.
		gameGUI.inGameGUI.customStyles = new[] { new GUIStyle(), new GUIStyle(), new GUIStyle() };
		gameGUI.pEmit = Emitter("PointEmit", null);
		gameGUI.fEmit = Emitter("FuelEmit", null);
		Add<Timer>(Make("Timer", null, 0, 0, 0));

		TutorialCon tutorial = Add<TutorialCon>(Make("Tutorial", null, 0, 0, 0));
		tutorial.collectPoint = Make("CollectPoint", null, 0, -5, -65);
		tutorial.boostFuel = Make("BoostFuel", null, 0, -5, -65);
		tutorial.boost = Make("BoostPrompt", null, 0, -5, -65);
		Add<TimeCon>(Make("TimeCon", null, 0, 0, 0)).setTime = 1;
		Add<Pulse>(Make("TouchR", null, 1.5f, -3, -65));
		Add<Pulse>(Make("TouchL", null, -1.5f, -3, -65));

		// The keyboard runs first, so touch, tilt and pad can set the turns after it clears them.
		GameObject controls = Make("Controls", null, 0, 0, 0);
		Add<KeyControls>(controls);
		Add<GyroControls>(controls);
		Add<TouchControls>(controls);
		// Stays true unless the host was started with --pad.
		Add<XboxControls>(controls).disable = !pad;

		GameObject rocketControl = Make("RocketControl", null, 0, 0, 0);
		Add<Limbs>(rocketControl);
		Add<Propulsion>(rocketControl).launched = true;
		Add<StateMachine>(rocketControl);
		Respawner respawner = Add<Respawner>(rocketControl);
		Add<Speed>(rocketControl);
		// The prefab is kept on Respawner, and one copy is placed at the origin under the prefab's
		// name, so the scene starts with one body.
		respawner.cached = Rocket();
		UnityEngine.Object.Instantiate(respawner.cached, Vector3.zero, Quaternion.identity).name = "Dr. Rocket";
		Emitter("BloodParticle", null);
		Add<Aim>(Make("Aim", null, 0, 5, 0));

		SoundLibrary sounds = Add<SoundLibrary>(Make("SoundLibrary", null, 0, 0, 0));
		sounds.itemAudio = Make("ItemAudio", null, 0, 0, 0);
		sounds.itemAudio.AddComponent<AudioSource>();
		Engine.MakePrefab(sounds.itemAudio);
		foreach (string channel in new[] { "RChanSay", "RChanNoise", "RChanAlt", "EnvChanAmb" })
			Make(channel, null, 0, 0, 0).AddComponent<AudioSource>();
		Add<AdMobAndroidAdapter>(Make("AdMobAndroidBanner", null, 0, 0, 0));

		Environment(gameCam, envCam);
		GameObject barrier = Make("MenuBarrier", null, 0, 0, 0);
		Solid("Barrier", barrier, 0, -3, 0, false).transform.localScale = new Vector3(20, 1, 1);

		menu.targetCam = physicsCam;
		// Button names are what Host's tap command takes, as in "tap PlayGame". Only some buttons
		// are stored on Menu; the others can be reached only by name.
		menu.buttons = Make("MainButtons", null, 0, 0, -65);
		menu.playButton = Button("PlayGame", menu.buttons, 0, 1);
		menu.credits = Button("Credits", menu.buttons, 0, -1);
		menu.miniControl = Make("ControlPanel", null, -3.15f, 6, -65);
		Button("Gyro", menu.miniControl, -1.65f, 6);
		Button("Touch", menu.miniControl, 0.35f, 6);
		menu.miniShowBut = Button("MiniMenu", null, -2.6f, 4.4f);
		menu.miniMenu = Make("MiniPanel", null, 3.75f, 6, -65);
		Button("Menu", menu.miniMenu, 2.5f, 6.8f);
		Button("Replay", menu.miniMenu, 3.75f, 6.8f);
		Button("Resume", menu.miniMenu, 5, 6.8f);
		Button("EffectOn", menu.miniMenu, 2.5f, 5.2f);
		Button("MusicOn", menu.miniMenu, 3.75f, 5.2f);
		menu.gyroButton = Button("GyroOff", menu.miniMenu, 5, 5.2f);
		menu.skip = Make("Skip", null, 0, -6.5f, -65);

		// Level buttons stand a little nearer the camera than the other buttons they fall past.
		GameObject selection = Make("LevelSelection", null, 0, 14, -65);
		GameObject levelButtons = Make("LevelButtons", selection, 0, 14, -65);
		for (int i = 0; i < 20; i++)
		{
			// Four columns 1.6 apart and rows 1.5 apart: Lvl5 is column 1, row 1, at (-0.8, 15.5),
			// and Lvl19 is at (2.4, 11).
			GameObject lvl = Button("Lvl" + i, levelButtons, -2.4f + 1.6f * (i % 4), 17 - 1.5f * (i / 4));
			// This moves the button from z = -65 to -66. For a ray from z = -70, its box then
			// begins at 3.5 instead of 4.5, so it wins the Raycast's nearest-hit test against an
			// overlapping button.
			lvl.transform.position += new Vector3(0, 0, -1);
			// A kinematic body is skipped by the Rigidbody stub's Step, so the button never moves
			// by physics.
			Body(lvl, false).isKinematic = true;
			// The star has a renderer but no collider, so rays and Target pass through it.
			Make("Star", lvl, lvl.transform.position.x, lvl.transform.position.y, -66).AddComponent<Renderer>();
		}
		Add<MLevelInfo>(levelButtons);

		Standalone(gameCam);
	}

	/// A level: one section whose content lies within the 200 units it stays active for.
	static void Level(GameObject loader, int number)
	{
		GameObject level = Make("Level" + number, loader, 0, 0, 0);
		// GearNumber 3 matches the three Point pickups made below.
		Add<LevelInfo>(level).GearNumber = 3;
		GameObject section = Make("Section", level, 0, 0, 0);
		Add<SectionOcclude>(section);
		GameObject group = Make("Occlusion", section, 0, 0, 0);
		Add<Occlusion>(group);
		for (int i = 1; i <= 3; i++)
			Add<GearItem>(Solid("Point", group, 0, 10 * i, 0, true));
		Add<BoostItem>(Solid("Fuel", group, 5, 15, 0, true));
		Add<Obstacle>(Solid("Collider", group, -20, 40, 0, false));
		GameObject plane = Solid("Plane", group, 20, 150, 0, false);
		Add<AirPlane>(plane);
		Body(plane, false);
		GameObject spikes = Solid("Spikes", group, -30, 60, 0, true);
		Add<Spikes>(spikes);
		Body(spikes, false).isKinematic = true;
		Add<SavePoint>(Solid("SavePoint", group, 0, 50, 0, true));
		Add<UberBoost>(Solid("UberBoost", group, 10, 70, 0, true));
		Add<LoopObstacle>(Solid("LoopObstacle", group, -10, 80, 0, false));
		Add<SlideObstacle>(Solid("SlideObstacle", group, 25, 80, 0, false));
		GameObject missile = Solid("Missile", group, 30, 170, 0, false);
		Body(missile, false);
		Add<Missile>(missile);
		// Only level 0 gets the tutorial triggers, at y = 5 and 35, around its three points.
		if (number == 0)
		{
			Add<EnableTutorial>(Solid("TutorialPoint", group, 0, 5, 0, true)).pointTut = true;
			Add<DisableTutorial>(Solid("TutorialPointEnd", group, 0, 35, 0, true)).disablePoint = true;
		}
		// Each non-trigger child of the group goes to layer 11: Collider, Plane, LoopObstacle,
		// SlideObstacle and Missile. Every child must have a collider, or item.collider fails
		// here.
		foreach (Transform item in group.transform)
			if (!item.collider.isTrigger)
				item.gameObject.layer = 11;
		Add<EndTrig>(Solid("EndTrig", section, 0, 190, 0, true));
		// Roid lies under the section, not the group, so it gets layer 11 by hand.
		GameObject roid = Solid("Roid", section, 40, 100, 0, false);
		roid.layer = 11;
		Body(roid, false);
		Add<Asteroid>(roid);
		// Each level's section, with everything below it, starts inactive.
		section.SetActiveRecursively(false);
	}

	/// The body: a prefab that the scene and Respawner instantiate.
	static GameObject Rocket()
	{
		GameObject rocket = Make("Dr. Rocket", null, 0, 0, 0);
		// parts, x and y are parallel arrays. made[0] must stay Head and made[4] and made[5] the
		// legs, because the face and trail objects below index them.
		string[] parts = { "Head", "Torso", "LArm", "RArm", "LLeg", "RLeg" };
		float[] x = { 0, 0, -1, 1, -0.5f, 0.5f }, y = { 1.5f, 0, 0.5f, 0.5f, -1.5f, -1.5f };
		GameObject[] made = new GameObject[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			GameObject part = made[i] = Solid(parts[i], rocket, x[i], y[i], 0, false);
			part.layer = 8;
			// Per step of dt, the Rigidbody stub scales velocity by 1 - 0.6 × dt, for example
			// 0.988 when dt = 0.02.
			Body(part, true).drag = 0.6f;
			// Every limb except Torso gets a hinge; Torso is also the default body for Host's hit
			// command.
			if (parts[i] != "Torso")
				part.AddComponent<HingeJoint>();
			Emitter(parts[i] + "Emit", part);
		}
		foreach (string name in new[] { "Moustache", "REye", "LEye" })
			Make(name, made[0], 0, 1.5f, 0).AddComponent<Renderer>();
		Make("LTrailEmit", made[4], -0.5f, -2, 0).AddComponent<TrailRenderer>();
		Make("RTrailEmit", made[5], 0.5f, -2, 0).AddComponent<TrailRenderer>();
		Engine.MakePrefab(rocket);
		return rocket;
	}

	static void Environment(GameObject gameCam, Camera envCam)
	{
		GameObject manager = Make("EnvironmentManager", null, 0, 0, 0);
		CloudCon clouds = Add<CloudCon>(manager);
		GameObject cloudFolder = Make("Clouds", null, 0, 0, 0);
		// Twelve clouds of each kind, all starting at (0, -1000, 200).
		clouds.fluffyClouds = new GameObject[12];
		clouds.stormyClouds = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			clouds.fluffyClouds[i] = Make("FluffyCloud", cloudFolder, 0, -1000, 200);
			clouds.stormyClouds[i] = Make("StormyCloud", cloudFolder, 0, -1000, 200);
		}
		Gradient gradient = Add<Gradient>(manager);
		gradient.starParticle = Emitter("StarParticle", null);
		gradient.camPos = gameCam;
		gradient.envCam = envCam;
		JunkCon junk = Add<JunkCon>(manager);
		junk.enabled = false;
		junk.cam = gameCam;
		junk.junkFolder = Make("SpaceJunk", null, 0, 0, 0);
		// storedJunk and its length come from JunkCon itself; this loop only fills the slots.
		for (int i = 0; i < junk.storedJunk.Length; i++)
			junk.storedJunk[i] = Make("Junk", junk.junkFolder, 0, -1000, 200);
		// The junk folder and all its junk start inactive, and JunkCon starts disabled.
		junk.junkFolder.SetActiveRecursively(false);
	}

	static GameObject ScoreBoard()
	{
		GameObject board = Make("ScoreBoard", null, -10, 0.25f, -60);
		ControlScoreBoard control = Add<ControlScoreBoard>(board);
		// Eleven reels, each with a RollerNum: three percent digits, then four digits each for the
		// B and Y times.
		foreach (string reel in new[] { "Percent1th", "Percent10th", "Percent100th", "BTimeReelSec10th", "BTimeReelSec1th",
			"BTimeReelMil1th", "BTimeReelMil10th", "YTimeReelSec10th", "YTimeReelSec1th", "YTimeReelMil1th", "YTimeReelMil10th" })
			Add<RollerNum>(Make(reel, board, -10, 0.25f, -60));
		foreach (string stamp in new[] { "NewHighScore", "NewBestTime" })
			Add<StampScore>(Make(stamp, board, -10, 0.25f, -60)).gameObject.AddComponent<Renderer>().enabled = false;
		for (int i = 0; i < 3; i++)
		{
			// control.stars must already hold at least three slots. The stars start at zero scale,
			// at x = -11, -10 and -9.
			control.stars[i] = Make("ScoreStar", board, -11 + i, 1, -60);
			control.stars[i].transform.localScale = Vector3.zero;
		}
		control.starEmit = Emitter("StarEmit", board);
		// The whole board starts inactive and is handed to ScoreSet as offSetDir.
		board.SetActiveRecursively(false);
		return board;
	}

	/// Behaviours that run on their own, placed where they disturb none.
	static void Standalone(GameObject gameCam)
	{
		GameObject sprites = Make("Sprites", null, 0, 0, 0);
		Add<FuelSprite>(sprites);
		Add<PointSprite>(sprites);
		Add<Rotate>(Make("Planet", null, 0, 0, 300));
		FollowTransform follow = Add<FollowTransform>(Make("SkyDome", null, 0, 0, 400));
		follow.target = gameCam;
		follow.lockAxis = new Vector3(1, 0, 1);
		Add<ParticleSpeed>(Emitter("SpeedParticle", null).gameObject);
		BackPan back = Add<BackPan>(Make("BackPanels", null, 0, 0, 0));
		back.cam = gameCam;
		back.zPositions = new[] { 350, 375, 400 };
		for (int i = 0; i < 3; i++)
			back.backPiece[i] = Make("BackPanel", null, 0, 200 - 200 * i, 350 + 25 * i);
		GameObject debris = Make("Debris", null, 0, -500, 100);
		Body(debris, false);
		Add<Gotosleep>(debris);
	}
}
