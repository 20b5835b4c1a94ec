using UnityEngine;

/// <summary>
/// Lays a curve of coins along a jump's arc into a cell.
/// </summary>
public static class CoinCurveGenerator
{
	/// <summary>
	/// The coins run forward from start over spacing units (centred on start when fromCenter), at the
	/// height of the jump's arc: 1 for a jump, 1.7 for a ramp, 4 for a spring. Their number is one per
	/// two units of spacing, kept between minCoins and maxCoins.
	/// </summary>
	public static void GenerateCurve(Vector3 start, float spacing, stCell cell, GameCoinManager coinManager, int minCoins, int maxCoins, AVCoinCurveDefinition.CoinCurveJumpType jumpType, bool fromCenter, float boostMult)
	{
		float height = 1f;
		if (jumpType == AVCoinCurveDefinition.CoinCurveJumpType.Ramp)
		{
			height = 1.7f;
		}
		else if (jumpType == AVCoinCurveDefinition.CoinCurveJumpType.Spring)
		{
			height = 4f;
		}
		int count = Mathf.Max(2, Mathf.Min(maxCoins, Mathf.Max(minCoins, Mathf.RoundToInt(spacing / 2f))));
		Vector3 first = fromCenter ? start - Vector3.forward * (spacing * 0.5f) : start;
		for (int i = 0; i < count; i++)
		{
			float t = (float)i / (float)(count - 1);
			Vector3 pos = first + Vector3.forward * (spacing * t) + Vector3.up * (height * 4f * t * (1f - t));
			Coin coin = coinManager.SpawnCoin(pos);
			coin.FromCurve = true;
			cell.m_Coins.Add(coin);
		}
	}
}
