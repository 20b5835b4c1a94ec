using UnityEngine;

/// <summary>
/// Small helpers of the developer tools.
/// </summary>
public static class REUtility
{
	public static void Label(string text)
	{
		GUILayout.Label(text);
	}

	public static bool ShiftHeld()
	{
		return Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
	}
}
