using UnityEngine;

/// <summary>
/// Popup for the Moto rider of the cross-promotion (unlocked when the other app is installed, or
/// bought in character select, where its button leads).
/// </summary>
public class MenuMotoPopup : IMenu
{
	public tk2dUIItem GetButton;

	public tk2dUIItem CloseButton;

	public tk2dTextMesh NameText;

	public tk2dTextMesh StatusText;

	private const int MOTO_ID = 18;

	private void Start()
	{
		GetButton.OnClick += GetOnClick;
		CloseButton.OnClick += CloseOnClick;
	}

	public override void Show()
	{
		base.Show();
		CharacterData moto = CharacterData.GetDataForID(MOTO_ID);
		NameText.text = moto.Name;
		StatusText.text = moto.IsUnlocked(0) ? "已解锁" : "未解锁";
	}

	private void GetOnClick()
	{
		GameAudioController.PlayMenuForward();
		NMenuManager.Manager.PopMenu(false);
		NMenuManager.Manager.DisplayCharacterSelect();
		NMenuManager.Manager.GetCharacterSelect().InitScroll(MOTO_ID);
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
