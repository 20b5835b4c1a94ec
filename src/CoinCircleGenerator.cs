using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A ring of coins in the air (while gliding or on the death rocket), collected all at once by
/// riding through its centre.
/// </summary>
public class CoinCircleGenerator
{
	private const float Radius = 0.6f;

	public bool active;
	private Vector3 m_Center;
	private readonly List<Coin> m_Coins = new List<Coin>();

	/// <summary>
	/// Places count coins in a ring round center, facing the rider. The caller adds the ring to the
	/// cell's list.
	/// </summary>
	public void OnStart(stCell cell, GameCoinManager coins, int count, Vector3 center)
	{
		m_Center = center;
		for (int i = 0; i < count; i++)
		{
			float angle = i * Mathf.PI * 2f / count;
			m_Coins.Add(coins.SpawnCoin(center + new Vector3(Mathf.Cos(angle) * Radius, Mathf.Sin(angle) * Radius, 0f)));
		}
		active = true;
	}

	public Vector3 GetRingPos()
	{
		return m_Center;
	}

	/// <summary>
	/// Banks every coin of the ring, as the rider's own pick-up does for one coin.
	/// </summary>
	public void CollectAllCoins(GameCoinManager coins)
	{
		if (!active)
		{
			return;
		}
		active = false;
		int value = 0;
		for (int i = 0; i < m_Coins.Count; i++)
		{
			value += m_Coins[i].MonetaryValue;
			coins.DestroyCoin(m_Coins[i], CoinDestroyReason.PLAYER_PICKUP);
		}
		m_Coins.Clear();
		GameData.AddCoinsToRun(value);
		if (BaseGamePlayer.Instance != null && BaseGamePlayer.Instance.currentPlayerState == PlayerState.Flying)
		{
			Mission.AddProgressToMissions(MissionType.CollectCoinsWithGlider, value);
		}
		NMenuManager.Manager.UpdateCoinDisplay();
		GameData.CoinHUDString = GameData.CoinsCollectedOnRun.ToString();
		GameData.AddScoreToRun(10 * value * GameData.ScoreMultiplier);
		GameAudioController.PlayCoin(true);
	}

	/// <summary>
	/// Returns the ring's coins to the pool without banking them (the cell is recycled).
	/// </summary>
	public void Clear(GameCoinManager coins)
	{
		for (int i = 0; i < m_Coins.Count; i++)
		{
			coins.DestroyCoin(m_Coins[i], CoinDestroyReason.DEFAULT);
		}
		m_Coins.Clear();
		active = false;
	}
}
