using System.Collections.Generic;

/// <summary>
/// The achievement list, indexed as AVAchievementID.AchievementType is ordered. The players read
/// entry 6, the air-time achievement: its goal is seconds in the air in one jump.
/// </summary>
public class AVAchievementManager : Singleton<AVAchievementManager>
{
	public List<AVAchievement> AchievementList = new List<AVAchievement>
	{
		new AVAchievement(AVAchievementID.AchievementType.Crash, 1f),
		new AVAchievement(AVAchievementID.AchievementType.Resurrect, 1f),
		new AVAchievement(AVAchievementID.AchievementType.SpendCoins, 1f),
		new AVAchievement(AVAchievementID.AchievementType.HaveCoins, 1f),
		new AVAchievement(AVAchievementID.AchievementType.CollectExactCoins, 1f),
		new AVAchievement(AVAchievementID.AchievementType.BuyConsumable, 1f),
		new AVAchievement(AVAchievementID.AchievementType.TimeInAir, 5f),
		new AVAchievement(AVAchievementID.AchievementType.UseAllConsumables, 1f),
		new AVAchievement(AVAchievementID.AchievementType.UseAllPowerups, 1f),
		new AVAchievement(AVAchievementID.AchievementType.UpgradePowerup, 1f),
		new AVAchievement(AVAchievementID.AchievementType.RideAsCheetahOnCheetah, 1f),
		new AVAchievement(AVAchievementID.AchievementType.UnlockErica, 1f),
		new AVAchievement(AVAchievementID.AchievementType.UnlockDiva, 1f),
		new AVAchievement(AVAchievementID.AchievementType.UnlockBubbles, 1f),
		new AVAchievement(AVAchievementID.AchievementType.UnlockChimpizza, 1f)
	};
}
