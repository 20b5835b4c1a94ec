/// <summary>
/// What a mission counts. Each kind is credited by its own caller through
/// Mission.AddProgressToMissions; NoMoreMissions fills the mission slots once every set is done.
/// </summary>
public enum MissionType
{
	NoMoreMissions,
	RunDistance,
	CollectCoins,
	GainPoints,
	PlayGame,
	Jumps,
	DoubleJump,
	Slide,
	ChangeLanes,
	Spring,
	GrindForSeconds,
	HitMegaRamp,
	SecondsInClouds,
	VisitPark,
	PickUpPowerup,
	PickupWithMagnet,
	PickupWithCoinMultiplier,
	PickupWithGlider,
	CollectCoinsWithGlider,
	GainPointsWithMultiplier,
	DistanceWithoutCoins,
	DistanceWithoutPowerup,
	DistanceWithBMX,
	DistanceWithChopper,
	UseHelmet,
	Revive,
	PurchaseAnItem,
	PurchaseAndUseSuperBoost,
	PurchaseAndUseDeathRocket,
	RideAsMax,
	RideAsLeon,
	RideAsJosh,
	RideAsAmy,
	RideAsNinja,
	RideAsJohnny,
	RideAsCharlie,
	RideAsRoboy
}
