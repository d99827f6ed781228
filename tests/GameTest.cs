using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts the program as example/ does, on a fresh PlayerPrefs file, and waits for the
/// game scene; the engine's state is static, so tests run one at a time.
public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.GetTempFileName();

	protected GameTest(string prefs = "", bool pad = false)
	{
		File.WriteAllText(prefsFile, prefs.Replace(' ', '\n'));
		Launch(pad);
	}

	protected void Launch(bool pad = false)
	{
		PreviewLabs.PlayerPrefs.FilePath = prefsFile;
		Host.Start(pad);
		Until(() => Engine.loadedLevel == "01Game");
	}

	public void Dispose()
	{
		File.Delete(prefsFile);
		Assert.Empty(Engine.errors);
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Assert.Equal("", Host.Execute(command));
	}

	protected static void Until(Func<bool> done, int frames = 600)
	{
		for (int i = 0; i < frames && !done(); i++)
			Host.Frames(1);
		Assert.True(done());
	}

	protected static T Get<T>(string name) where T : Component
	{
		return Engine.Objects.First(o => o.name == name).GetComponent<T>();
	}

	protected static LevelLoader Loader { get { return Get<LevelLoader>("LevelLoader"); } }
	protected static StateMachine State { get { return Get<StateMachine>("RocketControl"); } }
	protected static Propulsion Prop { get { return Get<Propulsion>("RocketControl"); } }
	protected static Rigidbody Torso { get { return Get<Rigidbody>("Torso"); } }

	/// Main menu, then the control scheme, shows the level selection.
	protected static void ChooseControl(string control)
	{
		Run("frames 20", "tap PlayGame", "frames 30", "tap " + control, "frames 30");
	}

	protected static void StartLevel(int level, string control = "Touch")
	{
		ChooseControl(control);
		Run("tap Lvl" + level);
		Until(() => Loader.LevelPlay);
		Run("frames 5");
	}

	/// Touches the end trigger and waits until the score has counted up and been saved.
	protected static void FinishLevel()
	{
		Run("hit EndTrig");
		Until(() => Loader.LevelScore && Get<ScoreSet>("ScoreInfo").SetPercent);
	}
}
