using System.Linq;
using UnityEngine;
using Xunit;

public class EndOfRunTests
{
	static string Top()
	{
		return NMenuManager.Manager.MenuStack.Peek().GetType().Name;
	}

	/// <summary>Plays on until that menu tops the stack (a crash, an end of run), then lets it open.</summary>
	static void Until(TestGame game, string menu)
	{
		for (int i = 0; i < 240 && Top() != menu; i++)
		{
			game.Do("wait 0.5");
		}
		Assert.True(menu == Top(), game.Show());
		game.Do("wait 0.5");
	}

	/// <summary>A returning player (tutorial done) with that many gems launches the game and starts a run.</summary>
	static TestGame Start(int gems)
	{
		var game = new TestGame();
		PlayerData.PlayedBefore = true;
		PlayerData.CompletedTutorial = true;
		PlayerData.Gems = gems;
		game.Relaunch();
		game.Do("wait 1", "tap MenuMonthlyPopup.CloseButton", "wait 1", "tap MenuMain2.TapToPlay", "wait 1", "tap NMenuManager.continueBtn");
		return game;
	}

	[Fact]
	public void CrashOffersAFreeReviveThenGemRevivesAtDoublingCostsAndTooFewGemsEndTheRunOnce()
	{
		using (TestGame game = Start(1))
		{
			var rez = Object.FindObjectOfType<MenuResurrection>();
			Until(game, "MenuResurrection");
			Assert.True(rez.TutorialButton.activeSelf);
			Assert.False(rez.GemButton.activeSelf);
			// The first revive is free and waits for its tap.
			game.Do("wait 10", "tap MenuResurrection.ButtonSaveMe", "tap MenuResurrection.ButtonTutorial", "wait 1");
			Assert.Equal("MenuPlay", Top());
			Assert.Equal(GameState.Playing, GameData.GameState);
			Assert.Equal(1, PlayerData.Gems);
			Until(game, "MenuResurrection");
			Assert.Equal("1", rez.GemsCostTextFront.text);
			game.Do("tap MenuResurrection.ButtonSaveMe", "wait 1");
			Assert.Equal("MenuPlay", Top());
			Assert.Equal(0, PlayerData.Gems);
			Until(game, "MenuResurrection");
			Assert.Equal("2", rez.GemsCostTextFront.text);
			// Too few gems: the panel, then its shop; the countdown waits meanwhile, and the back key closes both.
			game.Do("tap MenuResurrection.ButtonSaveMe", "tap MenuNotEnoughGems.GetGemsButton", "wait 5");
			Assert.Equal("MenuShop", Top());
			Assert.Equal(GameState.Playing, GameData.GameState);
			game.Do("key Escape", "wait 1");
			Assert.Equal("MenuResurrection", Top());
			Assert.False(NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing());
			game.Do("tap MenuResurrection.TapToSkip", "wait 1");
			Assert.Equal(GameState.Death, GameData.GameState);
			Assert.Equal("MenuHighScore", Top());
			// The run ended once: its coins are banked once.
			Assert.Equal(GameData.CoinsCollectedOnRun, PlayerData.Coins);
			Assert.Equal(1, PlayerData.SavedNumberOfRuns);
		}
	}

	[Fact]
	public void EndOfRunKeepsTheBestScoreLeadsThroughItsScreensAndRunsAgainOrGoesHome()
	{
		using (TestGame game = Start(10))
		{
			// The back key skips the offer: the first run ends on a new best score.
			Until(game, "MenuResurrection");
			game.Do("key Escape", "wait 1");
			Assert.Equal(GameState.Death, GameData.GameState);
			Assert.Equal("MenuHighScore", Top());
			int best = (int)GameData.ScoreThisRun;
			int coins = GameData.CoinsCollectedOnRun;
			Assert.True(best > 0);
			Assert.Equal(best, (int)PlayerData.BestScore);
			Assert.Equal(best.ToString(), Object.FindObjectOfType<MenuHighScore>().HighScore.text);
			game.Do("tap MenuHighScore.TapToContinue", "wait 1");
			Assert.Equal("MenuDeath", Top());
			game.Do("tap MenuDeath.RunAgainButton", "wait 1");
			Assert.Equal("MenuPlay", Top());
			Assert.Equal(GameState.Playing, GameData.GameState);
			// The second run takes a mystery box (set as the pickup sets it) and completes "play 2 runs".
			GameData.GotMysteryBoxThisRun = true;
			Until(game, "MenuResurrection");
			game.Do("key Escape", "wait 1");
			Assert.Equal(new[] { "MenuMysteryCard", "MenuMissionsComplete", "MenuMain2" }, NMenuManager.Manager.MenuStack.Select(m => m.GetType().Name));
			Assert.Equal(coins + GameData.CoinsCollectedOnRun, PlayerData.Coins);
			game.Do("wait 2", "tap MenuMysteryCard.CardButton0", "wait 2", "tap MenuMysteryCard.TapToContinue", "wait 1");
			Assert.Equal("MenuMissionsComplete", Top());
			game.Do("tap MenuMissionsComplete.ContinueButton", "wait 1");
			if (GameData.HitHighscore)
			{
				Assert.Equal("MenuHighScore", Top());
				best = (int)GameData.ScoreThisRun;
				game.Do("tap MenuHighScore.TapToContinue", "wait 1");
			}
			Assert.Equal("MenuDeath", Top());
			game.Do("tap MenuDeath.MainMenuButton", "wait 1");
			Assert.Equal("MenuMain2", Top());
			Assert.Equal(GameState.MainMenu, GameData.GameState);
			Assert.Contains("best=" + best, game.RunHost("show"));
		}
	}
}
