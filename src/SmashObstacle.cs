using UnityEngine;

/// <summary>
/// Sits on an obstacle that breaks when the rider hits it.
/// </summary>
public class SmashObstacle : MonoBehaviour
{
	public bool Smashed;

	public void OnHit(bool smash)
	{
		Smashed = smash;
	}
}
