using UnityEngine;

/// <summary>
/// Shown over the current menu (not pushed on the stack) when a gem price is not covered. It
/// offers the shop's gem section (and stays up until that shop closes), and closes; a caller that got
/// its gems sets GotEnoughGems to close it.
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

	/// <summary>
	/// The shop opened by GetGemsButton, while it is on the stack.
	/// </summary>
	private MenuShop m_Shop;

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
		m_Shop = null;
		GemsNeededText.text = "需要 " + GemsNeeded.ToString("N0") + " 钻石";
	}

	private void GetGemsOnClick()
	{
		// The panel stays up while the shop it opens is on the stack: a revive offer's countdown waits only
		// while this panel shows, and its expiry pops the top menu, whichever it is.
		GameAudioController.PlayMenuForward();
		m_Shop = FindObjectOfType<MenuShop>();
		NMenuManager.Manager.DisplayShopMenu(NMenuManager.gem, "NotEnoughGems");
	}

	private void Update()
	{
		if (m_Shop != null && !NMenuManager.Manager.MenuStack.Contains(m_Shop))
		{
			m_Shop = null;
			Hide();
		}
	}

	public override void Hide()
	{
		base.Hide();
		// Closed by a caller that got its gems: the shop opened from here leaves too, without showing the menu
		// below, which the caller replaces.
		if (m_Shop != null)
		{
			m_Shop = null;
			NMenuManager.Manager.PopMenu(false);
		}
	}

	private void CloseOnClick()
	{
		if (m_Shop != null)
		{
			// Closing while the shop is open closes the shop; the panel follows it.
			NMenuManager.Manager.MenuStack.Peek().OnBackButtonPressed();
			return;
		}
		GameAudioController.PlayMenuBack();
		NMenuManager.Manager.HideNotEnoughGemsMenu();
	}

	public override void OnBackButtonPressed()
	{
		CloseOnClick();
	}
}
