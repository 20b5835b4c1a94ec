/*
 * Drives the game through TestGame to check the engagement systems: mystery cards bought with
 * coins or opened by video, rider tokens, the card tables' odds, the daily word and its streak,
 * daily events, the tryout hour, mission stars and award tiers. Most tests start from
 * ReturningPlayer, whose callback writes saved values between a first launch and a relaunch, so
 * the restarted game loads them as its save. DaysPass and CollectWord then shift the daily word's
 * saved dates and fill its letters. Random.InitState seeds set just before a card tap fix which
 * reward is drawn.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class EngagementTests
{
	/// <summary>A player back after a first run: the main menu, its loading done and the what's-new popup closed.</summary>
	static TestGame ReturningPlayer(int coins = 0, Action saved = null)
	{
		var game = new TestGame();
		game.Do("tap MenuMain.BoyButton", "wait 1");
		PlayerData.Coins = coins; // the coins saved from earlier runs
		saved?.Invoke();
		game.Relaunch();
		game.Do("wait 11", "tap MenuMonthlyPopup.CloseButton", "wait 1");
		return game;
	}

	/// <summary>Moves the daily word's saved dates back, as if the player came back that much later.</summary>
	static void DaysPass(TestGame game, double days)
	{
		foreach (string key in new[] { "StartingDate", "LastWordDate", "TimeOfLastCheck" })
		{
			// Fails at once and names the key if one of the three dates was never saved.
			Assert.True(PlayerPrefs.HasKey(key), key + " is saved");
			// Example with days = 1: a date saved as noon on the 10th becomes 11:59:40 on the 9th.
			// The extra 20 seconds put the elapsed time just past a whole day rather than exactly
			// on it. Reading and writing with the invariant culture keeps the stored format the
			// same whatever region is set.
			DateTime date = DateTime.Parse(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture).AddDays(-days).AddSeconds(-20);
			PlayerPrefs.SetString(key, date.ToString(CultureInfo.InvariantCulture));
		}
		// The managers only read the shifted dates when the game starts again.
		game.Relaunch();
	}

	static void CollectWord()
	{
		// WordAvailable is checked on each pass, so the loop ends either when the letter count
		// reaches the word's length or when the manager stops offering the word.
		while (DailyTaskManager.Manager.WordAvailable && DailyTaskManager.Manager.GetNumLettersCollected() < DailyTaskManager.Manager.GetCurrentWord().Length)
		{
			DailyTaskManager.Manager.AwardLetter(); // what picking up a letter does
		}
	}

	[Fact]
	public void MysteryCardBoughtForCoinsPaysItsRewardAndTheVideoDoublesIt()
	{
		using (var game = ReturningPlayer(600))
		{
			// Starting from 600 coins, the 100 left below show that the card cost 500.
			game.Do("tap MenuMain2.MysteryCards", "wait 1", "tap MenuMysteryCardPopup.BuyNow", "wait 2");
			Assert.Equal("menus: MenuMysteryCard < MenuMysteryCardPopup < MenuMain2", game.Menus());
			Assert.Equal(100, PlayerData.Coins);
			int helmets = PlayerData.Helmet;
			// The seed is set right before the tap, so the draw made by CardButton0 comes from a
			// known sequence.
			UnityEngine.Random.InitState(9); // the card draw gives 2 helmets
			game.Do("tap MenuMysteryCard.CardButton0", "wait 1.5");
			Assert.Equal(helmets + 2, PlayerData.Helmet);
			// After the video dialog's OK, DoubleReward grants the same reward again, so 2 helmets
			// become 4 over the starting count, and the card menu closes back to the popup.
			game.Do("tap MenuMysteryCard.DoubleReward", "wait 1", "tap AVMsgBoxDialog.OkButton", "wait 1");
			Assert.Equal(helmets + 4, PlayerData.Helmet);
			Assert.Equal("menus: MenuMysteryCardPopup < MenuMain2", game.Menus());
			game.Do("tap MenuMysteryCardPopup.BuyNow", "wait 1");
			// With 100 coins the 500-coin card can't be bought, so the shop opens instead and the
			// purse is left unchanged.
			Assert.Equal("menus: MenuShop < MenuMain2", game.Menus()); // 100 coins are too few
			Assert.Equal(100, PlayerData.Coins);
		}
	}

	[Fact]
	public void TheTokenThatFillsASetUnlocksItsRiderAndOpensTheUnlockScreenOnce()
	{
		// 48 saved tokens, plus 1 from the draw, make the 49 asserted below. Doubling adds the
		// 50th, which fills the set and unlocks rider 11.
		using (var game = ReturningPlayer(0, () => new CoreyToken().CurrentTokens = 48))
		{
			game.Do("tap MenuMain2.MysteryCards", "wait 1", "tap MenuMysteryCardPopup.VideoButton", "wait 2");
			UnityEngine.Random.InitState(0); // the card draw gives a Corey token
			game.Do("tap MenuMysteryCard.CardButton1", "wait 1.5");
			Assert.Equal(49, new CoreyToken().CurrentTokens);
			Assert.False(CharacterData.GetDataForID(11).IsUnlocked());
			game.Do("tap MenuMysteryCard.DoubleReward", "wait 1", "tap AVMsgBoxDialog.OkButton", "wait 1");
			Assert.True(CharacterData.GetDataForID(11).IsUnlocked());
			// Once the set is full its token can no longer be received, which is what the card
			// tables check before dealing it.
			Assert.False(new CoreyToken().CanReceive);
			string show = game.Show();
			Assert.StartsWith("menus: MenuCardCharacterUnlock < MenuMysteryCardPopup < MenuMain2", show);
			Assert.Contains("NameText: " + CharacterData.GetDataForID(11).Name, show);
			game.Do("tap MenuCardCharacterUnlock.ContinueButton", "wait 1");
			Assert.Equal("menus: MenuMysteryCardPopup < MenuMain2", game.Menus());
			game.Do("tap MenuMysteryCardPopup.VideoButton", "wait 2");
			// The same seed gives the same draw, but with Corey's set full the token goes to
			// another set, so Corey stays at 50 and the unlock screen does not open again.
			UnityEngine.Random.InitState(0); // the same draw: a token, now one of the others
			game.Do("tap MenuMysteryCard.CardButton1", "wait 1.5", "tap MenuMysteryCard.DoubleReward", "wait 1", "tap AVMsgBoxDialog.OkButton", "wait 1");
			Assert.Equal(50, new CoreyToken().CurrentTokens);
			Assert.Equal("menus: MenuMysteryCardPopup < MenuMain2", game.Menus());
		}
	}

	[Fact]
	public void ATokenCardWithABonusPaysItsWholeCountAndTheVideoDoublesIt()
	{
		using (var game = ReturningPlayer())
		{
			// TokenMod is static and is set before the card opens: the one base token plus 1 gives
			// the 2 asserted, and doubling makes it 4.
			MenuMysteryCard.TokenMod = 1; // one token more a card
			game.Do("tap MenuMain2.MysteryCards", "wait 1", "tap MenuMysteryCardPopup.VideoButton", "wait 2");
			UnityEngine.Random.InitState(0); // the card draw gives a Corey token
			game.Do("tap MenuMysteryCard.CardButton1", "wait 1.5");
			Assert.Equal(2, new CoreyToken().CurrentTokens);
			game.Do("tap MenuMysteryCard.DoubleReward", "wait 1");
			Assert.Contains("Message: 祝贺你赢得了 2 科里卡片!", game.Show());
			Assert.Equal(4, new CoreyToken().CurrentTokens);
		}
	}

	[Fact]
	public void CardTablesDealTokensOnlyWhileOneCanBeReceivedAndNeverTheSeasonalOnes()
	{
		using (new TestGame())
		{
			var cards = new CardRewardsManager();
			UnityEngine.Random.InitState(1);
			int tokens = 0, corey = 0;
			// With seed 1, 400 draws at 49.49% should give about 198 token cards, hence the 160 to
			// 240 band. Corey's weight of 100 out of 105 should give about 381 of the 400 token
			// picks, hence 360 to 400.
			for (int i = 0; i < 400; i++)
			{
				tokens += cards.GetRandomCardReward().Reward == CardRewards.RewardType.characterToken ? 1 : 0;
				Tokens token = cards.GetRandomTokenReward().token;
				// Every type from SANTA onward is seasonal, so a pick of any of them fails this
				// check.
				Assert.True(token.Token < Tokens.TokenType.SANTA, token.Token + " has no weight");
				corey += token.Token == Tokens.TokenType.COREY ? 1 : 0;
			}
			Assert.InRange(tokens, 160, 240); // 49.49 of 100
			Assert.InRange(corey, 360, 400); // 100 of 105
			foreach (Tokens token in new Tokens[] { new EricaToken(), new CoreyToken(), new BubblesToken(), new EricaBikeToken(), new CoreyBikeToken(), new BubblesBikeToken(), new SantaToken(), new SkeletonToken(), new CowboyToken() })
			{
				// The six regular sets are marked full and only the seasonal ones can receive. The
				// seasonal ones have no weight, so no token card can come up in the loop below.
				token.CanReceive = token.Token >= Tokens.TokenType.SANTA; // the six sets are full; the seasonal ones weigh nothing here
			}
			for (int i = 0; i < 400; i++)
			{
				Assert.NotEqual(CardRewards.RewardType.characterToken, cards.GetRandomCardReward().Reward);
			}
			// A bonus day raises the jackpot's weight from 0.01 to 0.04 of 100.
			int[] jackpots = new int[2];
			// Pass 0 is an ordinary day and pass 1 a bonus day. Over 100,000 draws, 0.01% expects
			// about 10 jackpots (band 2 to 25) and 0.04% about 40 (band 25 to 70).
			for (int day = 0; day < 2; day++)
			{
				cards.BonusDay = day == 1;
				for (int i = 0; i < 100000; i++)
				{
					jackpots[day] += cards.GetRandomCardReward().Reward == CardRewards.RewardType.coins250k ? 1 : 0;
				}
			}
			Assert.InRange(jackpots[0], 2, 25);
			Assert.InRange(jackpots[1], 25, 70);
		}
	}

	[Fact]
	public void TheFullDailyWordPaysTheDaysPrizeAndTheScreenShowsTheNext()
	{
		// A streak at day 6: six words done, the last one yesterday.
		using (var game = ReturningPlayer(0, () =>
		{
			PlayerPrefs.SetInt("CurrentDay", 6);
			// The extra hour puts the streak's start more than six whole days back.
			PlayerPrefs.SetString("StartingDate", DateTime.Now.AddDays(-6).AddHours(-1).ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.SetString("LastWordDate", DateTime.Now.AddDays(-1).ToString(CultureInfo.InvariantCulture));
		}))
		{
			// Finishing the word moves CurrentDay from 6 to 7 and pays day 7's prize into an empty
			// purse, giving 650 coins.
			CollectWord();
			Assert.Equal(650, PlayerData.Coins); // day 7 of the ladder
			Assert.Equal(7, DailyTaskManager.Manager.CurrentDay);
			Assert.False(DailyTaskManager.Manager.WordAvailable);
			game.Do("tap MenuMain2.Daily", "wait 1", "tap MenuMissions.DailyTaskButton", "wait 1");
			string show = game.Show();
			Assert.StartsWith("menus: MenuDailyTask < MenuMain2", show);
			Assert.Contains("Prize: 赢得 500", show); // day 8 is past the 5 rewards: the last one, 500 gems
			Assert.Contains("Prize: 150000 金币", show); // the fourth reward
		}
	}

	[Fact]
	public void LettersPickedCloseTogetherDropTheirNoticesOneAfterTheOther()
	{
		using (var game = new TestGame())
		{
			game.Do("tap MenuMain.BoyButton", "wait 1", "tap NMenuManager.continueBtn", "wait 3");
			string word = DailyTaskManager.Manager.GetCurrentWord().ToUpper();
			// Two letters are awarded back to back. The play menu shows the first after a second
			// and adds the second only once the first notice has run out, by 4.5 seconds.
			DailyTaskManager.Manager.AwardLetter(); // two letters picked up a moment apart
			DailyTaskManager.Manager.AwardLetter();
			MenuPlay play = UnityEngine.Object.FindObjectOfType<MenuPlay>();
			game.Do("wait 1");
			Assert.Equal(word.Substring(0, 1), play.WordWhite.text);
			game.Do("wait 3.5");
			Assert.Equal(word.Substring(0, 2), play.WordWhite.text);
		}
	}

	[Fact]
	public void StreakIsKeptForADayMissedUntil72HoursAndTheNewDayStartsANewWord()
	{
		using (var game = new TestGame())
		{
			CollectWord();
			game.Do("wait 0.1");
			// Day 1's word is finished, so after one day the streak stays at day 1 and a new word
			// is offered.
			DaysPass(game, 1);
			Assert.Equal(1, DailyTaskManager.Manager.CurrentDay);
			Assert.True(DailyTaskManager.Manager.WordAvailable);
			DailyTaskManager.Manager.AwardLetter();
			DailyTaskManager.Manager.AwardLetter();
			// Saving stores the two letters, so the relaunch in DaysPass finds an unfinished word
			// from the day before.
			DailyTaskManager.Manager.Save(); // as the end of a run saves it
			DaysPass(game, 1); // the word of the day before was left unfinished
			Assert.True(DailyTaskManager.Manager.ShowResetStreakPopup);
			Assert.Equal(1, DailyTaskManager.Manager.CurrentDay);
			Assert.Equal(0, DailyTaskManager.Manager.GetNumLettersCollected());
			// The dates have now been shifted by four days in total since the last finished word,
			// which is past 72 hours: no popup is offered and the streak drops back to day 0.
			DaysPass(game, 2);
			Assert.False(DailyTaskManager.Manager.ShowResetStreakPopup);
			Assert.Equal(0, DailyTaskManager.Manager.CurrentDay);
		}
	}

	[Fact]
	public void TheDailyWordsDatesReadTheSameAfterTheDeviceRegionChanges()
	{
		CultureInfo region = CultureInfo.CurrentCulture;
		try
		{
			// en-US writes the month first and en-GB the day first. A date stored in the device's
			// format would read back with day and month swapped after the switch.
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			using (var game = new TestGame())
			{
				CollectWord();
				DateTime done = DailyTaskManager.Manager.DateOfMostRecentTaskComplete;
				CultureInfo.CurrentCulture = new CultureInfo("en-GB"); // day and month swap places
				game.Relaunch();
				Assert.Equal(1, DailyTaskManager.Manager.CurrentDay);
				// One second of tolerance, because the invariant general format stores whole
				// seconds only.
				Assert.Equal(done, DailyTaskManager.Manager.DateOfMostRecentTaskComplete, TimeSpan.FromSeconds(1));
			}
		}
		finally
		{
			// CurrentCulture belongs to the test thread, so it is put back even when an assertion
			// fails.
			CultureInfo.CurrentCulture = region;
		}
	}

	static string Bonus()
	{
		// Joins the four values a daily event can change, in the order each row of the bonus table
		// is written.
		return GameData.FreeSuperBoosts + " " + GameData.MysteryBoxChanceModifier + " " + CardRewardsManager.Instance.BonusDay + " " + GameData.ExtraJackpot;
	}

	[Fact]
	public void EachDaysEventAppliesItsBonusAndRemovesThePreviousOne()
	{
		using (new TestGame())
		{
			IDailyEvent[] week = { new ManicMonday(), new TerrificTuesday(), new WackyWednesday(), new TryoutThursdays(), new FunkyFriday(), new SupremeSaturday(), new SuperSunday(), new SundaySale() };
			string[] bonus = { "True 0 False 0", "False 30 False 0", "False 0 True 0", "False 0 False 0", "False 30 False 0", "False 0 False 250000", "True 0 False 0", "False 0 False 0" };
			IDailyEvent today = UnityEngine.Object.FindObjectOfType<DailyEventManager>().GetEventForCurrentDay();
			// Start-up has already applied the event for the real current day, so that event's row
			// is found by its type.
			Assert.Equal(bonus[Array.FindIndex(week, e => e.GetType() == today.GetType())], Bonus()); // applied at start
			IDailyEvent previous = today;
			for (int i = 0; i < week.Length; i++)
			{
				// Removing the previous event's bonus first leaves only the new event's change in
				// effect. For example, FunkyFriday's row shows 30 only because Thursday had set
				// nothing.
				previous.RemoveBonus(); // as DailyEventPopup.SetupPopup does
				week[i].InitialSetup();
				previous = week[i];
				Assert.Equal(bonus[i], Bonus());
			}
		}
	}

	[Fact]
	public void TheTryoutHourIsNotUpBeforeItIsTakenAndLastsARestart()
	{
		using (var game = new TestGame())
		{
			var tryout = new TryoutThursdays();
			tryout.InitialSetup();
			Assert.False(TryoutThursdays.TimeUp);
			// The hour starts only here. InitialSetup on a new instance after the relaunch must
			// report neither TimeUp nor HadForAnHour.
			tryout.GetItNow(); // the popup's button
			game.Relaunch();
			new TryoutThursdays().InitialSetup();
			Assert.False(TryoutThursdays.TimeUp);
			Assert.False(TryoutThursdays.HadForAnHour);
		}
	}

	[Fact]
	public void FinishingAMissionSetEarnsAStarThatRaisesTheScoreMultiplier()
	{
		using (var game = ReturningPlayer())
		{
			// These amounts complete the first set, whose progress reads 5 / 5 while the
			// multiplier is still x1. The second PlayGame below finishes the set and earns its
			// star.
			Mission.AddProgressToMissions(MissionType.Jumps, 7f);
			Mission.AddProgressToMissions(MissionType.ChangeLanes, 5f);
			Mission.AddProgressToMissions(MissionType.PlayGame, 1f);
			game.Do("tap MenuMain2.Daily", "wait 1");
			Assert.Contains("Progress: 5 / 5", game.Show());
			Assert.Equal("x1", UnityEngine.Object.FindObjectOfType<MenuMissions>().MultiplierText.text);
			Mission.AddProgressToMissions(MissionType.PlayGame, 1f); // as the end of a second run does
			Assert.True(Mission.CompletedAMission);
			game.Relaunch(); // kept though the end of the run saved the missions before adding it
			game.Do("wait 11", "tap MenuMain2.Daily", "wait 1");
			string show = game.Show();
			Assert.Contains("MultiplierText: x2", show);
			Assert.Contains("Description: 在一次骑行中跑500米", show);
			// The star from the second set raises the multiplier to 2.
			Assert.Equal(2, GameData.ScoreMultipluerNoDouble);
			Assert.True(UnityEngine.Object.FindObjectOfType<MenuMissions>().MissionTab1.Stars[1].activeSelf); // the second set's star
			Mission.AddProgressToMissions(MissionType.RunDistance, 300f);
			Mission.ResetOneRunMissions(); // a run ends short of a one-run goal
			Assert.Equal(0f, Mission.CurrentMissions[2].Progress);
		}
	}

	[Fact]
	public void AnAwardTierNoticesOnceAndCollectingItRaisesTheLevel()
	{
		using (var game = new TestGame())
		{
			AwardManager.Instance.basePanel = UnityEngine.Object.FindObjectOfType<AwardPanel>();
			AwardManager.Instance.SetupAwardPanels(AwardDefinitions.Awards);
			Awards runs = AwardDefinitions.Awards[0];
			// After 24 runs, tier 0's alert flag is still 0. The 25th run sets it, and 475 more
			// (500 in all) set tier 1's flag.
			AwardManager.Instance.AddProgressToAwards(AwardTypes.RunNumberOfTimes, 24f);
			Assert.Equal(0, PlayerPrefs.GetInt(runs.Name + "shownalert0"));
			AwardManager.Instance.AddProgressToAwards(AwardTypes.RunNumberOfTimes, 1f);
			Assert.Equal(1, PlayerPrefs.GetInt(runs.Name + "shownalert0"));
			game.Do("wait 1");
			Assert.Contains(AwardPopdown.Instance.GetComponentsInChildren<tk2dTextMesh>(), label => label.gameObject.name == "title" && label.text == runs.Name);
			AwardManager.Instance.UpdatePanelData(); // as the awards screen does when it opens
			game.Do("tap AwardPanel.collectAward", "wait 0.1");
			Assert.Equal(1, runs.Level);
			AwardManager.Instance.AddProgressToAwards(AwardTypes.RunNumberOfTimes, 475f);
			Assert.Equal(1, PlayerPrefs.GetInt(runs.Name + "shownalert1"));
			// After a restart, progress may come before anything reads the level: the saved tier notices.
			var again = new Awards { Name = runs.Name + "2", Description = runs.Description, conditionsAndRewards = runs.conditionsAndRewards };
			PlayerPrefs.SetInt(again.Name + "level", 1);
			again.Progress = runs.conditionsAndRewards[1].condition;
			Assert.Equal(1, PlayerPrefs.GetInt(again.Name + "shownalert1"));
		}
	}
}
