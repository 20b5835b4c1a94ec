/*
 * Represents one award with its tier table and keeps its Level, Progress and per-tier alert flag
 * in PlayerPrefs under keys beginning with Name. Each value is read on first access and written on
 * every set. Setting Progress can raise a one-time popdown for the current tier.
 */
using UnityEngine;

public class Awards 
{
	public AwardTypes Type;
	public string Name;
	public string Description;
	public ConditonAndReward[] conditionsAndRewards;
	public bool OneRun;
	public bool HasToBeExact;
	public int DefaultProgress;
	/// <summary>
	/// A value of -1 marks a field not yet read from PlayerPrefs.
	/// </summary>
	int level =-1;
	int progress = -1;

	bool shownAlert;
	bool loadedAlert= false;

	public bool ShownAlert
	{
		get
		{
			if(!loadedAlert)
			{
				// The key includes Level, so each tier has its own flag, for example Name +
				// "shownalert1" for tier 1.
				shownAlert = PlayerPrefs.GetInt(Name+"shownalert" + Level ,0)==1? true:false;
				loadedAlert = true;
			}
			return shownAlert;
		}
		set
		{
			PlayerPrefs.SetInt(Name+"shownalert" + Level ,value ? 1 : 0);
			shownAlert = value;
		}
	}
	public int Level
	{
		get
		{
			if(level ==-1)
			{
				level = PlayerPrefs.GetInt(Name + "level" ,0);
			}
			return level;
		}
		set
		{
			level = value;
			// The next tier's alert flag is read afresh, under its own key.
			loadedAlert = false;
			PlayerPrefs.SetInt(Name+"level" , level);
		}
	}

	public int Progress
	{
		get
		{
			if(progress == -1)
			{
				progress =PlayerPrefs.GetInt(Name+"progress" , DefaultProgress);
			}
			return progress;
		}
		set
		{
			progress = value;
			
			// alert player about achieving the award!
			if(!ShownAlert && Level < conditionsAndRewards.Length && progress >= conditionsAndRewards[level].condition)
			{
				 
				// Reaching this point needs Level below the tier count, and the earlier Level
				// check loads the level field used here for indexing.
				ShownAlert = true;

				string description = Description.Replace("&" ,conditionsAndRewards[level].condition.ToString());

				if(Type == AwardTypes.ReachRankInWeekly)
				{
					if(Level == 0)
					{
						description = Description.Replace("&" ,"Rookie " + conditionsAndRewards[level].condition.ToString());
					}
					else if (Level == 1)
					{
						description = Description.Replace("&","Pro " + conditionsAndRewards[level].condition.ToString());
					}
					else 
					{
						description = Description.Replace("&","Legend " + conditionsAndRewards[level].condition.ToString());
					}
				}
				AwardPopdown.Instance.ShowNotification(Name, description);
			}
			// Progress is saved whether or not an alert was shown.
			PlayerPrefs.SetInt(Name+"progress" , progress);
		}
	}

	public struct ConditonAndReward
	{
		public int condition;
		public int reward;
	}

}
