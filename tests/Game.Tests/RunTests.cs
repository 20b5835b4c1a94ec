using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RunTests
{
	[Fact]
	public void FirstRunStartsFromTheBoyOrGirlMenuAndScoresAfterTheCountdown()
	{
		using (var game = new TestGame())
		{
			Assert.StartsWith("menus: MenuMain\r", game.Show().Replace("\n", "\r"));
			game.Do("tap MenuMain.BoyButton", "wait 1");
			Assert.Equal(GameState.Pause, GameData.GameState);
			game.Do("tap NMenuManager.continueBtn", "wait 5");
			Assert.Equal(GameState.Playing, GameData.GameState);
			Assert.True(GameData.ScoreThisRun > 0);
			Assert.True(GameData.DistanceThisRun > 0);
		}
	}

	// The tutorial's prompts in order; the rider stops at each until its gesture comes (6 s apart is enough).
	static readonly string[] TutorialGestures = { "swipe left", "swipe right", "swipe up", "swipe down", "swipe left", "swipe up", "swipe down", "doubletap" };

	/// <summary>
	/// A player whose tutorial is done: the save gets the two flags the first run leaves, and the game is launched
	/// again on it. The run is started from the main menu and is playing when this returns.
	/// </summary>
	static TestGame ReturningPlayerRunning(System.Action save = null)
	{
		var game = new TestGame();
		PlayerData.PlayedBefore = true;
		PlayerData.CompletedTutorial = true;
		save?.Invoke();
		game.Relaunch();
		game.Do("wait 1", "tap MenuMonthlyPopup.CloseButton", "wait 1", "tap MenuMain2.TapToPlay", "wait 1", "tap NMenuManager.continueBtn", "wait 2.5");
		Assert.Equal(GameState.Playing, GameData.GameState);
		return game;
	}

	static GamePlayer Rider
	{
		get { return BaseGamePlayer.Instance; }
	}

	[Fact]
	public void TutorialWaitsForEachPromptedGestureAndIsMarkedDoneAtItsEnd()
	{
		using (var game = new TestGame())
		{
			game.Do("tap MenuMain.BoyButton", "wait 1", "tap NMenuManager.continueBtn", "wait 8");
			Assert.Equal("向左滑动!", Object.FindObjectOfType<MenuPlay>().tutorialText.text);
			float z = Rider.PlayerTransform.position.z;
			// Only the prompted gesture counts: a right swipe or a jump leaves the rider waiting in the middle lane.
			game.Do("swipe right", "swipe up", "wait 2");
			Assert.Equal(0f, Rider.PlayerTransform.position.x, 2);
			Assert.True(Rider.PlayerTransform.position.z < z + 2f);
			Assert.False(PlayerData.CompletedTutorial);
			foreach (string gesture in TutorialGestures)
			{
				game.Do(gesture, "wait 6");
			}
			game.Do("wait 8");
			Assert.True(PlayerData.CompletedTutorial);
			Assert.Contains(("Tutorial", "Completed", "Completed", 1L), PluginInterface.GoogleAnalyticsInstance.Events);
		}
	}

	[Fact]
	public void SwipesSteerJumpAndSlideADoubleTapWearsAHelmetAndTouchesOnAHillFillTheGlider()
	{
		using (var game = ReturningPlayerRunning())
		{
			// The lanes are 1.5 apart.
			game.Do("swipe right", "wait 0.5");
			Assert.Equal(1.5f, Rider.PlayerTransform.position.x, 1);
			game.Do("swipe up", "wait 0.3");
			Assert.True(Rider.PlayerTransform.position.y > 0.5f);
			game.Do("wait 1.5", "swipe down");
			Assert.True((float)Program.Member(Program.Member(Rider, "playerMovement"), "m_PlayerSlide") > 0.5f);
			int helmets = GameData.HelmetQuantity;
			game.Do("doubletap");
			Assert.Equal(helmets - 1, GameData.HelmetQuantity);
			Assert.True(GameData.HelmetTimeRemaining > 29f);
			// Touches on the flat do nothing; on the way down a hill each adds to the glider's power.
			game.Do("touch", "touch");
			Assert.Equal(0f, GameData.GliderPower);
			GameData.TileForceSpawnList.Add(enCellType.Hill_Down);
			GameData.TileForceSpawnList.Add(enCellType.Hill_Down);
			WaitUntil(game, () => Rider.currentPlayerState == PlayerState.OnHill, 25f);
			game.Do("touch", "wait 0.35", "touch", "wait 0.35", "touch");
			Assert.True(GameData.GliderPower > 0.1f);
			// A slower time multiplier slows the jump clips; back at 1 they run at normal speed again.
			AnimationState jump = ((GameObject)Program.Member(Rider, "m_PlayerObject")).GetComponent<Animation>()[PlayerAnimation.JUMP1];
			Rider.PlayerUpdateTimeMultiplier = 0.5f;
			game.Do("wait 0.1");
			Assert.Equal(0.5f, jump.speed);
			Rider.PlayerUpdateTimeMultiplier = 1f;
			game.Do("wait 0.1");
			Assert.Equal(1f, jump.speed);
		}
	}

	[Fact]
	public void ScoreDistanceAndSpeedGrowOnARoadBuiltAheadThatTurnsFromCityToPark()
	{
		using (var game = ReturningPlayerRunning())
		{
			float score = GameData.ScoreThisRun;
			int distance = GameData.DistanceThisRun;
			float speed = GameData.PlayerRunSpeed;
			// A park gate or tunnel start, when its cell is built, takes the road from the city to the park or back.
			GameData.TileForceSpawnList.Add(enCellType.Park_Gate);
			var seen = new System.Collections.Generic.HashSet<enCellSubTheme>();
			for (int i = 0; i < 40; i++)
			{
				game.Do("wait 0.5");
				seen.Add(GameData.CurrentSubTheme);
			}
			Assert.Contains(enCellSubTheme.Park, seen);
			Assert.Contains(enCellSubTheme.City, seen);
			Assert.True(GameData.ScoreThisRun > score);
			Assert.True(GameData.DistanceThisRun > distance);
			Assert.True(GameData.PlayerRunSpeed > speed);
			// Cells stand ready ahead of the rider.
			Assert.True(csGranRun.Instance.m_cells.Count(c => c.CellModel != null && c.CellPosition.z > Rider.PlayerTransform.position.z) >= 3);
		}
	}

	static int Crashes
	{
		get
		{
			int n;
			PluginInterface.GameServicesInstance.Incremented.TryGetValue("Crash", out n);
			return n;
		}
	}

	static void WaitUntil(TestGame game, System.Func<bool> condition, float seconds)
	{
		for (float t = 0f; t < seconds && !condition(); t += 0.25f)
		{
			game.Do("wait 0.25");
		}
		Assert.True(condition());
	}

	[Fact]
	public void AHelmetAbsorbsOneCrashAndAfterTheNextTheRiderStaysDown()
	{
		using (var game = ReturningPlayerRunning())
		{
			game.Do("doubletap");
			WaitUntil(game, () => Crashes == 1, 60f);
			Assert.NotEqual(PlayerState.Dead, Rider.currentPlayerState);
			Assert.False(((HelmetController)Program.Member(Rider, "helmetController")).IsActive());
			WaitUntil(game, () => Rider.currentPlayerState == PlayerState.Dead, 60f);
			// A fallen rider adds no more score or distance, and crashes no more.
			float score = GameData.ScoreThisRun;
			int distance = GameData.DistanceThisRun;
			game.Do("wait 1.5");
			Assert.Equal(score, GameData.ScoreThisRun);
			Assert.Equal(distance, GameData.DistanceThisRun);
			Assert.Equal(2, Crashes);
		}
	}

	[Fact]
	public void SuperBoostLiftsTheRiderAtTheStartAndABonusBlastRidesOutTheNextCrash()
	{
		// One of each bought in the shop before this run.
		using (var game = ReturningPlayerRunning(() => { PlayerData.SuperBoost = 1; PlayerData.DeathRocket = 1; }))
		{
			// Some weekdays' events make super boosts free; this run pays for its own.
			GameData.FreeSuperBoosts = false;
			game.Do("tap MenuPlay.Powerup1.PowerupButton", "tap MenuPlay.Powerup2.PowerupButton");
			Assert.Equal(0, GameData.SuperBoostQuantity);
			Assert.Equal(0, GameData.DeathRocketQuantity);
			WaitUntil(game, () => Rider.currentPlayerState == PlayerState.BoostHelicopter, 3f);
			game.Do("wait 5");
			Assert.True(GameData.PlayerRunSpeed > 1f);
			WaitUntil(game, () => Rider.currentPlayerState == PlayerState.Running, 8f);
			// The bonus blast: the next crash launches a rocket ride; the rider falls at its end.
			WaitUntil(game, () => Rider.currentPlayerState == PlayerState.DeathRocket, 60f);
			int distance = GameData.DistanceThisRun;
			WaitUntil(game, () => Rider.currentPlayerState == PlayerState.Dead, 20f);
			Assert.True(GameData.DistanceThisRun > distance + 200);
		}
	}

	/// <summary>
	/// Plays on as a player does, until done() holds or the time is up: keeps a helmet on while running and steers
	/// into the lane of the nearest power-up ahead.
	/// </summary>
	static void PlayFor(TestGame game, float seconds, System.Func<bool> done)
	{
		for (float t = 0f; t < seconds && !done(); t += 0.25f)
		{
			if (Rider.currentPlayerState == PlayerState.Running && !((HelmetController)Program.Member(Rider, "helmetController")).IsActive() && GameData.HelmetQuantity > 0)
			{
				game.Do("doubletap");
			}
			float z = Rider.PlayerTransform.position.z;
			PowerUpObject next = csGranRun.Instance.m_cells.SelectMany(c => c.PowerUps).Where(p => p != null && p.mesh.transform.position.z > z).OrderBy(p => p.mesh.transform.position.z).FirstOrDefault();
			if (next != null)
			{
				float dx = next.mesh.transform.position.x - (float)Program.Member(Program.Member(Rider, "playerMovement"), "m_TargetTilt");
				game.Do(dx > 0.75f ? "swipe right" : dx < -0.75f ? "swipe left" : "wait 0");
			}
			game.Do("wait 0.25");
		}
	}

	[Fact]
	public void PowerUpsSpawnOnTheRoadAndEachPickupGivesItsEffect()
	{
		using (var game = ReturningPlayerRunning())
		{
			var kinds = new System.Collections.Generic.HashSet<string>();
			int collected = 0;
			PlayFor(game, 100f, () =>
			{
				if (GameData.PowerupsCollected > collected)
				{
					collected = GameData.PowerupsCollected;
					if (GameData.MagnetTimeRemaining > 0f) kinds.Add("magnet");
					if (GameData.ScoreMultiplierTimeRemaining > 0f && GameData.ScoreMultiplier == 2 * GameData.ScoreMultipluerNoDouble) kinds.Add("score x2");
					if (GameData.DoubleJumpTimeRemaining > 0f && ((PlayerPowerups)Program.Member(Rider, "playerPowerups")).CanDoubleJump) kinds.Add("double jump");
				}
				return kinds.Count >= 2;
			});
			Assert.True(kinds.Count >= 2, string.Join(", ", kinds));
		}
	}

	[Fact]
	public void CoinsArePickedUpTwiceOverWhenBoughtPulledInByTheMagnetAndBankedAtTheEnd()
	{
		// Bought double coins are kept on the save as the secure "dblCoins" flag (set by the store's plug-in, not by
		// the game's code).
		using (var game = ReturningPlayerRunning(() => PlayerData.CoinDoubler = 1))
		{
			game.Do("wait 10");
			Assert.True(GameData.CoinsCollectedOnRun > 0);
			Assert.Equal(0, GameData.CoinsCollectedOnRun % 2);
			PlayFor(game, 100f, () => GameData.MagnetTimeRemaining > 0f);
			bool pulled = false;
			for (int i = 0; i < 30 && !pulled; i++)
			{
				game.Do("wait 0.1");
				pulled = csGranRun.Instance.m_cells.SelectMany(c => c.m_Coins).Any(c => c.Magnetised && Mathf.Abs(c.Position.x - Rider.PlayerTransform.position.x) > 0.5f);
			}
			Assert.True(pulled);
			// The run ends at the next crash (the back key skips the revive offer); its coins go to the bank.
			PlayFor(game, 120f, () => Rider.currentPlayerState == PlayerState.Dead);
			game.Do("wait 2", "key Escape", "wait 1");
			Assert.Equal(GameState.Death, GameData.GameState);
			Assert.Equal(GameData.CoinsCollectedOnRun, PlayerData.Coins);
		}
	}
}
