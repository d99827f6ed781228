/*
 * Slides the end-of-level board in and out and spins its digit reels to show the best time, your
 * time and the percentage. It also grows the earned stars. ScoreSet drives it by setting the
 * enterScore, exitScore and scaleStar flags and by lowering curStar. Update then animates whatever
 * those flags select, one frame at a time.
 */
using UnityEngine;

public class ControlScoreBoard : MonoBehaviour {
	
	public Vector3 enterPos = new Vector3 (0f, 0.25f, -60f);
	public Vector3 exitPos = new Vector3 (-10f, 0.25f, -60f);
	public bool enterScore = false;
	public bool exitScore = false;
	public bool scaleStar = false;
	
	public ParticleEmitter starEmit;
	public GameObject[] stars = new GameObject [3];
	/// <summary>
	/// Index of the lowest star shown so far. Stars from here to the end of the array are grown or
	/// reset.
	/// </summary>
	public int curStar = 2;
	
	RollerNum bTimeSec10th, bTimeSec1th, bTimeMil10th, bTimeMil1th, 
		yTimeSec10th, yTimeSec1th, yTimeMil10th, yTimeMil1th, percent1th, percent10th, percent100th;
	
	void Awake () {
		percent1th = GameObject.Find("Percent1th").GetComponent<RollerNum>();
		percent10th = GameObject.Find("Percent10th").GetComponent<RollerNum>();
		percent100th = GameObject.Find("Percent100th").GetComponent<RollerNum>();
		
		bTimeSec10th = GameObject.Find("BTimeReelSec10th").GetComponent<RollerNum>();
		bTimeSec1th = GameObject.Find("BTimeReelSec1th").GetComponent<RollerNum>();
		bTimeMil1th = GameObject.Find("BTimeReelMil1th").GetComponent<RollerNum>();
		bTimeMil10th = GameObject.Find("BTimeReelMil10th").GetComponent<RollerNum>();
		yTimeSec10th = GameObject.Find("YTimeReelSec10th").GetComponent<RollerNum>();
		yTimeSec1th = GameObject.Find("YTimeReelSec1th").GetComponent<RollerNum>();
		yTimeMil1th = GameObject.Find("YTimeReelMil1th").GetComponent<RollerNum>();
		yTimeMil10th = GameObject.Find("YTimeReelMil10th").GetComponent<RollerNum>();
	}
	
	void Update () {
		if (enterScore == true)
		{
			Vector3 curPos = transform.position;
			// With t = deltaTime/0.05, each frame covers a large share of the gap; at 60 fps t is
			// about 0.33.
			transform.position = Vector3.Slerp(curPos, enterPos, Time.deltaTime / .05f);
			float enterDist = enterPos.x - curPos.x;
			if (enterDist < 0f)
			{
				enterDist = -enterDist;
			}
			// Only x is compared, measured before this frame's move. Under 0.1, the board snaps to
			// the target and the flag clears so the slide stops.
			if (enterDist < .1f)
			{
				transform.position = enterPos;
				enterScore = false;
			}
		}

		if (exitScore == true)
		{
			Vector3 curPos = transform.position;
			transform.position = Vector3.Slerp(curPos, exitPos, Time.deltaTime / .05f);
			float exitDist = exitPos.x - curPos.x;
			if (exitDist < 0f)
			{
				exitDist = -exitDist;
			}
			if (exitDist < .1f)
			{
				transform.position = exitPos;
				exitScore = false;
			}
		}
		
		if (scaleStar == true)
		{
			// With curStar 2 only stars[2] grows; once ScoreSet lowers curStar to 0, all three
			// grow toward full scale.
			for (int i = curStar; i < stars.GetLength(0); i ++)
			{
				Vector3 curScale = stars[i].transform.localScale;
				stars[i].transform.localScale = Vector3.Lerp(curScale, Vector3.one, Time.deltaTime/.1f);
			}
		}
	}
	
	public void SetBestSec(int sec)
	{
		// Splits whole seconds into two reels; for example, 47 gives a tens digit of 4 and a ones
		// digit of 7.
		int seconds10th = sec / 10;
		int seconds1th = sec % 10;
		bTimeSec1th.Roll(seconds1th);
		bTimeSec10th.Roll(seconds10th);
	}
	
	public void SetBestMil(int mil)
	{
		int mil10th = mil / 10;
		int mil1th = mil % 10;
		bTimeMil1th.Roll(mil10th);
		bTimeMil10th.Roll(mil1th);
	}
	
	public void SetYourSec(int sec)
	{
		int seconds10th = sec / 10;
		int seconds1th = sec % 10;
		yTimeSec1th.Roll(seconds1th);
		yTimeSec10th.Roll(seconds10th);
	}
	
	public void SetYourMil(int mil)
	{
		int mil10th = mil / 10;
		int mil1th = mil % 10;
		yTimeMil1th.Roll(mil10th);
		yTimeMil10th.Roll(mil1th);
	}
	
	public void SetPercent(int inPercent)
	{
		// For example, 85 sends 5 to the ones reel, 8 to the tens reel and 0 to the hundreds reel;
		// 100 sends 0, 0 and 1.
		int percent1 = inPercent % 10;
		int percent10 = inPercent / 10 % 10;
		int percent100 = inPercent / 100;
		percent1th.Roll(percent1);
		percent10th.Roll(percent10);
		percent100th.Roll(percent100);
	}

	public void ResetAllRollers()
	{
		bTimeSec1th.Roll(0);
		bTimeSec10th.Roll(0);
		bTimeMil1th.Roll(0);
		bTimeMil10th.Roll(0);
		yTimeSec1th.Roll(0);
		yTimeSec10th.Roll(0);
		yTimeMil1th.Roll(0);
		yTimeMil10th.Roll(0);
		percent1th.Roll(0);
		percent10th.Roll(0);
		percent100th.Roll(0);
	}
	
	/// <summary>
	/// Shrinks every star shown so far to zero. It then restores curStar to 2, so the next round
	/// starts with no stars showing.
	/// </summary>
	public void ResetAllStars()
	{
		for (int i = curStar; i < stars.GetLength(0); i ++)
		{
			stars[i].transform.localScale = Vector3.zero;
		}
		curStar = 2;
	}
}
