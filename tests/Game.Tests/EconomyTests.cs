using UnityEngine;
using Xunit;

/// <summary>The shop, in-app purchases, riders and bikes, free gems and coins.</summary>
public class EconomyTests
{
	/// <summary>A new player's first run, left through the pause menu: the second main menu, its what's-new popup closed.</summary>
	static TestGame AtMainMenu(int coins, int gems)
	{
		var game = new TestGame();
		game.Do("tap MenuMain.BoyButton", "wait 1", "tap NMenuManager.continueBtn", "wait 3", "focus off", "focus on",
			"tap MenuPause.MainMenuButton", "wait 1", "tap MenuMonthlyPopup.CloseButton", "wait 1");
		Assert.StartsWith("menus: MenuMain2\n", game.Show().Replace("\r", ""));
		// The purse, as the save and the spendable totals keep it.
		PlayerData.Coins = GameData.CoinsToSpend = coins;
		PlayerData.Gems = GameData.GemsToSpend = gems;
		return game;
	}

	static MenuShop Shop
	{
		get { return Object.FindObjectOfType<MenuShop>(); }
	}

	[Fact]
	public void ShopSellsConsumablesAndUpgradesForCoins()
	{
		using (var game = AtMainMenu(3000, 10))
		{
			int helmets = GameData.HelmetQuantity;
			int magnet = GameData.MagnetLevel;
			int boosts = PlayerData.SuperBoost;
			game.Do("tap MenuMain2.Shop", "wait 1", "tap MenuShop.ConsumableItems.1.BuyButton", "tap MenuShop.PowerupItems.0.BuyButton");
			Assert.Equal(3000 - 500 - PlayerData.MagnetPrices[magnet], PlayerData.Coins);
			Assert.Equal(helmets + 1, PlayerData.Helmet);
			Assert.Equal(magnet + 1, PlayerData.Magnet);
			Assert.Contains("CoinAmount: " + PlayerData.Coins.ToString("N0"), game.Show());
			// Too few coins for a super boost: nothing changes, and the shop turns to its coin packs.
			game.Do("tap MenuShop.ConsumableItems.0.BuyButton");
			Assert.Equal(3000 - 500 - PlayerData.MagnetPrices[magnet], PlayerData.Coins);
			Assert.Equal(boosts, PlayerData.SuperBoost);
			Assert.True(Shop.InAppScroll.activeSelf && !Shop.PowerupScroll.activeSelf);
			Assert.Equal(0.76f, Shop.InAppScrollArea.Value);
		}
	}

	[Fact]
	public void PurchasesThatCannotBeMadeChangeNothing()
	{
		using (var game = AtMainMenu(100, 10))
		{
			// A fully upgraded magnet costs nothing more and does not send the player to the coin packs.
			PlayerData.Magnet = GameData.MagnetLevel = PlayerData.MagnetPrices.Length;
			PlayerData.Coins = GameData.CoinsToSpend = 100000;
			game.Do("tap MenuMain2.Shop", "wait 1", "tap MenuShop.PowerupItems.0.BuyButton");
			Assert.Equal(100000, PlayerData.Coins);
			Assert.Equal(PlayerData.MagnetPrices.Length, PlayerData.Magnet);
			Assert.True(Shop.PowerupScroll.activeSelf);
			Assert.Contains("PriceTextFront: 最大", game.Show());
			// Corey (25,000 coins) with 100 coins: the shop's coin packs; the girl (25 gems) with 10 gems: 15 more needed.
			PlayerData.Coins = GameData.CoinsToSpend = 100;
			game.Do("tap MenuShop.Back", "wait 1", "tap MenuMain2.Characters", "wait 1", "tap MenuCharacterSelect.NextButton",
				"tap MenuCharacterSelect.NextButton", "tap MenuCharacterSelect.BuyCoinsButton");
			Assert.StartsWith("menus: MenuShop < MenuCharacterSelect < MenuMain2\n", game.Show().Replace("\r", ""));
			Assert.Equal(0.76f, Shop.InAppScrollArea.Value);
			game.Do("tap MenuShop.Back", "wait 1");
			for (int i = 0; i < 7; i++)
			{
				game.Do("tap MenuCharacterSelect.NextButton");
			}
			game.Do("tap MenuCharacterSelect.BuyGemsButton");
			Assert.True(NMenuManager.Manager.m_MenuNotEnoughGems.IsPanelShowing());
			Assert.Equal(15, NMenuManager.Manager.m_MenuNotEnoughGems.GemsNeeded);
			Assert.Equal(100, PlayerData.Coins);
			Assert.Equal(10, PlayerData.Gems);
			Assert.False(CharacterData.GetDataForID(11).IsUnlocked(0) || CharacterData.GetDataForID(3).IsUnlocked(0));
		}
	}

	[Fact]
	public void InAppPurchasesAreNeverPaidAndRestoreFindsNothing()
	{
		using (var game = AtMainMenu(100, 10))
		{
			game.Do("tap MenuMain2.Shop", "wait 1", "tap MenuShop.InApps", "tap MenuShop.InAppItems.0.BuyButton",
				"tap MenuShop.InAppItems.3.BuyButton", "tap MenuShop.RestorePurchaseButton", "wait 1");
			Assert.Equal(100, PlayerData.Coins);
			Assert.Equal(10, PlayerData.Gems);
			Assert.StartsWith("menus: MenuShop < MenuMain2\n", game.Show().Replace("\r", ""));
		}
	}

	[Fact]
	public void RidersAndBikesAreBoughtSelectedAndRidden()
	{
		using (var game = AtMainMenu(60000, 30))
		{
			// From the boy, seven riders on is the girl (5,000 coins or 25 gems); three bikes on, the ninja's (50,000).
			game.Do("tap MenuMain2.Characters", "wait 1");
			for (int i = 0; i < 7; i++)
			{
				game.Do("tap MenuCharacterSelect.NextButton");
			}
			game.Do("tap MenuCharacterSelect.BuyGemsButton", "tap MenuCharacterSelect.BikesButton");
			for (int i = 0; i < 3; i++)
			{
				game.Do("tap MenuCharacterSelect.NextButton");
			}
			game.Do("tap MenuCharacterSelect.BuyCoinsButton");
			Assert.Equal(5, PlayerData.Gems);
			Assert.Equal(10000, PlayerData.Coins);
			Assert.True(CharacterData.GetDataForID(3).IsUnlocked(0) && BikeData.GetDataForID(3).IsUnlocked);
			game.Do("tap MenuCharacterSelect.BackButton", "wait 1", "tap MenuMain2.TapToPlay", "wait 1");
			Assert.Equal(3, GameData.CharacterUsedOnRun);
			Assert.Equal(3, GameData.BikeUsedOnRun);
		}
	}

	[Fact]
	public void GemVideoPaysOnceADayAndEachLikePaysOnce()
	{
		using (var game = AtMainMenu(0, 10))
		{
			game.Do("tap MenuMain2.FreeStuff", "tap AVMsgBoxDialog.OkButton");
			Assert.Equal(35, PlayerData.Gems);
			// The day's video is used: its button is gone, and stays gone when the menu is back.
			Assert.Contains("MenuMain2.FreeStuff is not shown", TestGame.Logged(() => game.Do("tap MenuMain2.FreeStuff")));
			game.Do("tap MenuMain2.Shop", "wait 1", "tap MenuShop.Back", "wait 1");
			Assert.Contains("MenuMain2.FreeStuff is not shown", TestGame.Logged(() => game.Do("tap MenuMain2.FreeStuff")));
			Assert.Equal(35, PlayerData.Gems);
			// The free coins and gems screen opens from the death menu at the end of a run.
			game.Do("tap MenuMain2.TapToPlay", "wait 1", "tap NMenuManager.continueBtn", "wait 3");
			BaseGamePlayer.Instance.SendToDeathMenu();
			game.Do("wait 1", "tap MenuHighScore.TapToContinue", "wait 1", "tap MenuDeath.FreeStuffButton", "wait 1",
				"tap MenuFreeCoinGem.LikeFacebook", "tap AVMsgBoxDialog.OkButton",
				"tap MenuFreeCoinGem.LikeTwitter", "tap AVMsgBoxDialog.OkButton", "tap MenuFreeCoinGem.LikeTwitter",
				"tap MenuFreeCoinGem.Back", "wait 1", "tap MenuDeath.FreeStuffButton", "wait 1", "tap MenuFreeCoinGem.LikeFacebook");
			Assert.StartsWith("menus: MenuFreeCoinGem < MenuDeath", game.Show());
			Assert.Equal(1500, PlayerData.Coins - GameData.CoinsCollectedOnRun);
			// After a restart the day's video is gone.
			string after = game.RunHost("wait 11", "tap MenuMain2.FreeStuff", "show");
			Assert.Contains("MenuMain2.FreeStuff is not shown", after);
			Assert.Contains("gems=35", after);
		}
	}
}
