/// <summary>
/// What an award counts, in the order of AwardDefinitions.
/// </summary>
public enum AwardTypes
{
	RunNumberOfTimes,
	CollectCoins,
	RunInOneRun,
	OpenMysteryCard,
	UseSuperBoost,
	UseBonusBlast,
	RunWithoutJumping,
	RunWithoutDucking,
	CompleteMissions,
	UseHelmets,
	CollectExactCoins,
	Resurrect,
	UpgradePowerups,
	CollectExactCoinsWithGlider,
	OwnCharacters,
	OwnBikes,
	CompleteDailyWords,
	CollectMagnet,
	CollectScoreDoubler,
	ReachRankInWeekly,
	BeHitByMovingBuses
}
