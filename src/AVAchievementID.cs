/// <summary>
/// Holds the ids of the game-services achievements.
/// </summary>
public class AVAchievementID
{
	/// <summary>
	/// In the order of AVAchievementManager.AchievementList; entry 6 is the air-time achievement.
	/// </summary>
	public enum AchievementType
	{
		Crash,
		Resurrect,
		SpendCoins,
		HaveCoins,
		CollectExactCoins,
		BuyConsumable,
		TimeInAir,
		UseAllConsumables,
		UseAllPowerups,
		UpgradePowerup,
		RideAsCheetahOnCheetah,
		UnlockErica,
		UnlockDiva,
		UnlockBubbles,
		UnlockChimpizza
	}
}
