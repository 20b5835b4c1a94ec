using UnityEngine;

/// <summary>
/// A coin on the road, kept in GameCoinManager's pool. Position is where the rider picks it up.
/// </summary>
public class Coin : MonoBehaviour
{
	public Vector3 Position;
	public int MonetaryValue = 1;
	public bool FromCurve;
	public bool Magnetised;
	public bool IsActive;

	/// <summary>
	/// Shows the coin at pos: a world position, or a position relative to parentObject when given (a
	/// coin on an obstacle moves with it).
	/// </summary>
	public void Activate(Vector3 pos, GameObject parentObject, int index)
	{
		gameObject.SetActive(true);
		if (parentObject != null)
		{
			transform.parent = parentObject.transform;
			transform.localPosition = pos;
		}
		else
		{
			transform.position = pos;
		}
		Position = transform.position;
		Magnetised = false;
		IsActive = true;
	}

	/// <summary>
	/// Hides the coin and puts it back under the coin manager.
	/// </summary>
	public void Deactivate(CoinDestroyReason reason)
	{
		IsActive = false;
		Magnetised = false;
		if (GameCoinManager.GetInstance() != null)
		{
			transform.parent = GameCoinManager.GetInstance().transform;
		}
		gameObject.SetActive(false);
	}

	public void Reset()
	{
		IsActive = false;
		Magnetised = false;
		FromCurve = false;
		MonetaryValue = 1;
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Turns the coin with the others and follows its parent if it has moved.
	/// </summary>
	public void UpdateCoin(float dt, Quaternion rotation, float rotY)
	{
		transform.rotation = rotation;
		Position = transform.position;
	}
}
