/*
 * Pools the coin objects used during a run. CreateCoins instantiates the prefab into
 * InactiveCoins, SpawnCoin moves a pooled coin into Coins and activates it at a position, and
 * DestroyCoin or the static RecycleCoin deactivates it and returns it to the pool. OnUpdate
 * advances a shared spin angle and updates the coins stored on the player's current cell, its
 * previous cell and its NeighbourN cell. RecycleCoin and GetInstance reach this manager only after
 * its Awake has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameCoinManager : MonoBehaviour
{
	private float rot;

	public GameObject CoinPrefab;

	public int CoinIndex;

	private int CoinsSpawnedThisRun;

	private const float RotationSpeed = 180f;

	public List<Coin> Coins = new List<Coin>();

	public List<Coin> InactiveCoins = new List<Coin>(150);

	public static GameCoinManager m_Instance;

	public static void RecycleCoin(Coin c, CoinDestroyReason reason)
	{
		if (m_Instance != null)
		{
			m_Instance.DestroyCoin(c, reason);
		}
	}

	public static GameCoinManager GetInstance()
	{
		if (m_Instance != null)
		{
			return m_Instance;
		}
		return null;
	}

	private void Awake()
	{
		// The latest Awake to run replaces any earlier instance, and until one runs RecycleCoin
		// silently does nothing.
		m_Instance = this;
	}

	public void OnUpdate()
	{
		// At 180 degrees per second, a 60 fps frame adds 3 degrees, and every coin updated this
		// frame gets the same rotation.
		rot += RotationSpeed * Time.deltaTime;
		Quaternion rotation = Quaternion.Euler(0f, rot, 0f);
		if (GameData.PlayerCurrentCell.Previous != null)
		{
			// Looping from the end means that if UpdateCoin removes a coin from this list, the
			// coins not yet visited keep their indices and are still updated.
			for (int i = GameData.PlayerCurrentCell.Previous.m_Coins.Count - 1; i >= 0; i--)
			{
				GameData.PlayerCurrentCell.Previous.m_Coins[i].UpdateCoin(Time.deltaTime, rotation, rot);
			}
		}
		for (int i = GameData.PlayerCurrentCell.m_Coins.Count - 1; i >= 0; i--)
		{
			GameData.PlayerCurrentCell.m_Coins[i].UpdateCoin(Time.deltaTime, rotation, rot);
		}
        for (int i = GameData.PlayerCurrentCell.NeighbourN.m_Coins.Count - 1; i >= 0; i--)
        {
            GameData.PlayerCurrentCell.NeighbourN.m_Coins[i].UpdateCoin(Time.deltaTime, rotation, rot);
        }
    }

	public void CreateCoins(int maxCoins)
	{
		for (int i = 0; i < maxCoins; i++)
		{
			Coin coin = UnityEngine.Object.Instantiate(CoinPrefab).AddComponent<Coin>();
			coin.Reset();
			InactiveCoins.Add(coin);
			coin.transform.parent = base.transform;
		}
	}

	public Coin SpawnCoin(float x, float y, float z)
	{
		return SpawnCoin(new Vector3(x, y, z));
	}

	public Coin SpawnCoin(Vector3 pos)
	{
		CoinsSpawnedThisRun++;
		if (InactiveCoins.Count > 0)
		{
			Coin coin = InactiveCoins[0];
			InactiveCoins.Remove(coin);
			return ActivateCoin(coin, pos);
		}
		// When the pool is empty it grows by one coin, and the retry then takes that new coin.
		CreateCoins(1);
		return SpawnCoin(pos);
	}

	public Coin SpawnCoin(Vector3 pos, GameObject parentObject)
	{
		if (InactiveCoins.Count > 0)
		{
			Coin coin = InactiveCoins[0];
			InactiveCoins.Remove(coin);
			return ActivateCoin(coin, pos, parentObject);
		}
		CreateCoins(1);
		return SpawnCoin(pos, parentObject);
	}

	private Coin ActivateCoin(Coin c, Vector3 pos)
	{
		// Coins.Count is read before the add, so it equals the index this coin will occupy in
		// Coins.
		c.Activate(pos, null, Coins.Count);
		c.MonetaryValue = 1;
		c.FromCurve = false;
		Coins.Add(c);
		return c;
	}

	private Coin ActivateCoin(Coin c, Vector3 pos, GameObject parentObject)
	{
		c.MonetaryValue = 1;
		c.Activate(pos, parentObject, Coins.Count);
		c.FromCurve = false;
		Coins.Add(c);
		return c;
	}

	public void DestroyCoin(Coin c)
	{
		DestroyCoin(c, CoinDestroyReason.DEFAULT);
	}

	public void DestroyCoin(Coin c, CoinDestroyReason reason)
	{
		// A coin that is already pooled only produces a warning, so it is never added to the pool
		// twice.
		if (InactiveCoins.Contains(c))
		{
			Debug.LogWarning("Inactive coins already has this coin!");
		}
		else
		{
			c.Deactivate(reason);
            Coins.Remove(c);
            InactiveCoins.Add(c);
        }
	}

	private void CheckCoinLists()
	{
	}
}
