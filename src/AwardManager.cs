/*
 * Builds one AwardPanel per award by duplicating a template panel, keeps each panel in step with
 * its award's tier and progress, and applies run progress and resets to the award array. basePanel
 * must be assigned and SetupAwardPanels called before any other method, since the award array and
 * panel list are set only there. The single instance is created lazily on first access.
 */
using UnityEngine;
using System.Collections.Generic;

public class AwardManager
{
	public AwardPanel basePanel;
	Awards[] awards;
	float panelSpacing = 0.3f;
	List<AwardPanel> awardPanels;

	static AwardManager instance;
	public static AwardManager Instance
	{
		get
		{
			if(instance ==null)
			{
				instance = new AwardManager();
			}
			return instance;
		}
	}

	public void SetupAwardPanels(Awards[] awards)
	{
		awardPanels = new List<AwardPanel>();
		int i = 0;
		foreach(Awards a in awards)
		{
			this.awards = awards;
			AwardPanel panel = basePanel.Duplicate() as AwardPanel;
			panel.Award = a;
			awardPanels.Add(panel);

			// Panel i moves down by 0.3 × i, so the third panel sits 0.6 units below the template,
			// which is hidden once all panels are placed.
			panel.transform.Translate(Vector3.down * panelSpacing * i);

			SetPanelData(a,panel);
			i++;
		}
		basePanel.gameObject.SetActive(false);

	}



	void SetPanelData(Awards award, AwardPanel panel)
	{

		int level = award.Level ;


		bool fullyComplete = false;

		// Past the last tier, for example Level 3 of 3, the panel shows the last tier's reward and
		// is marked fully complete.
		if(level>=award.conditionsAndRewards.Length)
		{
			level = award.conditionsAndRewards.Length-1;
			fullyComplete =true;
		}

		string description = award.Description.Replace("&" ,award.conditionsAndRewards[level].condition.ToString());


		if(award.Type == AwardTypes.ReachRankInWeekly)
		{
			if(award.Level == 0)
			{
				description = award.Description.Replace("&" ,"Rookie " + award.conditionsAndRewards[level].condition.ToString());
			}
			else if (award.Level == 1)
			{
				description = award.Description.Replace("&" ,"Pro " + award.conditionsAndRewards[level].condition.ToString());
			}
			else 
			{
				description = award.Description.Replace("&" ,"Legend " + award.conditionsAndRewards[level].condition.ToString());
			}
		}


		if(!fullyComplete)
		{
			panel.SetData(Mathf.Min(100,( int)(100f * ((float)award.Progress / (float)award.conditionsAndRewards[level].condition))), award.conditionsAndRewards[level].reward, 
			              award.Name, description, level);

			panel.SetComplete(award.Progress>= award.conditionsAndRewards[level].condition);
			// Cleared first, so that repeated calls, whether from UpdatePanelData or from this
			// handler itself, leave exactly one handler attached.
			panel.collectAwardPressed =null;
			panel.collectAwardPressed += ()=>
			{
				Debug.Log("AwardszONE " +award.Name +" PROG " + award.Progress +" COND " +award.conditionsAndRewards[level].condition + " LEVEL " + level);
				// Raising Level saves it and switches ShownAlert to the next tier's key before the
				// panel is redrawn for that tier.
				award.Level++;
				panel.SetComplete(false);
				SetPanelData(award , panel);
			};
		}
		else
		{
			panel.SetDataFullyComplete(award.conditionsAndRewards[level].reward, award.Name, description);
		}

	}


	public void UpdatePanelData()
	{
		foreach(AwardPanel p in awardPanels)
		{
			SetPanelData(p.Award , p);
		}
	}

	public void AddProgressToAwards(AwardTypes type, float progress)
	{
		foreach(Awards a in awards)
		{
			if(a.Type ==type)
			{
				// Every award of this type gains the truncated amount, and the Progress setter
				// saves it and may raise the popdown.
				a.Progress+=(int)progress;
			}
		}
	}

	public int GetRewardLevel(AwardTypes type)
	{
		foreach(Awards a in awards)
		{
			if(a.Type ==type)
			{
				return a.Level;
			}
		}
		return 0;
	}

	public void ResetExact()
	{
		foreach(Awards a in awards)
		{
			// Fully complete awards are skipped, which keeps the threshold lookup within the
			// array.
			if(a.HasToBeExact && a.Level < a.conditionsAndRewards.Length)
			{
				if(a.Progress != a.conditionsAndRewards[a.Level].condition)
				{
					a.Progress =0;
				}
				
			}
		}
	}

	public void ResetOneRuns()
	{
		foreach(Awards a in awards)
		{
			if(a.OneRun)
			{
				if(a.Level < a.conditionsAndRewards.Length)
				{
					if(a.Progress < a.conditionsAndRewards[a.Level].condition)
					{
						a.Progress=0;
					}
				}

			}
		}
	}

	void Update () 
	{
	}

}
