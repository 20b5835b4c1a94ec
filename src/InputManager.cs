using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the screen touches each frame and turns them into swipes, taps and double taps.
/// A finger that goes further than the swipe distance (0.15 - 0.1 x GameData.OptionSensitivity: 0.1 at the
/// options' default 0.5, down to TapDistance at 1) from where it went down is one swipe (up, down,
/// left or right, whichever way it moved most), reported as soon as it gets that far; the rest of
/// that touch is then ignored. A touch that ends within TapDistance of where it began, no later than
/// TapTime after it began, is a tap; a tap that begins within DoubleTapTime of the end of the tap
/// before it is a double tap instead. Distances are fractions of the screen width.
/// Swipes wait in a queue until Update hands them to TouchSwipe, oldest first.
/// </summary>
public class InputManager : MonoBehaviour
{
	public float TapDistance = 0.05f;

	public float TapTime = 0.3f;

	public float DoubleTapTime = 0.3f;

	public event EventHandler<Swipe.SwipeDirection> TouchSwipe;

	public event EventHandler<Touch> TouchTap;

	public event EventHandler<Touch> TouchDoubleTap;

	private class TouchStart
	{
		public Vector2 Position;

		public float Time;

		public bool Swiped;
	}

	private readonly Dictionary<int, TouchStart> m_Touches = new Dictionary<int, TouchStart>();

	private readonly List<Swipe.SwipeDirection> m_SwipeQueue = new List<Swipe.SwipeDirection>();

	// Time the last single tap ended; below zero when the next tap cannot make a double tap.
	private float m_LastTapTime = -1f;

	private void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			switch (touch.phase)
			{
			case TouchPhase.Began:
				m_Touches[touch.fingerId] = new TouchStart
				{
					Position = touch.position,
					Time = Time.unscaledTime
				};
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				CheckSwipe(touch);
				break;
			case TouchPhase.Ended:
				CheckSwipe(touch);
				CheckTap(touch);
				m_Touches.Remove(touch.fingerId);
				break;
			case TouchPhase.Canceled:
				m_Touches.Remove(touch.fingerId);
				break;
			}
		}
		while (SwipeDataAvailable() > 0)
		{
			Swipe.SwipeDirection direction = GetSwipeData();
			if (TouchSwipe != null)
			{
				TouchSwipe(this, direction);
			}
		}
	}

	private void CheckSwipe(Touch touch)
	{
		TouchStart start;
		if (!m_Touches.TryGetValue(touch.fingerId, out start) || start.Swiped)
		{
			return;
		}
		Vector2 move = touch.position - start.Position;
		if (move.magnitude < (0.15f - 0.1f * GameData.OptionSensitivity) * Screen.width)
		{
			return;
		}
		start.Swiped = true;
		if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
		{
			m_SwipeQueue.Add((move.x < 0f) ? Swipe.SwipeDirection.Left : Swipe.SwipeDirection.Right);
		}
		else
		{
			m_SwipeQueue.Add((move.y < 0f) ? Swipe.SwipeDirection.Down : Swipe.SwipeDirection.Up);
		}
	}

	private void CheckTap(Touch touch)
	{
		TouchStart start;
		if (!m_Touches.TryGetValue(touch.fingerId, out start) || start.Swiped)
		{
			return;
		}
		float now = Time.unscaledTime;
		if ((touch.position - start.Position).magnitude > TapDistance * Screen.width || now - start.Time > TapTime)
		{
			return;
		}
		if (m_LastTapTime >= 0f && start.Time - m_LastTapTime <= DoubleTapTime)
		{
			m_LastTapTime = -1f;
			if (TouchDoubleTap != null)
			{
				TouchDoubleTap(this, touch);
			}
		}
		else
		{
			m_LastTapTime = now;
			if (TouchTap != null)
			{
				TouchTap(this, touch);
			}
		}
	}

	/// <summary>
	/// The number of swipes waiting.
	/// </summary>
	public int SwipeDataAvailable()
	{
		return m_SwipeQueue.Count;
	}

	/// <summary>
	/// Takes the oldest waiting swipe off the queue.
	/// </summary>
	public Swipe.SwipeDirection GetSwipeData()
	{
		Swipe.SwipeDirection direction = m_SwipeQueue[0];
		m_SwipeQueue.RemoveAt(0);
		return direction;
	}

	public void ClearSwipeData()
	{
		m_SwipeQueue.Clear();
	}
}
