/// <summary>
/// Buttons of an AVMsgBox: one OK, or YES and NO.
/// </summary>
public enum AVMsgBoxType
{
	OK,
	YES_NO
}
