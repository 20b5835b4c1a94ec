/// <summary>
/// What the rider is doing (BaseGamePlayer.currentPlayerState). Running is first, so a player not
/// yet set up reads as running.
/// </summary>
public enum PlayerState
{
	Running,
	OnHill,
	MegaRamp,
	Flying,
	Halfpipe,
	Grinding,
	DeathRocket,
	BoostHelicopterStart,
	BoostHelicopter,
	Dead,
	GameEnd,
	NA
}
