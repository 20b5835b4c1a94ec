using System;
using UnityEngine;

/// <summary>
/// The end-of-run screen: the run's score, coins and distance, then run again or back to the main
/// menu.
/// </summary>
public class MenuDeath : IMenu
{
	public tk2dUIItem RunAgainButton;

	public tk2dUIItem MainMenuButton;

	/// <summary>
	/// Opens the free coins and gems screen over this one.
	/// </summary>
	public tk2dUIItem FreeStuffButton;

	public tk2dTextMesh ScoreText;

	public tk2dTextMesh CoinsText;

	public tk2dTextMesh DistanceText;

	private void Start()
	{
		RunAgainButton.OnClick += RunAgainOnClick;
		MainMenuButton.OnClick += MainMenuOnClick;
		FreeStuffButton.OnClick += FreeStuffOnClick;
	}

	public override void Show()
	{
		base.Show();
		// The run's numbers are still in place after the end of the run; the next run resets them.
		ScoreText.text = "分数 " + ((int)GameData.ScoreThisRun).ToString("N0");
		CoinsText.text = "金币 " + GameData.CoinsCollectedOnRun.ToString("N0");
		DistanceText.text = "距离 " + GameData.DistanceThisRun.ToString("N0");
	}

	private void RunAgainOnClick()
	{
		// The death menu leaves the stack first, so the next run's end can push it again.
		GameAudioController.PlayMenuForward();
		NMenuManager.Manager.PopMenu(false);
		NMenuManager.Manager.RestartGame();
		NMenuManager.Manager.DisplayPlayMenu();
	}

	private void MainMenuOnClick()
	{
		GameAudioController.PlayMenuBack();
		NMenuManager.Manager.EndGame();
		NMenuManager.Manager.ClearToMainMenu();
	}

	private void FreeStuffOnClick()
	{
		GameAudioController.PlayMenuForward();
		NMenuManager.Manager.DisplayFreeCoinsGemsMenu();
	}

	public override void OnBackButtonPressed()
	{
		MainMenuOnClick();
	}

	/// <summary>
	/// A cross-promotion panel for another app (MenuMain2's motoAd): Start readies it hidden, Show
	/// brings it up, and its button opens the moto popup over the menu.
	/// </summary>
	[Serializable]
	public class HouseAdParts
	{
		public GameObject Holder;

		public tk2dUIItem Button;

		public void Start()
		{
			Holder.SetActive(false);
			Button.OnClick += ButtonOnClick;
		}

		public void Show()
		{
			Holder.SetActive(true);
		}

		private void ButtonOnClick()
		{
			Holder.SetActive(false);
			NMenuManager.Manager.DisplayMotoPopup(true);
		}
	}
}
