/*
 * Drives the player's per-frame lean, vertical jump and landing, ramp launches, helicopter boost
 * and slide timer. UpdatePlayerMovement is the entry point and runs these steps in a fixed order:
 * the lean shifts Position.x before UpdateJump casts its ground ray, so the ground is sampled at
 * the leaned position. UpdateJump casts one ray for ground height, then AngleBike casts two more
 * rays for pitch, and CheckRampJump reads the distance AngleBike summed. Jump velocity and height
 * persist in fields between frames and are integrated with a gravity of -7.38 scaled by
 * GameData.HelicopterMod.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerMovement
{

	/// <summary>
	/// Ground tag state from the previous CheckRampJump call, so a ramp launch needs the player to
	/// have been over a Ramp or MegaRamp on the frame before leaving it.
	/// </summary>
	bool wasOnRamp = false;
	private float backOffset = 0.1f;
	private float frontOffset = 0.5f;
	/// <summary>
	/// Rays start 1.5 * upOffset (0.6) above the base point, and upOffset is subtracted from each
	/// hit distance.
	/// </summary>
	private float upOffset = 0.4f;

	public RaycastHit m_GroundRayCast;
	public RaycastHit m_RampCheckRayCast;

	Vector3 backWheelHit;
	Vector3 frontWheelHit;

	/// <summary>
	/// Sum over both AngleBike rays; on flat ground each adds 0.6 - 0.4 = 0.2, giving 0.4, and
	/// above 1 counts as airborne.
	/// </summary>
	private float rampDistanceToGround;

	private float bikeRotSpeed = 15f;
	private float inAirMod = 0.1f;
	/// <summary>
	/// Pitch-smoothing factor: eases back toward 1 each frame and drops to inAirMod while airborne.
	/// </summary>
	private float rotMod = 1f;
	float xRot;

	/// <summary>
	/// Blocks a ramp launch only within the same CheckRampJump call that saw Grinding, since it is
	/// cleared at the end of every call.
	/// </summary>
	private bool fromJump = false;


	#region CheckJump

	/// <summary>
	/// Latches after a launch so one airborne period fires one launch; cleared once the launch
	/// condition fails.
	/// </summary>
	private bool jumped = false;

	/// <summary>
	/// Absolute world height, compared against the ground hit point's y in UpdateJump.
	/// </summary>
	public float m_PlayerJumpHeight = 0f;
	public float m_PlayerJumpVelocity = 0f;

	private BetterList<float> playerYChange = new BetterList<float>();

	public Vector3 playerPosAtJump = Vector3.zero;

	public float m_PlayerSlide = 0f;
	#endregion

	#region Tilt

	public float m_tilt = 0f;
	public float m_TargetTilt = 0f;
	public float m_GliderTilt = 0f;
	public float grindMod = 0f;
	public const float GRIND_MOD_VALUE = 0.2f;

	public float gliderRot = 0f;
	public float bikeRot = 0f;
	#endregion

	public void UpdatePlayerMovement(float dTime, BaseGamePlayer m_GamePlayer, PlayerAnimation playerAnim, Animation anim)
	{
		UpdateLean(dTime, m_GamePlayer.currentPlayerState, m_GamePlayer);
		UpdateJump(dTime, m_GamePlayer, playerAnim);
		CheckHelicopter(m_GamePlayer, playerAnim);
		UpdateSlide(dTime, m_GamePlayer, playerAnim, anim);
	}

	void AngleBike(float dTime, PlayerState currentState, int layerMask, Vector3 modPlayerPosAtJump)
	{
		rampDistanceToGround = 0;

		// Front probe 0.5 ahead; a miss leaves frontWheelHit at the previous frame's point.
		if (Physics.Raycast(modPlayerPosAtJump + Vector3.forward * frontOffset + Vector3.up * upOffset * 1.5f, Vector3.down, out m_RampCheckRayCast, 1000f, layerMask))
		{
			frontWheelHit = m_RampCheckRayCast.point;
			rampDistanceToGround += m_RampCheckRayCast.distance - upOffset;
		}

		if (Physics.Raycast(modPlayerPosAtJump + Vector3.back * backOffset + Vector3.up * upOffset * 1.5f, Vector3.down, out m_RampCheckRayCast, 1000f, layerMask))
		{
			backWheelHit = m_RampCheckRayCast.point;
			rampDistanceToGround += m_RampCheckRayCast.distance - upOffset;
		}

		// Atan2(0.4, dy) in degrees gives 90 on flat ground, so subtracting 90 yields 0; front 0.4
		// higher gives dy 0.4, 45 degrees, pitch -45, while front 0.4 lower gives 135, pitch 45.
		float angle = Mathf.Abs(GetYRotFromVec(frontWheelHit, backWheelHit));
		rotMod = Mathf.Lerp(rotMod, 1f, dTime * 5f);
		if (rampDistanceToGround > 1f)
		{
			// While more than 1 unit above ground, pitch follows the surface at a tenth of the
			// speed.
			rotMod = inAirMod;
		}
		angle -= 90;
		if (currentState != PlayerState.Flying)
		{
			xRot = Mathf.Lerp(xRot, angle, dTime * bikeRotSpeed * rotMod);
		} else
		{
			// When flying, pitch eases to level.
			xRot = Mathf.Lerp(xRot, 0, dTime * bikeRotSpeed * rotMod);
		}
	}

	void CheckRampJump(bool isOnGround, PlayerAnimation playerAnim, BaseGamePlayer m_GamePlayer, Vector3 modPlayerPosAtJump, bool onRamp, float distanceToRamp)
	{
		if (m_GamePlayer.currentPlayerState == PlayerState.Grinding)
		{
			fromJump = true;
		}
		// UpdateJump always passes 0.55 as distanceToRamp, so there the test turns on
		// rampDistanceToGround and fromJump.
		if ((rampDistanceToGround > 1 && distanceToRamp < 1f && !fromJump))
		{
			if (!jumped)
			{
				jumped = true;
				if (m_GamePlayer.currentPlayerState == PlayerState.MegaRamp)
				{
					// MegaRamp launch: upward velocity 10, Flying state and the glider coroutine,
					// started once per latch.
					m_PlayerJumpVelocity = 10f;
					GameAudioController.PlayMegaRampStart();
					m_GamePlayer.currentPlayerState = PlayerState.Flying;
					GameAudioController.PlayMegaRamp();
					m_GamePlayer.StartCoroutine(m_GamePlayer.OpenGlider());
				} else
				{
					if (wasOnRamp)
					{
						// Normal ramps launch at 5 only if the previous frame was over a ramp tag;
						// the max height is worked out with the same gravity UpdateJump applies.
						m_PlayerJumpVelocity = 5f;
						playerAnim.RampJump();

						m_GamePlayer.WorkOutMaxJumpHeight(m_PlayerJumpVelocity, -7.38f);
						m_GamePlayer.resetTime();
					}
				}
			}
		} else
		{
			jumped = false;
		}



		fromJump = false;
		wasOnRamp = onRamp;

	}



	void CheckHelicopter(BaseGamePlayer m_GamePlayer, PlayerAnimation playerAnim)
	{

		if (m_GamePlayer.currentPlayerState == PlayerState.BoostHelicopterStart)
		{
			// Moving to BoostHelicopter makes this fire once per BoostHelicopterStart.
			m_GamePlayer.currentPlayerState = PlayerState.BoostHelicopter;
			m_GamePlayer.StartCoroutine(JumpUp(playerAnim));
			// HelicopterMod scales both velocity integration and gravity in UpdateJump, so 0.2
			// makes vertical motion run at a fifth of its speed.
			GameData.HelicopterMod = GRIND_MOD_VALUE;
			playerAnim.StartHelicopter();
		}
	}

	IEnumerator JumpUp(PlayerAnimation playerAnim)
	{
		yield return new WaitForSeconds(1.2f);
		// After a 1.2 second delay, pushes the player upward at velocity 10.
		m_PlayerJumpVelocity = 10f;
		playerAnim.ContinueHelicopter();
	}


	public bool CheckDeathRocket(ref PlayerState currentState, PlayerAnimation playerAnim)
	{
		if (currentState != PlayerState.DeathRocket)
		{
			// Consumes the shared flag, so the method returns true only on the frame the state
			// switches.
			if (GameData.ShouldDeathRocket)
			{
				GameData.ShouldDeathRocket = false;
				currentState = PlayerState.DeathRocket;
				playerAnim.StartDeathRocket();
				return true;
			}
		}
		return false;
	}

	public void EndDeathRocket(ref PlayerState currentState, PlayerAnimation playerAnim)
	{
		playerAnim.StopDeathRocket();
	}


	public void OnJump()
	{
		playerYChange.Clear();
	}

	/// <summary>
	/// Eases 0..1 onto 0..1 along a half sine: 0 gives sin(-90) = -1, so 0; 0.5 gives 0.5; 1 gives
	/// 1.
	/// </summary>
	public static float SineMe(float prop)
	{
		float y = prop * 180f - 90;
		y = Mathf.Sin(y * Mathf.Deg2Rad);
		return (y + 1) / 2;
	}
	#region Angling
	public float GetXRot()
	{
		return xRot;
	}

	public float GetYRotFromVec(Vector3 v1, Vector3 v2)
	{
		float yRot = Mathf.Atan2(0.4f, (v1.y - v2.y));
		return yRot / Mathf.PI * 180;
	}
	#endregion


	#region TiltAndJump

	void UpdateJump(float dTime, BaseGamePlayer m_GamePlayer, PlayerAnimation playerAnim)
	{
		Transform pTran = m_GamePlayer.PlayerTransform;
		// Ray origin sits 0.55 above the player so it starts above slightly sunken ground; that
		// 0.55 is subtracted again below.
		playerPosAtJump = new Vector3(m_GamePlayer.Position.x, pTran.position.y, m_GamePlayer.Position.z) + new Vector3(0f, 0.55f, 0f);
		// The breakable layer (13) is excluded from all ground and ramp rays.
		int layerMask = BaseGamePlayer.m_BreakableLayerMask;
		float distanceToGround = 0;
		if (Physics.Raycast(playerPosAtJump, Vector3.down, out m_GroundRayCast, 1000f, layerMask))
		{
			distanceToGround = m_GroundRayCast.distance - .55f;


			// Leaving a Grind surface while grounded ends grinding and clears the lean bonus.
			if (m_GroundRayCast.transform.tag != "Grind" && m_GamePlayer.currentPlayerState == PlayerState.Grinding && m_GamePlayer.IsOnGround())
			{

				m_GamePlayer.currentPlayerState = PlayerState.Running;
				grindMod = 0;
			} else
			if (!(m_GroundRayCast.transform.tag == "Grind") && m_GamePlayer.IsOnGround())
			{
				grindMod = 0;
			}

			AngleBike(dTime, m_GamePlayer.currentPlayerState, layerMask, playerPosAtJump - Vector3.up * 0.55f);
			CheckRampJump(m_GamePlayer.IsOnGround(), playerAnim, m_GamePlayer, playerPosAtJump - Vector3.up * 0.55f, m_GroundRayCast.transform.tag == "Ramp" || m_GroundRayCast.transform.tag == "MegaRamp", 0.55f);
			// Integrates while in the air or while still rising; otherwise the player is snapped
			// to the ground in the final else.
			if ((distanceToGround > 0 && !m_GamePlayer.IsOnGround()) || m_PlayerJumpVelocity > 0)
			{
				float jFac = 1.3f;
				// Example: velocity 5, dTime 0.02, HelicopterMod 1 adds 5 * 0.02 * 1.3 = 0.13 to
				// the height.
				float addJumpVelocity = m_PlayerJumpVelocity * dTime * jFac * GameData.HelicopterMod;
				m_PlayerJumpHeight += addJumpVelocity;
				// Landed once the height drops under the ground point or the player is more than
				// 0.1 below the surface.
				if ((m_PlayerJumpHeight < m_GroundRayCast.point.y || distanceToGround < -0.1f))
				{
					if (m_PlayerJumpVelocity <= 0)
					{


						// Falling: snap to the ground and either stop or, when ShouldInstaDrop is
						// true, set a downward velocity, stronger while grinding.
						m_PlayerJumpHeight = m_GroundRayCast.point.y;
						if (m_GamePlayer.ShouldInstaDrop())
						{
							if (m_GamePlayer.currentPlayerState == PlayerState.Grinding)
							{
								m_PlayerJumpVelocity = -43.2f;
							} else
							{
								m_PlayerJumpVelocity = -16.2f;

							}
						} else
						{
							m_PlayerJumpVelocity = 0;
						}

						m_GamePlayer.OnJumpLanded(m_GroundRayCast.transform, m_GroundRayCast);
					} else
					{
						// Still rising through the surface: snap the height but keep the upward
						// velocity.
						m_PlayerJumpHeight = m_GroundRayCast.point.y;
						m_GamePlayer.OnJumpLanded(m_GroundRayCast.transform, m_GroundRayCast);
					}
				} else
				{
					// Gravity applies in every state while rising, but Flying, DeathRocket and
					// helicopter states hover once velocity is not positive.
					if (m_GamePlayer.currentPlayerState != PlayerState.Flying && m_GamePlayer.currentPlayerState != PlayerState.DeathRocket
						&& m_GamePlayer.currentPlayerState != PlayerState.BoostHelicopter && m_GamePlayer.currentPlayerState != PlayerState.BoostHelicopterStart || m_PlayerJumpVelocity > 0)
					{
						bool ended = false;
						if (m_PlayerJumpVelocity > 0)
						{
							// Records whether velocity was positive before gravity, so the next
							// check fires only on the frame the jump peaks.
							ended = true;
						}
						m_PlayerJumpVelocity += -7.38f * dTime * jFac * GameData.HelicopterMod;
						if (m_PlayerJumpVelocity <= 0 && ended)
						{

							// At the peak of a mega-ramp or flying jump, velocity is held at 0 and
							// StopFlying begins.
							if (m_GamePlayer.currentPlayerState == PlayerState.MegaRamp || m_GamePlayer.currentPlayerState == PlayerState.Flying)
							{
								Mission.AddProgressToMissions(MissionType.HitMegaRamp, 1);
								m_GamePlayer.currentPlayerState = PlayerState.Flying;
								m_PlayerJumpVelocity = 0f;
								m_GamePlayer.StartCoroutine(m_GamePlayer.StopFlying());
							}
						}
					}
				}
			} else
			{
				m_PlayerJumpVelocity = 0;
				if (m_GamePlayer.ShouldInstaDrop())
				{
					if (m_GamePlayer.currentPlayerState == PlayerState.Grinding)
					{
						m_PlayerJumpVelocity = -43.2f;
					} else
					{
						m_PlayerJumpVelocity = -16.2f;

					}
				} else
				{
					m_PlayerJumpVelocity = 0;
				}
				m_PlayerJumpHeight = m_GroundRayCast.point.y;
				m_GamePlayer.OnJumpLanded(m_GroundRayCast.transform, m_GroundRayCast);
			}
			// Adds the absolute jump height onto Position.y.
			m_GamePlayer.Position.y += m_PlayerJumpHeight;
			playerAnim.JumpDrop(m_PlayerJumpVelocity, m_GamePlayer.currentPlayerState == PlayerState.Dead, distanceToGround);
		}

		if (distanceToGround > 1)
		{
			// Set when more than 1 unit above ground; nothing here clears it.
			m_GamePlayer.canJumpLand = true;
		}
	}

	#region Slide
	public void OnSlide(PlayerAnimation playerAnim)
	{
		// Another slide starts only when the current one is at or below 0.2 remaining; the -10
		// velocity also drives an airborne player down.
		if (m_PlayerSlide <= 0.2f)
		{
			GameAudioController.PlaySlide();
			m_PlayerSlide = 1f;
			m_PlayerJumpVelocity = -10f;
			playerAnim.Slide();
			Mission.AddProgressToMissions(MissionType.Slide, 1);
		}
	}

	void UpdateSlide(float dTime, BaseGamePlayer m_GamePlayer, PlayerAnimation playerAnim, Animation animation)
	{
		if (m_PlayerSlide > 0)
		{
			if (!m_GamePlayer.inPipe)
			{
				// Time multiplier is capped at 1, so a full slide lasts at least 1 / 1.63, about
				// 0.61 seconds; the timer pauses inside a pipe.
				m_PlayerSlide -= dTime * (m_GamePlayer.PlayerUpdateTimeMultiplier >= 1f ? 1f : m_GamePlayer.PlayerUpdateTimeMultiplier) * 1.63f;
			}

			if ((m_PlayerSlide <= 0 || m_GamePlayer.currentPlayerState == PlayerState.Grinding))
			{
				// Ends the slide when grounded, not rising, not on a halfpipe and DuckSlide has
				// stopped, or at once when grinding.
				if (((m_GamePlayer.IsOnGround() && m_PlayerJumpVelocity <= 0 &&
					m_GamePlayer.currentPlayerState != PlayerState.Halfpipe) && !animation.IsPlaying("DuckSlide")) || (m_GamePlayer.currentPlayerState == PlayerState.Grinding))
				{
					m_PlayerSlide = 0;
					playerAnim.CheckSlide();
				} else if (animation.IsPlaying("DuckSlide"))
				{
					// While DuckSlide still plays, adds back this frame's decrement so the timer
					// holds instead of going further negative.
					m_PlayerSlide += dTime * (m_GamePlayer.PlayerUpdateTimeMultiplier >= 1f ? 1f : m_GamePlayer.PlayerUpdateTimeMultiplier) * 1.63f;
				}

			}
		}
	}


	#endregion

	void UpdateLean(float dTime, PlayerState currentPlayerState, BaseGamePlayer m_GamePlayer)
	{
		const float tiltSpeed = 6f;
		// Reset every frame so only UpdateTilt sets nonzero rotations.
		gliderRot = 0;
		bikeRot = 0;

		// Airborne, rocket and mid-halfpipe states steer from the accelerometer instead of the
		// target tilt.
		if (currentPlayerState == PlayerState.Flying || currentPlayerState == PlayerState.DeathRocket || (currentPlayerState == PlayerState.Halfpipe && GameData.PlayerCurrentCell.CellType != enCellType.Half_Pipe_End))
		{
			UpdateTilt(dTime, m_GamePlayer);
		} else
		{
			if (GameData.PlayerCurrentCell.CellType == enCellType.Half_Pipe_End)
			{
				m_TargetTilt = 0;
			}
			//Limit the Tilt
			m_TargetTilt = Mathf.Max(m_TargetTilt, -1.5f);
			m_TargetTilt = Mathf.Min(m_TargetTilt, 1.5f);

			bool addedTilt = false;

			//If we are running lean towards the target
			// Always add the grind Modifier
			if (m_tilt < (m_TargetTilt + grindMod))
			{
				// Step grows with run speed; possAdd caps it so tilt never overshoots, e.g. target
				// 1.5, tilt 1.4, step 0.2 adds only 0.1.
				float toAdd = tiltSpeed * dTime * (GameData.PlayerRunSpeed / 0.40f) * (currentPlayerState != PlayerState.DeathRocket ? 1 : 0.05f);
				float possAdd = (m_TargetTilt - m_tilt) + grindMod;
				m_tilt += Mathf.Min(toAdd, possAdd);
				addedTilt = true;
			}

			if (m_tilt > (m_TargetTilt + grindMod))
			{
				float toAdd = -tiltSpeed * dTime * (GameData.PlayerRunSpeed / 0.40f) * (currentPlayerState != PlayerState.DeathRocket ? 1 : 0.05f);
				float possAdd = (m_TargetTilt - m_tilt) + grindMod;
				m_tilt += Mathf.Max(toAdd, possAdd);
				addedTilt = true;
			}
			if (!addedTilt)
			{
				// Cleared only when tilt already equals target plus grindMod.
				m_GamePlayer.checkSides = false;
			}
		}

		GameData.CameraZRotation = -m_tilt * 10f;
		// Camera roll is ten times the tilt, and the tilt is added to Position.x.
		m_GamePlayer.Position += Vector3.right * m_tilt;
	}

	public void UpdateTilt(float dTime, BaseGamePlayer m_GamePlayer)
	{
		const float tiltSpeed = 6f;
		float speed = 1f;

		float tiltMod = 1;
		if (m_GamePlayer.currentPlayerState == PlayerState.Flying)
		{
			tiltMod = 3f;
		} else if (m_GamePlayer.currentPlayerState == PlayerState.Halfpipe)
		{
			tiltMod = 1.5f;
		}

		float inputMod = 3f;

		// Eases toward the device's x acceleration times 21.9, using Time.deltaTime rather than
		// dTime.
		m_GliderTilt = Mathf.Lerp(m_GliderTilt, Input.acceleration.x * 7.3f * inputMod, Time.deltaTime * speed);

		// Clamp is ±4.5 when flying, ±2.25 on a halfpipe and ±1.5 otherwise.
		if (m_GliderTilt < -(1.5f * tiltMod))
		{
			m_GliderTilt = -(1.5f * tiltMod);
		} else if (m_GliderTilt > (1.5f * tiltMod))
		{
			m_GliderTilt = (1.5f * tiltMod);
		}

		// Rotations use the tilt from before this frame's lerp.
		gliderRot = (m_tilt - m_GliderTilt) * 10f;
		bikeRot = m_tilt * 10f;

		m_tilt = Mathf.Lerp(m_tilt, m_GliderTilt, tiltSpeed * dTime * m_GamePlayer.PlayerUpdateTimeMultiplier);
	}
	#endregion

}
