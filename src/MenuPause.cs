using UnityEngine;

/// <summary>
/// The pause menu: the run stands still while it shows; resume goes back to the run through the
/// 3-2-1 countdown, or the run ends and the main menu opens.
/// </summary>
public class MenuPause : IMenu
{
	public tk2dUIItem ResumeButton;

	public tk2dUIItem MainMenuButton;

	public tk2dTextMesh TitleText;

	private void Start()
	{
		ResumeButton.OnClick += ResumeOnClick;
		MainMenuButton.OnClick += MainMenuOnClick;
	}

	public override void Show()
	{
		base.Show();
		TitleText.text = "暂停";
		// The countdown that follows resume sets the state back to Playing and resumes the audio.
		GameData.GameState = GameState.Pause;
		GameData.IsPaused = true;
		AudioManager.Manager.PauseAll();
		csGranRun.Instance.PauseObstacleAudio(true);
	}

	public override void Hide()
	{
		base.Hide();
		GameData.IsPaused = false;
	}

	private void ResumeOnClick()
	{
		// Pops this menu, shows the play menu below it and starts the countdown.
		NMenuManager.Manager.ResumeGame();
	}

	private void MainMenuOnClick()
	{
		AudioManager.Manager.ResumeAll();
		NMenuManager.Manager.EndGame();
		NMenuManager.Manager.ClearToMainMenu();
	}

	public override void OnBackButtonPressed()
	{
		ResumeOnClick();
	}
}
