using UnityEngine;

/// <summary>
/// Sits on an obstacle that breaks when the rider hits it; the breaking is the obstacle's art.
/// </summary>
public class SmashObstacle : MonoBehaviour
{
	public void OnHit(bool smash)
	{
	}
}
