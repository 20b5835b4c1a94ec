using System;
using UnityEngine;

/// <summary>
/// A looping page scroller: each page step to the left or right is announced to listeners such as
/// NavigationDots.
/// </summary>
public class ScrollLoop : MonoBehaviour
{
	public event Action ScrollLeft;
	public event Action ScrollRight;

	public void OnScrollLeft()
	{
		if (ScrollLeft != null)
		{
			ScrollLeft();
		}
	}

	public void OnScrollRight()
	{
		if (ScrollRight != null)
		{
			ScrollRight();
		}
	}
}
