using UnityEngine;

/// <summary>
/// Screen metrics for the immediate-mode GUI: the factors from the reference layout size to the
/// real screen, read by GUIControl.ScaleRectByScaleType.
/// </summary>
public static class DrawingSettings
{
	public const float ReferenceWidth = 640f;
	public const float ReferenceHeight = 1136f;

	public static float ScaleX = 1f;
	public static float ScaleY = 1f;

	public static void DetectDimensions()
	{
		ScaleX = Screen.width / ReferenceWidth;
		ScaleY = Screen.height / ReferenceHeight;
	}
}
