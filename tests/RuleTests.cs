/*
 * Checks the game's rules by driving scenes through the GameTest base, which runs scripted steps
 * such as taps, hits and frame waits, and reads objects back with Get. Most tests set up a state
 * (a star array entry, a record time, a velocity or a fuel level), trigger the matching game code,
 * then assert on stored preferences or component fields.
 */
using UnityEngine;
using Xunit;

/// The rules the game rests on: unlocking, records, crashes, boosting, the score board and settings.
public class RuleTests : GameTest
{
	/// <summary>
	/// The stored settings set Effect, Music and Gyro to values other than 1, level 0's star rate
	/// to 0 and level 3's to 3.
	/// </summary>
	public RuleTests() : base("Effect=2 Music=0 Gyro=2 Lvl0-StarRate=0 Lvl3-StarRate=3") { }

	static ScoreCheck Records { get { return Get<ScoreCheck>("ScoreCheck"); } }

	/// <summary>
	/// A star rate of 0 means locked. Only a result above 1 unlocks the next level, and only by
	/// raising it from 0 to 1: level 2 with 4 stars leaves level 3 at its stored 3.
	/// </summary>
	[Theory]
	[InlineData(0, 1, 0)]
	[InlineData(0, 2, 1)]
	[InlineData(2, 4, 3)]
	[InlineData(18, 2, 1)]
	public void NextLevelUnlocksOnlyWhenLockedAndAboveStarRateOne(int level, int stars, int nextAfter)
	{
		Records.starArray[level] = stars;
		Records.Save(level);
		Assert.Equal(nextAfter, PreviewLabs.PlayerPrefs.GetInt("Lvl" + (level + 1) + "-StarRate"));
	}

	[Fact]
	public void AnUnlockedLevelStaysUnlockedWhenItsOwnRecordIsSaved()
	{
		Records.starArray[0] = 2;
		Records.Save(0);
		Records.Save(1);
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("Lvl1-StarRate"));
	}

	[Fact]
	public void FirstLevelStaysOpenAndLockedLevelsDoNotStart()
	{
		// Level 0 is stored as 0 but reads as 1. Tapping the locked level 1 starts no loading or
		// play.
		Assert.Equal(1, Records.starArray[0]);
		ChooseControl("Touch");
		Run("tap Lvl1", "frames 120");
		Assert.False(Loader.Loading);
		Assert.False(Loader.LevelPlay);
	}

	/// <summary>
	/// The record is 30.50. 29.90 and 30.40 replace it; 30.60 and 31.10 leave it as it is.
	/// </summary>
	[Theory]
	[InlineData(29, 90, true)]
	[InlineData(30, 40, true)]
	[InlineData(30, 60, false)]
	[InlineData(31, 10, false)]
	public void BetterTimeNeedsLowerSecondsOrEqualSecondsAndLowerFraction(int seconds, int fraction, bool better)
	{
		StartLevel(0);
		Run("hit Point", "hit Point");
		FinishLevel();
		Records.BestSec[0] = 30;
		Records.BestMil[0] = 50;
		Timer timer = Get<Timer>("Timer");
		timer.seconds = seconds;
		timer.milSeconds = fraction;
		ScoreSet score = Get<ScoreSet>("ScoreInfo");
		score.GetScore();
		score.SaveScore();
		Assert.Equal(better ? seconds : 30, Records.BestSec[0]);
		Assert.Equal(better ? fraction : 50, Records.BestMil[0]);
	}

	[Fact]
	public void TwoThirdsOfTheGearsGiveTwoStarsAndRollThePercentReels()
	{
		StartLevel(0);
		Run("hit Point", "hit Point");
		FinishLevel();
		Assert.Equal(3, Get<ScoreSet>("ScoreInfo").starNum);
		// Each reel turns 36 degrees per digit, so these angles read 0, 6 and 7, which is 67
		// percent.
		Assert.Equal(new float[] { 7 * 36, 6 * 36, 0 }, new[] { Get<RollerNum>("Percent1th").outAngle,
			Get<RollerNum>("Percent10th").outAngle, Get<RollerNum>("Percent100th").outAngle });
		Assert.Equal(3, Records.starArray[0]);
	}

	[Fact]
	public void TheNextRunStartsWithNoStars()
	{
		StartLevel(0);
		Run("hit Point", "hit Point", "hit Point");
		FinishLevel();
		// Resuming moves on to level 1. Finishing it with no hits records a star rate of 1, which
		// leaves level 2 locked.
		Run("tap Resume");
		Until(() => Loader.CurrentLevel == 1 && Loader.LevelPlay);
		Run("frames 5");
		FinishLevel();
		Assert.Equal(1, Records.starArray[1]);
		Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("Lvl2-StarRate"));
	}

	[Fact]
	public void CrashNeedsImpactAboveHundredAndHeavyDamageHurtsThenKills()
	{
		StartLevel(0);
		Respawner health = Get<Respawner>("RocketControl");
		// A speed of about 72 is under the threshold, so health stays at 250.
		Torso.velocity = new Vector3(-60, 40, 0);
		Run("hit Collider");
		Assert.Equal(250, health.health);
		Assert.False(Prop.stun);
		// A speed of about 444 takes health from 250 to 150.
		Torso.velocity = new Vector3(-60, 440, 0);
		Run("hit Collider");
		Assert.Equal(150, health.health, 3);
		Assert.Equal("normalText", health.rockMat.properties["_MainTex"].ToString());
		// A speed of 101 is just over the threshold. The hurt texture is shown and the left arm
		// gets a finite break force.
		Torso.velocity = new Vector3(0, 101, 0);
		Run("hit Collider");
		Assert.Equal("hurtText", health.rockMat.properties["_MainTex"].ToString());
		Assert.Equal(20, Get<HingeJoint>("LArm").breakForce);
		Assert.Equal(float.PositiveInfinity, Get<HingeJoint>("LLeg").breakForce);
		Assert.False(State.dead);
		Torso.velocity = new Vector3(0, 700, 0);
		Run("hit Collider");
		Assert.True(State.dead);
		Assert.Equal(0, health.health);
	}

	[Fact]
	public void BoostNeedsUpwardSpeedAndFuelAndStopsAtZero()
	{
		StartLevel(0);
		// The craft is falling, so no fuel is used.
		Torso.velocity = new Vector3(0, -5, 0);
		Run("touch both 1");
		Assert.Equal(125, Prop.boostSpeed);
		Prop.boostSpeed = 0;
		Torso.velocity = new Vector3(0, 5, 0);
		Run("touch both 1");
		Assert.True(Torso.velocity.y < 10);
		// Thirty units of fuel are used up in one second, which lifts the upward speed above 100.
		Prop.boostSpeed = 30;
		Run("touch both 1");
		Assert.Equal(0, Prop.boostSpeed);
		Assert.True(Torso.velocity.y > 100);
	}

	[Fact]
	public void AnySettingOtherThanOneCountsAsOff()
	{
		SoundLibrary sound = Get<SoundLibrary>("SoundLibrary");
		Assert.True(sound.muteEffect);
		Assert.True(sound.muteMusic);
		Run("frames 20");
		Assert.False(Get<AudioSource>("RChanNoise").isPlaying);
		Assert.False(Get<GyroControls>("Controls").enabled);
		Assert.True(Get<TouchControls>("Controls").enabled);
	}
}
