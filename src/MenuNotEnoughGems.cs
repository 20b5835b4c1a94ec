using UnityEngine;

/// <summary>
/// Shown over the current menu (not pushed on the stack) when a gem price is not covered. It
/// offers the shop's gem section, and closes; a caller that got its gems sets GotEnoughGems to close
/// it.
/// </summary>
public class MenuNotEnoughGems : IMenu
{
	public tk2dUIItem GetGemsButton;

	public tk2dUIItem CloseButton;

	public tk2dTextMesh GemsNeededText;

	/// <summary>
	/// The gems the caller asked for, shown on the panel.
	/// </summary>
	public int GemsNeeded;

	public bool GotEnoughGems
	{
		set
		{
			if (value && IsPanelShowing())
			{
				Hide();
			}
		}
	}

	private void Start()
	{
		GetGemsButton.OnClick += GetGemsOnClick;
		CloseButton.OnClick += CloseOnClick;
	}

	public override void Show()
	{
		base.Show();
		GemsNeededText.text = "需要 " + GemsNeeded.ToString("N0") + " 钻石";
	}

	private void GetGemsOnClick()
	{
		NMenuManager.Manager.HideNotEnoughGemsMenu();
		GameAudioController.PlayMenuForward();
		NMenuManager.Manager.DisplayShopMenu(NMenuManager.gem, "NotEnoughGems");
	}

	private void CloseOnClick()
	{
		GameAudioController.PlayMenuBack();
		NMenuManager.Manager.HideNotEnoughGemsMenu();
	}

	public override void OnBackButtonPressed()
	{
		CloseOnClick();
	}
}
