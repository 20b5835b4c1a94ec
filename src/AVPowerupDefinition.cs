using UnityEngine;

/// <summary>
/// A power-up slot on a tile. csGranRun rolls Chance (or the global chance) and may change Type.
/// </summary>
public class AVPowerupDefinition
{
	public PowerUpType Type;
	public Vector3 Position;
	public float Chance;
	public bool UseGlobalChance;
}
