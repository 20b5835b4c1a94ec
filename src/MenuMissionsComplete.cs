using UnityEngine;

/// <summary>
/// Shown at the end of a run in which a mission was completed: the missions of the set and the
/// multiplier bar; continue leads on to the high-score screen or the death menu.
/// </summary>
public class MenuMissionsComplete : IMenu
{
	public tk2dUIItem ContinueButton;

	public tk2dTextMesh TitleText;

	public tk2dTextMesh MultiplierText;

	public MissionTabObject MissionTab1;

	public MissionTabObject MissionTab2;

	public MissionTabObject MissionTab3;

	private void Start()
	{
		ContinueButton.OnClick += ContinueOnClick;
	}

	public override void Show()
	{
		base.Show();
		TitleText.text = "任务完成";
		MissionTabObject[] tabs = { MissionTab1, MissionTab2, MissionTab3 };
		for (int i = 0; i < tabs.Length && i < Mission.CurrentMissions.Length; i++)
		{
			tabs[i].UpdateWithMission(Mission.CurrentMissions[i]);
		}
		SetBarExternal();
	}

	/// <summary>
	/// Brings the multiplier bar up to date; called when the mission set may have changed.
	/// </summary>
	public void SetBarExternal()
	{
		MultiplierText.text = "x" + GameData.ScoreMultipluerNoDouble;
	}

	private void ContinueOnClick()
	{
		GameAudioController.PlayMenuForward();
		if (GameData.HitHighscore)
		{
			NMenuManager.Manager.DisplayMenuHighScore(false);
		}
		else
		{
			NMenuManager.Manager.OnDeathMenuShow(false);
		}
	}

	public override void OnBackButtonPressed()
	{
		ContinueOnClick();
	}
}
