using AviUtl;
using com.adjust.sdk;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x0200103A RID: 4154
public class NMenuManager : MonoBehaviour
{
	// Token: 0x060065EF RID: 26095 RVA: 0x004A8F22 File Offset: 0x004A7122
	public void SetGameState(bool isPause)
	{
		// Pausing always saves player data, even when the game is already paused, so a repeated
		// pause still writes the latest state.
		if (isPause)
		{
			PlayerData.SaveAll();
		}
		// The paused flag keeps the pause side effects to once per pause: the big native ad,
		// hiding the play HUD, and pausing all audio and obstacle audio. A second pause request
		// only saves and keeps the banner object active.
		if (isPause && !this.paused)
		{
			this.paused = true;
			Debug.Log("<color=red> Set Game Pause!!! </color>");
			Debug.Log("<color=green>PlayGame  ShowBigBanner!!!!!!!!!!!!!</color>");
			CytarenSdk.Instance.ShowBigNativeBottom();
			UnityEngine.Object.FindObjectOfType<MenuPlay>().Hide();
			GameData.GameState = GameState.Pause;
			AudioManager.Manager.PauseAll();
			csGranRun.Instance.PauseObstacleAudio(true);
		}
		// Unpausing runs every time, whatever the flag says. The big native ad is closed before
		// the bottom banner is shown, the play HUD returns, and the resume countdown starts. Game
		// state is not set back to playing here; the countdown on the play menu handles that.
		if (!isPause)
		{
			this.paused = false;
			print($"<color=red>CloseBigBanner!!!!!!!!!!!!!!!!!!</color>");
			CytarenSdk.Instance.CloseBigNative();
			print($"<color=red>ShowBannerBottom!!!!!!!!!!!!!!!!!!</color>");
			CytarenSdk.Instance.ShowBannerBottom();
			UnityEngine.Object.FindObjectOfType<MenuPlay>().Show();
			NMenuManager.Manager.SetPlayResumeCountdown();
		}
		// The banner object always ends up matching the requested state, on either path.
		this.BigBannerObj.SetActive(isPause);
	}

	// Token: 0x060065F0 RID: 26096 RVA: 0x004A8F58 File Offset: 0x004A7158
	private void Awake()
	{
		// Manager is assigned during Awake so other objects can use it from their own Start. Every
		// menu reference is found once here; a menu missing from the scene leaves its field null,
		// and the Display methods that use it will then fail.
		this.continueBtn.OnClick += this.ContinueBtnClick;
		NMenuManager.Manager = this;
		DrawingSettings.DetectDimensions();
		this.m_MenuDailyTask = (UnityEngine.Object.FindObjectOfType(typeof(MenuDailyTask)) as MenuDailyTask);
		this.m_MenuDeath = (UnityEngine.Object.FindObjectOfType(typeof(MenuDeath)) as MenuDeath);
		this.m_MenuMain = (UnityEngine.Object.FindObjectOfType(typeof(MenuMain)) as MenuMain);
		this.m_MenuMain2 = (UnityEngine.Object.FindObjectOfType(typeof(MenuMain2)) as MenuMain2);
		this.m_MenuCharacterSelect = (UnityEngine.Object.FindObjectOfType(typeof(MenuCharacterSelect)) as MenuCharacterSelect);
		this.m_MenuMissions = (UnityEngine.Object.FindObjectOfType(typeof(MenuMissions)) as MenuMissions);
		this.m_MenuSettings = (UnityEngine.Object.FindObjectOfType(typeof(MenuOptions)) as MenuOptions);
		this.m_MenuPlay = (UnityEngine.Object.FindObjectOfType(typeof(MenuPlay)) as MenuPlay);
		this.m_MenuShop = (UnityEngine.Object.FindObjectOfType(typeof(MenuShop)) as MenuShop);
		this.m_MenuPause = (UnityEngine.Object.FindObjectOfType(typeof(MenuPause)) as MenuPause);
		this.m_MenuResurrection = (UnityEngine.Object.FindObjectOfType(typeof(MenuResurrection)) as MenuResurrection);
		this.m_MenuNotEnoughGems = (UnityEngine.Object.FindObjectOfType(typeof(MenuNotEnoughGems)) as MenuNotEnoughGems);
		this.m_MenuFreeCoinGem = (UnityEngine.Object.FindObjectOfType(typeof(MenuFreeCoinGem)) as MenuFreeCoinGem);
		this.m_DaredevilPopup = (UnityEngine.Object.FindObjectOfType(typeof(MenuDaredevilPopup)) as MenuDaredevilPopup);
		this.m_SantaPopup = (UnityEngine.Object.FindObjectOfType(typeof(MenuSantaPopup)) as MenuSantaPopup);
		this.m_SkeletonPopup = (UnityEngine.Object.FindObjectOfType(typeof(MenuSkeletonPopup)) as MenuSkeletonPopup);
		this.m_MotoPopup = (UnityEngine.Object.FindObjectOfType(typeof(MenuMotoPopup)) as MenuMotoPopup);
		this.m_MissionComplete = (UnityEngine.Object.FindObjectOfType(typeof(MenuMissionsComplete)) as MenuMissionsComplete);
		this.m_MenuHighScore = (UnityEngine.Object.FindObjectOfType(typeof(MenuHighScore)) as MenuHighScore);
		this.m_MonthlyPopup = (UnityEngine.Object.FindObjectOfType(typeof(MenuMonthlyPopup)) as MenuMonthlyPopup);
		this.m_MenuMysteryCard = (UnityEngine.Object.FindObjectOfType(typeof(MenuMysteryCard)) as MenuMysteryCard);
		this.m_MenuMysteryCardPopup = (UnityEngine.Object.FindObjectOfType(typeof(MenuMysteryCardPopup)) as MenuMysteryCardPopup);
		this.m_MenuCardCharacterUnlock = (UnityEngine.Object.FindObjectOfType(typeof(MenuCardCharacterUnlock)) as MenuCardCharacterUnlock);
		this.m_DailyMissedStreak = (UnityEngine.Object.FindObjectOfType(typeof(DailyTaskMissedStreak)) as DailyTaskMissedStreak);
		this.m_MenuAward = (UnityEngine.Object.FindObjectOfType(typeof(MenuAwards)) as MenuAwards);
		this.m_DailyEvent = (UnityEngine.Object.FindObjectOfType(typeof(DailyEventPopup)) as DailyEventPopup);
		this.m_WeeklyHunt = (UnityEngine.Object.FindObjectOfType(typeof(MenuWeeklyHunt)) as MenuWeeklyHunt);
		this.m_CowboyPopup = (UnityEngine.Object.FindObjectOfType(typeof(MenuCowboyPopup)) as MenuCowboyPopup);
		// Every NGUI panel begins inactive. Only menus shown later through the stack become
		// visible, so nothing left enabled in the scene appears at launch.
		UIPanel[] panels = UnityEngine.Object.FindObjectsOfType(typeof(UIPanel)) as UIPanel[];
		foreach (UIPanel uipanel in panels)
		{
			NGUITools.SetActive(uipanel.gameObject, false);
		}
		BMXEnvironmentManager.Instance.Initialise();
	}

	// Token: 0x060065F1 RID: 26097 RVA: 0x004A942C File Offset: 0x004A762C
	public void ResumeGame()
	{
		// Resuming only has an effect while the game reports itself paused. It pops the pause
		// menu, which shows whatever is below it, and then starts the countdown.
		if (GameData.IsPaused)
		{
			NMenuManager.Manager.PopMenu();
			NMenuManager.Manager.SetPlayResumeCountdown();
		}
	}

	// Token: 0x060065F2 RID: 26098 RVA: 0x004A9448 File Offset: 0x004A7648
	private void Start()
	{
		// The order matters. Saved settings load before the first menu shows, so the main menu
		// opens with the stored sensitivity and volume values.
		this.SetPaintSplatSize();
		this.LoadGameData();
		this.DisplayMainMenu();
		this.CheckForFacebookConnection();
		if (Debug.isDebugBuild)
		{
			AVMsgBox.Show("Debug Mode!", "You're currently in development mode! In-App Purchases are free and there's a sweet FPS counter down the bottom left!");
		}
	}

	// Token: 0x060065F3 RID: 26099 RVA: 0x004A947C File Offset: 0x004A767C
	private void OnApplicationFocus(bool focus)
	{
		if (!focus)
		{
			PlayerData.SaveAll();
		}
		// The pause menu only opens during active play, with no message box, not-enough-gems panel
		// or revive panel showing, and when not already paused. The paused flag stops a second
		// focus loss from pushing the pause menu twice.
		if (!focus && GameData.GameState == GameState.Playing && !AVMsgBox.IsShowingDialog() && !NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing() && !NMenuManager.Manager.m_MenuResurrection.IsPanelShowing() && !this.paused)
		{
			this.paused = true;
			this.DisplayPauseMenu();
		}
		// Regaining focus only clears the flag. Play stays paused until the player resumes from
		// the pause menu.
		if (focus)
		{
			this.paused = false;
		}
	}

	// Token: 0x060065F4 RID: 26100 RVA: 0x004A94E4 File Offset: 0x004A76E4
	private void SetPaintSplatSize()
	{
		// Scaling is skipped unless both splat sprites are assigned.
		if (this.PaintSplatBottom != null && this.PaintSplatTop != null)
		{
			// Splat widths are scaled against a 5:3 reference height-to-width ratio. For example,
			// on a 16:9 portrait screen the ratio is 1.777, so x is scaled by 1.6667 / 1.7778 ≈
			// 0.94 and the splat narrows. A shorter screen widens it.
			float defaultReso = 1.6666666f;
			float currReso = (float)Screen.height / (float)Screen.width;
			Vector3 topScale = this.PaintSplatTop.scale;
			topScale.x = this.PaintSplatTop.scale.x * (defaultReso / currReso);
			Vector3 bottomScale = this.PaintSplatBottom.scale;
			bottomScale.x = this.PaintSplatBottom.scale.x * (defaultReso / currReso);
			this.PaintSplatBottom.scale = bottomScale;
			this.PaintSplatTop.scale = topScale;
		}
	}

	// Token: 0x060065F5 RID: 26101 RVA: 0x0000D9BF File Offset: 0x0000BBBF
	private void CheckForFacebookConnection()
	{
	}

	// Token: 0x060065F6 RID: 26102 RVA: 0x004A958A File Offset: 0x004A778A
	private void LoadGameData()
	{
		// Saved data is loaded first. The option values are then copied from PlayerData into
		// GameData, so the game reads settings only from GameData.
		GameData.LoadSavedData();
		GameData.OptionSensitivity = PlayerData.Sensitivity;
		GameData.OptionSoundVolume = PlayerData.Sound;
		GameData.OptionMusicVolume = PlayerData.Music;
	}

	// Token: 0x060065F7 RID: 26103 RVA: 0x004A95B4 File Offset: 0x004A77B4
	private void SaveGameData()
	{
		PlayerData.Sensitivity = GameData.OptionSensitivity;
		PlayerData.Sound = GameData.OptionSoundVolume;
		PlayerData.Music = GameData.OptionMusicVolume;
	}

	// Token: 0x060065F8 RID: 26104 RVA: 0x004A95E4 File Offset: 0x004A77E4
	public NMenuManager.PurchaseResult CanSpendAmountAndPurchase(int moneyVal)
	{
		// Coins are deducted only when the balance covers the whole price. Otherwise nothing
		// changes and NO_CURRENCY is returned. A zero price always succeeds, and a negative price
		// would add coins.
		int num = PlayerData.Coins;
		if (num >= moneyVal)
		{
			num -= moneyVal;
			PlayerData.Coins = num;
			// After a purchase the spendable total is set to the new balance, not to the amount
			// spent.
			GameData.CoinsToSpend = num;
			GameAudioController.PlayShopUpgrade();
			return NMenuManager.PurchaseResult.HAS_ENOUGH_GOLD;
		}
		return NMenuManager.PurchaseResult.NO_CURRENCY;
	}

	// Token: 0x060065F9 RID: 26105 RVA: 0x004A95A1 File Offset: 0x004A77A1
	public MenuPlay GetMenuPlay()
	{
		return this.m_MenuPlay;
	}

	// Token: 0x060065FA RID: 26106 RVA: 0x004A9618 File Offset: 0x004A7818
	public NMenuManager.PurchaseResult CanSpendGemAmountAndPurchase(int gemVal)
	{
		// The same rule applies to gems: all or nothing, with the remaining balance mirrored into
		// GemsToSpend.
		int num = PlayerData.Gems;
		if (num >= gemVal)
		{
			num -= gemVal;
			PlayerData.Gems = num;
			GameData.GemsToSpend = num;
			GameAudioController.PlayShopUpgrade();
			return NMenuManager.PurchaseResult.HAS_ENOUGH_GEMS;
		}
		return NMenuManager.PurchaseResult.NO_CURRENCY;
	}

	private void AlertToMoreCoinsScreen()
	{
		this.DisplayMoreCoinsMenu();
	}

	// Token: 0x060065FD RID: 26109 RVA: 0x004A9725 File Offset: 0x004A7925
	public void DisplayMainMenu()
	{
		// The first request shows the intro main menu. Every later request, including the one from
		// ClearToMainMenu or from popping an empty stack, shows the second main menu.
		if (!this.shownMainMenu)
		{
			this.shownMainMenu = true;
			this.PushMenu(this.m_MenuMain);
			return;
		}
		this.PushMenu(this.m_MenuMain2);
	}

	// Token: 0x060065FE RID: 26110 RVA: 0x004A9757 File Offset: 0x004A7957
	public MenuCharacterSelect GetCharacterSelect()
	{
		return this.m_MenuCharacterSelect;
	}

	// Token: 0x060065FF RID: 26111 RVA: 0x004A975F File Offset: 0x004A795F
	public void DisplayCharacterSelect()
	{
		this.PushMenu(this.m_MenuCharacterSelect);
	}

	// Token: 0x06006600 RID: 26112 RVA: 0x004A976D File Offset: 0x004A796D
	public void DisplayNotEnoughGemsMenu()
	{
		this.m_MenuNotEnoughGems.Show();
	}

	// Token: 0x06006601 RID: 26113 RVA: 0x004A977A File Offset: 0x004A797A
	public void HideNotEnoughGemsMenu()
	{
		this.m_MenuNotEnoughGems.Hide();
	}

	// Token: 0x06006602 RID: 26114 RVA: 0x004A9787 File Offset: 0x004A7987
	public void DisplaySettingsMenu()
	{
		this.PushMenu(this.m_MenuSettings);
	}

	// Token: 0x06006603 RID: 26115 RVA: 0x0000D9BF File Offset: 0x0000BBBF
	public void DisplayDailyTaskMissedStreak()
	{
	}

	// Token: 0x06006604 RID: 26116 RVA: 0x004A9795 File Offset: 0x004A7995
	public void DisplayDailyTaskMenu()
	{
		this.PushMenu(this.m_MenuDailyTask);
	}

	// Token: 0x06006605 RID: 26117 RVA: 0x004A97A3 File Offset: 0x004A79A3
	public void DisplayLevelEndMenu()
	{
		this.PushMenu(this.m_MenuDeath);
	}

	// Token: 0x06006606 RID: 26118 RVA: 0x004A97B1 File Offset: 0x004A79B1
	public void DisplayMissionsMenu()
	{
		this.PushMenu(this.m_MenuMissions);
	}

	// Token: 0x06006607 RID: 26119 RVA: 0x0000D9BF File Offset: 0x0000BBBF
	public void DisplayMoreCoinsMenu()
	{
	}

	// Token: 0x06006608 RID: 26120 RVA: 0x004A97BF File Offset: 0x004A79BF
	public void DisplayPauseMenu()
	{
		// The pause menu is not pushed over the not-enough-gems or revive panels, so it never
		// covers those flows.
		if (!NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing() && !NMenuManager.Manager.m_MenuResurrection.IsPanelShowing())
		{
			this.PushMenu(this.m_MenuPause);
		}
	}

	// Token: 0x06006609 RID: 26121 RVA: 0x004A97ED File Offset: 0x004A79ED
	public void DisplayPlayMenu()
	{
		this.PushMenu(this.m_MenuPlay);
	}

	// Token: 0x0600660A RID: 26122 RVA: 0x004A9800 File Offset: 0x004A7A00
	public void DisplayShopMenu(int coinOrGem, string screenFrom)
	{
		this.PushMenu(this.m_MenuShop);
		// Any value other than gem and coin opens the shop without picking a tab.
		if (coinOrGem == NMenuManager.gem)
		{
			this.m_MenuShop.GemsOnClick(screenFrom);
			return;
		}
		if (coinOrGem == NMenuManager.coin)
		{
			this.m_MenuShop.CoinsOnClick(screenFrom);
			return;
		}
	}

	// Token: 0x0600660B RID: 26123 RVA: 0x004A9834 File Offset: 0x004A7A34
	public void DisplayFreeCoinsGemsMenu()
	{
		this.PushMenu(this.m_MenuFreeCoinGem);
	}

	// Token: 0x0600660C RID: 26124 RVA: 0x004A9842 File Offset: 0x004A7A42
	public void DisplayDaredevilPopup(bool hide)
	{
		if (hide)
		{
			this.PushMenuNoHide(this.m_DaredevilPopup);
			return;
		}
		this.PushMenu(this.m_DaredevilPopup);
	}

	// Token: 0x0600660D RID: 26125 RVA: 0x004A9862 File Offset: 0x004A7A62
	public void DisplaySantaPopup(bool hide)
	{
		if (hide)
		{
			this.PushMenuNoHide(this.m_SantaPopup);
			return;
		}
		this.PushMenu(this.m_SantaPopup);
	}

	// Token: 0x0600660E RID: 26126 RVA: 0x004A9882 File Offset: 0x004A7A82
	public void DisplaySkeletonPopup(bool hide)
	{
		if (hide)
		{
			this.PushMenuNoHide(this.m_SkeletonPopup);
			return;
		}
		this.PushMenu(this.m_SkeletonPopup);
	}

	// Token: 0x0600660F RID: 26127 RVA: 0x004A98A2 File Offset: 0x004A7AA2
	public void DisplayCowboyPopup(bool hide)
	{
		if (hide)
		{
			this.PushMenuNoHide(this.m_CowboyPopup);
			return;
		}
		this.PushMenu(this.m_CowboyPopup);
	}

	// Token: 0x06006610 RID: 26128 RVA: 0x004A98C2 File Offset: 0x004A7AC2
	public void DisplayMotoPopup(bool hide)
	{
		if (hide)
		{
			this.PushMenuNoHide(this.m_MotoPopup);
			return;
		}
		this.PushMenu(this.m_MotoPopup);
	}

	// Token: 0x06006611 RID: 26129 RVA: 0x004A98E2 File Offset: 0x004A7AE2
	public void DisplayMonthlyPopup()
	{
		this.PushMenu(this.m_MonthlyPopup);
	}

	// Token: 0x06006612 RID: 26130 RVA: 0x0000D9BF File Offset: 0x0000BBBF
	public void DisplayMenuAward()
	{
	}

	// Token: 0x06006613 RID: 26131 RVA: 0x00032585 File Offset: 0x00030785
	public void DisplayConsentForm(bool fromDeathMenu)
	{
		FromDeathMenu = fromDeathMenu;
		ShowingConsentForm = true;
		m_consentForm.Show();
	}

	// Token: 0x06006615 RID: 26133 RVA: 0x004A98FB File Offset: 0x004A7AFB
	public void DisplayMissionCompleteMenu(bool gotMysteryBox)
	{
		// The top menu is popped without showing the one below, so the menu under it does not
		// flash before the result screen appears.
		this.PopMenu(false);
		if (!gotMysteryBox)
		{
			this.PushMenu(this.m_MissionComplete);
			return;
		}
		// When a mystery box is pending, the screen goes on the stack but is not shown. It appears
		// later, when the box's menu pops and the stack shows its top.
		this.PushDontShowMenu(this.m_MissionComplete);
	}

	// Token: 0x06006616 RID: 26134 RVA: 0x004A991E File Offset: 0x004A7B1E
	public void DisplayMenuHighScore(bool gotMysteryBox)
	{
		this.PopMenu(false);
		if (!gotMysteryBox)
		{
			this.PushMenu(this.m_MenuHighScore);
			return;
		}
		this.PushDontShowMenu(this.m_MenuHighScore);
	}

	// Token: 0x06006617 RID: 26135 RVA: 0x004A9941 File Offset: 0x004A7B41
	public MenuMysteryCard GetMenuMysteryCard()
	{
		return this.m_MenuMysteryCard;
	}

	// Token: 0x06006618 RID: 26136 RVA: 0x004A9949 File Offset: 0x004A7B49
	public void DisplayMenuMysteryCard(bool gotSanta)
	{
		this.m_MenuShop.Hide();
		this.m_MenuCharacterSelect.Hide();
		if (!gotSanta)
		{
			this.PushMenu(this.m_MenuMysteryCard);
			return;
		}
		this.PushDontShowMenu(this.m_MenuMysteryCard);
	}

	// Token: 0x06006619 RID: 26137 RVA: 0x004A997C File Offset: 0x004A7B7C
	public void DisplayMenuMysteryCard()
	{
		this.m_MenuShop.Hide();
		this.m_MenuCharacterSelect.Hide();
		this.PushMenu(this.m_MenuMysteryCard);
	}

	// Token: 0x0600661A RID: 26138 RVA: 0x004A99A0 File Offset: 0x004A7BA0
	public void DisplayMenuMysteryCardPopup(bool hide)
	{
		// The flag is read the opposite way from the other popup methods: false keeps the menu
		// below visible.
		if (!hide)
		{
			this.PushMenuNoHide(this.m_MenuMysteryCardPopup);
			return;
		}
		this.PushMenu(this.m_MenuMysteryCardPopup);
	}

	// Token: 0x0600661B RID: 26139 RVA: 0x004A99C0 File Offset: 0x004A7BC0
	public void DisplayMenuCardCharacterUnlock(Tokens.TokenType UnlockedCharacterType)
	{
		this.m_MenuCardCharacterUnlock.SetCharacter(UnlockedCharacterType);
		this.PushMenu(this.m_MenuCardCharacterUnlock);
	}

	// Token: 0x0600661C RID: 26140 RVA: 0x0000D9BF File Offset: 0x0000BBBF
	public void DisplayDailyEventPopup()
	{
	}

	// Token: 0x0600661D RID: 26141 RVA: 0x0000D9BF File Offset: 0x0000BBBF
	public void DisplayWeeklyHunt()
	{
	}

	// Token: 0x0600661E RID: 26142 RVA: 0x004A99E0 File Offset: 0x004A7BE0
	private void PushDontShowMenu(IMenu menu)
	{
		// None of the push variants add a menu that is already on top, so repeated calls cannot
		// stack duplicates. A menu deeper in the stack can still be pushed again.
		if (this.MenuStack.Count > 0)
		{
			IMenu top = this.MenuStack.Peek();
			if (top == menu)
			{
				return;
			}
		}
		this.MenuStack.Push(menu);
	}

	// Token: 0x0600661F RID: 26143 RVA: 0x004A9A14 File Offset: 0x004A7C14
	private void PushMenu(IMenu menu)
	{
		if (this.MenuStack.Count > 0)
		{
			IMenu top = this.MenuStack.Peek();
			if (top == menu)
			{
				return;
			}
			// Only a plain push hides the previous top. PushMenuNoHide leaves it visible beneath
			// the popup.
			if (top != null)
			{
				top.Hide();
			}
		}
		this.MenuStack.Push(menu);
		this.ShowMenu(menu);
	}

	// Token: 0x06006620 RID: 26144 RVA: 0x004A9A58 File Offset: 0x004A7C58
	private void PushMenuNoHide(IMenu menu)
	{
		if (this.MenuStack.Count > 0)
		{
			IMenu top = this.MenuStack.Peek();
			if (top == menu)
			{
				return;
			}
		}
		this.MenuStack.Push(menu);
		this.ShowMenu(menu);
	}

	// Token: 0x06006621 RID: 26145 RVA: 0x004A9A93 File Offset: 0x004A7C93
	private IEnumerator ShowMenuAfterSeconds(IMenu menu, float time)
	{
		yield return new WaitForSeconds(time);
		this.ShowMenu(menu);
		yield break;
	}

	// Token: 0x06006622 RID: 26146 RVA: 0x004A9AB0 File Offset: 0x004A7CB0
	private void ShowMenu(IMenu menu)
	{
		// Each shown menu sets the shadow, the splat, the low-pass filter and the music from its
		// own flags, so popping back restores the look of the menu below.
		if (menu.RequiresShadowBackground)
		{
			this.ShadowBackgroundObject.SetActive(true);
		}
		else
		{
			this.ShadowBackgroundObject.SetActive(false);
		}
		if (menu.RequiresPaintSplat)
		{
			this.PaintSplat.SetActive(true);
		}
		else
		{
			this.PaintSplat.SetActive(false);
		}
		if (menu.RequiresAudioFilter)
		{
			this.lowPassFilter.enabled = true;
		}
		else
		{
			this.lowPassFilter.enabled = false;
		}
		if (menu.ShouldPlayMusic)
		{
			GameAudioController.ResumeMusic();
		}
		else
		{
			GameAudioController.PauseMusic();
		}
		menu.Show();
	}

	// Token: 0x06006623 RID: 26147 RVA: 0x004A9B3F File Offset: 0x004A7D3F
	public void PopMenu()
	{
		this.PopMenu(true);
	}

	// Token: 0x06006624 RID: 26148 RVA: 0x004A9B48 File Offset: 0x004A7D48
	public void CheckShop()
	{
		// This needs two or more entries. The top is popped briefly to look at the menu below it,
		// which is shown again if it is the shop or character select, and the stack ends up
		// unchanged.
		if (this.MenuStack.Count > 1)
		{
			IMenu top = this.MenuStack.Pop();
			IMenu below = this.MenuStack.Peek();
			if (below != null && below.GetType() == typeof(MenuShop))
			{
				this.m_MenuShop.Show();
			}
			if (below != null && below.GetType() == typeof(MenuCharacterSelect))
			{
				this.m_MenuCharacterSelect.Show();
			}
			this.MenuStack.Push(top);
		}
	}

	// Token: 0x06006625 RID: 26149 RVA: 0x004A9BD8 File Offset: 0x004A7DD8
	public void ClearToMainMenu()
	{
		// This throws if the stack is empty. Only the top menu is hidden, and lower entries are
		// cleared without calling Hide.
		IMenu menu = this.MenuStack.Pop();
		if (menu != null)
		{
			menu.Hide();
		}
		this.MenuStack.Clear();
		this.DisplayMainMenu();
	}

	// Token: 0x06006626 RID: 26150 RVA: 0x004A9C10 File Offset: 0x004A7E10
	public void ResetPlay()
	{
		this.m_MenuPlay.Reset();
	}

	// Token: 0x06006627 RID: 26151 RVA: 0x004A9C20 File Offset: 0x004A7E20
	public void PopMenu(bool showNextMenu)
	{
		if (this.MenuStack.Count > 0)
		{
			IMenu menu = this.MenuStack.Pop();
			if (menu != null)
			{
				menu.Hide();
			}
			// With showNextMenu set, an emptied stack falls back to the main menu, so the screen
			// is never left blank.
			if (showNextMenu)
			{
				if (this.MenuStack.Count > 0)
				{
					menu = this.MenuStack.Peek();
					if (menu != null)
					{
						this.ShowMenu(menu);
					}
				}
				else
				{
					this.DisplayMainMenu();
				}
			}
		}
	}

	// Token: 0x06006628 RID: 26152 RVA: 0x004A9C8D File Offset: 0x004A7E8D
	public void SetPlayResumeCountdown()
	{
		this.m_MenuPlay.StartCoroutine(this.m_MenuPlay.WaitForPauseResume());
	}

	// Token: 0x06006629 RID: 26153 RVA: 0x00005C3C File Offset: 0x00003E3C
	public void OnShowDynamicAdvert()
	{
	}

	// Token: 0x0600662A RID: 26154 RVA: 0x00005C3C File Offset: 0x00003E3C
	public void OnDestroyDynamicAdvert()
	{
	}

	// Token: 0x0600662B RID: 26155 RVA: 0x004A9CA1 File Offset: 0x004A7EA1
	public void SendNotification(string title, string message)
	{
		this.m_MenuPlay.ShowNotification(title, message);
	}

	// Token: 0x0600662C RID: 26156 RVA: 0x004A9CB0 File Offset: 0x004A7EB0
	public void SendLetterNotification()
	{
		this.m_MenuPlay.DisplayLetterNotification();
	}

	// Token: 0x0600662D RID: 26157 RVA: 0x004A9CBD File Offset: 0x004A7EBD
	public void OnDeathOccurred()
	{
		this.m_MenuPlay.HidePauseButton();
	}

	// Token: 0x0600662E RID: 26158 RVA: 0x004A9CCA File Offset: 0x004A7ECA
	public void OnHideStartingConsumables()
	{
		this.m_MenuPlay.ShowPause();
	}

	// Token: 0x0600662F RID: 26159 RVA: 0x004A9CD7 File Offset: 0x004A7ED7
	public void OnResurrectionUsed()
	{
		Mission.AddProgressToMissions(MissionType.Revive, 1f);
		PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.Resurrect, 1);
	}

	// Token: 0x06006630 RID: 26160 RVA: 0x004A9CF4 File Offset: 0x004A7EF4
	public void OpenResurrectionMenu()
	{
		this.PushMenu(this.m_MenuResurrection);
	}

	// Token: 0x06006631 RID: 26161 RVA: 0x004A9D02 File Offset: 0x004A7F02
	public void OpenResurrectionWhiteBack()
	{
		this.ResurrectionWhiteBack.SetActive(true);
		base.StartCoroutine(this.TweenAlpha(this.ResurrectionWhiteBack, 0f, 1f, 0.2f, null));
	}

	// Token: 0x06006632 RID: 26162 RVA: 0x004A9D30 File Offset: 0x004A7F30
	private IEnumerator TweenAlpha(GameObject go, float startAlpha, float endAlpha, float time, Action onComplete)
	{
		float t = 0f;
		Color col = go.GetComponent<tk2dSprite>().color;
		col.a = startAlpha;
		while (t < time)
		{
			// While the game is paused, elapsed time stops, and the alpha with it.
			if (GameData.GameState != GameState.Pause)
			{
				t += Time.deltaTime;
			}
			// Leaving both the playing and paused states cancels the fade and skips onComplete, so
			// CloseResurrectionWhiteBack then leaves the object active.
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			// The alpha follows the elapsed time: halfway through a fade from 0 to 1 it is 0.5.
			col.a = Mathf.Lerp(startAlpha, endAlpha, t / time);
			go.GetComponent<tk2dSprite>().color = col;
			yield return new WaitForEndOfFrame();
		}
		if (onComplete != null)
		{
			onComplete();
		}
		yield break;
	}

	// Token: 0x06006633 RID: 26163 RVA: 0x004A9D5B File Offset: 0x004A7F5B
	public void CloseResurrectionWhiteBack()
	{
		base.StartCoroutine(this.TweenAlpha(this.ResurrectionWhiteBack, 1f, 0f, 0.2f, delegate()
		{
			this.ResurrectionWhiteBack.SetActive(false);
		}));
	}

	// Token: 0x06006634 RID: 26164 RVA: 0x004A9D8F File Offset: 0x004A7F8F
	public void UpdateCoinDisplay()
	{
		this.m_MenuPlay.UpdateCoinDisplay();
	}

	// Token: 0x06006635 RID: 26165 RVA: 0x004A9D9C File Offset: 0x004A7F9C
	public void UpdateMultiplier()
	{
		this.m_MenuPlay.UpdateMultiplier();
	}

	// Token: 0x06006636 RID: 26166 RVA: 0x004A9DA9 File Offset: 0x004A7FA9
	public void UpdateGliderDisplay(PlayerState currentState, float timeRemaining)
	{
		this.m_MenuPlay.UpdateGliderDisplay(currentState, timeRemaining);
	}

	// Token: 0x06006637 RID: 26167 RVA: 0x004A9DB8 File Offset: 0x004A7FB8
	public void ShowGliderDisplay()
	{
		this.m_MenuPlay.ShowGliderMeter();
	}

	// Token: 0x06006638 RID: 26168 RVA: 0x004A9DC5 File Offset: 0x004A7FC5
	public void ShowTapGlider()
	{
		this.m_MenuPlay.ShowHillTutorial();
	}

	// Token: 0x06006639 RID: 26169 RVA: 0x004A9DD2 File Offset: 0x004A7FD2
	public void HideTapGlider()
	{
		this.m_MenuPlay.HideHillTutorial();
	}

	// Token: 0x0600663A RID: 26170 RVA: 0x004A9DDF File Offset: 0x004A7FDF
	public void ShowTiltGlider()
	{
		this.m_MenuPlay.ShowGliderTutorial();
	}

	// Token: 0x0600663B RID: 26171 RVA: 0x004A9DEC File Offset: 0x004A7FEC
	public void HiderTiltGlider()
	{
		this.m_MenuPlay.HideGliderTutorial();
	}

	// Token: 0x0600663C RID: 26172 RVA: 0x004A9DF9 File Offset: 0x004A7FF9
	public void HideGliderMeter()
	{
		this.m_MenuPlay.HideGliderMeter();
	}

	// Token: 0x0600663D RID: 26173 RVA: 0x004A9E06 File Offset: 0x004A8006
	public void ShowDeathRocketTilt()
	{
		this.m_MenuPlay.ShowDeathRocketTilt();
	}

	// Token: 0x0600663E RID: 26174 RVA: 0x004A9E13 File Offset: 0x004A8013
	public void HideDeathRocketTilt()
	{
		this.m_MenuPlay.HideDeathRocketTilt();
	}

	// Token: 0x0600663F RID: 26175 RVA: 0x004A9E20 File Offset: 0x004A8020
	public void TapGlider(PlayerState currentState)
	{
		this.m_MenuPlay.TapGlider(currentState);
	}

	// Token: 0x06006640 RID: 26176 RVA: 0x004A9E2E File Offset: 0x004A802E
	public void OnDeathMenuShow(bool gotMysteryBox)
	{
		this.PopMenu(false);
		if (!gotMysteryBox)
		{
			this.DisplayLevelEndMenu();
			return;
		}
		this.PushDontShowMenu(this.m_MenuDeath);
	}

	// Token: 0x06006641 RID: 26177 RVA: 0x004A9E51 File Offset: 0x004A8051
	private void ContinueBtnClick()
	{
		this.SetGameState(false);
	}

	// Token: 0x06006642 RID: 26178 RVA: 0x004A9E5C File Offset: 0x004A805C
	public void PlayGame()
	{
		this.LoadGameData();
		csGranRun csGranRun = UnityEngine.Object.FindObjectOfType(typeof(csGranRun)) as csGranRun;
		csGranRun.StartNewGame();
		this.DisplayPlayMenu();
		// The pause with its big banner starts half a second after the run begins. The player's
		// continue button calls SetGameState(false) to start the countdown.
		base.Invoke("ShowBigBannerInGame", 0.5f);
	}

	// Token: 0x06006643 RID: 26179 RVA: 0x004A9E9D File Offset: 0x004A809D
	private void ShowBigBannerInGame()
	{
		this.SetGameState(true);
	}

	// Token: 0x06006644 RID: 26180 RVA: 0x004A9EA8 File Offset: 0x004A80A8
	public void RestartGame()
	{
		this.LoadGameData();
		csGranRun csGranRun = UnityEngine.Object.FindObjectOfType(typeof(csGranRun)) as csGranRun;
		csGranRun.RunAgain();
	}

	// Token: 0x06006645 RID: 26181 RVA: 0x004A9ED8 File Offset: 0x004A80D8
	public void EndGame()
	{
		csGranRun csGranRun = UnityEngine.Object.FindObjectOfType(typeof(csGranRun)) as csGranRun;
		csGranRun.EndGame();
		// The state is set after the runner ends its game, so any state the runner set is replaced
		// by MainMenu.
		GameData.GameState = GameState.MainMenu;
	}

	// Token: 0x04008A0C RID: 35340
	public GameObject BigBannerObj;

	// Token: 0x04008A0F RID: 35343
	public tk2dUIItem continueBtn;

	private bool paused;
	public AudioLowPassFilter lowPassFilter;

	// Token: 0x04008A14 RID: 35348
	private bool shownMainMenu = false;

	// Token: 0x04008A15 RID: 35349
	public static NMenuManager Manager;

	// Token: 0x04008A17 RID: 35351
	public Stack<IMenu> MenuStack = new Stack<IMenu>();

	// Token: 0x04008A18 RID: 35352
	private MenuDailyTask m_MenuDailyTask;

	// Token: 0x04008A19 RID: 35353
	private MenuDeath m_MenuDeath;

	// Token: 0x04008A1A RID: 35354
	private MenuMain m_MenuMain;
	private MenuMain2 m_MenuMain2;

	// Token: 0x04008A1B RID: 35355
	[HideInInspector]
	public MenuCharacterSelect m_MenuCharacterSelect;

	// Token: 0x04008A1F RID: 35359
	[HideInInspector]
	public MenuNotEnoughGems m_MenuNotEnoughGems;

	// Token: 0x04008A20 RID: 35360
	private MenuMissions m_MenuMissions;

	// Token: 0x04008A21 RID: 35361
	private MenuOptions m_MenuSettings;

	// Token: 0x04008A23 RID: 35363
	private MenuPause m_MenuPause;

	// Token: 0x04008A24 RID: 35364
	private MenuPlay m_MenuPlay;

	// Token: 0x04008A25 RID: 35365
	private MenuShop m_MenuShop;

	// Token: 0x04008A26 RID: 35366
	private MenuResurrection m_MenuResurrection;

	// Token: 0x04008A27 RID: 35367
	private MenuFreeCoinGem m_MenuFreeCoinGem;

	// Token: 0x04008A28 RID: 35368
	private MenuDaredevilPopup m_DaredevilPopup;

	// Token: 0x04008A29 RID: 35369
	private MenuSantaPopup m_SantaPopup;

	// Token: 0x04008A2A RID: 35370
	private MenuSkeletonPopup m_SkeletonPopup;

	// Token: 0x04008A2B RID: 35371
	private MenuCowboyPopup m_CowboyPopup;

	// Token: 0x04008A2C RID: 35372
	private MenuMotoPopup m_MotoPopup;

	// Token: 0x04008A2D RID: 35373
	private MenuMonthlyPopup m_MonthlyPopup;

	// Token: 0x04008A2E RID: 35374
	private MenuMysteryCard m_MenuMysteryCard;

	// Token: 0x04008A2F RID: 35375
	private MenuMysteryCardPopup m_MenuMysteryCardPopup;

	// Token: 0x04008A30 RID: 35376
	private MenuCardCharacterUnlock m_MenuCardCharacterUnlock;
	public ConsentForm m_consentForm;
	public GameObject consentFormObj;

	// Token: 0x04008A31 RID: 35377
	[HideInInspector]
	public MenuMissionsComplete m_MissionComplete;

	// Token: 0x04008A32 RID: 35378
	private MenuHighScore m_MenuHighScore;

	// Token: 0x04008A33 RID: 35379
	private DailyTaskMissedStreak m_DailyMissedStreak;

	// Token: 0x04008A34 RID: 35380
	private MenuAwards m_MenuAward;

	// Token: 0x04008A35 RID: 35381
	[HideInInspector]
	public DailyEventPopup m_DailyEvent;

	// Token: 0x04008A36 RID: 35382
	private MenuWeeklyHunt m_WeeklyHunt;

	// Token: 0x04008A37 RID: 35383
	public GameObject ShadowBackgroundObject;

	// Token: 0x04008A38 RID: 35384
	public GameObject ResurrectionWhiteBack;

	// Token: 0x04008A39 RID: 35385
	public GameObject PaintSplat;

	// Token: 0x04008A3A RID: 35386
	public tk2dSprite PaintSplatTop;

	// Token: 0x04008A3B RID: 35387
	public tk2dSprite PaintSplatBottom;

	// Token: 0x04008A3C RID: 35388
	public const int coin = 2;

	// Token: 0x04008A3D RID: 35389
	public const int gem = 1;

	// Token: 0x04008A3E RID: 35390
	public const int neither = 0;
	public bool ShowingConsentForm = false;
	public bool FromDeathMenu = false;

	// Token: 0x0200103B RID: 4155
	public enum PurchaseResult
	{
		// Token: 0x04008A40 RID: 35392
		HAS_ENOUGH_GOLD,
		// Token: 0x04008A41 RID: 35393
		HAS_ENOUGH_GEMS,
		// Token: 0x04008A42 RID: 35394
		NO_CURRENCY
	}
}
