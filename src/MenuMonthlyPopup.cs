using UnityEngine;

/// <summary>
/// The "what's new" popup of the main menu; it opens by itself once per app version.
/// </summary>
public class MenuMonthlyPopup : IMenu
{
	public tk2dUIItem CloseButton;

	public tk2dTextMesh TitleText;

	private void Start()
	{
		CloseButton.OnClick += CloseOnClick;
	}

	public override void Show()
	{
		base.Show();
		TitleText.text = "新的";
	}

	private void CloseOnClick()
	{
		GameAudioController.PlayMenuBack();
		NMenuManager.Manager.PopMenu();
	}

	public override void OnBackButtonPressed()
	{
		CloseOnClick();
	}
}
