using UnityEngine;

/// <summary>
/// The missions of the current set, one tab each, and the score multiplier the finished sets give.
/// </summary>
public class MenuMissions : IMenu
{
	public tk2dUIItem BackButton;

	/// <summary>
	/// Opens the daily task screen in place of this one, as that screen's missions button does the reverse.
	/// </summary>
	public tk2dUIItem DailyTaskButton;

	public tk2dTextMesh MultiplierText;

	public MissionTabObject MissionTab1;

	public MissionTabObject MissionTab2;

	public MissionTabObject MissionTab3;

	private void Start()
	{
		BackButton.OnClick += BackButtonOnClick;
		DailyTaskButton.OnClick += DailyTaskButtonOnClick;
	}

	public override void Show()
	{
		base.Show();
		MissionTabObject[] tabs = { MissionTab1, MissionTab2, MissionTab3 };
		for (int i = 0; i < tabs.Length && i < Mission.CurrentMissions.Length; i++)
		{
			tabs[i].UpdateWithMission(Mission.CurrentMissions[i]);
		}
		MultiplierText.text = "x" + GameData.ScoreMultipluerNoDouble;
	}

	private void BackButtonOnClick()
	{
		GameAudioController.PlayMenuBack();
		NMenuManager.Manager.PopMenu();
	}

	private void DailyTaskButtonOnClick()
	{
		GameAudioController.PlayMenuForward();
		NMenuManager.Manager.PopMenu();
		NMenuManager.Manager.DisplayDailyTaskMenu();
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}
}
