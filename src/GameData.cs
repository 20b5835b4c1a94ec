/*
 * Holds the game's global mutable state as static fields: per-run counters, powerup timers,
 * consumable counts, options and theme. ResetData prepares a run by reloading persisted values
 * from PlayerData through LoadSavedData and then clearing the per-run counters. The Add*ToRun
 * methods update run totals and forward the same amounts to Mission progress. Several property
 * setters have side effects: lowering a consumable count logs a usage event and flags it in
 * PlayerData, and changing CoinsToSpend reports achievements.
 */
using System;
using UnityEngine;

public static class GameData
{
	public static GameState GameState;

	public static Vector3 PlayerPosition;

	public static bool SetUpGooglePlay = false;

	public static int ExtraJackpot = 0;

	public static bool FreeSuperBoosts = false;

	public static bool JustRun = false;

	public static bool ShowMainInter = false;

	public static bool CanUseHelmet = true;

	public static bool CanUpdateGlider = true;

	public static float BaseGlider = 5f;

	public const int VideoGemReward = 1;

	public const int VideoCoinReward = 1000;

	public const int TwitterReward = 750;

	public const int FacebookReward = 750;

	public static bool WatchingVid = false;

	public static bool JustShownAd = false;

	public static bool ShownMotoAd = false;

	public static int NumberOfRuns = 0;

	public static int SavedNumberOfRuns = 0;

	public static bool NotificationsEnabled = false;

	public const float CoinSpawnTime = 0.65f;

	public static float TutorialSpeed = 1f;

	public static int PowerupsCollected = 0;

	public static bool InCutscene = false;

	public static int CurrentBikeCostume = 0;

	public static int CurrentGliderCostume = 0;

	public static int CharacterUsedOnRun = 0;

	public static int BikeUsedOnRun = 0;

	public static int GliderUsedOnRun = 0;

	public static int CharacterCostumeUsedOnRun = 0;

	public static int BikeCostumeUsedOnRun = 0;

	public static float GliderPower = 0f;

	public static bool ShouldDeathRocket = false;

	public static bool SpawnFlightTiles = false;

	public static bool SpawnFlightTiles2 = false;

	public static bool SpawnBoostTiles = false;

	/// <summary>
	/// This is copied once when GameData is first initialized, so later changes to
	/// GameConstants.CompileForAmazonAppStore do not change this value.
	/// </summary>
	public static string VersionNumber = GameConstants.VersionNumber;

	/// <summary>
	/// Both spawn lists are created once, and ResetData does not clear them.
	/// </summary>
	public static System.Collections.Generic.List<enCellType> TileForceSpawnList = new System.Collections.Generic.List<enCellType>();

	public static System.Collections.Generic.List<AVTile> TileSpawnList = new System.Collections.Generic.List<AVTile>();

	public static bool UsingDistanceCulling = true;

	public static int ChavTilesRemaining = 0;

	public static float ChavTimeUntilAvailable = 10f;

	public static int ChavsHit = 1;

	public static int ChavsSpawned = 0;

	public static int ChavsBashedOnRun = 0;

	public static int ChavsAboutToSpawn = 0;

	public static enCellTheme CurrentTheme = enCellTheme.NewYork;

	public static enCellSubTheme CurrentSubTheme = enCellSubTheme.City;

	public static float ThemeChangeTimer = 30f;

	public static float CameraZRotation = 0f;

	private static int localCoinsToSpend = 0;

	private static int m_HelmetQuantity = 0;

	private static int m_SuperBoostQuantity = 0;

	private static int m_DeathRocketQuantity = 0;

	public static int GemsToSpend = 0;

	public static int CoinsCollectedOnRun = 0;

	public static bool HasDoubleCoinsUpgrade = false;

	public static float tileOffsetY = 0f;

	public static int CoinsMostCollectedOnRun = 0;

	public static string CoinHUDString = string.Empty;

	public static int CoinsSpawned = 0;

	public static int CoinsMissed = 0;

	public static int DistanceThisRun = 0;

	public static int DistanceMostRun = 0;

	public static int DistanceTotalRun = 0;

	public static float ScoreThisRun = 0f;

	public static bool ScoreChanged = false;

	public static bool HitHighscore = false;

	public static int BestScore = 0;

	public static int BestScoreWeekly = 0;

	private static int InnerScoreMultiplier = 1;

	public static int PickupMultipier = 1;

	public static int CoinMultiplier = 1;

	public static int ScoreCoinMultiplier = 0;

	public static bool GotMysteryBoxThisRun = false;

	private static DateTime christmasStartDate = new DateTime(2016, 11, 1);

	private static DateTime christmasEndDate = new DateTime(2018, 1, 5);

	private static DateTime halloweenStartDate = new DateTime(2017, 8, 1);

	private static DateTime halloweenEndDate = new DateTime(2017, 11, 1);

	/// <summary>
	/// Captured once at static initialization and never refreshed.
	/// </summary>
	private static DateTime checkdate = DateTime.Now;

	public static int GliderLevel = 0;

	public static int MagnetLevel = 0;

	public static int DoubleJumpLevel = 0;

	public static int ScoreDoublerLevel = 0;

	public static bool CanUseResurrection = true;

	public static bool IsSuperBoosting = false;

	public static bool IsInvincible = false;

	public static bool IsSprinting = false;

	/// <summary>
	/// The initial 30 equals GameConstants.HelmetLength but is written as a literal, not read from
	/// that constant.
	/// </summary>
	public static float HelmetTimeRemaining = 30f;

	/// <summary>
	/// These large negative starting values make the timers read as inactive, because code in this
	/// class treats a timer as active only when it is above 0.
	/// </summary>
	public static float MagnetTimeRemaining = -10000f;

	public static float CoinMultiplierTimeRemaining = -10000f;

	public static float ScoreMultiplierTimeRemaining = -10000f;

	public static float DoubleJumpTimeRemaining = -1000f;

	public static float ResurrectionTime = 0f;

	public static int ResurrectionsThisRun = 0;

	public static bool IsResurrectionActive = false;

	public static bool IsSuperResurrectionActive = false;

	public static float ResurrectionTimeLeft = 0f;

	public static float ResurrectionCooldownLeft = 0f;

	public static int BoughtResurrectionsThisRun = 0;

	public static float OptionSensitivity = 0f;

	public static float OptionMusicVolume = 0f;

	public static float OptionSoundVolume = 0f;

	public static bool MovingBackBarDown = false;

	public static string DeathReason = string.Empty;

	public static float PlayerRunSpeed = 0.4f;

	public static float MysteryBoxChance = 0.1f;

	public static float MysteryBoxChanceModifier = 0f;

	public static float WeeklyTokenChance = 100f;

	public static float PresentChance = 0f;

	public static int PresentsThisRun = 0;

	public static float PumpkinChance = 0f;

	public static int PumpkinsThisRum = 0;

	public static float BadgeChance = 0f;

	public static int BadgeThisRun = 0;

	public static int WeeklyTokenThisRun = 0;

	public static float PlayerSpawnSpeed = 0.4f;

	public static float HelicopterMod = 1f;

	public static float UpdateTimeMultiplier = 1f;

	public static bool IsPaused = false;

	public static bool HasSeenDeathScreenThisRun = false;

	public static bool HasPostedToFacebook = false;

	public static bool HasPostedToTwitter = false;

	public static bool DebuggingCamera = false;

	public static bool UnlockedSanta = false;

	public static bool UnlockedSkeleton = false;

	public static bool UnlockedCowboy = false;

	public static int CoinsToSpend
	{
		get
		{
			return localCoinsToSpend;
		}
		// A drop reports the difference to the SpendCoins achievement, and a rise unlocks
		// HaveCoins only when the new total is above 9000. For example, 10000 to 9400 increments
		// by 600, 8000 to 9500 unlocks with 9500, and 5000 to 8000 or an unchanged value reports
		// nothing.
		set
		{
			if (localCoinsToSpend > value)
			{
				PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.SpendCoins, localCoinsToSpend - value);
			}
			else if (value > localCoinsToSpend && value > 9000)
			{
				PluginInterface.GameServicesInstance.UnlockAchievement(AVAchievementID.AchievementType.HaveCoins, value);
			}
			localCoinsToSpend = value;
		}
	}

	/// <summary>
	/// Coins are doubled by the upgrade and then multiplied by CoinMultiplier, and the run total
	/// and every mission receive that scaled amount. For example, 5 coins with the upgrade and
	/// CoinMultiplier 3 give 5 × 2 × 3 = 30.
	/// </summary>
	public static void AddCoinsToRun(int coins)
	{
		if (HasDoubleCoinsUpgrade)
		{
			coins *= 2;
		}
		coins *= CoinMultiplier;
		CoinsCollectedOnRun += coins;
		Mission.AddProgressToMissions(MissionType.CollectCoins, coins);
		if (MagnetTimeRemaining > 0f)
		{
			Mission.AddProgressToMissions(MissionType.PickupWithMagnet, coins);
		}
		if (CoinMultiplierTimeRemaining > 0f)
		{
			Mission.AddProgressToMissions(MissionType.PickupWithCoinMultiplier, coins);
		}
		if (CoinMultiplierTimeRemaining > 0f)
		{
			Mission.AddProgressToMissions(MissionType.PickupWithCoinMultiplier, coins);
		}
		if (BaseGamePlayer.GamePlayerPlayerState == PlayerState.Flying)
		{
			Mission.AddProgressToMissions(MissionType.PickupWithGlider, coins);
		}
	}

	/// <summary>
	/// Each mission condition is checked against state at call time. DistanceWithoutPowerup counts
	/// only while PowerupsCollected is 0 or less, and DistanceWithoutCoins only while
	/// CoinsCollectedOnRun is 0 or less. The bike missions count only for BikeSelected 0 or 1, so
	/// any other bike adds to RunDistance alone.
	/// </summary>
	public static void AddDistanceToRun(int dist)
	{
		DistanceThisRun += dist;
		Mission.AddProgressToMissions(MissionType.RunDistance, dist);
		if (PowerupsCollected <= 0)
		{
			Mission.AddProgressToMissions(MissionType.DistanceWithoutPowerup, dist);
		}
		if (CoinsCollectedOnRun <= 0)
		{
			Mission.AddProgressToMissions(MissionType.DistanceWithoutCoins, dist);
		}
		if (PlayerData.BikeSelected == 0)
		{
			Mission.AddProgressToMissions(MissionType.DistanceWithBMX, dist);
		}
		else if (PlayerData.BikeSelected == 1)
		{
			Mission.AddProgressToMissions(MissionType.DistanceWithChopper, dist);
		}
	}

	public static void AddScoreToRun(float score)
	{
		// Nothing in this class clears this flag.
		ScoreChanged = true;
		ScoreThisRun += score;
		Mission.AddProgressToMissions(MissionType.GainPoints, score);
		if (ScoreMultiplierTimeRemaining > 0f)
		{
			Mission.AddProgressToMissions(MissionType.GainPointsWithMultiplier, score);
		}
	}

	public static int ScoreMultiplier
	{
		get
		{
			// Sums the stored base, the mission multiplier and the run character's
			// ExtraMultiplier, then scales the total by PickupMultipier. For example, base 1,
			// mission 2, extra 1 and pickup 2 give (1 + 2 + 1) × 2 = 8. The setter stores only the
			// base, so reading back differs from the written value unless the extra terms are 0
			// and PickupMultipier is 1.
			return (InnerScoreMultiplier + Mission.CurrentMultiplier + CharacterData.GetDataForID(CharacterUsedOnRun).ExtraMultiplier) * PickupMultipier;
		}
		set
		{
			InnerScoreMultiplier = value;
		}
	}

	public static int ScoreMultipluerNoDouble
	{
		get
		{
			// Uses the same base and mission terms as ScoreMultiplier, but without the character
			// extra or the pickup factor, and it writes the same backing field.
			return InnerScoreMultiplier + Mission.CurrentMultiplier;
		}
		set
		{
			InnerScoreMultiplier = value;
		}
	}

	public static DateTime CowboyStartDate => new DateTime(DateTime.Now.Year, 6, 1);

	public static DateTime CowboyEndDate => new DateTime(DateTime.Now.Year, 7, 5);

	public static DateTime CowboyTokenEndDate => new DateTime(DateTime.Now.Year, 7, 1);

	/// <summary>
	/// ChristmasTime, HalloweenTime, CowboyTime and CowboyTokenTime all return false, so every
	/// DaysRemainOf property returns 0.
	/// </summary>
	public static bool ChristmasTime => false;

	public static int DaysRemainOfChristmas
	{
		get
		{
			if (ChristmasTime)
			{
				return (christmasEndDate - GameData.checkdate).Days;
			}
			return 0;
		}
	}

	public static bool HalloweenTime => false;

	public static int DaysRemainOfHalloween
	{
		get
		{
			if (HalloweenTime)
			{
				return (halloweenEndDate - GameData.checkdate).Days;
			}
			return 0;
		}
	}

	public static bool CowboyTime => false;

    public static bool CowboyTokenTime => false;

    public static int DaysRemainOfCowboy
	{
		get
		{
			if (CowboyTime)
			{
				return (CowboyEndDate - GameData.checkdate).Days;
			}
			return 0;
		}
	}

	public static int HelmetQuantity
	{
		get
		{
			return m_HelmetQuantity;
		}
		set
		{
			// Only a decrease counts as use. It logs a Boost event, sets PlayerData.HelmetUsed,
			// and when LocalNumDiffConsumablesUsed reads 3 it increments UseAllConsumables and
			// sets NumDiffConsumablesUsed to 4. An increase or an unchanged value is simply
			// stored.
			if (value < m_HelmetQuantity)
			{
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Boost", "Used", "Helmet", 1L);
				PlayerData.HelmetUsed = true;
				if (PlayerData.LocalNumDiffConsumablesUsed == 3)
				{
                    UnityEngine.Debug.Log("FEED");
                    PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UseAllConsumables, 1);
					PlayerData.NumDiffConsumablesUsed = 4;
				}
			}
			m_HelmetQuantity = value;
		}
	}

	public static int SuperBoostQuantity
	{
		get
		{
			return m_SuperBoostQuantity;
		}
		set
		{
			// Follows the same decrease-only rule as HelmetQuantity, logged under the Helicopter
			// label.
			if (value < m_SuperBoostQuantity)
			{
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Boost", "Used", "Helicopter", 1L);
				PlayerData.SuperBoostUsed = true;
				if (PlayerData.LocalNumDiffConsumablesUsed == 3)
				{
                    UnityEngine.Debug.Log("FEED");
                    PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UseAllConsumables, 1);
					PlayerData.NumDiffConsumablesUsed = 4;
				}
			}
			m_SuperBoostQuantity = value;
		}
	}

	public static int DeathRocketQuantity
	{
		get
		{
			return m_DeathRocketQuantity;
		}
		set
		{
			// Follows the same decrease-only rule, but sets the PlayerData flag before logging.
			if (value < m_DeathRocketQuantity)
			{
				PlayerData.DeathRocketUsed = true;
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Boost", "Used", "Death Rocket", 1L);
				if (PlayerData.LocalNumDiffConsumablesUsed == 3)
				{
					PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UseAllConsumables, 1);
					PlayerData.NumDiffConsumablesUsed = 4;
				}
			}
			m_DeathRocketQuantity = value;
		}
	}

	/// <summary>
	/// This must be assigned, and must have a NeighbourN, before GameCoinManager.OnUpdate runs,
	/// because that method reads both every frame.
	/// </summary>
	public static stCell PlayerCurrentCell;

    /// <summary>
    /// The consumable counts and coins are assigned through their properties, so a saved value
    /// below the one in memory fires the usage side effects. Starting from zero, only a saved coin
    /// balance above 9000 triggers anything, through the HaveCoins unlock.
    /// </summary>
    public static void LoadSavedData()
	{
		SavedNumberOfRuns = PlayerData.SavedNumberOfRuns;
		MagnetLevel = PlayerData.Magnet;
		DoubleJumpLevel = PlayerData.DoubleJump;
		ScoreDoublerLevel = PlayerData.ScoreDoubler;
		GliderLevel = PlayerData.Glider;
		HelmetQuantity = PlayerData.Helmet;
		SuperBoostQuantity = PlayerData.SuperBoost;
		DeathRocketQuantity = PlayerData.DeathRocket;
		CoinsToSpend = PlayerData.Coins;
		BestScore = (int)PlayerData.BestScore;
	}

	/// <summary>
	/// LoadSavedData runs first, so each run starts from persisted levels, counts and coins before
	/// the per-run counters are zeroed. Some literals here match GameConstants values without
	/// referencing them: 0.4 matches MinSpeed, 30 matches MinPresentSpawnChance and 4 matches
	/// ResurrectionTimeout. Editing those constants therefore does not change this reset.
	/// </summary>
	public static void ResetData()
	{
		InCutscene = false;
		LoadSavedData();
		HitHighscore = false;
		ScoreThisRun = 0f;
		ScoreCoinMultiplier = 0;
		ChavsHit = 1;
		CoinsCollectedOnRun = 0;
		CoinHUDString = "0";
		ChavsSpawned = 0;
		ChavsAboutToSpawn = 0;
		ChavsBashedOnRun = 0;
		CoinsSpawned = 0;
		CoinsMissed = 0;
		ResurrectionsThisRun = 0;
		PowerupsCollected = 0;
		HasPostedToFacebook = false;
		HasPostedToTwitter = false;
		HasSeenDeathScreenThisRun = false;
		// The coin doubler is on only when PlayerData.CoinDoubler is exactly 1.
		HasDoubleCoinsUpgrade = PlayerData.CoinDoubler == 1;
		PlayerRunSpeed = 0.4f;
		PlayerSpawnSpeed = 0.4f;
		// The field's initializer is 0.1, so that value holds until the first ResetData, after
		// which each run starts at 0.
		MysteryBoxChance = 0f;
		PresentChance = 30f;
		DistanceThisRun = 0;
		ResurrectionCooldownLeft = 4f;
		tileOffsetY = 0f;
		SpawnFlightTiles = false;
		SpawnFlightTiles2 = false;
		SpawnBoostTiles = false;
		UnlockedSanta = false;
		UnlockedSkeleton = false;
		UnlockedCowboy = false;
	}
}
