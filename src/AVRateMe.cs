using System;

/// <summary>
/// The "rate this game" prompt, as a YES/NO message box; the callback, if any, hears whether the
/// player said yes.
/// </summary>
public static class AVRateMe
{
	public static void ShowRateMePopup(Action<bool> callback)
	{
		AVMsgBox.Show("Rate Us", "Enjoying the game? Please rate it!", AVMsgBoxType.YES_NO, response =>
		{
			if (callback != null)
			{
				callback(response == AVMsgBoxResponse.YES);
			}
		});
	}
}
