/*
 * Runs the main menu screen: it sets its label texts, scales the preloader and paint splat to the
 * screen shape, and wires every button to a handler. On the first Show, and again after the quit
 * prompt clears MenuMain.ShownMenuBefore, it shows a ten-second fake loading bar while plugins
 * start one by one. Later Shows skip the preloader. Buttons slide in from offset positions
 * captured in Start. Most button handlers run AnimatedHide, which slides everything back out and
 * then opens the target menu, with the shared m_Animating flag blocking a second hide until the
 * first finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MenuMain2 : IMenu
{
	/// <summary>
	/// Each mesh receives the string at the same index of strs in Awake, so the inspector order of
	/// this array must match the order of strs.
	/// </summary>
	public tk2dTextMesh[] texts;
	//Position offsets for animation
	readonly Vector3 RightOffset = new Vector3(3, 0, 1);
	/// <summary>
	/// Each offset is added to a captured original position. For example, a Settings position of
	/// (0,2,0) plus UpOffset becomes (0,7,1). The z shift of 1 applies to every hidden position.
	/// </summary>
	readonly Vector3 LeftOffset = new Vector3(-3, 0, 1);
	readonly Vector3 UpOffset = new Vector3(0, 5, 1);
	readonly Vector3 DownOffset = new Vector3(0, -5, 1);

	private const float ADVERT_HEIGHT_OFFSET = 0;

    private int timesShown = 0;
    public TweenScale wobbleTween;

	//Strings
	string[] strs = { "任务", "任务", "点击", "开始", "朋友", "朋友", "骑士", "骑士", "商店", "商店", "加载中", "免费!", "免费!", "有限提供", "新的", "包", "超胆侠" };
	
	public tk2dUIItem TapToPlay;
	public tk2dUIItem Settings;
	public tk2dUIItem RobotButton;
	public tk2dUIItem WhatsNewButton;
	public tk2dUIItem ResourcePackButton;
	public tk2dUIItem DailyEventButton;
	public tk2dUIItem Daily;
	public tk2dUIItem Friends;
	public tk2dUIItem Characters;
	public tk2dUIItem Shop;
	public tk2dUIItem FreeStuff;
	public tk2dUIItem MysteryCards;
	public tk2dUIItem SantaButton, SkeletonButton, CowboyButton;
	public tk2dTextMesh FreeStuffFront, FreeStuffBack;
	public GameObject FreeButtonObject, PaintSplatObject, TapToPlayObject, SettingsObject, RobotButtonObject, SantaButtonObject, SkeletonButtonObject, CowboyButtonObject, DailyObject, FriendsObject, CharactersObject, ShopObject;

	/// <summary>
	/// Guards CreateCharacter so it runs once per Show; Hide clears it so the next Show creates the
	/// character again.
	/// </summary>
	bool createdCharacter = false;

	public tk2dSprite PaintSplat;
	
	/// <summary>
	/// Filled in Start from the scene layout and used as the resting targets of AnimatedShow and
	/// the base of every hidden offset.
	/// </summary>
	Vector3 origEventsPos, origSettingePos, origEventsRightPos, origTapToPlayPos, origMissionsPos, origDailyPos, origFriendsPos, origCharactersPos, origShopPos, origPaintSplatPos, origFreeButtonPos, origRobotButtonPos, origResourcePackButtonPos, origWhatsNewButtonPos, origMysterCardButtonPos, origSantaPresentPos, origSkeletonPresentPos, origCowboyPresentPos, origDailyEventPos;

	//Preloader stuff
	public GameObject Preloader;
	public tk2dClippedSprite LoadingBar;
	public GameObject LoadingText;
	public MenuDeath.HouseAdParts motoAd;

	/// <summary>
	/// Set once the staggered plugin creation has finished, so a later fake loading on the same
	/// instance creates no plugin a second time.
	/// </summary>
	bool pluginsLoaded = false;

	//Booleans
	bool m_Animating = false, movingButtons = false;

	void Awake()
	{
		InitTextByLanguage();
	}

	/// <summary>
	/// Pairs texts[i] with strs[i] for every entry in texts.
	/// </summary>
	void InitTextByLanguage()
	{
		int i = 0, count = texts.Length;
		while (i < count)
		{
			texts[i].text = strs[i];
			i++;
		}
	}

	// Use this for initialization
	void Start()
	{	
		// Buying the product at index 9 hides the resource pack button through this callback,
		// which OnDestroy removes again.
		PluginInterface.IAP refil = PluginInterface.products[9];
		refil.onPurchase += HideResourcePackButton;

		SetPaintSplatSize();
		SetPreloaderSize();

		//Add in callbacks for the buttons
		TapToPlay.OnClick += TapToPlayOnClick;
		Settings.OnClick += SettingsButtonOnClick;
		Daily.OnClick += DailyButtonOnClick;
		Friends.OnClick += FriendsButtonOnClick;
		Characters.OnClick += CharactersButtonOnClick;
		Shop.OnClick += ShopButtonOnClick;
		FreeStuff.OnClick += FreeStuffOnClick;
		MysteryCards.OnClick += MysteryCardOnClick;
		SantaButton.OnClick += SantaButtonOnClick;
		SkeletonButton.OnClick += SkeletonButtonOnClick;
		CowboyButton.OnClick += CowboyButtonOnClick;
		RobotButton.OnClick += RobotButtonOnClick;
		WhatsNewButton.OnClick += MonthlyPopupOnClick;
		DailyEventButton.OnClick += DailyEventOnClick;
		ResourcePackButton.OnClick += ResourcePackButtonOnClick;

		// Rewarded video results for both the gem zone and the mystery card zone arrive in
		// VideoShown through this event.
		PluginInterface.UnityAdsManager unityAds = PluginInterface.UnityAdsInstance;
		unityAds.OnVideoWatched += VideoShown;

		//Get the original positions
		origSettingePos = SettingsObject.transform.localPosition;
		origTapToPlayPos = TapToPlayObject.transform.localPosition;
		origDailyPos = DailyObject.transform.localPosition;
		origFriendsPos = FriendsObject.transform.localPosition;
		origCharactersPos = CharactersObject.transform.localPosition;
		origPaintSplatPos = PaintSplatObject.transform.localPosition;
		origFreeButtonPos = FreeButtonObject.transform.localPosition;
		origRobotButtonPos = RobotButtonObject.transform.localPosition;
		origMysterCardButtonPos = MysteryCards.gameObject.transform.localPosition;
		origWhatsNewButtonPos = WhatsNewButton.gameObject.transform.localPosition;
		origDailyEventPos = DailyEventButton.gameObject.transform.localPosition;
		origResourcePackButtonPos = ResourcePackButton.gameObject.transform.localPosition;
		origShopPos = ShopObject.transform.localPosition;
		origSantaPresentPos = SantaButtonObject.transform.localPosition;
		origSkeletonPresentPos = SkeletonButtonObject.transform.localPosition;
		origCowboyPresentPos = CowboyButtonObject.transform.localPosition;

		// Must come after the positions above are captured; otherwise the originals would already
		// include the offsets. It leaves every element parked off screen until AnimatedShow runs.
		ResetTransformsForAnimation();

		//Setup house ads for moto
		motoAd.Start();
	}

	// The product list outlives the menu, so the menu leaves its purchase callback when destroyed.
	void OnDestroy()
	{
		PluginInterface.products[9].onPurchase -= HideResourcePackButton;
	}

	void FreeStuffOnClick()
	{
		PluginInterface.GoogleAnalyticsInstance.LogEvent("Home Screen Video", "Clicked Ad", string.Empty, 0L);
		PluginInterface.UnityAdsInstance.ShowVideo("rewardedVideoZoneGem", "rewardedVideoZoneGem");
	}

	/// <summary>
	/// Handles both video zones used by this menu. Any other zone name is ignored.
	/// </summary>
	void VideoShown(string watched)
	{
		if (watched == "rewardedVideoZoneGem")
		{	
			// The reward notice is skipped if another dialog is already open, but the reward below
			// is granted either way.
			if (!AVMsgBox.IsShowingDialog())
				AVMsgBox.Show("Reward ", "You earned " + 25 + " Gem(s)!", AVMsgBoxType.OK,
					res => 
					{ 
					});

			PlayerData.GemVideoWatched();
			FreeStuff.gameObject.SetActive(false);
			
			// Adds 25 gems to the spendable total and copies that total into the saved gem count,
			// so both hold the same value.
			GameData.GemsToSpend += 25;
			PlayerData.Gems = GameData.GemsToSpend;
		}
		else if (watched == "bikeBlastMysteryCard")
		{
			NMenuManager.Manager.DisplayMenuMysteryCard();
		}
	}

	/// <summary>
	/// Only screens taller than 5:3 in portrait are resized. For example, 1920 by 1080 gives 1.778,
	/// so the scale is multiplied by max(0.9375, 1.0667), which is 1.0667. Landscape ratios fall
	/// below 1 and leave it unchanged.
	/// </summary>
	void SetPreloaderSize()
	{
		//Change the size of the preloader
		float defaultReso = 1.666666f;
		float currReso = (float)Screen.height / (float)Screen.width;

		//Do a check to see if the preloader needs to be resized
		if (currReso > 1.67f)
		{
			Preloader.transform.localScale = Preloader.transform.localScale * Mathf.Max(defaultReso / currReso, currReso / defaultReso);
		}
	}

	void SetPaintSplatSize()
	{
		if (PaintSplat != null)
		{
			float defaultReso = 1.666666f;
			float currReso = (float)Screen.height / (float)Screen.width;

			Vector3 PaintSplatScale = PaintSplat.scale;
			// Only x is scaled, by default over current ratio. A 1.778 screen gives 0.9375, and a
			// 0.5625 landscape screen gives about 2.96.
			PaintSplatScale.x = PaintSplat.scale.x * (defaultReso / currReso);
			PaintSplat.scale = PaintSplatScale;
		}
	}

	void EventsRight_OnClick()
	{
	}

	void EventsOnClick()
	{
	}

	/// <summary>
	/// Resetting before Play restarts the wobble from its beginning even if a previous wobble is
	/// mid-way.
	/// </summary>
	void OnLogoClick()
	{
		wobbleTween.enabled = true;
		wobbleTween.Reset();
		wobbleTween.Play(true);
	}

	void TapToPlayOnClick()
	{
		// A tap while another button's hide is running is ignored, so that button's menu never
		// opens over the run.
		if (!m_Animating)
		{
			// The game starts at once, not after the slide-out, which is why the finish action is
			// empty.
			NMenuManager.Manager.PlayGame();
			StartCoroutine(AnimatedHide(() =>
			{
			}));
			AudioManager.Manager.PlaySound(GameAudioController.Instance.MenuBongoTry);
		}
	}

	void RobotButtonOnClick()
	{ 
	}

	/// <summary>
	/// Like the other forward buttons, this handler starts the slide-out and plays the forward
	/// sound immediately. The popup itself opens only after the tween time has elapsed.
	/// </summary>
	void MysteryCardOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(() =>
			{
				NMenuManager.Manager.DisplayMenuMysteryCardPopup(true);
			}));

			GameAudioController.PlayMenuForward();	
		}
	}

	void SantaButtonOnClick()
	{  
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(() =>
			{               
				NMenuManager.Manager.DisplaySantaPopup(true);
			}));
				
			GameAudioController.PlayMenuForward();
		}
	}

	void SkeletonButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(() =>
			{
				NMenuManager.Manager.DisplaySkeletonPopup(true);
			}));
			
			GameAudioController.PlayMenuForward();
		}
	}

	void CowboyButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(() =>
			{
				NMenuManager.Manager.DisplayCowboyPopup(true);
			}));

			GameAudioController.PlayMenuForward();
		}
	}

	void ResourcePackButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(() =>
			{
				NMenuManager.Manager.DisplayDaredevilPopup(false);
			}));

			GameAudioController.PlayMenuForward();
		}
	}

	void MonthlyPopupOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(() =>
			{                
				NMenuManager.Manager.DisplayMonthlyPopup();
			}));

			GameAudioController.PlayMenuForward();
		}
	}

	void DailyEventOnClick()
	{
	}

	void HideRobotButton()
	{ 
		RobotButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Called from the purchase callback and from Show when the character with id 5 is unlocked.
	/// </summary>
	void HideResourcePackButton()
	{
		ResourcePackButton.gameObject.SetActive(false);
	}

	void SettingsButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(() =>
			{
				NMenuManager.Manager.DisplaySettingsMenu();
			}));
			
			GameAudioController.PlayMenuForward();
		}
	}

	void MissionsButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(() =>
			{
				NMenuManager.Manager.DisplayMissionsMenu();
			}));
			GameAudioController.PlayMenuForward();
		}
	}

	void DailyButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(() =>
			{
				NMenuManager.Manager.DisplayMissionsMenu();
			}));
			
			GameAudioController.PlayMenuForward();
		}
	}

	void FriendsButtonOnClick()
	{
			
	}

	public void CharactersButtonOnClick()
	{
		if (!m_Animating)
		{
			StartCoroutine(AnimatedHide(() =>
			{
				NMenuManager.Manager.DisplayCharacterSelect();
			}));
			GameAudioController.PlayMenuForward();
		}
	}

	/// <summary>
	/// The analytics event is logged only when the click is accepted, not when a hide is already
	/// running.
	/// </summary>
	void ShopButtonOnClick()
	{
		if (!m_Animating)
		{
			PluginInterface.GoogleAnalyticsInstance.LogEvent("Shop Button", "Clicked Home", string.Empty, 0L);
			StartCoroutine(AnimatedHide(() =>
			{
				NMenuManager.Manager.DisplayShopMenu(NMenuManager.neither, "MainMenu");
			}));
		
			GameAudioController.PlayMenuForward();
		}
	}

	public override void Show()
	{
		// The interstitial is shown at most once per time the flag is set true elsewhere.
		if (GameData.ShowMainInter)
		{	
			PluginInterface.GoogleAdsInstance.ShowIntersitial();
			GameData.ShowMainInter = false;
		}

		// The skeleton and santa buttons are only set inactive here. The cowboy button below is
		// also set active in its else branch.
		if (CharacterData.GetDataForID(16).IsUnlocked() || !GameData.HalloweenTime)
		{
		    SkeletonButtonObject.SetActive(false);
		}

		if (CharacterData.GetDataForID(15).IsUnlocked() || !GameData.ChristmasTime)
		{
			SantaButtonObject.SetActive(false);
		}

		// In the else branch CowboyTime is already true, so the button is always activated there.
		if (CharacterData.GetDataForID(19).IsUnlocked() || !GameData.CowboyTime)
		{
			CowboyButtonObject.SetActive(false);
		}
		else
			CowboyButtonObject.SetActive(GameData.CowboyTime);

		// The first Show with this flag at zero sets it to 1 and opens the monthly popup through
		// the normal slide-out, which also sets m_Animating.
		if (PlayerData.ShownMonthlyPopup == 0)
		{
			PlayerData.ShownMonthlyPopup = 1;
			MonthlyPopupOnClick();
		}

		if (PlayerData.SignedInToFacebook != 0)
		{
			HideRobotButton();
		}

		if (CharacterData.GetDataForID(5).IsUnlocked())
		{
			HideResourcePackButton();
		}

		timesShown++;

		// The character is created before base.Show, so it already exists when the panel appears.
		if(!createdCharacter)
			csGranRun.Instance.CreateCharacter(false, true);
		createdCharacter = true;

		base.Show();

		// A repeat show goes straight to the camera change and slide-in. Otherwise the preloader
		// path below sets the flag and runs FakeLoading, which ends with the same steps.
		if (MenuMain.ShownMenuBefore)
		{
			Preloader.SetActive(false);
			LoadingBar.gameObject.SetActive(false);
			LoadingText.gameObject.SetActive(false);

			StartCameraTransition();
			StartCoroutine(AnimatedShow());

			// Concatenating with the empty string yields the text "1".
			FreeStuffFront.text = string.Empty + 1;
			FreeStuffBack.text = string.Empty + 1;

			// On repeat shows too the gem button depends on a video being ready and on the gem video
			// allowance.
			if (PluginInterface.UnityAdsInstance.VideoAvailable("rewardedVideoZoneGem") && PlayerData.CanShowGemVideo())
			{
				FreeStuff.gameObject.SetActive(true);
			}
			else
			{
				FreeStuff.gameObject.SetActive(false);
			}
		}
		else
		{
			Preloader.SetActive(true);
			LoadingBar.gameObject.SetActive(true);
			LoadingText.gameObject.SetActive(true);

			MenuMain.ShownMenuBefore = true;

			StartCoroutine(FakeLoading());
		}
	}

	/// <summary>
	/// The bar is clipped from half width to full width over ten seconds. At 5 seconds its width is
	/// 0.5 + 0.5 * 0.5 = 0.75.
	/// </summary>
	IEnumerator FakeLoading()
	{
		float waitTime = 0, timeToWait = 10.0f;

		StartCoroutine(StaggerPluginsLoading(timeToWait));

		// The loop stops early if the panel stops showing. The reveal steps after it still run in
		// that case.
		while (waitTime < timeToWait && IsPanelShowing())
		{
			waitTime += Time.deltaTime;

				LoadingBar.ClipRect = new Rect(0, 0, (0.5f + 0.5f * (waitTime / timeToWait)), 1);
			yield return new WaitForEndOfFrame();
		}

		Preloader.SetActive(false);
		LoadingBar.gameObject.SetActive(false);
		LoadingText.gameObject.SetActive(false);

		StartCameraTransition();

		StartCoroutine(AnimatedShow());
		
		FreeStuffFront.text = string.Empty + 1;
		FreeStuffBack.text = string.Empty + 1;

		if (PluginInterface.UnityAdsInstance.VideoAvailable("rewardedVideoZoneGem") && PlayerData.CanShowGemVideo())
		{
			FreeStuff.gameObject.SetActive(true);
		}
		else
		{
			FreeStuff.gameObject.SetActive(false);
		}

		if (DailyTaskManager.Manager.ShowResetStreakPopup)
		{
		}
	}

	/// <summary>
	/// With ten seconds given, each wait is (10 - 2) / 6 ≈ 1.33 s. Billing starts at about 1.33 s,
	/// game services at 2.67 s, the house ad request at 4.0 s, and Google Ads, analytics and Unity
	/// Ads at about 5.33, 6.67 and 8.0 s.
	/// </summary>
	IEnumerator StaggerPluginsLoading(float waitTime)
	{
		Debug.Log("pluginsLoaded? " + pluginsLoaded);
		if (!pluginsLoaded)
		{
			int pluginAmount = 6;
			float waitSecs = (waitTime - 2.0f) / pluginAmount;

			yield return new WaitForSeconds(waitSecs);
			PluginInterface.BillingInstance.Create();

			yield return new WaitForSeconds(waitSecs);
			PluginInterface.GameServicesInstance.Create();

			yield return new WaitForSeconds(waitSecs);
			PluginInterface.HouseAdInstance.GetXMLFromServer(true);

			yield return new WaitForSeconds(waitSecs);
			// Without the consent form shown, only the first three plugins are created here, and
			// the flag is still set afterward.
			if (PlayerData.ShownConsentForm)
			{
				PluginInterface.GoogleAdsInstance.Create();

				yield return new WaitForSeconds(waitSecs);
				PluginInterface.GoogleAnalyticsInstance.Create();

				yield return new WaitForSeconds(waitSecs);
				PluginInterface.UnityAdsInstance.Create();
			}

			// pluginsLoaded is only set after the last wait, so it stays false while the sequence
			// is running.
			pluginsLoaded = true;
		}
	}

	/// <summary>
	/// The camera jumps straight to the main menu transform rather than easing to it.
	/// </summary>
	public override void StartCameraTransition()
	{
		csGranRun.Instance.ApplyInstantCameraTransform(CutsceneCameraTransform.AGR2_MAINMENU, true);
	}

	/// <summary>
	/// Clearing the flag makes the next Show create the character again.
	/// </summary>
	public override void Hide()
	{
		createdCharacter = false;
		
		base.Hide();
	}

	/// <summary>
	/// A call made while a move is running returns at once. Only the settings object is moved, and
	/// the flag clears after the tween time.
	/// </summary>
	IEnumerator MoveBottomButtons(Vector3 pos)
	{
		if (movingButtons)
			yield break;

		movingButtons = true;

		AVUtility.TweenPositionEaseInOut(SettingsObject, TWEEN_POSITION_TIME, pos);

		yield return new WaitForSeconds(TWEEN_POSITION_TIME);

		movingButtons = false;
	}

	/// <summary>
	/// The reset snaps every element to its hidden offset first, so the slide-in always starts from
	/// the same place. Nothing here waits, so the whole body runs during the StartCoroutine call.
	/// </summary>
	IEnumerator AnimatedShow()
	{
		ResetTransformsForAnimation();

		AVUtility.TweenPositionEaseInOut(SettingsObject, TWEEN_POSITION_TIME, origSettingePos);
		AVUtility.TweenPositionEaseInOut(TapToPlayObject, TWEEN_POSITION_TIME, origTapToPlayPos);
		AVUtility.TweenPositionEaseInOut(PaintSplatObject, TWEEN_POSITION_TIME, origPaintSplatPos);
		AVUtility.TweenPositionEaseInOut(FreeButtonObject, TWEEN_POSITION_TIME, origFreeButtonPos);
		AVUtility.TweenPositionEaseInOut(RobotButtonObject, TWEEN_POSITION_TIME, origRobotButtonPos);
		AVUtility.TweenPositionEaseInOut(MysteryCards.gameObject, TWEEN_POSITION_TIME, origMysterCardButtonPos);
		AVUtility.TweenPositionEaseInOut(SantaButtonObject.gameObject, TWEEN_POSITION_TIME, origSantaPresentPos);
		AVUtility.TweenPositionEaseInOut(SkeletonButtonObject.gameObject, TWEEN_POSITION_TIME, origSkeletonPresentPos);
		AVUtility.TweenPositionEaseInOut(CowboyButtonObject.gameObject, TWEEN_POSITION_TIME, origCowboyPresentPos);
		AVUtility.TweenPositionEaseInOut(WhatsNewButton.gameObject, TWEEN_POSITION_TIME, origWhatsNewButtonPos);
		AVUtility.TweenPositionEaseInOut(DailyEventButton.gameObject, TWEEN_POSITION_TIME, origDailyEventPos);
		AVUtility.TweenPositionEaseInOut(ResourcePackButton.gameObject, TWEEN_POSITION_TIME, origResourcePackButtonPos);
		AVUtility.TweenPositionEaseInOut(DailyObject, TWEEN_POSITION_TIME, origDailyPos);
		AVUtility.TweenPositionEaseInOut(FriendsObject, TWEEN_POSITION_TIME, origFriendsPos);
		AVUtility.TweenPositionEaseInOut(CharactersObject, TWEEN_POSITION_TIME, origCharactersPos);
		AVUtility.TweenPositionEaseInOut(ShopObject, TWEEN_POSITION_TIME, origShopPos);
		TweenAlpha.Begin(TapToPlayObject, TWEEN_POSITION_TIME, 1.0f);

		// The house ad shows at most once per time ShownMotoAd is cleared elsewhere. It also needs
		// more than one play, the character with id 18 still locked, and house ads loaded.
		if (PlayerData.NumTimesPlayed > 1 && !GameData.ShownMotoAd && !CharacterData.GetDataForID(18).IsUnlocked()
            && PluginInterface.HouseAdInstance.HouseAdsLoaded)
		{
		    GameData.ShownMotoAd = true;
			motoAd.Show();
		}

        yield break;
	}

	/// <summary>
	/// Every element moves to the same hidden offset that ResetTransformsForAnimation uses, and the
	/// tap label fades to zero alpha. The finish action runs only after the full tween time, while
	/// m_Animating is still true.
	/// </summary>
	IEnumerator AnimatedHide(Action finishAction)
	{
		m_Animating = true;

		TweenAlpha.Begin(TapToPlayObject, TWEEN_POSITION_TIME, 0.0f);

		AVUtility.TweenPositionEaseInOut(SettingsObject, TWEEN_POSITION_TIME, origSettingePos + UpOffset);
		AVUtility.TweenPositionEaseInOut(TapToPlayObject, TWEEN_POSITION_TIME, origTapToPlayPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(PaintSplatObject, TWEEN_POSITION_TIME, origPaintSplatPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(FreeButtonObject, TWEEN_POSITION_TIME, origFreeButtonPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(RobotButtonObject, TWEEN_POSITION_TIME, origRobotButtonPos + RightOffset);
        AVUtility.TweenPositionEaseInOut(MysteryCards.gameObject, TWEEN_POSITION_TIME, origMysterCardButtonPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(SantaButtonObject.gameObject, TWEEN_POSITION_TIME, origSantaPresentPos + LeftOffset);
		AVUtility.TweenPositionEaseInOut(SkeletonButtonObject.gameObject, TWEEN_POSITION_TIME, origSkeletonPresentPos + LeftOffset);
		AVUtility.TweenPositionEaseInOut(CowboyButtonObject, TWEEN_POSITION_TIME, origCowboyPresentPos + LeftOffset);
		AVUtility.TweenPositionEaseInOut(WhatsNewButton.gameObject, TWEEN_POSITION_TIME, origWhatsNewButtonPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(DailyEventButton.gameObject, TWEEN_POSITION_TIME, origDailyEventPos + RightOffset);
		AVUtility.TweenPositionEaseInOut(ResourcePackButton.gameObject, TWEEN_POSITION_TIME, origResourcePackButtonPos + UpOffset);
		AVUtility.TweenPositionEaseInOut(DailyObject, TWEEN_POSITION_TIME, origDailyPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(FriendsObject, TWEEN_POSITION_TIME, origFriendsPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(CharactersObject, TWEEN_POSITION_TIME, origCharactersPos + DownOffset);
		AVUtility.TweenPositionEaseInOut(ShopObject, TWEEN_POSITION_TIME, origShopPos + DownOffset);

		//wait till the tween properly ends
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);

		// m_Animating is cleared only after finishAction returns, so an exception there would
		// leave every guarded button blocked.
		finishAction();

		m_Animating = false;
	}

	/// <summary>
	/// The tap label's alpha is not reset here; AnimatedShow fades it back to 1.
	/// </summary>
	void ResetTransformsForAnimation()
	{
		SettingsObject.transform.localPosition = origSettingePos + UpOffset;
		
		PaintSplatObject.transform.localPosition = origPaintSplatPos + DownOffset;
		
		FreeButtonObject.transform.localPosition = origFreeButtonPos + RightOffset;
		RobotButtonObject.transform.localPosition = origRobotButtonPos + RightOffset;

        MysteryCards.gameObject.transform.localPosition = origMysterCardButtonPos + RightOffset;
		SantaButtonObject.gameObject.transform.localPosition = origSantaPresentPos + LeftOffset;
		SkeletonButtonObject.gameObject.transform.localPosition = origSkeletonPresentPos + LeftOffset;
		CowboyButtonObject.transform.localPosition = origCowboyPresentPos + LeftOffset;
		WhatsNewButton.gameObject.transform.localPosition = origWhatsNewButtonPos + RightOffset;
		DailyEventButton.gameObject.transform.localPosition = origDailyEventPos + RightOffset;
		ResourcePackButton.gameObject.transform.localPosition = origResourcePackButtonPos + UpOffset;

		TapToPlayObject.transform.localPosition = origTapToPlayPos + DownOffset;
		DailyObject.transform.localPosition = origDailyPos + DownOffset;
		FriendsObject.transform.localPosition = origFriendsPos + DownOffset;
		CharactersObject.transform.localPosition = origCharactersPos + DownOffset;
		ShopObject.transform.localPosition = origShopPos + DownOffset;
	}

	/// <summary>
	/// The prompt is refused while a dialog, the consent form or the preloader is on screen. Data
	/// is saved before the prompt, whichever answer is given.
	/// </summary>
	public override void OnBackButtonPressed()
	{
		if (!AVMsgBox.IsShowingDialog() && !NMenuManager.Manager.consentFormObj.activeInHierarchy && !Preloader.activeInHierarchy)
		{
			//Save the data before quitting
			PlayerData.SaveAll();
			
			// The prompt names the selected character, looked up by PlayerData.CharacterSelected.
			AVMsgBox.Show("Are You Sure?",
			              CharacterData.GetDataForID(PlayerData.CharacterSelected).Name + " still needs your help!" + System.Environment.NewLine + "Are you sure you want to quit?",
			            AVMsgBoxType.YES_NO,
			              response => 
			{
				// confirm the quit from menu
				if (response == AVMsgBoxResponse.YES && !m_Animating)
				{
					// Clearing the flag makes the next Show run the preloader and fake loading
					// again. On the same instance, plugins are not recreated because pluginsLoaded
					// stays true.
					MenuMain.ShownMenuBefore = false;
					StartCoroutine(AnimatedHide(() =>
					{
						NMenuManager.Manager.PopMenu();
					}));
				}
			});
		}
	}
}
