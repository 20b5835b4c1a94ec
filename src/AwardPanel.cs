/*
 * Displays one award as percentage text, a progress bar, a gem reward, a title, a description and
 * a row of stars. Clicks on its collect button go to whatever handler the owner has assigned.
 */
using UnityEngine;

public class AwardPanel : MonoBehaviour 
{
	[SerializeField]
	tk2dTextMesh percentage;
	[SerializeField]
	tk2dTextMesh gemReward;
	[SerializeField]
	tk2dTextMesh title;
	[SerializeField]
	tk2dTextMesh description;
	[SerializeField]
	tk2dSprite progressBar;
	[SerializeField]
	tk2dUIItem collectAward;

	[SerializeField]
	GameObject[] progressStars;
	
	public System.Action collectAwardPressed;

	public Awards Award;
	// Use this for initialization
	void Awake () 
	{
		collectAward.OnClick += CollectAwardPressed;	
	}

	public void SetData(float percentage, int reward, string title, string description , int level)
	{
		this.percentage.text =percentage.ToString() + "%";
		// Bar width follows the percentage: 40 sets the x scale to 0.4 and keeps the current y
		// scale.
		this.progressBar.scale = new Vector3(percentage/100,this.progressBar.scale.y);
		this.gemReward.text = reward.ToString();
		this.title.text = title;
		this.description.text = description;
		ActivateStars(level);
	}

	public void SetDataFullyComplete(int reward, string title, string description)
	{
		this.percentage.text = "FULLY COMPLETE";
		this.progressBar.scale = new Vector3(1,this.progressBar.scale.y);
		this.gemReward.text = reward.ToString();
		this.title.text = title;
		this.description.text = description;
		ActivateStars(progressStars.Length);
	}

	/// <summary>
	/// Hides every star, then shows the first level of them, capped at the star count, so level 2
	/// lights two stars and level 0 lights none.
	/// </summary>
	void ActivateStars(int level)
	{
		foreach(GameObject g in progressStars)
		{
			g.gameObject.SetActive(false);
		}
		
		if(level>0)
		{
			for(int i=0;i<level && i< progressStars.Length;i++)
			{
				progressStars[i].SetActive(true);
			}
		}
	}
	
	void CollectAwardPressed()
	{
		if(collectAwardPressed!=null)
		{
			collectAwardPressed();
		}
	}
	
	public void SetComplete(bool complete)
	{
		// The collect button is visible only while the current threshold is met.
		collectAward.gameObject.SetActive(complete);
	}

}
