using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wheel trails left on the ground.
/// </summary>
public class Trails
{
	/// <summary>
	/// Put under the rider. While a trail is active, each frame it adds the point under it (moved
	/// sideways by the trail's offset) and keeps the newest `length` points. An ended trail fades:
	/// it loses one point a frame until it is gone. RemoveTrails clears them all at once.
	/// </summary>
	public class TrailEmitter : MonoBehaviour
	{
		private class Trail
		{
			public List<Vector3> Points = new List<Vector3>();

			public int Length;

			public float XOffset;
		}

		private readonly List<Trail> m_Trails = new List<Trail>();

		private Trail m_Current;

		public bool Active
		{
			get
			{
				return m_Current != null;
			}
		}

		public void NewTrail(float length, float xOffset)
		{
			m_Current = new Trail
			{
				Length = Mathf.Max(1, (int)length),
				XOffset = xOffset
			};
			m_Trails.Add(m_Current);
		}

		public void EndTrail()
		{
			m_Current = null;
		}

		public void RemoveTrails()
		{
			m_Trails.Clear();
			m_Current = null;
		}

		private void LateUpdate()
		{
			for (int i = m_Trails.Count - 1; i >= 0; i--)
			{
				Trail trail = m_Trails[i];
				if (trail == m_Current)
				{
					trail.Points.Add(transform.position + transform.rotation * (Vector3.right * trail.XOffset));
					if (trail.Points.Count > trail.Length)
					{
						trail.Points.RemoveAt(0);
					}
				}
				else
				{
					if (trail.Points.Count > 0)
					{
						trail.Points.RemoveAt(0);
					}
					if (trail.Points.Count == 0)
					{
						m_Trails.RemoveAt(i);
					}
				}
			}
		}
	}
}
