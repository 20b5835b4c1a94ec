using UnityEngine;

/// <summary>
/// A curve of coins on a tile: an arc over a jump, starting (or, FromCenter, peaking) at Position.
/// </summary>
public class AVCoinCurveDefinition
{
	/// <summary>
	/// The jump the coins follow: a plain jump, a ramp's jump or a spring's.
	/// </summary>
	public enum CoinCurveJumpType
	{
		Jump,
		Ramp,
		Spring
	}

	public Vector3 Position;
	public int MinCoins;
	public int MaxCoins;
	public CoinCurveJumpType JumpType;
	public bool FromCenter;
}
