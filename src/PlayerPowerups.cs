/*
 * Ticks down the powerup timers kept in GameData and applies pickups when the player enters a
 * powerup's box in the current cell. Start must run first, since both per-frame methods use the
 * helmet, jetpack and particle references it stores. Pickups set each timer from a per-level
 * duration table, and UpdatePowerups later undoes the effect when that timer runs out;
 * CanDoubleJump is the jetpack timer's local mirror.
 */
using UnityEngine;

public class PlayerPowerups
{
	HelmetController helmetController;
	JetpackController jetpackController;
	ParticleSystem multiplierParticles;
	public bool CanDoubleJump;



	public PlayerPowerups()
	{

	}

	public void Start(HelmetController helmetController, JetpackController jetpackController, ParticleSystem multiplierParticles)
	{
		this.multiplierParticles = multiplierParticles;
		// Particles start stopped; they run only while the score multiplier timer is positive.
		this.multiplierParticles.Stop();
		this.helmetController = helmetController;
		this.jetpackController = jetpackController;
		CanDoubleJump = false;
	}

	public void UpdatePowerups(float dT)
	{

		if (GameData.MagnetTimeRemaining > 0)
		{
			GameData.MagnetTimeRemaining -= dT;
			// Helmet hides only on the frame the timer crosses zero, not on later frames.
			if (GameData.MagnetTimeRemaining <= 0)
			{
				helmetController.HideMagnetHelmet();
				GameAudioController.PlayMagnetOff();

			}
		}

		if (GameData.CoinMultiplierTimeRemaining > 0)
		{
			GameData.CoinMultiplierTimeRemaining -= dT;
		} else
		{
			// Reset runs every frame the timer is not positive, so a multiplier set without a
			// timer lasts one frame.
			GameData.CoinMultiplier = 1;
		}

		if (GameData.ScoreMultiplierTimeRemaining > 0)
		{
			GameData.ScoreMultiplierTimeRemaining -= dT;
			if (!multiplierParticles.isPlaying)
			{
				multiplierParticles.Play();
			}
		} else
		{
			GameData.ScoreMultiplier = 1;
			GameData.PickupMultipier = 1;
			// The menu multiplier is refreshed every frame while no score multiplier is active.
			NMenuManager.Manager.UpdateMultiplier();
			if (multiplierParticles.isPlaying)
			{
				multiplierParticles.Stop();
			}
		}

		if (GameData.DoubleJumpTimeRemaining > 0)
		{
			GameData.DoubleJumpTimeRemaining -= dT;
			if (GameData.DoubleJumpTimeRemaining <= 0)
			{
				// Jetpack hides on the crossing frame, but CanDoubleJump clears a frame later:
				// timer 0.01 with dT 0.02 goes to -0.01 here, and the next call takes the else
				// branch.
				jetpackController.HideJetpack();
			}
		} else
		{
			CanDoubleJump = false;
		}
	}

	public void UpdatePowerUpCollisions(Vector3 playerPosition)
	{
		if (GameData.PlayerCurrentCell.PowerUps.Count == 0)
		{
			return;
		}

		// Walks backward so RemoveAt does not shift unvisited entries.
		for (int i = GameData.PlayerCurrentCell.PowerUps.Count - 1; i >= 0; i--)
		{
			Vector3 pos = GameData.PlayerCurrentCell.PowerUps[i].mesh.transform.position;
			// Pickup box is 1 unit either side in x and z and 2 in y.
			if (Mathf.Abs(playerPosition.x - pos.x) < 1f)
			{
				if (Mathf.Abs(playerPosition.z - pos.z) < 1f)
				{
					if (Mathf.Abs(playerPosition.y - pos.y) < 2f)
					{
						switch (GameData.PlayerCurrentCell.PowerUps[i].type)
						{
							case PowerUpType.Magnet:
								// Duration comes from the length table at the player's upgrade
								// level.
								GameData.MagnetTimeRemaining = PlayerData.MagnetLengths[GameData.MagnetLevel];
								NMenuManager.Manager.GetMenuPlay().ActivatePowerup(PowerUpType.Magnet, GameData.MagnetTimeRemaining);
								helmetController.ShowMagnetHelmet();
								GameAudioController.PlayMagnetOn();
								GameAudioController.PlayPowerupPickup();
								Mission.AddProgressToMissions(MissionType.PickUpPowerup, 1);
								PlayerData.PickedUpMagnet = true; 
								// At a local count of 3, increments the all-powerups achievement
								// and sets the count to 4; the jetpack and score multiplier cases
								// repeat this.
								if (PlayerData.LocalNumDiffPowerupsUsed == 3)
								{
									PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UseAllPowerups, 1);
									PlayerData.NumDiffPowerupsUsed = 4;
								}
								break;
							case PowerUpType.ScoreMultiplier:
								GameData.ScoreMultiplierTimeRemaining = PlayerData.ScoreDoublerLengths[GameData.ScoreDoublerLevel];
								NMenuManager.Manager.GetMenuPlay().ActivatePowerup(PowerUpType.ScoreMultiplier, GameData.ScoreMultiplierTimeRemaining);
								GameData.PickupMultipier = 2;
								NMenuManager.Manager.UpdateMultiplier();
								GameAudioController.PlayPowerupPickup();
								Mission.AddProgressToMissions(MissionType.PickUpPowerup, 1);
								if (!multiplierParticles.isPlaying)
								{
									multiplierParticles.Play();
								}
								PlayerData.PickedUpScoreMultiplier = true;
								if (PlayerData.LocalNumDiffPowerupsUsed == 3)
								{
									PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UseAllPowerups, 1);
									PlayerData.NumDiffPowerupsUsed = 4;
								}
								break;
							case PowerUpType.DailyTaskLetter:
								DailyTaskManager.Manager.AwardLetter();
								GameAudioController.PlayPickupLetter();
								break;
							case PowerUpType.MysteryBox:
								GameData.GotMysteryBoxThisRun = true;
								GameAudioController.PlayMysteryCardPickup();
								break;
							case PowerUpType.DoubleJump:
								GameData.DoubleJumpTimeRemaining = PlayerData.DoubleJumpLengths[GameData.DoubleJumpLevel];
								NMenuManager.Manager.GetMenuPlay().ActivatePowerup(PowerUpType.DoubleJump, GameData.DoubleJumpTimeRemaining);
								jetpackController.ShowJetpack();
								CanDoubleJump = true;
								GameAudioController.PlayPowerupPickup();
								Mission.AddProgressToMissions(MissionType.PickUpPowerup, 1);
								PlayerData.PickedUpJetpack = true;
								if (PlayerData.LocalNumDiffPowerupsUsed == 3)
								{
									PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.UseAllPowerups, 1);
									PlayerData.NumDiffPowerupsUsed = 4;
								}
								break;
							case PowerUpType.ChristmasPresent:
								GameAudioController.PlayMysteryCardPickup();
								BaseGamePlayer.timeSincePreset = 0;
								GameData.PresentsThisRun++;
								// Adds a token only while receiving is allowed, and unlocks the
								// costume on the pickup that makes receiving stop.
								if (SantaToken.Instance.CanReceive)
								{
									SantaToken.Instance.CurrentTokens++;
									if (!SantaToken.Instance.CanReceive)
									{
										GameData.UnlockedSanta = true;
									}
								}
								break;
							case PowerUpType.Pumpkin:
								GameAudioController.PlayMysteryCardPickup();
								BaseGamePlayer.timeSincePumpkin = 0;
								GameData.PumpkinsThisRum++;
								if (SkeletonToken.Instance.CanReceive)
								{
									SkeletonToken.Instance.CurrentTokens++;
									if (!SkeletonToken.Instance.CanReceive)
									{
										GameData.UnlockedSkeleton = true;
									}
								}
								break;
							case PowerUpType.CowboyBadge:
								GameAudioController.PlayMysteryCardPickup();
								BaseGamePlayer.timeSinceBadge = 0;
								GameData.BadgeThisRun++;
								if (CowboyToken.Instance.CanReceive)
								{
									CowboyToken.Instance.CurrentTokens++;
									if (!CowboyToken.Instance.CanReceive)
									{
										GameData.UnlockedCowboy = true;
									}
								}
								break;
						}
						// Counts every pickup type, including letters, boxes and seasonal items.
						GameData.PowerupsCollected++;
						// This stops PowerUp objects being counted multiple times. 
						if (GameData.PlayerCurrentCell.PowerUps[i] != null)
						{
							PoolingManager.Recycle(GameData.PlayerCurrentCell.PowerUps[i].mesh);
							GameData.PlayerCurrentCell.PowerUps[i] = null;
							GameData.PlayerCurrentCell.PowerUps.RemoveAt(i);
						}
					}
				}
			}
		}
	}









}
