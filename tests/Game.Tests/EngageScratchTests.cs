using Xunit;
using UnityEngine;
public class EngageScratchTests
{
	[Fact]
	public void BoxCard()
	{
		using (var game = new TestGame())
		{
			PlayerData.PlayedBefore = true;
			PlayerData.CompletedTutorial = true;
			GameData.CurrentSubTheme = enCellSubTheme.City;
			Program.Start();
			game.Do("wait 1", "tap MenuMonthlyPopup.CloseButton", "wait 1", "tap MenuMain2.TapToPlay", "wait 1", "tap NMenuManager.continueBtn", "wait 2");
			GameData.GotMysteryBoxThisRun = true; // as a box pickup does
			for (int i = 0; i < 120 && NMenuManager.Manager.MenuStack.Peek().GetType().Name != "MenuResurrection"; i++) game.Do("wait 0.5");
			game.Do("wait 0.5", "tap MenuResurrection.TapToSkip", "wait 2");
			System.Console.Error.WriteLine("S1 " + game.Show());
			game.Do("tap MenuHighScore.TapToContinue", "wait 2");
			System.Console.Error.WriteLine("S2 " + game.Show());
		}
	}
}
