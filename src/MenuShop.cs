/*
 * Runs the shop menu. Start wires every button and subscribes this menu to the purchase events of
 * the consumable, powerup and in-app rows, then fills in their labels. Consumable and powerup rows
 * raise an ItemType event, which PurchaseItem settles in coins; it checks affordability first and
 * jumps to the currency packs when the player is short. In-app rows pass a product index to the
 * billing plugin, and resource rows only show a label or open a popup. Show refreshes the in-app
 * labels and consumable counts, and Update rewrites the coin and gem totals every frame.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuShop : IMenu
{
	/// <summary>
	/// One store-product row. inAppArrayPos indexes PluginInterface.products, and the row raises
	/// PurchaseInApp with that index rather than buying anything itself.
	/// </summary>
	[Serializable]
	public class InAppItem
	{
		public int inAppArrayPos;

		public tk2dTextMesh PriceTextFront;

		public tk2dTextMesh PriceTextBack;

		public tk2dTextMesh DescriptionText;

		public tk2dUIItem BuyButton;

		public event Action<int> PurchaseInApp;

		public void SetPriceAndDescription()
		{
			string price = PluginInterface.products[inAppArrayPos].price;
			// An empty price string leaves the price labels as they were, but the display name
			// below is still written.
			if (price != string.Empty)
			{
				PriceTextFront.text = PluginInterface.products[inAppArrayPos].price;
				// The back label copies the front one; each price pair in these rows is kept
				// identical this way.
				PriceTextBack.text = PriceTextFront.text;
			}
			DescriptionText.text = PluginInterface.products[inAppArrayPos].displayName;
		}

		public void BuyButtonOnClick()
		{
			// This needs a subscriber, because invoking an event with none attached throws. Start
			// subscribes it in the same loop that wires the button.
			PurchaseInApp(inAppArrayPos);
		}
	}

	/// <summary>
	/// Row for a character bundle. Its label reflects whether CharacterId is unlocked, and a click
	/// opens a popup instead of sending a billing request.
	/// </summary>
	[Serializable]
	public class ResourceItem
	{
		public int inAppArrayPos;

		public tk2dTextMesh PriceTextFront;

		public tk2dTextMesh PriceTextBack;

		public tk2dUIItem BuyButton;

		public BMXCharacterBikeIds.Characters CharacterId;

		public void SetPriceAndDescription()
		{
			// IsUnlocked(0) chooses between the two fixed labels.
			if (CharacterData.GetDataForID((int)CharacterId).IsUnlocked(0))
			{
				PriceTextFront.text = "已获得";
				PriceTextBack.text = PriceTextFront.text;
			}
			else
			{
				PriceTextFront.text = "详情";
				PriceTextBack.text = PriceTextFront.text;
			}
			// Appends InAppBought to the product's purchase callback, so the label switches to the
			// owned text once that callback fires. Start calls this once per row; any further call
			// would add the handler again.
			PluginInterface.products[inAppArrayPos].onPurchase = (Action)Delegate.Combine(PluginInterface.products[inAppArrayPos].onPurchase, new Action(InAppBought));
		}

		public void BuyButtonOnClick()
		{
			Purchase();
		}

		/// <summary>
		/// Invoked through the product's onPurchase callback, not by a click.
		/// </summary>
		private void InAppBought()
		{
			PriceTextFront.text = "已获得";
			PriceTextBack.text = PriceTextFront.text;
		}

		public void Purchase()
		{
			// For an already-unlocked character, the click does nothing.
			if (!CharacterData.GetDataForID((int)CharacterId).IsUnlocked(0))
			{
				NMenuManager.Manager.DisplayDaredevilPopup(true);
			}
		}
	}

	/// <summary>
	/// Shared by consumable and powerup rows. SuperBoost, Helmet, BonusBlast and MysteryCard are
	/// priced as single-unit consumables; the other four are levelled powerups.
	/// </summary>
	public enum ItemType
	{
		SuperBoost,
		Helmet,
		BonusBlast,
		Magnet,
		Double_Jump,
		Score_Doubler,
		Glider,
		MysteryCard
	}

	/// <summary>
	/// Row for a coin-priced item that is bought one unit at a time.
	/// </summary>
	[Serializable]
	public class ShopConsumable
	{
		public ItemType itemType;

		public tk2dTextMesh PriceTextFront;

		public tk2dTextMesh PriceTextBack;

		public tk2dTextMesh DescriptionText;

		public tk2dTextMesh itemAmount;

		public tk2dUIItem BuyButton;

		public event Action<ItemType> PurchaseItem;

		public void SetPriceAndDescription()
		{
			int price = 0;
			// A type with no case here keeps price 0, so the label shows "0" instead of failing.
			switch (itemType)
			{
			case ItemType.SuperBoost:
				price = PlayerData.SuperBoostPrice;
				break;
			case ItemType.Helmet:
				price = PlayerData.HelmetPrice;
				break;
			case ItemType.BonusBlast:
				price = PlayerData.DeathRockePrice;
				break;
			case ItemType.MysteryCard:
				price = PlayerData.MysteryCardPrice;
				break;
			}
			// N0 adds group separators and drops decimals, using the current culture; for example,
			// 12500 becomes "12,500" under an English culture.
			PriceTextBack.text = price.ToString("N0");
			PriceTextFront.text = PriceTextBack.text;
			SetAmount();
		}

		public void SetAmount()
		{
			int amount = 0;
			// MysteryCard has no stored quantity, so its count always reads 0.
			switch (itemType)
			{
			case ItemType.SuperBoost:
				amount = GameData.SuperBoostQuantity;
				break;
			case ItemType.Helmet:
				amount = GameData.HelmetQuantity;
				break;
			case ItemType.BonusBlast:
				amount = GameData.DeathRocketQuantity;
				break;
			}
			itemAmount.text = amount.ToString("N0");
			// Counts of three or more digits, for example 100, are shrunk to 70% of the label's
			// scale.
			if (amount > 99)
			{
				itemAmount.transform.localScale = Vector3.one * 0.7f;
			}
			else
			{
				itemAmount.transform.localScale = Vector3.one;
			}
		}

		public void BuyButtonOnClick()
		{
			// The event runs PurchaseItem synchronously, so SetAmount reads the quantity after any
			// increment has happened.
			PurchaseItem(itemType);
			SetAmount();
		}
	}

	/// <summary>
	/// Row for an upgradeable powerup. Its price comes from a per-level price array indexed by the
	/// current level.
	/// </summary>
	[Serializable]
	public class ShopPowerup
	{
		public ItemType itemType;

		public tk2dTextMesh PriceTextFront;

		public tk2dTextMesh PriceTextBack;

		public tk2dTextMesh LevelText;

		public tk2dTextMesh DurationText;

		public tk2dUIItem BuyButton;

		public tk2dSprite[] FullLevels;

		public event Action<ItemType> PurchaseItem;

		public void SetPriceAndDescription()
		{
			int price = 0;
			int gameDataLevelFromType = 0;
			bool isMaxed = false;
			// A level at or beyond the price array's length counts as maxed. For example, with
			// four prices, level 4 shows the max label and price stays 0.
			switch (itemType)
			{
			case ItemType.Magnet:
				if (GameData.MagnetLevel < PlayerData.MagnetPrices.Length)
				{
					price = PlayerData.MagnetPrices[GameData.MagnetLevel];
				}
				else
				{
					isMaxed = true;
				}
				gameDataLevelFromType = GameData.MagnetLevel;
				float magnetLength = PlayerData.MagnetLengths[GameData.MagnetLevel];
				break;
			case ItemType.Double_Jump:
				if (GameData.DoubleJumpLevel < PlayerData.DoubleJumpPrices.Length)
				{
					price = PlayerData.DoubleJumpPrices[GameData.DoubleJumpLevel];
				}
				else
				{
					isMaxed = true;
				}
				gameDataLevelFromType = GameData.DoubleJumpLevel;
				float doubleJumpLength = PlayerData.DoubleJumpLengths[GameData.DoubleJumpLevel];
				break;
			case ItemType.Score_Doubler:
				if (GameData.ScoreDoublerLevel < PlayerData.ScoreDoublerPrices.Length)
				{
					price = PlayerData.ScoreDoublerPrices[GameData.ScoreDoublerLevel];
				}
				else
				{
					isMaxed = true;
				}
				gameDataLevelFromType = GameData.ScoreDoublerLevel;
				float scoreDoublerLength = PlayerData.ScoreDoublerLengths[GameData.ScoreDoublerLevel];
				break;
			case ItemType.Glider:
				if (GameData.GliderLevel < PlayerData.GliderPrices.Length)
				{
					price = PlayerData.GliderPrices[GameData.GliderLevel];
				}
				else
				{
					isMaxed = true;
				}
				gameDataLevelFromType = GameData.GliderLevel;
				float gliderLength = PlayerData.GliderLengths[GameData.GliderLevel];
				break;
			}
			if (!isMaxed)
			{
				PriceTextBack.text = price.ToString("N0");
				PriceTextFront.text = PriceTextBack.text;
			}
			else
			{
				PriceTextBack.text = "最大";
				PriceTextFront.text = PriceTextBack.text;
			}
			// Activates the first level-many pips. At level 2 with five pips, indices 0 and 1 are
			// shown and 2 to 4 are hidden.
			for (int i = 0; i < FullLevels.Length; i++)
			{
				if (i < gameDataLevelFromType)
				{
					FullLevels[i].gameObject.SetActive(true);
				}
				else
				{
					FullLevels[i].gameObject.SetActive(false);
				}
			}
			LevelText.text = "等级: " + gameDataLevelFromType;
			DurationText.text = string.Empty;
		}

		public void BuyButtonOnClick()
		{
			PurchaseItem(itemType);
			// Re-reads the level after PurchaseItem has run, so the price and pips move forward
			// after a successful upgrade.
			SetPriceAndDescription();
		}
	}

	public tk2dTextMesh[] texts;

	private string[] strs = new string[27]
	{
		"钻石", "钻石袋", "金币", "金币袋", "资源包", "超胆侠礼包", "能力提升", "能力提升", "金币/钻石", "金币/钻石",
		"资源包", "超胆侠礼包", "消耗品", "神秘卡", "安全帽", "奖励翻倍", "超级冲刺", "能力提升", "金币磁铁", "二段跳",
		"双倍分数", "滑翔", "超胆侠礼包", "安全第一!在碰撞中幸免于难", "乘坐火箭，当你坠毁时获得10%的额外分数", "搭乘直升飞机，向前推进", "挑选一张卡片，就会获得一个神秘的奖品"
	};

	public ShopConsumable[] ConsumableItems;

	public ResourceItem[] ResourceItems;

	public InAppItem[] InAppItems;

	public ShopPowerup[] PowerupItems;

	public tk2dUIItem RestorePurchaseButton;

	/// <summary>
	/// Checked by BackButtonOnClick before it starts the hide coroutine.
	/// </summary>
	private bool m_Animating;

	public tk2dTextMesh CoinAmount;

	public tk2dTextMesh GemAmount;

	public tk2dUIItem ResourcePack;

	public tk2dUIItem Back;

	public tk2dUIItem InApps;

	public tk2dUIItem Powerups;

	public tk2dUIItem FreeCoinGems;

	public tk2dUIItem Coins;

	public tk2dUIItem Gems;

	public tk2dUIItem Coins1;

	public tk2dUIItem Coins2;

	public tk2dUIItem Coins3;

	public tk2dUIItem Gems1;

	public tk2dUIItem Gems2;

	public tk2dUIItem Gems3;

	public GameObject PowerupScroll;

	public GameObject InAppScroll;

	/// <summary>
	/// Holds the last screen name passed to CoinsOnClick or GemsOnClick. Because it is static, it
	/// is shared across every instance of this menu.
	/// </summary>
	public static string InAppFrom = "Shop Screen";

	public tk2dUIScrollableArea InAppScrollArea;

	private static Action yo;

	private void Awake()
	{
		InitTextByLanguage();
	}

	private void InitTextByLanguage()
	{
		int i = 0;
		// Pairs texts[i] with strs[i] by position, so texts must have no more entries than strs
		// (27).
		for (int count = texts.Length; i < count; i++)
		{
			texts[i].text = strs[i];
		}
	}

	private void Start()
	{
		Back.OnClick += BackButtonOnClick;
		RestorePurchaseButton.OnClick += RestorePurchaseOnClick;
		InApps.OnClick += InAppsOnClick;
		Powerups.OnClick += PowerupsOnClick;
		FreeCoinGems.OnClick += FreeCoinGemsOnClick;
		Coins.OnClick += CoinsOnClick;
		Gems.OnClick += GemsOnClick;
		// Each row gets its click handler and purchase subscription before its labels are filled.
		for (int i = 0; i < ConsumableItems.Length; i++)
		{
			ConsumableItems[i].BuyButton.OnClick += ConsumableItems[i].BuyButtonOnClick;
			ConsumableItems[i].PurchaseItem += PurchaseItem;
			ConsumableItems[i].SetPriceAndDescription();
		}
		for (int j = 0; j < InAppItems.Length; j++)
		{
			InAppItems[j].BuyButton.OnClick += InAppItems[j].BuyButtonOnClick;
			InAppItems[j].PurchaseInApp += PurchaseInApp;
			InAppItems[j].SetPriceAndDescription();
		}
		for (int k = 0; k < ResourceItems.Length; k++)
		{
			// Resource rows raise no purchase event, so only the click is wired.
			ResourceItems[k].BuyButton.OnClick += ResourceItems[k].BuyButtonOnClick;
			ResourceItems[k].SetPriceAndDescription();
		}
		for (int l = 0; l < PowerupItems.Length; l++)
		{
			PowerupItems[l].BuyButton.OnClick += PowerupItems[l].BuyButtonOnClick;
			PowerupItems[l].PurchaseItem += PurchaseItem;
			PowerupItems[l].SetPriceAndDescription();
		}
	}

	public void Update()
	{
		// Polling every frame means coin and gem changes made elsewhere appear without an explicit
		// refresh.
		UpdateCoinGem();
	}

	public override void Show()
	{
		base.Show();
		if (base.isActiveAndEnabled)
		{
			UpdateCoinGem();
		}
		// In-app labels and consumable counts are re-read each time the menu is shown; powerup and
		// resource rows are not.
		for (int i = 0; i < InAppItems.Length; i++)
		{
			InAppItems[i].SetPriceAndDescription();
		}
		for (int j = 0; j < ConsumableItems.Length; j++)
		{
			ConsumableItems[j].SetAmount();
		}
	}

	private void UpdateCoinGem()
	{
		CoinAmount.text = GameData.CoinsToSpend.ToString("N0");
		GemAmount.text = GameData.GemsToSpend.ToString("N0");
	}

	private void PurchaseInApp(int inappType)
	{
		// inappType is the row's inAppArrayPos. This only hands that product to the billing plugin
		// and changes no balance here.
		PluginInterface.BillingInstance.RequestPurchase(PluginInterface.products[inappType]);
	}

	/// <summary>
	/// Returns whether the coin or gem balance covers price. On a shortfall it also opens the
	/// in-app packs, scrolled to coins or gems, before returning false.
	/// </summary>
	private bool CanAfford(bool coinNotGem, float price)
	{
		if (coinNotGem)
		{
			if (GameData.CoinsToSpend >= price)
			{
				return true;
			}
			CoinsOnClick();
		}
		else
		{
			if (GameData.GemsToSpend >= price)
			{
				return true;
			}
			GemsOnClick();
		}
		return false;
	}

	private void PurchaseItem(ItemType itemType)
	{
		// Consumables subtract a flat price and add one unit. Powerups subtract the price for the
		// current level and raise the level by one. In both cases the new value is mirrored into
		// PlayerData.
		switch (itemType)
		{
		case ItemType.SuperBoost:
			if (CanAfford(true, PlayerData.SuperBoostPrice))
			{
				GameData.CoinsToSpend -= PlayerData.SuperBoostPrice;
				GameData.SuperBoostQuantity++;
				PlayerData.SuperBoost = GameData.SuperBoostQuantity;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Boost", "Bought", "Helicopter", 1L);
				PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.BuyConsumable, 1);
			}
			break;
		case ItemType.Helmet:
			if (CanAfford(true, PlayerData.HelmetPrice))
			{
				GameData.CoinsToSpend -= PlayerData.HelmetPrice;
				GameData.HelmetQuantity++;
				PlayerData.Helmet = GameData.HelmetQuantity;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Boost", "Bought", "Helmet", 1L);
				PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.BuyConsumable, 1);
			}
			break;
		case ItemType.BonusBlast:
			if (CanAfford(true, PlayerData.DeathRockePrice))
			{
				GameData.CoinsToSpend -= PlayerData.DeathRockePrice;
				GameData.DeathRocketQuantity++;
				PlayerData.DeathRocket = GameData.DeathRocketQuantity;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Boost", "Bought", "Bonus Blast", 1L);
				PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.BuyConsumable, 1);
			}
			break;
		case ItemType.Magnet:
			// The level test runs first, so the price array is never indexed past its end. With
			// five prices, level 5 skips both the affordability check and the charge.
			if (GameData.MagnetLevel <= PlayerData.MagnetPrices.Length - 1 && CanAfford(true, PlayerData.MagnetPrices[GameData.MagnetLevel]))
			{
				GameData.CoinsToSpend -= PlayerData.MagnetPrices[GameData.MagnetLevel];
				GameData.MagnetLevel++;
				PlayerData.Magnet = GameData.MagnetLevel;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Powerup", "Magnet", "Level " + GameData.MagnetLevel, 1L);
				// The achievement is counted only for the upgrade that reaches the final level.
				if (GameData.MagnetLevel >= PlayerData.MagnetPrices.Length)
				{
					PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UpgradePowerup, 1);
				}
			}
			break;
		case ItemType.Double_Jump:
			if (GameData.DoubleJumpLevel <= PlayerData.DoubleJumpPrices.Length - 1 && CanAfford(true, PlayerData.DoubleJumpPrices[GameData.DoubleJumpLevel]))
			{
				GameData.CoinsToSpend -= PlayerData.DoubleJumpPrices[GameData.DoubleJumpLevel];
				GameData.DoubleJumpLevel++;
				PlayerData.DoubleJump = GameData.DoubleJumpLevel;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Powerup", "Double Jump", "Level " + GameData.DoubleJumpLevel, 1L);
				if (GameData.DoubleJumpLevel >= PlayerData.DoubleJumpPrices.Length)
				{
					PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UpgradePowerup, 1);
				}
			}
			break;
		case ItemType.Score_Doubler:
			if (GameData.ScoreDoublerLevel <= PlayerData.ScoreDoublerPrices.Length - 1 && CanAfford(true, PlayerData.ScoreDoublerPrices[GameData.ScoreDoublerLevel]))
			{
				GameData.CoinsToSpend -= PlayerData.ScoreDoublerPrices[GameData.ScoreDoublerLevel];
				GameData.ScoreDoublerLevel++;
				PlayerData.ScoreDoubler = GameData.ScoreDoublerLevel;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Powerup", "Score Doubler", "Level " + GameData.ScoreDoublerLevel, 1L);
				if (GameData.ScoreDoublerLevel >= PlayerData.ScoreDoublerPrices.Length)
				{
					PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UpgradePowerup, 1);
				}
			}
			break;
		case ItemType.Glider:
			if (GameData.GliderLevel <= PlayerData.GliderPrices.Length - 1 && CanAfford(true, PlayerData.GliderPrices[GameData.GliderLevel]))
			{
				GameData.CoinsToSpend -= PlayerData.GliderPrices[GameData.GliderLevel];
				GameData.GliderLevel++;
				PlayerData.Glider = GameData.GliderLevel;
				Mission.AddProgressToMissions(MissionType.PurchaseAnItem, 1f);
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Powerup", "Glider", "Level " + GameData.GliderLevel, 1L);
				if (GameData.GliderLevel >= PlayerData.GliderPrices.Length)
				{
					PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UpgradePowerup, 1);
				}
			}
			break;
		case ItemType.MysteryCard:
			// The mystery card spends coins but stores no quantity; the card menu takes over from
			// here.
			if (CanAfford(true, PlayerData.MysteryCardPrice))
			{
				GameData.CoinsToSpend -= PlayerData.MysteryCardPrice;
				NMenuManager.Manager.DisplayMenuMysteryCard();
			}
			break;
		}
		// Runs for every type, even when nothing was bought, in which case it just rewrites the
		// unchanged balance.
		PlayerData.Coins = GameData.CoinsToSpend;
		UpdateCoinGem();
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick();
	}

	/// <summary>
	/// Contains no wait, so StartCoroutine runs it straight through to finishAction in the same
	/// frame.
	/// </summary>
	private IEnumerator AnimatedHide(Action finishAction)
	{
		m_Animating = true;
		m_Animating = false;
		finishAction();
		yield break;
	}

	private void BackButtonOnClick()
	{
		if (!m_Animating)
		{
			GameAudioController.PlayMenuBack();
			StartCoroutine(AnimatedHide(delegate
			{
				NMenuManager.Manager.PopMenu();
			}));
		}
	}

	private void RestorePurchaseOnClick()
	{
		PluginInterface.BillingInstance.RestorePurchases();
	}

	private void FreeCoinGemsOnClick()
	{
		PluginInterface.UnityAdsInstance.ShowVideo("1000coins", "1000coins");
	}

	public void CoinsOnClick()
	{
		// The parameterless overloads are the ones used by the buttons and by CanAfford. They
		// record this screen as the source.
		CoinsOnClick("Shop Screen");
	}

	public void GemsOnClick()
	{
		GemsOnClick("Shop Screen");
	}

	public void CoinsOnClick(string screenFrom)
	{
		InAppFrom = screenFrom;
		InAppsOnClick();
		// This comes after InAppsOnClick, which first resets the scroll to 0; 0.76 here and 0.24
		// in GemsOnClick then place the view partway down.
		InAppScrollArea.SetScrollPercentWithoutEvent(0.76f);
	}

	public void GemsOnClick(string screenFrom)
	{
		InAppFrom = screenFrom;
		InAppsOnClick();
		InAppScrollArea.SetScrollPercentWithoutEvent(0.24f);
	}

	/// <summary>
	/// The two scroll areas are exclusive: each tab turns one on and the other off.
	/// </summary>
	private void PowerupsOnClick()
	{
		PowerupScroll.SetActive(true);
		InAppScroll.SetActive(false);
	}

	private void InAppsOnClick()
	{
		InAppScrollArea.SetScrollPercentWithoutEvent(0f);
		PowerupScroll.SetActive(false);
		InAppScroll.SetActive(true);
	}

	public override void Hide()
	{
		base.Hide();
	}
}
