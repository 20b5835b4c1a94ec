/// <summary>
/// The kind of a pick-up; Random is a tile slot that becomes a magnet, score multiplier or double jump.
/// </summary>
public enum PowerUpType
{
	Random,
	Magnet,
	ScoreMultiplier,
	CoinMultiplier,
	DoubleJump,
	Helmet,
	MysteryBox,
	DailyTaskLetter,
	MonthlyCollectable,
	ChristmasPresent,
	Pumpkin,
	CowboyBadge
}
