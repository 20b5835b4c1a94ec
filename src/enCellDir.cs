/// <summary>
/// The direction a cell of the road runs in; None marks a cell with no second direction.
/// </summary>
public enum enCellDir
{
	North,
	East,
	South,
	West,
	None
}
