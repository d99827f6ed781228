/*
 * Keeps per-level records for 20 levels in arrays. Awake loads them from preferences keyed
 * "Lvl<i>-...", writing defaults for any missing key. ScoreSet updates the arrays and calls Save,
 * which writes one level back, may unlock the next level, and flushes. A star rate of 0 means
 * locked and 1 means unlocked with no stars. Level 0 is always treated as unlocked in memory.
 */
using UnityEngine;

public class ScoreCheck : MonoBehaviour {

	public int[] starArray = new int [20];
	public int[] newBTime = new int [20];
	public string[] BTime = new string [20];
	public int[] BestSec = new int[20];
	public int[] BestMil = new int[20];
	public int[] bestPoint = new int [20];
	LevelLoader levelLoader;
	ScoreSet scoreSet;
	public int numLocked;

	void Awake()
	{
		GetBasicScores();
		GetAdvancedScores();
		scoreSet = GameObject.Find("ScoreInfo").GetComponent<ScoreSet>();
		levelLoader = GameObject.Find("LevelLoader").GetComponent<LevelLoader>();
	}
	
	public void GetBasicScores()
	{
		// The loop length comes from starArray, so all record arrays must be at least that long.
		for (int i = 0; i < starArray.GetLength(0); i ++)
		{
			string GetBestTime = "Lvl" + i.ToString() + "-BestTime";
			string GetStarRate = "Lvl" + i.ToString() + "-StarRate";
			
			if (!PreviewLabs.PlayerPrefs.HasKey(GetBestTime))
			{
				// The default best time is the newBTime seconds with zero fraction; for example,
				// 45 becomes "45:00".
				BTime[i] = newBTime[i].ToString() + ":00";
				PreviewLabs.PlayerPrefs.SetString(GetBestTime, BTime[i]);
			}
			else
			{
				BTime[i] = PreviewLabs.PlayerPrefs.GetString(GetBestTime);
			}
			
			if (!PreviewLabs.PlayerPrefs.HasKey(GetStarRate))
			{
				PreviewLabs.PlayerPrefs.SetInt(GetStarRate, 0);
				starArray[i] = 0;
				// Counts locked levels. The counter is never reset, so calling this method twice
				// adds up.
				numLocked ++;
			}
			else
			{
				starArray[i] = PreviewLabs.PlayerPrefs.GetInt(GetStarRate);
				if (starArray[i] == 0)
				{
					numLocked ++;
				}
			}
		}
		
		if (numLocked == 20)
		{
			starArray[0] = 1;
		}		

		// Level 0 reads at least 1 in memory, so the first level can always be played.
		if (starArray[0] == 0)
		{
			starArray[0] = 1;
		}
	}

	public void GetAdvancedScores()
	{
		for (int i = 0; i < bestPoint.GetLength(0); i ++)
		{
			string level = "Lvl" + i.ToString();
			string BestSecStr = level + "-BestSec";
			string BestMilStr = level + "-BestMil";
			string BestPoint = level + "-BestPoint";
			
			// A missing best-seconds record starts at newBTime, so it acts as the time to beat on
			// a fresh install.
			if (!PreviewLabs.PlayerPrefs.HasKey(BestSecStr))
			{
				PreviewLabs.PlayerPrefs.SetInt(BestSecStr, newBTime[i]);
				BestSec[i] = newBTime[i];
			}
			else
			{
				BestSec[i] = PreviewLabs.PlayerPrefs.GetInt(BestSecStr);
			}
			
			if (!PreviewLabs.PlayerPrefs.HasKey(BestMilStr))
			{
				PreviewLabs.PlayerPrefs.SetInt(BestMilStr, 0);
				BestMil[i] = 0;
			}
			else
			{
				BestMil[i] = PreviewLabs.PlayerPrefs.GetInt(BestMilStr);
			}
			
			if (!PreviewLabs.PlayerPrefs.HasKey(BestPoint))
			{
				PreviewLabs.PlayerPrefs.SetInt(BestPoint, 0);
				bestPoint[i] = 0;
			}
			else
			{
				bestPoint[i] = PreviewLabs.PlayerPrefs.GetInt(BestPoint);
			}
		}
	}
	
	public void Save(int curLvl)
	{

		string levelCheck = "Lvl" + curLvl.ToString();
		string BestSecStr = levelCheck + "-BestSec";
		string BestMilStr = levelCheck + "-BestMil";
		string BestPoint = levelCheck + "-BestPoint";
		string scoreStar = levelCheck + "-StarRate";
		string BestTimeExport = "Lvl" + curLvl.ToString() + "-BestTime";

		PreviewLabs.PlayerPrefs.SetInt(BestSecStr, BestSec[curLvl]);		
		PreviewLabs.PlayerPrefs.SetInt(BestMilStr, BestMil[curLvl]);
		PreviewLabs.PlayerPrefs.SetInt(BestPoint, bestPoint[curLvl]);
		PreviewLabs.PlayerPrefs.SetInt(scoreStar, starArray[curLvl]);
		// Stored as seconds and fraction with no padding; for example, 12 and 5 give "12:5".
		PreviewLabs.PlayerPrefs.SetString(BestTimeExport, 
			BestSec[curLvl] + ":" + BestMil[curLvl]);
		
		// Levels 0 to 18 unlock a successor, so the last level, 19, can be unlocked too.
		if (curLvl < 19)
		{
			int nxtLvlCheckInt = curLvl + 1;
			string nextLvlCheckStr = "Lvl" + nxtLvlCheckInt.ToString() + "-StarRate";
			int nextLevelRate = PreviewLabs.PlayerPrefs.GetInt(nextLvlCheckStr);
			int thisLevelInt = PreviewLabs.PlayerPrefs.GetInt(scoreStar);
			// The next level gets rate 1 only if it is still locked and this level's stored rate
			// is above 1. ScoreSet stores the star count plus one, so a single earned star is
			// enough to unlock.
			if (nextLevelRate < 1 && thisLevelInt > 1)
			{
				PreviewLabs.PlayerPrefs.SetInt(nextLvlCheckStr, 1);
				starArray[nxtLvlCheckInt] = 1;
			}
		}
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	void OnApplicationQuit()
	{
		// Commits any pending result into the arrays before the current level is written.
		scoreSet.SaveScore();
		Save(levelLoader.CurrentLevel);
		PreviewLabs.PlayerPrefs.Flush();
	}
}
