using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The session: launch, settings, the quit prompt, pause and resume, the save, reminders and ads.</summary>
public class SessionTests
{
	/// <summary>A new player's first run, left through the pause menu: the main menu (MenuMain2) is on top.</summary>
	static void ToMainMenu(TestGame game)
	{
		game.Do("tap MenuMain.BoyButton", "wait 1", "tap NMenuManager.continueBtn", "wait 3", "focus off", "focus on",
			"tap MenuPause.MainMenuButton", "wait 1", "tap MenuMonthlyPopup.CloseButton", "wait 1");
		Assert.StartsWith("menus: MenuMain2\n", game.Show().Replace("\r", ""));
	}

	[Fact]
	public void LaunchOpensTheRiderPickForANewPlayerAndTheMainMenuWithItsLoadingBarForAReturningOne()
	{
		using (var game = new TestGame())
		{
			string first = game.RunHost("show", "wait 11", "tap MenuMain.BoyButton", "wait 1").Replace("\r", "");
			Assert.Contains("menus: MenuMain\n", first);
			string next = game.RunHost("show", "wait 11").Replace("\r", "");
			Assert.Contains("menus: MenuMain2\n", next);
			// The loading bar starts the plug-ins one by one while it fills.
			Assert.Contains("pluginsLoaded? False", next);
			Assert.Contains("[Game services] Create", next);
		}
	}

	[Fact]
	public void SettingsChangeAreSavedAndAreBackAfterARestart()
	{
		using (var game = new TestGame())
		{
			ToMainMenu(game);
			game.Do("tap MenuMain2.Settings", "wait 1", "tap MenuOptions.SensitivityUpButton", "tap MenuOptions.MusicButton",
				"tap MenuOptions.SoundButton", "tap MenuOptions.BackButton", "wait 1");
			Assert.Equal(0f, GameData.OptionMusicVolume);
			string host = game.RunHost("wait 11", "tap MenuMain2.Settings", "wait 1", "show");
			Assert.Contains("SensitivityText: 灵敏度 0.6", host);
			Assert.Contains("MusicText: 音乐 关", host);
			Assert.Contains("SoundText: 音效 关", host);
		}
	}

	[Fact]
	public void TapToPlayFadesOutForSettingsAndIsBackWhenTheMenuReturns()
	{
		using (var game = new TestGame())
		{
			// Tap to Play's art, as a widget whose alpha the menus' hide fades out.
			UIWidget first = UnityEngine.Object.FindObjectOfType<MenuMain>().TapToPlayObject.AddComponent<UIWidget>();
			game.Do("wait 11", "tap MenuMain.Settings", "wait 1");
			Assert.Equal(0f, first.color.a);
			game.Do("tap MenuOptions.BackButton", "wait 1");
			Assert.Equal(1f, first.color.a);
			ToMainMenu(game);
			UIWidget second = UnityEngine.Object.FindObjectOfType<MenuMain2>().TapToPlayObject.AddComponent<UIWidget>();
			game.Do("tap MenuMain2.Settings", "wait 1", "tap MenuOptions.BackButton", "wait 1");
			Assert.Equal(1f, second.color.a);
		}
	}

	[Fact]
	public void BackKeyOnTheMainMenuAsksNoStaysYesReopensTheMenuWithItsLoadingBar()
	{
		using (var game = new TestGame())
		{
			ToMainMenu(game);
			game.Do("key Escape");
			Assert.Contains("Title: Are You Sure?", game.Show());
			game.Do("tap AVMsgBoxDialog.NoButton", "wait 1");
			Assert.False(AVMsgBox.IsShowingDialog());
			Assert.StartsWith("menus: MenuMain2\n", game.Show().Replace("\r", ""));
			// YES does not quit (no Application.Quit in the code): the menu slides out and opens again, with its bar.
			game.Do("key Escape", "tap AVMsgBoxDialog.YesButton", "wait 1");
			Assert.False(EngineLoop.QuitRequested);
			Assert.Single(NMenuManager.Manager.MenuStack);
			MenuMain2 menu = UnityEngine.Object.FindObjectOfType<MenuMain2>();
			Assert.True(menu.IsPanelShowing());
			Assert.True(menu.Preloader.activeInHierarchy);
		}
	}

	[Fact]
	public void PauseButtonAndFocusLossOpenThePauseMenuAndResumeCountsDownBeforePlay()
	{
		using (var game = new TestGame())
		{
			game.Do("tap MenuMain.BoyButton", "wait 1", "tap NMenuManager.continueBtn", "wait 8", "tap MenuPlay.PauseButton");
			Assert.StartsWith("menus: MenuPause < MenuPlay", game.Show());
			Assert.Equal(GameState.Pause, GameData.GameState);
			game.Do("tap MenuPause.ResumeButton");
			Assert.Contains("ResumeCountdownLabel: 3", game.Show());
			game.Do("wait 0.7");
			Assert.Contains("ResumeCountdownLabel: 2", game.Show());
			game.Do("wait 0.7");
			Assert.Contains("ResumeCountdownLabel: 1", game.Show());
			Assert.Equal(GameState.Pause, GameData.GameState);
			game.Do("wait 0.8");
			Assert.Equal(GameState.Playing, GameData.GameState);
			game.Do("focus off");
			Assert.StartsWith("menus: MenuPause < MenuPlay", game.Show());
			game.Do("focus on", "wait 1");
			Assert.Equal(GameState.Pause, GameData.GameState);
		}
	}

	[Fact]
	public void CoinsGemsBestScoreUnlocksAndUpgradesAreTheSameAfterARestart()
	{
		using (var game = new TestGame())
		{
			game.Do("tap MenuMain.BoyButton", "wait 1", "tap NMenuManager.continueBtn", "wait 5");
			// The run ends as after a crash with the revive skipped; it collected 3000 coins more (set here).
			GameData.CoinsCollectedOnRun += 3000;
			BaseGamePlayer.Instance.SendToDeathMenu();
			game.Do("wait 3");
			int coins = PlayerData.Coins, best = (int)PlayerData.BestScore;
			Assert.True(coins >= 3000 && best > 0);
			// Free gems by video (+25) and a magnet upgrade (1000 coins) from the main menu.
			game.Do("tap MenuHighScore.TapToContinue", "wait 2");
			Assert.StartsWith("menus: MenuDeath", game.Show());
			game.Do("tap MenuDeath.MainMenuButton", "wait 1", "tap MenuMonthlyPopup.CloseButton", "wait 1", "tap MenuMain2.FreeStuff",
				"tap AVMsgBoxDialog.OkButton", "tap MenuMain2.Shop", "wait 1");
			UnityEngine.Object.FindObjectOfType<MenuShop>().PowerupItems[0].BuyButton.SimulateClick();
			Assert.Equal(1, PlayerData.Magnet);
			string host = game.RunHost("wait 11", "show", "tap MenuMain2.Shop", "wait 1", "show", "tap MenuShop.Back", "wait 1",
				"tap MenuMain2.Characters", "wait 1", "show");
			Assert.Contains("bank coins=" + (coins - 1000) + " gems=35 best=" + best, host);
			Assert.Contains("LevelText: 等级: 1", host);
			Assert.Contains("StatusText: 已选择", host);
			Assert.True(CharacterData.GetDataForID(0).IsUnlocked() && BikeData.GetDataForID(0).IsUnlocked);
		}
	}

	[Fact]
	public void GoingToTheBackgroundSchedulesTheWeekendAndWeekdayReminders()
	{
		using (var game = new TestGame())
		{
			game.Do("focus off");
			var notes = PluginInterface.NativeInstance.Notifications;
			var weekend = notes.Where(n => n.Id < 10).ToList();
			var weekday = notes.Where(n => n.Id >= 20).ToList();
			Assert.Equal(10, weekend.Count);
			Assert.All(weekend, n => Assert.Equal(n.Id < 5 ? DayOfWeek.Saturday : DayOfWeek.Sunday, n.Time.DayOfWeek));
			Assert.All(weekend, n => Assert.Equal(new TimeSpan(12, 5, 0), n.Time.TimeOfDay));
			Assert.NotEmpty(weekday);
			Assert.All(weekday, n => Assert.True(n.Time.DayOfWeek != DayOfWeek.Saturday && n.Time.DayOfWeek != DayOfWeek.Sunday && n.Time > DateTime.Now));
			Assert.Equal(notes.Count, weekend.Count + weekday.Count);
			// Coming back rebuilds the same set, no more.
			game.Do("focus on");
			Assert.Equal(weekend.Count + weekday.Count, PluginInterface.NativeInstance.Notifications.Count);
			// Each body is drawn from all seven texts, the last one included.
			var bodies = new System.Collections.Generic.HashSet<string>();
			for (int i = 0; i < 10; i++)
			{
				game.Do("focus off", "focus on");
				bodies.UnionWith(PluginInterface.NativeInstance.Notifications.Select(n => n.Contents));
			}
			Assert.Equal(7, bodies.Count);
		}
	}

	[Fact]
	public void PauseShowsTheBigNativeAdResumeTheBannerThePauseButtonAnInterstitialAndTheMainMenuOneAfterARun()
	{
		using (var game = new TestGame())
		{
			string log = TestGame.Logged(() => game.Do("tap MenuMain.BoyButton", "wait 1"));
			Assert.Contains("[Ad SDK] ShowBigNativeBottom", log);
			log = TestGame.Logged(() => game.Do("tap NMenuManager.continueBtn"));
			Assert.Contains("[Ad SDK] CloseBigNative", log);
			Assert.Contains("[Ad SDK] ShowBannerBottom", log);
			log = TestGame.Logged(() => game.Do("wait 8", "tap MenuPlay.PauseButton"));
			Assert.Contains("[Ad SDK 2] ShowInterstitial", log);
			log = TestGame.Logged(() => game.Do("tap MenuPause.MainMenuButton", "wait 1"));
			Assert.Contains("[Ads] ShowIntersitial", log);
			// Once per run: the next show of the main menu has none.
			log = TestGame.Logged(() => game.Do("tap MenuMonthlyPopup.CloseButton", "wait 1"));
			Assert.DoesNotContain("ShowIntersitial", log);
		}
	}

	[Fact]
	public void AdWrappersKeepTheirGapsBetweenAds()
	{
		using (var game = new TestGame())
		{
			RuntimePlatform platform = Application.platform;
			Application.platform = RuntimePlatform.Android;
			try
			{
				// Ersansan: an interstitial at once, then none for 60 s; no full video in the first 60 s.
				string log = TestGame.Logged(() => { Ersansan.ShowInterstitial(); Ersansan.ShowInterstitial(); });
				Assert.Single(log.Split('\n'), l => l.Contains("AndroidJava"));
				Assert.Contains("showInterstitialAd()", log);
				// Momoyu: one interstitial, of one of its two kinds, then none for 300 s.
				CytarenSdk.Instance.CurrentSdkType = AdSdkType.MOMOYU;
				log = TestGame.Logged(() => { Momoyu.ShowInterstitial(); Momoyu.ShowInterstitial(); });
				Assert.Single(log.Split('\n'), l => l.Contains("AndroidJava"));
				// MengGongChang: no full video in the first 30 s, then at most one in 30 s.
				CytarenSdk.Instance.CurrentSdkType = AdSdkType.MGC;
				log = TestGame.Logged(() => { MengGongChang.PlayFullVideoTime(); game.Do("wait 31"); MengGongChang.PlayFullVideoTime(); MengGongChang.PlayFullVideoTime(); });
				Assert.Single(log.Split('\n'), l => l.Contains("playFullVideo()"));
			}
			finally
			{
				Application.platform = platform;
			}
		}
	}
}
