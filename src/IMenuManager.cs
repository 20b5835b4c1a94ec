/*
 * Base component for a menu manager. Every method here is virtual and throws
 * NotImplementedException, so a subclass must override each menu it expects to be shown. A call
 * that reaches an un-overridden method fails at runtime instead of quietly doing nothing. Being a
 * MonoBehaviour, any manager built on it lives as a component on a GameObject.
 */
using System;
using UnityEngine;

/// <summary>
/// The class is concrete rather than abstract, so a subclass overrides only the menus it supports
/// and inherits the throwing stub for the rest.
/// </summary>
public class IMenuManager : MonoBehaviour 
{
	// Pop The Menu
	public virtual void PopMenu() { throw new NotImplementedException("IMenuManager: PopMenu Not Implemented"); }
	
	// Display Main Menu
	public virtual void DisplayMainMenu() { throw new NotImplementedException("IMenuManager: DisplayMainMenu Not Implemented"); }
	
	// Display SettingsMenu
	public virtual void DisplaySettingsMenu() { throw new NotImplementedException("IMenuManager: DisplayOptionsMenu Not Implemented"); }

	// Display MoreCoinsMenu
	public virtual void DisplayMoreCoinsMenu() { throw new NotImplementedException("IMenuManager: DisplayOptionsMenu Not Implemented"); }
	
	// Display AchievementsMenu
	public virtual void DisplayAchievementsMenu() { throw new NotImplementedException("IMenuManager: DisplayOptionsMenu Not Implemented"); }
	
	// Display DailyTaskMenu
	public virtual void DisplayDailyTaskMenu() { throw new NotImplementedException("IMenuManager: DisplayOptionsMenu Not Implemented"); }
	
	// Display LevelEndMenu
	public virtual void DisplayLevelEndMenu() { throw new NotImplementedException("IMenuManager: DisplayOptionsMenu Not Implemented"); }
	
	// Display MissionsMenu
	public virtual void DisplayMissionsMenu() { throw new NotImplementedException("IMenuManager: DisplayOptionsMenu Not Implemented"); }
	
	// Display PauseMenu
	public virtual void DisplayPauseMenu() { throw new NotImplementedException("IMenuManager: DisplayOptionsMenu Not Implemented"); }
	
	// Display PlayMenu
	public virtual void DisplayPlayMenu() { throw new NotImplementedException("IMenuManager: DisplayOptionsMenu Not Implemented"); }
	
	// Display ShopMenu
	public virtual void DisplayShopMenu(int coinOrGem, string screenFrom) { throw new NotImplementedException("IMenuManager: DisplayOptionsMenu Not Implemented"); }
	
	// Display GetJarMenu
	public virtual void DisplayGetJarMenu() { throw new NotImplementedException("IMenuManager: DisplayGetJarMenu Not Implemented"); }
	
	// Display NotEnoughGemsMenu
	public virtual void DisplayNotEnoughGemsMenu() { throw new NotImplementedException("IMenuManager: DisplayNotEnoughGems Not Implemented"); }
	
	// Hide NotEnoughGemsMenu
	public virtual void HideNotEnoughGemsMenu() { throw new NotImplementedException("IMenuManager: HideNotEnoughGems Not Implemented"); }
	
	// Display Character Select Menu
	public virtual void DisplayCharacterSelect() { throw new NotImplementedException("IMenuManager: CharacterSelect Not Implemented"); }
	
	// Display Free Coins &Gems Menu
	public virtual void DisplayFreeCoinsGemsMenu() { throw new NotImplementedException("IMenuManager: FreeCoinsGems Not Implemented"); }

	// Facebook Methods

	public virtual void DisplayFriendsMenu() { throw new NotImplementedException("IMenuManager: DisplayFriendsMenu Not Implemented"); }

	/// <summary>
	/// The in-game and main-menu Facebook popups are separate virtual methods, each needing its own
	/// override.
	/// </summary>
	public virtual void DisplayFacebookPopup() { throw new NotImplementedException("IMenuManager: DisplayFacebookPopup Not Implemented"); }

	public virtual void DisplayFacebookPopupMainMenu() { throw new NotImplementedException("IMenuManager: DisplayFacebookPopupMainMenu Not Implemented"); }

	// GlobalLeaderboards
	
	// Display MissionCompleteMenu
	public virtual void DisplayMissionCompleteMenu(bool gotMysteryBox) { throw new NotImplementedException("IMenuManager: DisplayMissionCompleteMenu Not Implemented"); }
	
	/// <summary>
	/// Like the mission complete menu, the mystery box flag is only passed to the override; the
	/// base ignores it.
	/// </summary>
	public virtual void DisplayMenuHighScore(bool gotMysteryBox) { throw new NotImplementedException("IMenuManager: DisplayMenuHighScore Not Implemented"); }

	public virtual void DisplayMenuWeeklyLeaderboardReward() { throw new NotImplementedException("IMenuManager: DisplayMenuWeeklyLeaderboard Not Implemented"); }
	
	public virtual void DisplayMenuTrophyScreen() { throw new NotImplementedException("IMenuManager: DisplayMenuTrophyScreen Not Implemented"); }

	/// <summary>
	/// The hide flag on this and the next popup methods reaches the override only; the base throws
	/// whatever its value.
	/// </summary>
	public virtual void DisplayDaredevilPopup(bool hide) { throw new NotImplementedException("IMenuManager: DisplayDaredevilPopup Not Implemented"); }
	
	public virtual void DisplaySantaPopup(bool hide) { throw new NotImplementedException("IMenuManager: DisplaySantaPopup Not Implemented"); }

    public virtual void DisplaySkeletonPopup(bool hide) { throw new NotImplementedException("IMenuManager: DisplaySkeletonPopup Not Implemented"); }

    public virtual void DisplayMotoPopup(bool hide) { throw new NotImplementedException("IMenuManager: DisplayMotoPopup Not Implemented"); }

    /// <summary>
    /// Takes no arguments, unlike the other popup methods, which take a hide flag.
    /// </summary>
    public virtual void DisplayMonthlyPopup()
    {
        throw new NotImplementedException("IMenuManger: DisplayMonthlyPopup Not Implemented");

    }

	// MYSTERY CARD
    public virtual void DisplayMenuMysteryCard()
    {
        // This has two overloads; overriding one leaves the other throwing, so callers with and
        // without the gotSanta flag need both overridden.
        throw new NotImplementedException("IMenuManger: DisplayMenuMysteryCard Not Implemented");
    }

    public virtual void DisplayMenuMysteryCard(bool gotSanta)
    {
        throw new NotImplementedException("IMenuManger: DisplayMenuMysteryCard Not Implemented");
    }

    /// <summary>
    /// The hide flag is passed unchanged to the override.
    /// </summary>
    public virtual void DisplayMenuMysteryCardPopup(bool hide)
	{
		throw new NotImplementedException("IMenuManger: DisplayMenuMysteryCardPopup Not Implemented");
	}

	/// <summary>
	/// The unlocked character is identified by a Tokens.TokenType value passed to the override.
	/// </summary>
	public virtual void DisplayMenuCardCharacterUnlock(Tokens.TokenType UnlockedCharacterType)
	{
		throw new NotImplementedException("IMenuManger: DisplayMenuCardCharacterUnlock Not Implemented");
	}
}
