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
	/// again on it (the sub-theme back at a fresh launch's City; the first launch set it to Tutorial). The run is
	/// started from the main menu and is playing when this returns.
	/// </summary>
	static TestGame ReturningPlayerRunning()
	{
		var game = new TestGame();
		PlayerData.PlayedBefore = true;
		PlayerData.CompletedTutorial = true;
		GameData.CurrentSubTheme = enCellSubTheme.City;
		Program.Start();
		game.Do("tap MenuMain2.TapToPlay", "wait 1", "tap NMenuManager.continueBtn", "wait 2.5");
		Assert.Equal(GameState.Playing, GameData.GameState);
		return game;
	}

	static object Field(object owner, string name)
	{
		for (System.Type t = owner.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null)
			{
				return f.GetValue(owner);
			}
		}
		return null;
	}

	static GamePlayer Rider
	{
		get { return BaseGamePlayer.Instance; }
	}

	static string TutorialText()
	{
		return ((MenuPlay)Object.FindObjectOfType(typeof(MenuPlay))).tutorialText.text;
	}

	[Fact]
	public void TutorialWaitsForEachPromptedGestureAndIsMarkedDoneAtItsEnd()
	{
		using (var game = new TestGame())
		{
			game.Do("tap MenuMain.BoyButton", "wait 1", "tap NMenuManager.continueBtn", "wait 8");
			Assert.Equal("向左滑动!", TutorialText());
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
			Assert.True((float)Field(Field(Rider, "playerMovement"), "m_PlayerSlide") > 0.5f);
			int helmets = GameData.HelmetQuantity;
			game.Do("doubletap");
			Assert.Equal(helmets - 1, GameData.HelmetQuantity);
			Assert.True(GameData.HelmetTimeRemaining > 29f);
			// Touches on the flat do nothing; on the way down a hill each adds to the glider's power.
			game.Do("touch", "touch");
			Assert.Equal(0f, GameData.GliderPower);
			GameData.TileForceSpawnList.Add(enCellType.Hill_Down);
			GameData.TileForceSpawnList.Add(enCellType.Hill_Down);
			for (int i = 0; i < 100 && Rider.currentPlayerState != PlayerState.OnHill; i++)
			{
				game.Do("wait 0.25");
			}
			Assert.Equal(PlayerState.OnHill, Rider.currentPlayerState);
			game.Do("wait 0.5", "touch", "wait 0.3", "touch", "wait 0.3", "touch");
			Assert.True(GameData.GliderPower > 0.1f);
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
			GameData.TileForceSpawnList.Add(enCellType.Park_Gate);
			bool park = false;
			for (int i = 0; i < 40 && !park; i++)
			{
				game.Do("wait 0.5");
				park = csGranRun.Instance.m_cells.Any(c => c.CellType == enCellType.Run && c.TileDefinition != null && c.TileDefinition.Name.StartsWith("Park ") && c.CellModel != null);
			}
			Assert.True(park);
			Assert.True(GameData.ScoreThisRun > score);
			Assert.True(GameData.DistanceThisRun > distance);
			Assert.True(GameData.PlayerRunSpeed > speed);
			// Cells stand ready ahead of the rider.
			Assert.True(csGranRun.Instance.m_cells.Count(c => c.CellModel != null && c.CellPosition.z > Rider.PlayerTransform.position.z) >= 3);
		}
	}
}
