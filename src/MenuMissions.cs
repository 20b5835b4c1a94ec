using UnityEngine;

/// <summary>
/// The missions of the current set, one tab each, and the score multiplier the finished sets give.
/// </summary>
public class MenuMissions : IMenu
{
	public tk2dUIItem BackButton;

	public tk2dTextMesh MultiplierText;

	public MissionTabObject MissionTab1;

	public MissionTabObject MissionTab2;

	public MissionTabObject MissionTab3;

	private void Start()
	{
		BackButton.OnClick += BackButtonOnClick;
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

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}
}
