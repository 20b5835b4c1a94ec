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
}
