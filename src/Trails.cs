using UnityEngine;

/// <summary>
/// Wheel trails left on the ground.
/// </summary>
public class Trails
{
	/// <summary>
	/// Put under the rider. A trail is drawn from NewTrail until EndTrail or RemoveTrails; the drawn
	/// trail is art.
	/// </summary>
	public class TrailEmitter : MonoBehaviour
	{
		public bool Active { get; private set; }

		public void NewTrail(float length, float xOffset)
		{
			Active = true;
		}

		public void EndTrail()
		{
			Active = false;
		}

		public void RemoveTrails()
		{
			Active = false;
		}
	}
}
