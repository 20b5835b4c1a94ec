using UnityEngine;

/// <summary>
/// Base of every menu. NMenuManager keeps the menus on its stack and shows the top one; Show and
/// Hide switch the menu on and off (a hidden menu stays in the scene, so FindObjectOfType still
/// finds it) and keep the visible state that IsPanelShowing reports. The four flags are set per
/// menu in the scene and read by NMenuManager.ShowMenu.
/// </summary>
public class IMenu : MonoBehaviour
{
	public const float TWEEN_POSITION_TIME = 0.4f;

	public bool RequiresShadowBackground;

	public bool RequiresPaintSplat;

	public bool RequiresAudioFilter;

	public bool ShouldPlayMusic;

	private bool m_IsShowing;

	/// <summary>
	/// The time of the frame whose back key press was handled, so a menu shown by that press does
	/// not answer it too.
	/// </summary>
	private static float s_BackHandledTime = -1f;

	public virtual void Show()
	{
		enabled = true;
		m_IsShowing = true;
	}

	public virtual void Hide()
	{
		enabled = false;
		m_IsShowing = false;
	}

	public bool IsPanelShowing()
	{
		return m_IsShowing;
	}

	public virtual void OnBackButtonPressed()
	{
	}

	public virtual void StartCameraTransition()
	{
	}

	/// <summary>
	/// The device's back key goes to one menu: the not-enough-gems panel while it shows over the
	/// stack, otherwise the menu on top of NMenuManager's stack.
	/// </summary>
	protected void LateUpdate()
	{
		if (!Input.GetKeyDown(KeyCode.Escape) || s_BackHandledTime == Time.unscaledTime)
		{
			return;
		}
		NMenuManager manager = NMenuManager.Manager;
		IMenu target = null;
		if (manager.m_MenuNotEnoughGems != null && manager.m_MenuNotEnoughGems.IsPanelShowing())
		{
			target = manager.m_MenuNotEnoughGems;
		}
		else if (manager.MenuStack.Count > 0)
		{
			target = manager.MenuStack.Peek();
		}
		if (target == this)
		{
			s_BackHandledTime = Time.unscaledTime;
			OnBackButtonPressed();
		}
	}
}
