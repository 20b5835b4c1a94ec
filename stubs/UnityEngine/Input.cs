// Stand-in for the Unity engine: Input (keys, accelerometer, touches), driven by the host through PressKey/QueueTouch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	/// <summary>
	/// Only fingerId, position and phase exist here, while Unity's Touch also carries
	/// deltaPosition, tapCount and more.
	/// </summary>
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Comma = 44,
		Minus = 45,
		Period = 46,
		Slash = 47,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		Mouse0 = 323
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>();
		private static HashSet<KeyCode> current = new HashSet<KeyCode>();
		private static HashSet<KeyCode> previous = new HashSet<KeyCode>();
		// One entry per coming frame: the touch of that frame, or null for a frame without touches.
		private static readonly Queue<Touch?> touchFrames = new Queue<Touch?>();
		private static Touch[] currentTouches = new Touch[0];

		/// <summary>
		/// Settable here so the host can tilt the device, whereas Unity's acceleration is
		/// read-only.
		/// </summary>
		public static Vector3 acceleration { get; set; }

		// Host side: the key is down (GetKeyDown, GetKey) during the next frame only.
		public static void PressKey(KeyCode key)
		{
			pending.Add(key);
		}

		// Host side: a one-finger gesture over `frames` frames (>= 2): Began at `from`, Moved in between, Ended at `to`.
		public static void QueueTouch(Vector2 from, Vector2 to, int frames)
		{
			frames = Math.Max(frames, 2);
			Vector2 prev = from;
			for (int i = 0; i < frames; i++)
			{
				Vector2 pos = Vector2.Lerp(from, to, i / (float)(frames - 1));
				TouchPhase phase = i == 0 ? TouchPhase.Began : (i == frames - 1 ? TouchPhase.Ended : TouchPhase.Moved);
				Vector2 delta = i == 0 ? Vector2.zero : pos - prev;
				if (phase == TouchPhase.Moved && delta.sqrMagnitude == 0f)
				{
					phase = TouchPhase.Stationary;
				}
				touchFrames.Enqueue(new Touch { fingerId = 0, position = pos, phase = phase });
				prev = pos;
			}
			touchFrames.Enqueue(null);
		}

		internal static void BeginFrame()
		{
			previous = current;
			current = new HashSet<KeyCode>(pending);
			pending.Clear();
			if (touchFrames.Count > 0)
			{
				Touch? t = touchFrames.Dequeue();
				if (t.HasValue)
				{
					currentTouches = new[] { t.Value };
				}
				else
				{
					currentTouches = new Touch[0];
				}
			}
			else
			{
				currentTouches = new Touch[0];
			}
		}

		internal static void Clear()
		{
			pending.Clear();
			current.Clear();
			previous.Clear();
			touchFrames.Clear();
			currentTouches = new Touch[0];
			acceleration = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) => current.Contains(key);
		public static bool GetKeyDown(KeyCode key) => current.Contains(key) && !previous.Contains(key);

		public static int touchCount => currentTouches.Length;

		public static Touch GetTouch(int index)
		{
			return currentTouches[index];
		}
	}
}
