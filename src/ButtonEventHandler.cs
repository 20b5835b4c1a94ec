using System;
using UnityEngine;

/// <summary>
/// A touch button that raises onTouchUpInside when a touch is released on it.
/// </summary>
public class ButtonEventHandler : MonoBehaviour
{
	public event EventHandler onTouchUpInside;

	/// <summary>
	/// What a tap on the button does (the host's tap command).
	/// </summary>
	public void SimulateClick()
	{
		if (onTouchUpInside != null)
		{
			onTouchUpInside(this, EventArgs.Empty);
		}
	}
}
