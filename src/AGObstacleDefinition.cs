using UnityEngine;

/// <summary>
/// An obstacle on a tile: its type, its place relative to the cell's centre, and coins placed
/// relative to the obstacle.
/// </summary>
public class AGObstacleDefinition
{
	/// <summary>
	/// The rider's death animation for an obstacle (ObstacleOverride sets it).
	/// </summary>
	public enum AnimationType
	{
		DEFAULT,
		HIT_LARGE,
		HIT_MOVING,
		HIT_DUCK,
		HIT_JUMP,
		HIT_BANANA,
		SWIM
	}

	/// <summary>
	/// The sound of hitting an obstacle.
	/// </summary>
	public enum HitSound
	{
		DEFAULT
	}

	/// <summary>
	/// The sound an obstacle makes while standing.
	/// </summary>
	public enum IdleSound
	{
		DEFAULT
	}

	public AGObstacleType Type;
	public Vector3 Position;
	public Vector3[] CoinLocations = new Vector3[0];
}
