/// <summary>
/// The part of the city the road is in; the segments are chosen for it.
/// </summary>
public enum enCellSubTheme
{
	Default,
	City,
	Park,
	Tutorial
}
