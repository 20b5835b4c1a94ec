/// <summary>
/// Holds the game's shared tuning values, almost all as compile-time constants: spawn chances and
/// timings, store pack sizes, camera damping and offsets, player movement and gravity, pickup
/// distances, cell progression thresholds and coin curve shapes. Only VersionNumber and UsingGems
/// contain logic, and only VersionNumber depends on state, through the static
/// CompileForAmazonAppStore field. Because const values are copied into the code that uses them,
/// changing one requires rebuilding every assembly that references it.
/// </summary>
public class GameConstants
{
	public const string MotoPackageName = "air.com.torriro.motox3m";

	public const string MotoIOSID = "YOUR_MOTO_IOS_APP_ID";

	public const string MotoCustomURLScheme = "motox3m://";

	/// <summary>
	/// This is a static field rather than a const, so it can be switched at runtime, and
	/// VersionNumber reads it again on every access.
	/// </summary>
	public static bool CompileForAmazonAppStore = false;

	public const float SMOOTH_START_HEIGHT = 0.89f;

	public const float MinTimeBetweenPowerups = 9f;

	public const float TimeBetweenHelmets = 5f;

	public const float HelmetLength = 30f;

	public const float TimeBeforePowerupSpawn = 25f;

	public const int PricePerMissionStar = 2500;

	public const string VideoStringRessurection = "ressurection";

	public const int CoinsForFriendsRun = 250;

	/// <summary>
	/// The chance values in this class use mixed scales: some, such as GlobalLetterChance at 100,
	/// are written against a maximum of 100, while others, such as CoinSpawnChance at 0.25 and
	/// ChanceOfHardLeftRightCell at 0.2, are fractions below 1. Check how a value is read before
	/// changing it.
	/// </summary>
	public const float GlobalPowerupChance = 15f;

	public const float GlobalPowerupChanceHighSpeed = 35f;

	public const float GlobalLetterChance = 100f;

	public const float GlobalMysteryBoxChance = 40f;

	public const float StartPosZ = -5.8f;

	public const float MaxGliderTap = 16f;

	public const float MaxGliderLevel = 1f;

	public const float GliderTapDropSpeed = 0.1f;

	public const string FacebookAppID = "YOUR_FACEBOOK_APP_ID";

	private const string _BaseVersionNumber = "1.0.0";

	/// <summary>
	/// Returns a suffixed form of the base number when CompileForAmazonAppStore is true, and
	/// otherwise returns _BaseVersionNumber unchanged.
	/// </summary>
	public static string VersionNumber
	{
		get
		{
			if (CompileForAmazonAppStore)
			{
				return "1.0.0.amzn";
			}
			return _BaseVersionNumber;
		}
	}

    public const float MountTimeBetweenSpawns = 1f;

	public const int MountSpawnChance = 100;

	/// <summary>
	/// Gem pack sizes rise from pack 1 to pack 4, and coin pack sizes rise from pack 1 to pack 5.
	/// </summary>
	public const int GemPack1Amount = 25;

	public const int GemPack2Amount = 110;

	public const int GemPack3Amount = 300;

	public const int GemPack4Amount = 700;

	public const int CoinPack1Amount = 7000;

	public const int CoinPack2Amount = 40000;

	public const int CoinPack3Amount = 180000;

	public const int CoinPack4Amount = 495000;

	public const int CoinPack5Amount = 1100000;

	public const float CameraStartDamping = 2f;

	public const float CameraEndDamping = 5f;

	public const float CameraNormalDistance = 4f;

	public const float CameraChaseDistance = 4f;

	public const float CameraDistanceStartDamping = 100f;

	public const float CameraDistanceEndDamping = 6f;

	public const float CameraTargetOffsetForward = 0.4f;

	public const float CameraTargetOffsetUp = 1f;

	public const float CameraSlideDuck = -1f;

	public const float CameraPipeDuck = -1.315f;

	public const float CameraBridgeDuck = -0.8f;

	public const float CameraHeightLevelSeperator = 0.28f;

	public const float CameraHeightLevelUpDamping = 4.4f;

	public const float CameraSlideDamping = 5f;

	public const float CameraPipeDamping = 8f;

	public const float CameraBridgeDamping = 3f;

	public const float CameraHeightLevelDownDamping = 2.4f;

	public const float CameraXLevelDamping = 8f;

	/// <summary>
	/// Because this is a static array and not a const, both the field and its single Run element
	/// can be replaced at runtime.
	/// </summary>
	public static enCellType[] TutorialCells = new enCellType[1] { enCellType.Run };

	/// <summary>
	/// Const bools such as CanStumble and RenderChasers make any branch that tests them a
	/// compile-time constant, so flipping one needs a rebuild.
	/// </summary>
	public const bool CanStumble = false;

	public const float STUMBLE_DISTANCE = 0.2f;

	public const float SprintSpeed = 4f;

	public const float MinSpeed = 0.4f;

	public const float MaxSpeed = 0.8f;

	public const float TimeTillMaxSpeed = 240f;

	public const float SensitivityLowest = 0.1f;

	public const float MinMysteryBoxChance = 0f;

	public const float MaxMysteryBoxChance = 30f;

	public const float TimeTillMaxMysteryBox = 600f;

	public const float ManholePopupSpeed = 2f;

	public const float ActionMaxTimeAllowed = 0.4f;

	public const float MinPresentSpawnChance = 30f;

	public const float MaxPresentSpawnChance = 100f;

	public const float TimeTillCanSpawnPresent = 120f;

	public const float TimeTillMaxPresent = 180f;

	public const float MinPumpkinSpawnChance = 30f;

	public const float MaxPumpkinSpawnChacne = 100f;

	public const float TimeTillCanSpawnPumpkin = 120f;

	public const float TimeTillMaxPumpkin = 180f;

	public const float MinBadgeSpawnChance = 30f;

	public const float MaxBadgeSpawnChance = 100f;

	public const float TimeTillCanSpawnBadge = 120f;

	public const float TimeTillMaxBadge = 180f;

	public const float CellSpacing = 39.99f;

	public const float ScenerySpawnRate = 0.9f;

	public const float TileBaseHeightRuin = -0.1f;

	public const float TileBaseHeightBridge = 0.65f;

	public const float CoinCurveHeightJump = 1.25f;

	public const float CoinCurveLengthJump = 1f;

	public const float CoinCurveHeightRamp = 1.95f;

	public const float CoinCurveOffsetStartRamp = 0.1f;

	public const float CoinCurveOffsetEndRamp = 0.1f;

	public const float CoinCurveLengthRamp = 1.6f;

	public const float CoinCurveHeightSpring = 5.3f;

	public const float CoinCurveOffsetStartSpring = 0.2f;

	public const float CoinCurveOffsetEndSpring = 0.2f;

	public const float CoinCurveLengthSpring = 2.5f;

	public const float CoinHeight = 0.5f;

	public const float CoinLength = 0.44f;

	public const float ChavAttackDistance = 0.75f;

	public const float CoinPickupDistance = 1f;

	public const float PowerupPickupDistance = 1f;

	public const float RingCheckDistance = 0.45f;

	public const float RingCheckDistanceZ = 1.8f;

	public const float RingCheckDistanceY = 0.65f;

	public const float CoinPickupDistanceY = 1f;

	public const float MagnetDistance = 10f;

	public const float CoinWidth = 0.24f;

	public const float PlayerBaseHeight = 0f;

	public const float PlayerFlyingHeight = 0.25f;

	public const float TiltRange = 1.5f;

	public const float TiltSpeed = 6f;

	public const float TiltSpeedIncrease = 0.1f;

	public const float TiltLerpSpeed = 1.5f;

	public const float JumpSpeedMod = 1.3f;

	public const float PlayerJumpGravity = -7.38f;

	public const float PlayerFallGravity = -5.4f;

	public const float PlayerJumpForce = 3.84f;

	public const float MinCeilingDistance = 0.01f;

	public const float SlideMultiplier = 1.63f;

	/// <summary>
	/// The DistanceUntil thresholds climb in steps of 250, from 250 up to 1500, except that
	/// JunctionCells and LeftRightCells share 1000.
	/// </summary>
	public const int DistancePerTile = 25;

	public const int DistanceToDisplayCounter = 250;

	public const int MaxCells = 6;

	public const int DistanceUntilSlideCells = 250;

	public const int DistanceUntilCornerCells = 500;

	public const int DistanceUntilSlideJumpCells = 750;

	public const int DistanceUntilJunctionCells = 1000;

	public const int DistanceUntilLeftRightCells = 1000;

	public const int DistanceUntilDinosaurCells = 1250;

	public const int DistanceUntilHardLeftRightCells = 1500;

	public const float ChanceOfHardLeftRightCell = 0.2f;

	public const float AnimationSpeedJump = 1f;

	public const float AnimationSpeedRun = 3.5f;

	public const float AnimationSpeedSlide = 0.7f;

	public const float AnimationSpeedAttack = 1.5f;

	public const float PowerupMinSpeed = 0.4f;

	public const float PowerupSpeedAdjustRateSlow = 0.8f;

	public const float PowerupSpeedAdjustRateFast = 0.3f;

	public const float PowerupMaxSpeed = 2f;

	public const float PowerupHeight = 0.3f;

	public const float ResurrectionTime = 29f;

	public const float ResurrectionTimeout = 4f;

	/// <summary>
	/// The broken-tile timer range spans 0.425 to 0.575, a width of 0.15, while the jump timer
	/// range spans only 0.49 to 0.51, a width of 0.02.
	/// </summary>
	public const float ObstacleBrokenTileMinTimer = 0.425f;

	public const float ObstacleBrokenTileMaxTimer = 0.575f;

	public const float ObstacleJumpMinTimer = 0.49f;

	public const float ObstacleJumpMaxTimer = 0.51f;

	public const float ObstacleSpawnDistance = 200f;

	public const float ObstacleRemoveAfterDropDistance = 60f;

	public const float CoinHeightRange = 0.075f;

	public const float CoinHeightCurve = 10f;

	public const float CoinHeightOffset = 0f;

	public const float CoinHeightMultiplier = 0.4f;

	public const float CoinSinMultiplier = 2.53f;

	public const float CoinNumberPerSpawn = 4f;

	public const float CoinSpawnChance = 0.25f;

	public const int DoubleCoinChance = 15;

	public const int TripleCoinChance = 15;

	public const float CoinDualLaneChance = 0.35f;

	public const int CoinNumberPerLaneSpawn = 10;

	/// <summary>
	/// Diagonal coin layouts have a lower spawn threshold, at 300 coins, than dual-lane layouts, at
	/// 500 coins.
	/// </summary>
	public const int CoinsSpawnedUntilDualLanes = 500;

	public const float CoinDiagonalChance = 0.8f;

	public const int CoinNumberPerDiagonalSpawn = 10;

	public const int CoinsSpawnedUntilDiagonal = 300;

	public const int ChaserAmount = 3;

	public const bool RenderChasers = false;

	public const float ChaserTime = 7.5f;

	public const int ParticleSmokeAmount = 20;

	public const float ChavTileChance = 0.2f;

	public const int ChavNumTilesToSpawn = 5;

	public const float ChavMaxWidth = 0.27f;

	public const float ChavBashFlightWidth = 0.5f;

	public const float Hill_Down_Offset = -10f;

	/// <summary>
	/// This method returns true regardless of any state.
	/// </summary>
	public static bool UsingGems()
	{
		return true;
	}
}
