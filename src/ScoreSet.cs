/*
 * Runs the end-of-level sequence. Once the level has ended, the camera has zoomed under size 13
 * and the camera is centred, it shows the board and switches the loader into scoring. It reads old
 * records and the new time once, then counts the score up by 3 per frame as a percentage of the
 * level total, awarding stars at thresholds and saving when the count finishes. When a level
 * starts or loads, it hides the board, saves, advances and disables itself. SetUpForGamePlay
 * clears the counters for another run.
 */
using UnityEngine;

public class ScoreSet : MonoBehaviour {
	
	ControlScoreBoard conScoreBoard;
	LevelLoader levelLoader;
	CameraMovement camMove;
	ScoreCheck scoreCheck;
	SoundLibrary soundLibrary;
	StateMachine state;
	Timer timer;
	
	public int starNum;
	/// <summary>
	/// pNum is this run's points, oldPNum the stored best, and levelPNum the level's total
	/// available points.
	/// </summary>
	int pNum, oldPNum, oldStarNum = 0;
	float levelPNum = 0f;
	float outP = 0f;
	int timeMil, timeSec, oldTimeMil, oldTimeSec;
	
	int outPercent = 0;
	
	public bool SetTime = false;
	public bool SetPercent = false;
	public GameObject offSetDir, barrier;
	
	StampScore stampHigh, stampBest;
	
	void Awake ()
	{
		soundLibrary = GameObject.Find("SoundLibrary").GetComponent<SoundLibrary>();
		levelLoader = GameObject.Find("LevelLoader").GetComponent<LevelLoader>();
		scoreCheck = GameObject.Find("ScoreCheck").GetComponent<ScoreCheck>();
		camMove = GameObject.Find("CameraMovement").GetComponent<CameraMovement>();
		timer = GameObject.Find("Timer").GetComponent<Timer>();
		GameObject rocketObj = GameObject.Find("RocketControl");
		state = rocketObj.GetComponent<StateMachine>();
	}
	
	void Update ()
	{
		// Clearing LevelEnded makes this block run once per ending. Setting LevelScore then
		// enables the counting block below.
		if (levelLoader.LevelEnded == true && (levelLoader.LevelMenu == false) && camMove.mainCamera.orthographicSize < 13f && camMove.center == true)
		{
			camMove.center = false;
			camMove.score = false;
			offSetDir.SetActiveRecursively(true);
			barrier.SetActiveRecursively(true);
			if (conScoreBoard == null)
			{
				conScoreBoard = offSetDir.GetComponent<ControlScoreBoard>();
			}
			
			conScoreBoard.enabled = true;
			conScoreBoard.enterScore = true;
			conScoreBoard.exitScore = false;
			
			levelLoader.LevelEnded = false;
			levelLoader.LevelScore = true;
			levelLoader.DisableGamePlayScripts();
		}
		
		// The exitScore check waits until the board has finished sliding out.
		if ((levelLoader.LevelStart == true && conScoreBoard.exitScore == false)
			|| (levelLoader.Loading == true && conScoreBoard.exitScore == false))
		{
			conScoreBoard.enabled = false;
			offSetDir.SetActiveRecursively(false);
			barrier.SetActiveRecursively(false);
			stampBest.Reset();
			stampHigh.Reset();
			
			scoreCheck.Save(levelLoader.CurrentLevel);
			// During a load, advancing is left to the loader; otherwise this moves on to the next
			// level.
			if (levelLoader.Loading != true)
			{
				levelLoader.LevelStart = false;
				levelLoader.NextLevel();
			}
			this.enabled = false;
		}
		
		if (levelLoader.LevelScore == true)
		{
			if (SetTime == false)
			{
				// Reads the records before SaveScore can overwrite them, so the best row shows the
				// previous record.
				GetScore();
				SetTime = true;
			}
			
			if (SetPercent == false)
			{
				// Counts up 3 per frame with a coin sound and clamps at the real score; for
				// example, 50 goes 3, 6 … 48, 51 and then clamps to 50.
				if (outP < pNum)
				{
					outP += 3f;
					soundLibrary.GetPoint(soundLibrary.coinAud);
				}
				if (outP > pNum)
				{
					outP = pNum;
				}
				if (levelPNum > 0f && outP > 0f)
				{
					// For example, 45 of 60 points gives 0.75, then 75 percent.
					float tempFloat = (outP / levelPNum);
					tempFloat = tempFloat * 100f;
					outPercent = Mathf.RoundToInt(tempFloat);
				}
				else
				{
					Debug.Log("Divided by Zero!");
				}
				if (outPercent > 100)
				{
					outPercent = 100;
				}
				conScoreBoard.SetPercent(outPercent);
				// Above 30 percent, the first star fires once, guarded by scaleStar. The next two
				// fire above 60 and 90 as curStar steps from 2 to 1 to 0, so each star fires once
				// and in order.
				if (outPercent > 30 && conScoreBoard.scaleStar == false)
				{
					conScoreBoard.scaleStar = true;
					Vector3 temp = conScoreBoard.stars[2].transform.position;
					conScoreBoard.starEmit.transform.position = new Vector3(temp.x, temp.y, -69f);
					conScoreBoard.starEmit.Emit(outPercent);
					soundLibrary.starNum = 1;
					soundLibrary.GetStar();
					// starNum is the star count plus one (2, 3 or 4), matching ScoreCheck's use of
					// 0 for locked and 1 for unlocked.
					starNum = 2;
				}

				if (outPercent > 60 && conScoreBoard.curStar == 2)
				{
					conScoreBoard.curStar -= 1;
					Vector3 temp = conScoreBoard.stars[1].transform.position;
					conScoreBoard.starEmit.transform.position = new Vector3(temp.x, temp.y, -69f);
					conScoreBoard.starEmit.Emit(outPercent);
					soundLibrary.starNum = 2;
					soundLibrary.GetStar();
					starNum = 3;
				}
				if (outPercent > 90 && conScoreBoard.curStar == 1)
				{
					conScoreBoard.curStar -= 1;
					Vector3 temp = conScoreBoard.stars[0].transform.position;
					conScoreBoard.starEmit.transform.position = new Vector3(temp.x, temp.y, -69f);
					conScoreBoard.starEmit.Emit(outPercent);
					soundLibrary.starNum = 3;
					soundLibrary.GetStar();
					starNum = 4;
				}
				
				// Saving happens once, because SetPercent then stays true until SetUpForGamePlay
				// clears it.
				if (pNum == outP)
				{
					SetPercent = true;
					SaveScore();
				}
			}
		}
	}
	
	public void SetUpForGamePlay()
	{
		// Saves first, while LevelScore may still be set. Setting exitScore then slides the board
		// out, which the second block in Update waits for.
		SaveScore();
		conScoreBoard.ResetAllRollers();
		conScoreBoard.ResetAllStars();
		conScoreBoard.exitScore = true;
		conScoreBoard.enterScore = false;
		conScoreBoard.scaleStar = false;
		state.Reset();
		
		pNum = 0;
		starNum = 0;
		oldPNum = 0;
		levelPNum = 0f;
		outP = 0f;
		timeMil = 0;
		timeSec = 0;
		oldTimeMil = 0;
		oldTimeSec = 0;
		outPercent = 0;
		
		SetTime = false;
		SetPercent = false;
	}
	
	public void GetScore()
	{
		int currentLevel = levelLoader.CurrentLevel;
		oldPNum = scoreCheck.bestPoint[currentLevel];
		oldTimeSec = scoreCheck.BestSec[currentLevel];
		oldTimeMil = scoreCheck.BestMil[currentLevel];
		oldStarNum = scoreCheck.starArray[currentLevel];
		pNum = state.pointNum;
		levelPNum = state.levelPointNum;
		
		timeSec = (int)timer.seconds;
		timeMil = (int)timer.milSeconds;
		conScoreBoard.SetBestSec(oldTimeSec);
		conScoreBoard.SetBestMil(oldTimeMil);
		conScoreBoard.SetYourSec(timeSec);
		conScoreBoard.SetYourMil(timeMil);
	}
	
	public void SaveScore()
	{
		if (levelLoader.LevelScore == true)
		{
			if (stampHigh == null)
			{
				stampHigh = GameObject.Find("NewHighScore").GetComponent<StampScore>();
				stampBest = GameObject.Find("NewBestTime").GetComponent<StampScore>();
			}
			
			int currentLevel = levelLoader.CurrentLevel;
			// A time is better if its seconds are lower, or if the seconds are equal and the
			// fraction is lower.
			if (timeSec == oldTimeSec)
			{
				if (timeMil < oldTimeMil)
				{
					scoreCheck.BestSec[currentLevel] = timeSec;
					scoreCheck.BestMil[currentLevel] = timeMil;
					stampBest.ActivateStamp();
				}
			}
			else if (timeSec < oldTimeSec)
			{
				scoreCheck.BestSec[currentLevel] = timeSec;
				scoreCheck.BestMil[currentLevel] = timeMil;
				stampBest.ActivateStamp();
			}
			
			// Points and stars replace the record only when strictly greater.
			if (pNum > oldPNum)
			{
				scoreCheck.bestPoint[currentLevel] = pNum;
				stampHigh.ActivateStamp();
			}
			
			if (starNum > oldStarNum)
			{
				scoreCheck.starArray[currentLevel] = starNum;
			}
			
			scoreCheck.Save(currentLevel);
		}
		else
		{
			// When not scoring, this rewrites the current level's existing records unchanged.
			scoreCheck.Save(levelLoader.CurrentLevel);
		}
	}
}
