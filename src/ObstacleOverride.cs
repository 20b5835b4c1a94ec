/*
 * Holds per-object choices of hit sound, idle sound and animation. Each choice is a hidden current
 * value paired with an inspector default, and the reset methods copy each default back into its
 * current value. Both animation fields start as DEFAULT.
 */
using UnityEngine;

public class ObstacleOverride : MonoBehaviour 
{	
	[HideInInspector]
	public AGObstacleDefinition.HitSound hitSoundToPlay;
	public AGObstacleDefinition.HitSound DefaultHitSoundToPlay;

	[HideInInspector]
	public AGObstacleDefinition.IdleSound idleSoundToPlay;
	public AGObstacleDefinition.IdleSound DefaultIdleSoundToPlay;

	[HideInInspector]
	public AGObstacleDefinition.AnimationType animationToPlay = AGObstacleDefinition.AnimationType.DEFAULT;
	public AGObstacleDefinition.AnimationType DefaultAnimationToPlay = AGObstacleDefinition.AnimationType.DEFAULT;

	public void ResetAnimationToDefault() 
	{
		animationToPlay = DefaultAnimationToPlay;
	}

	public void ResetHitSoundToDefault()
	{
		hitSoundToPlay = DefaultHitSoundToPlay;
	}

	public void ResetIdleSoundToDefault()
	{
		idleSoundToPlay = DefaultIdleSoundToPlay;
	}
}
