/// <summary>
/// How a rect laid out for the reference screen is scaled to the real one (see
/// GUIControl.ScaleRectByScaleType): not at all, each axis by its own factor, both axes by the width
/// or the height factor, or both by the smaller factor so it fits.
/// </summary>
public enum AVScaleType
{
	None,
	Stretch,
	ScaleWidth,
	ScaleHeight,
	Fit
}
