using System;
using UnityEngine;

/// <summary>
/// Modal message box. Show makes a dialog object (AVMsgBoxDialog) with the title, the message and
/// the buttons of the type; a tap on a button closes it and answers the callback. While it shows,
/// IsShowingDialog is true and callers hold back their input.
/// </summary>
public static class AVMsgBox
{
	private static AVMsgBoxDialog s_Dialog;

	public static bool IsShowingDialog()
	{
		return s_Dialog != null;
	}

	public static void Show(string title, string message)
	{
		Show(title, message, AVMsgBoxType.OK, null);
	}

	/// <summary>
	/// A box already showing is closed unanswered and replaced by the new one.
	/// </summary>
	public static void Show(string title, string message, AVMsgBoxType type, Action<AVMsgBoxResponse> callback)
	{
		if (s_Dialog != null)
		{
			UnityEngine.Object.Destroy(s_Dialog.gameObject);
		}
		GameObject dialogObject = new GameObject("AVMsgBox");
		s_Dialog = dialogObject.AddComponent<AVMsgBoxDialog>();
		s_Dialog.Setup(title, message, type, callback);
	}

	/// <summary>
	/// Called by the dialog when one of its buttons is tapped. The box is gone before the callback
	/// runs, so the callback may show another one.
	/// </summary>
	internal static void Close(AVMsgBoxDialog dialog, AVMsgBoxResponse response, Action<AVMsgBoxResponse> callback)
	{
		if (s_Dialog == dialog)
		{
			s_Dialog = null;
		}
		UnityEngine.Object.Destroy(dialog.gameObject);
		if (callback != null)
		{
			callback(response);
		}
	}
}
