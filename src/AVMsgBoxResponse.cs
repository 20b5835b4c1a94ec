/// <summary>
/// The button the player tapped on an AVMsgBox.
/// </summary>
public enum AVMsgBoxResponse
{
	OK,
	YES,
	NO
}
