using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PartsTests
{
	/// <summary>
	/// A new player's first run, left through the pause menu: the main menu, with its what's-new popup on top. With
	/// tutorialDone the tutorial counts as finished during that run, so the next road is the city's.
	/// </summary>
	static TestGame ReturningPlayer(bool tutorialDone = false)
	{
		var game = new TestGame();
		game.Do("tap MenuMain.BoyButton", "wait 1", "tap NMenuManager.continueBtn", "wait 3");
		PlayerData.CompletedTutorial = tutorialDone;
		game.Do("focus off", "focus on");
		// The reminders scheduled at focus draw a text for each weekday they fall on: the seed keeps the next road the
		// same whatever the date (on this one the bot has a lane change to make within its first ten seconds).
		UnityEngine.Random.InitState(1);
		game.Do("tap MenuPause.MainMenuButton", "wait 1");
		return game;
	}

	/// <summary>A part nothing in the game creates, on its own object, its inspector fields filled as the scene fills them.</summary>
	static T Create<T>() where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T part = go.AddComponent<T>();
		typeof(GameScene).GetMethod("Fill", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { part, go, 0 });
		go.SetActive(true);
		return part;
	}

	/// <summary>Opens a menu as NMenuManager's Display methods do: pushed on the stack over the one shown.</summary>
	static void Open(IMenu menu)
	{
		typeof(NMenuManager).GetMethod("PushMenu", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(NMenuManager.Manager, new object[] { menu });
	}

	[Fact]
	public void ARunsAndAShopPurchasesEventsReachGameServicesAndAnalytics()
	{
		using (var game = ReturningPlayer(true))
		{
			var events = PluginInterface.GoogleAnalyticsInstance.Events;
			var services = PluginInterface.GameServicesInstance;
			Assert.Contains(("Tutorial", "Started", "MAX", 1L), events);

			// A purse of 10,000 coins (over 9,000: the have-coins achievement); a helmet is bought in the shop.
			game.Do("tap MenuMonthlyPopup.CloseButton", "wait 1", "tap MenuMain2.Shop", "wait 1");
			PlayerData.Coins = GameData.CoinsToSpend = 10000;
			Assert.Equal(10000, services.Unlocked["HaveCoins"]);
			UnityEngine.Object.FindObjectOfType<MenuShop>().ConsumableItems[1].BuyButton.SimulateClick();
			Assert.Equal(9500, PlayerData.Coins);
			Assert.Equal(("Boost", "Bought", "Helmet", 1L), events.Last());
			Assert.Equal(1, services.Incremented["BuyConsumable"]);
			Assert.Equal(500, services.Incremented["SpendCoins"]);

			// The next run: a double tap puts the helmet on.
			int helmets = GameData.HelmetQuantity;
			game.Do("tap MenuShop.Back", "wait 1", "tap MenuMain2.TapToPlay", "wait 1", "tap NMenuManager.continueBtn", "wait 4", "doubletap", "wait 1");
			Assert.Equal(helmets - 1, GameData.HelmetQuantity);
			Assert.Equal(("Boost", "Used", "Helmet", 1L), events.Last());

			// Riding on to a crash: the crash achievement; declining the revive (back key) ends the run with its coins.
			for (int i = 0; i < 240 && !(NMenuManager.Manager.MenuStack.Peek() is MenuResurrection); i++)
			{
				game.Do("wait 0.5");
			}
			Assert.True(services.Incremented["Crash"] >= 1);
			game.Do("wait 0.5", "key Escape", "wait 3");
			Assert.Equal(GameData.CoinsCollectedOnRun, services.Unlocked["CollectExactCoins"]);
		}
	}

	[Fact]
	public void PopupsOpenShowTheirProgressBuyUnpaidAndClose()
	{
		using (var game = ReturningPlayer())
		{
			// The monthly popup opens by itself once per app version, and again from the what's-new button.
			Assert.Equal("menus: MenuMonthlyPopup < MenuMain2", game.Menus());
			Assert.Contains("TitleText: 新的", game.Show());
			game.Do("tap MenuMonthlyPopup.CloseButton", "wait 1");
			Assert.Equal("menus: MenuMain2", game.Menus());
			game.Do("tap MenuMain2.WhatsNewButton", "wait 1");
			Assert.Equal("menus: MenuMonthlyPopup < MenuMain2", game.Menus());
			game.Do("tap MenuMonthlyPopup.CloseButton", "wait 1");

			// The resource pack: buying is unpaid, nothing is granted and the popup stays until closed.
			int coins = PlayerData.Coins, gems = PlayerData.Gems;
			game.Do("tap MenuMain2.ResourcePackButton", "wait 1");
			Assert.Equal("menus: MenuDaredevilPopup < MenuMain2", game.Menus());
			game.Do("tap MenuDaredevilPopup.BuyButton", "wait 1");
			Assert.Contains(("Resource Pack", "Buy", "", 1L), PluginInterface.GoogleAnalyticsInstance.Events);
			Assert.Equal("menus: MenuDaredevilPopup < MenuMain2", game.Menus());
			game.Do("tap MenuDaredevilPopup.CloseButton", "wait 1");
			Assert.Equal("menus: MenuMain2", game.Menus());

			// Out of season the seasonal buttons are hidden; the popups open as the code calls them.
			game.Do("tap MenuMain2.SantaButton");
			Assert.Equal("menus: MenuMain2", game.Menus());
			var seasonal = new (Action open, string menu, string tokens)[]
			{
				(() => NMenuManager.Manager.DisplaySantaPopup(true), "MenuSantaPopup", SantaToken.Instance.CurrentTokens + "/30"),
				(() => NMenuManager.Manager.DisplaySkeletonPopup(true), "MenuSkeletonPopup", SkeletonToken.Instance.CurrentTokens + "/" + SkeletonToken.Instance.MaxTokens),
				(() => NMenuManager.Manager.DisplayCowboyPopup(true), "MenuCowboyPopup", CowboyToken.Instance.CurrentTokens + "/" + CowboyToken.Instance.MaxTokens),
			};
			foreach (var popup in seasonal)
			{
				popup.open();
				game.Do("wait 1");
				string shown = game.Show();
				Assert.StartsWith("menus: " + popup.menu + " < MenuMain2", shown);
				Assert.Contains("BoxAmountFront: " + popup.tokens, shown);
				Assert.Contains("TimeRemainFront: ONLY 0 DAYS REMAINING!", shown);
				game.Do("tap " + popup.menu + ".BuyButton", "wait 1", "tap " + popup.menu + ".CloseButton", "wait 1");
				Assert.Equal("menus: MenuMain2", game.Menus());
			}
			Assert.Equal(new[] { "Resource Pack", "Santa", "Skeleton", "Cowboy" },
				PluginInterface.GoogleAnalyticsInstance.Events.Where(e => e.Action == "Buy").Select(e => e.Category));

			// The moto popup (from the death menu's house ad) shows the cross-promo rider, still locked.
			NMenuManager.Manager.DisplayMotoPopup(true);
			game.Do("wait 1");
			Assert.Contains("NameText: " + CharacterData.GetDataForID(18).Name, game.Show());
			Assert.Contains("StatusText: 未解锁", game.Show());
			game.Do("tap MenuMotoPopup.CloseButton", "wait 1");
			Assert.Equal("menus: MenuMain2", game.Menus());
			Assert.Equal((coins, gems), (PlayerData.Coins, PlayerData.Gems));
		}
	}

	[Fact]
	public void WeeklyHuntTokensCompleteTheWeekAndTheDeadlineMovesTheLoopOn()
	{
		using (var game = new TestGame())
		{
			// A new player starts the loop; the deadline is the coming Sunday at 23:59:59.
			var hunt = new WeeklyRewardManager();
			int week = hunt.weekNumber;
			int required = hunt.GetRewardForWeek(week).TokensRequired;
			DateTime deadline = DateTime.Parse(PlayerPrefs.GetString("WeeklyRewardTargetDay"), CultureInfo.InvariantCulture);
			Assert.Equal(DayOfWeek.Sunday, deadline.DayOfWeek);
			Assert.Equal(new TimeSpan(23, 59, 59), deadline.TimeOfDay);
			Assert.InRange((deadline - DateTime.Now).TotalDays, 0, hunt.GetRewardForWeek(week).DaysToComplete);

			hunt.TokensCollected = required - 1;
			Assert.False(hunt.WeekComplete);

			// After a restart the same week and its tokens are still there.
			hunt = new WeeklyRewardManager();
			Assert.Equal(week, hunt.weekNumber);
			Assert.Equal(required - 1, hunt.TokensCollected);
			hunt.TokensCollected = required;
			Assert.True(hunt.WeekComplete);
			hunt.TokensCollected = required + 1;
			Assert.Equal(required, hunt.TokensCollected);

			// Past the deadline (as a week later), the next reward of the loop starts from zero tokens.
			PlayerPrefs.SetString("WeeklyRewardTargetDay", DateTime.Now.AddDays(-1).ToString(CultureInfo.InvariantCulture));
			hunt = new WeeklyRewardManager();
			Assert.Equal((week + 1) % 18, hunt.weekNumber);
			Assert.Equal(0, hunt.TokensCollected);
			Assert.False(hunt.WeekComplete);
		}
	}

	[Fact]
	public void MenusNothingOpensOpenAndClose()
	{
		using (var game = ReturningPlayer())
		{
			game.Do("tap MenuMonthlyPopup.CloseButton", "wait 1");

			// The offer wall shows the purse, slides its bars in, and its back button slides them out and closes it.
			var jar = Create<MenuGetJar>();
			Open(jar);
			game.Do("wait 0.5");
			Assert.Equal("menus: MenuGetJar < MenuMain2", game.Menus());
			Assert.Equal(PlayerData.Coins.ToString("N0"), jar.CurrentCoinsLabel.text);
			Assert.Equal(Vector3.zero, jar.TopAnchorOffsetObject.transform.localPosition);
			jar.BackButton.SimulateClick();
			game.Do("wait 0.5");
			Assert.Equal("menus: MenuMain2", game.Menus());
			Assert.Equal(new Vector3(0f, 100f, 0f), jar.TopAnchorOffsetObject.transform.localPosition);

			// The main menu's connect popup grows in and shrinks away; its connect button does nothing.
			var fbMain = Create<MenuFacebookPopupMainMenu>();
			Open(fbMain);
			game.Do("wait 0.5", "tap MenuFacebookPopupMainMenu.ConnectButton");
			Assert.Equal(Vector3.one, fbMain.Holder.transform.localScale);
			game.Do("tap MenuFacebookPopupMainMenu.CloseButton", "wait 0.5");
			Assert.Equal("menus: MenuMain2", game.Menus());
			Assert.Equal(Vector3.zero, fbMain.Holder.transform.localScale);

			// The death flow's copy goes on to the high-score screen or the death menu when closed.
			Open(Create<MenuFacebookPopup>());
			game.Do("wait 0.5", "tap MenuFacebookPopup.CloseButton", "wait 0.5");
			Assert.StartsWith("menus: " + (GameData.HitHighscore ? "MenuHighScore" : "MenuDeath"), game.Menus());
			NMenuManager.Manager.PopMenu();

			// The trophy screen labels itself; it and the leaderboards open and close on the stack.
			var trophy = Create<MenuTrophyScreen>();
			Assert.Equal(new[] { "点击", "开始" }, trophy.texts.Select(t => t.text));
			foreach (IMenu menu in new IMenu[] { trophy, Create<MenuFriendsAndLeaderboards>() })
			{
				Open(menu);
				Assert.True(menu.IsPanelShowing());
				NMenuManager.Manager.PopMenu();
				Assert.False(menu.IsPanelShowing());
			}
			game.Do("wait 1");
			Assert.Equal("menus: MenuMain2", game.Menus());
		}
	}

	[Fact]
	public void DayPanelsShowTheirPrizesAndTheMissedStreakIsKeptForGems()
	{
		using (var game = ReturningPlayer())
		{
			game.Do("tap MenuMonthlyPopup.CloseButton", "wait 1");
			DailyTaskManager days = DailyTaskManager.Manager;
			days.CurrentDay = 4;

			// Day 4 of the ladder (500 coins and a gem), fourth in its row, already done.
			var panel = Create<DailyTaskPanel>();
			panel.UpdateInfo(3, 2);
			Assert.Equal(("4", "500", "1"), (panel.Day.text, panel.PrizeText1.text, panel.PrizeText2.text));
			Assert.True(panel.CoinPrize.activeSelf && panel.GemPrize.activeSelf && panel.PrizeText2.gameObject.activeSelf && !panel.HelmetPrize.activeSelf);
			Assert.Equal(0.6f, panel.Panel.transform.localPosition.x, 4);
			Assert.True(panel.CompleteTick.activeSelf);
			// Day 6 (a mystery card), missed: one prize, not done, crossed out.
			var missed = Create<DailyMissedTaskPanel>();
			missed.UpdateInfo(5, 0);
			Assert.Equal("1", missed.PrizeText1.text);
			Assert.True(missed.MysteryCardPrize.activeSelf && !missed.CoinPrize.activeSelf && !missed.PrizeText2.gameObject.activeSelf && !missed.CompleteTick.activeSelf);
			Assert.True(((GameObject)typeof(DailyMissedTaskPanel).GetField("MissedX", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(missed)).activeSelf);
			var big = Create<DailyTaskPanelBig>();
			big.UpdateInfo(3);
			Assert.True(big.CompleteTick.activeSelf);
			big.UpdateInfo(4);
			Assert.False(big.CompleteTick.activeSelf);

			// Two words done, the streak started three days ago, the last word 30 hours ago: a day was missed.
			Action missDay = () =>
			{
				days.CurrentDay = 2;
				days.DateOfStartingTaskStreak = DateTime.Now.AddDays(-3);
				days.DateOfMostRecentTaskComplete = DateTime.Now.AddHours(-30);
				days.CheckForStreakReset();
				Assert.True(days.ShowResetStreakPopup);
				Open(UnityEngine.Object.FindObjectOfType<DailyTaskMissedStreak>());
			};
			missDay();
			Assert.Contains("继续你的每日连胜", game.Show());
			PlayerData.Gems = GameData.GemsToSpend = 7;
			game.Do("tap DailyTaskMissedStreak.SpendGem", "wait 1");
			Assert.Equal((2, 2, false, true), (PlayerData.Gems, days.CurrentDay, days.ShowResetStreakPopup, days.WordAvailable));
			Assert.Equal("menus: MenuMain2", game.Menus());
			// Too few gems: the not-enough-gems menu asks for the rest; closing gives the streak up.
			missDay();
			game.Do("tap DailyTaskMissedStreak.SpendGem", "wait 1");
			Assert.True(NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing());
			Assert.Equal((2, 3), (days.CurrentDay, NMenuManager.Manager.m_MenuNotEnoughGems.GemsNeeded));
			game.Do("tap MenuNotEnoughGems.CloseButton", "wait 1", "tap DailyTaskMissedStreak.Close", "wait 1");
			Assert.Equal((2, 0, false), (PlayerData.Gems, days.CurrentDay, days.ShowResetStreakPopup));
			Assert.Equal("menus: MenuMain2", game.Menus());
		}
	}

	static void SetField(object owner, string name, object value)
	{
		owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(owner, value);
	}

	[Fact]
	public void WidgetsDoTheirPartInTheFrameLoop()
	{
		using (var game = ReturningPlayer())
		{
			// Mission badges: each listed level has its badge, any other shows "more coming soon".
			var badges = Create<MissionBadges>();
			GameObject star = new GameObject("star"), cup = new GameObject("cup");
			badges.AllBadges = new[] { new MissionBadges.Badge { LevelsShownAt = new[] { 1, 2 }, BadgeIcon = star }, new MissionBadges.Badge { LevelsShownAt = new[] { 5 }, BadgeIcon = cup } };
			game.Do("wait 0.1");
			Assert.Same(badges, MissionBadges.Instance);
			Assert.Equal(new[] { star, cup, badges.MoreComingSoon }, new[] { 2, 5, 3 }.Select(MissionBadges.Instance.GetBadgeAtLevel));

			// Navigation dots: the page's dot is taller and filled; scrolling moves it, wrapping round.
			var scroll = new GameObject("scroll").AddComponent<ScrollLoop>();
			Func<System.Collections.Generic.List<NavigationDots>> makeDots = () => Enumerable.Range(0, 3).Select(i =>
			{
				var go = new GameObject("dot" + i);
				go.SetActive(false);
				go.AddComponent<RectTransform>().sizeDelta = new Vector2(40f, 50f);
				var dot = go.AddComponent<NavigationDots>();
				SetField(dot, "innerDot", new GameObject("inner" + i));
				SetField(dot, "scrollLoop", scroll);
				go.SetActive(true);
				return dot;
			}).ToList();
			var dots = makeDots();
			Func<string> heights = () => string.Join(",", dots.Select(d => d.GetComponent<RectTransform>().sizeDelta.y + (((GameObject)Program.Member(d, "innerDot")).activeSelf ? "*" : "")));
			Assert.Equal("60*,50,50", heights());
			scroll.OnScrollRight();
			Assert.Equal("50,60*,50", heights());
			scroll.OnScrollLeft();
			scroll.OnScrollLeft();
			Assert.Equal("50,50,60*", heights());
			// The dots go with their scene; those of the next one start afresh on their own scroller.
			dots.ForEach(d => UnityEngine.Object.Destroy(d.gameObject));
			game.Do("wait 0.1");
			scroll = new GameObject("scroll").AddComponent<ScrollLoop>();
			dots = makeDots();
			scroll.OnScrollRight();
			Assert.Equal("50,60*,50", heights());

			// The image looper shows its sprites in turn, one a second.
			var looperGo = new GameObject("looper");
			looperGo.SetActive(false);
			var image = looperGo.AddComponent<UnityEngine.UI.Image>();
			var sprites = new[] { new Sprite(), new Sprite() };
			SetField(looperGo.AddComponent<ImageLooper>(), "sprites", sprites);
			looperGo.SetActive(true);
			game.Do("wait 0.5");
			Assert.Same(sprites[0], image.sprite);
			game.Do("wait 1");
			Assert.Same(sprites[1], image.sprite);

			// Expanding panels: a tap grows a panel from 140 to 270 and hides its object; another panel's tap shrinks it back.
			var drop = Create<ExpandDropManager>();
			var panels = Enumerable.Range(0, 2).Select(i =>
			{
				var go = new GameObject("panel" + i);
				go.AddComponent<RectTransform>().sizeDelta = new Vector2(300f, 140f);
				go.transform.parent = drop.transform;
				var panel = go.AddComponent<PanelExpand>();
				panel.expandButton = go.AddComponent<UnityEngine.UI.Button>();
				panel.disableOnExpandObject = new GameObject("more" + i);
				return panel;
			}).ToList();
			game.Do("wait 0.1");
			panels[0].expandButton.onClick.Invoke();
			game.Do("wait 0.3");
			Assert.Equal((270f, true, false), (panels[0].rootRect.sizeDelta.y, panels[0].isExpanded, panels[0].disableOnExpandObject.activeSelf));
			panels[1].expandButton.onClick.Invoke();
			game.Do("wait 0.3");
			Assert.Equal((140f, false, true), (panels[0].rootRect.sizeDelta.y, panels[0].isExpanded, panels[0].disableOnExpandObject.activeSelf));
			Assert.Equal((270f, true), (panels[1].rootRect.sizeDelta.y, panels[1].isExpanded));

			// The NGUI root is fixed at 1133 high.
			Assert.Equal(1133, new GameObject("ui").AddComponent<NGUIResolutionManager>().GetComponent<UIRoot>().manualHeight);

			// A billboard turns its face (its up axis) to the camera every frame.
			var board = new GameObject("board").AddComponent<BillboardPlane>();
			board.transform.position = Camera.main.transform.position + new Vector3(3f, 1f, 10f);
			game.Do("wait 0.1");
			Assert.Equal(1f, Vector3.Dot(board.transform.up, (Camera.main.transform.position - board.transform.position).normalized), 2);

			// A flashing sprite shows one of its objects at a time, the next every half second.
			var flash = Create<FlashSprite>();
			game.Do("wait 0.1");
			Func<int> shown = () => Array.FindIndex(flash.ButtonsToFlashBetween, b => b.activeSelf);
			Assert.Single(flash.ButtonsToFlashBetween, b => b.activeSelf);
			int first = shown();
			game.Do("wait 0.55");
			Assert.Equal((first + 1) % 4, shown());
			Assert.Single(flash.ButtonsToFlashBetween, b => b.activeSelf);

			// The pinata swings between -4 and 4 degrees.
			var pinata = new GameObject("pinata").AddComponent<PinataSwing>();
			var angles = Enumerable.Range(0, 6).Select(i => { game.Do("wait 0.1"); return Mathf.DeltaAngle(0f, pinata.transform.localEulerAngles.z); }).ToList();
			Assert.All(angles, a => Assert.InRange(a, -4.001f, 4.001f));
			Assert.True(angles.Max() - angles.Min() > 2f);
			// One placed tilted keeps its tilt while it swings.
			var tilted = new GameObject("tilted pinata");
			tilted.transform.localRotation = Quaternion.Euler(10f, 30f, 0f);
			tilted.AddComponent<PinataSwing>();
			game.Do("wait 0.1");
			Assert.Equal(10f, tilted.transform.localEulerAngles.x, 1);
			Assert.Equal(30f, tilted.transform.localEulerAngles.y, 1);

			// Animation speed: clips stop while the game is paused and run again after.
			new GameObject("speeds").AddComponent<AnimationSpeedController>();
			var animated = new GameObject("animated");
			animated.AddComponent<Animation>();
			animated.SetActive(false);
			animated.AddComponent<AnimationSpeed>().ClipNames = new[] { "Spin" };
			animated.SetActive(true);
			game.Do("tap MenuMonthlyPopup.CloseButton", "wait 1", "tap MenuMain2.TapToPlay", "wait 1");
			Assert.Equal(GameState.Pause, GameData.GameState);
			Assert.Equal(0f, animated.GetComponent<Animation>()["Spin"].speed);
			game.Do("tap NMenuManager.continueBtn", "wait 3");
			Assert.Equal(GameState.Playing, GameData.GameState);
			Assert.Equal(GameData.UpdateTimeMultiplier, animated.GetComponent<Animation>()["Spin"].speed);
		}
	}

	static object Call(object owner, string method, params object[] args)
	{
		return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(owner, args);
	}

	[Fact]
	public void TrackAndEditorPartsDoTheirPart()
	{
		using (var game = new TestGame())
		{
			// A no-jump zone covers the points within its radius while it is active.
			var zone = new GameObject("zone").AddComponent<NoJumpZone>();
			zone.transform.position = new Vector3(0f, 0f, 500f);
			zone.Radius = 2f;
			game.Do("wait 0.1");
			Assert.True(NoJumpZone.IsInNoJumpZone(new Vector3(1f, 0f, 501f)));
			Assert.False(NoJumpZone.IsInNoJumpZone(new Vector3(0f, 0f, 502f)));
			zone.gameObject.SetActive(false);
			Assert.False(NoJumpZone.IsInNoJumpZone(new Vector3(1f, 0f, 501f)));

			// An obstacle's override puts back its default crash animation and sounds.
			var over = new GameObject("obstacle").AddComponent<ObstacleOverride>();
			over.DefaultAnimationToPlay = AGObstacleDefinition.AnimationType.HIT_BANANA;
			over.animationToPlay = AGObstacleDefinition.AnimationType.SWIM;
			over.ResetAnimationToDefault();
			Assert.Equal(AGObstacleDefinition.AnimationType.HIT_BANANA, over.animationToPlay);

			// The editor's gizmo pass keeps a cell's collision areas in range and draws them yellow.
			var cell = new GameObject("cell").AddComponent<CellCollisionManager>();
			cell.CollisionAreas = new[] { new CellCollisionArea { LengthStart = -1f, LengthEnd = 2f, LeanStart = -3f, LeanEnd = 3f } };
			cell.OnDrawGizmos();
			CellCollisionArea area = cell.CollisionAreas[0];
			Assert.Equal((0f, 1f, -1.5f, 1.5f, new Color(1f, 1f, 0f)), (area.LengthStart, area.LengthEnd, area.LeanStart, area.LeanEnd, area.color));

			// A trigger entered is logged, as the physics engine would report it.
			var log = new System.IO.StringWriter();
			var console = Console.Out;
			Console.SetOut(log);
			Call(new GameObject("trigger").AddComponent<TriggerCollisions>(), "OnTriggerEnter", new GameObject("rider").AddComponent<BoxCollider>());
			Console.SetOut(console);
			Assert.Contains("HIT SOMETHING", log.ToString());

			// The blood filter switches itself off where image effects are not supported; a render still fills its material.
			var blood = Camera.main.gameObject.AddComponent<CameraFilterPack_AAA_Blood>();
			game.Do("wait 0.1");
			Assert.False(blood.enabled);
			Call(blood, "OnRenderImage", new RenderTexture(16, 16, 0), new RenderTexture(16, 16, 0));
			Assert.Equal(blood.Broken_Big, ((Material)Program.Member(blood, "SCMaterial")).GetFloat("_Value5"));

			// The immediate-mode texture control is placed in its parent rect by its anchor.
			var texture = new GUITextureControl(new Texture2D(4, 4), new Rect(10f, 20f, 40f, 30f), AVScaleType.None, new Vector2(0.5f, 0.5f));
			texture.OnUpdate(new Rect(0f, 0f, 100f, 100f));
			texture.OnDraw(new Rect(0f, 0f, 100f, 100f));
			Assert.Equal(new Rect(40f, 55f, 40f, 30f), (Rect)Program.Member(texture, "m_DrawRectangle"));

			// An untouched editor field keeps the caller's value; the base menu manager's screens all throw.
			string text = "2.5";
			Assert.Equal(7f, EditorGUIWidget.FloatArea("Speed", ref text, 7f));
			Assert.Throws<NotImplementedException>(() => new GameObject("menus").AddComponent<IMenuManager>().DisplayMainMenu());
		}
	}

	/// <summary>
	/// What an attract-mode scene does for the self-playing rider: each playing frame, the runner's own update with the
	/// bot in the rider's place (csGranRun.Update, whose rider field only takes the player's GamePlayer).
	/// </summary>
	class BotScene : MonoBehaviour
	{
		public GamePlayerAI Bot;

		void Update()
		{
			csGranRun run = csGranRun.Instance;
			if (GameData.GameState == GameState.Playing)
			{
				run.m_CoinManager.OnUpdate();
				Bot.OnUpdate();
				foreach (stCell cell in (System.Collections.IList)Program.Member(run, "m_cells"))
				{
					cell.OnUpdate();
				}
				AGTrashDumperManager.OnUpdate();
				Call(run, "CreateNewCellsIfNeeded", false);
			}
		}
	}

	[Fact]
	public void TheBotPlaysARunByItself()
	{
		using (var game = ReturningPlayer(true))
		{
			// A run starts; then the bot takes the rider's place.
			game.Do("tap MenuMonthlyPopup.CloseButton", "wait 1", "tap MenuMain2.TapToPlay", "wait 1", "tap NMenuManager.continueBtn", "wait 3");
			Assert.Equal(GameState.Playing, GameData.GameState);
			csGranRun.Instance.enabled = false;
			var bot = Create<GamePlayerAI>();
			game.Do("wait 0.1");
			bot.CreatePlayer();
			new GameObject("bot scene").AddComponent<BotScene>().Bot = bot;
			// Nobody touches the screen: the bot rides on and takes its own lane changes.
			float z = bot.PlayerTransform.position.z;
			var lanes = new System.Collections.Generic.HashSet<float>();
			for (int i = 0; i < 20; i++)
			{
				game.Do("wait 0.5");
				lanes.Add(Mathf.Round(bot.PlayerTransform.position.x * 10f) / 10f);
			}
			Assert.True(bot.PlayerTransform.position.z - z > 100f);
			Assert.True((float)Program.Member(bot, "timeLastMoveMade") > 0f);
			Assert.Contains(lanes, x => Math.Abs(x) == 1.5f);
		}
	}
}
