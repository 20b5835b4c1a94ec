/// <summary>
/// The awards screen. Nothing in the game opens it (NMenuManager.DisplayMenuAward is empty); it
/// closes like the other menus.
/// </summary>
public class MenuAwards : IMenu
{
	public tk2dUIItem BackButton;

	private void Start()
	{
		BackButton.OnClick += BackButtonOnClick;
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
