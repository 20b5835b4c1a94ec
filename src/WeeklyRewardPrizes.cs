/// <summary>
/// The prize of a weekly hunt reward (WeeklyReward.Prize), in the order of the reward loop.
/// </summary>
public enum WeeklyRewardPrizes
{
	Coin,
	Gems,
	MysteryCard,
	Helmet,
	SuperBoost,
	BonusBlast
}
