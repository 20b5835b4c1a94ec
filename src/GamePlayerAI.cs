/*
 * Steers a computer-controlled runner by sending the base player the same swipe directions a human
 * would. Each frame UpdateRunSpeed advances PlayerTimer, which SetPlayerPosition turns into a
 * point on the facing axis, and then calls UpdateAI. Once a speed-scaled cooldown since the last
 * swipe has passed, and while canSpring holds, UpdateAI tries obstacle handling ahead, gap
 * jumping, steering to springs or ramps, steering to coins and then a rare random jump. It stops
 * at the first of these that returns true. The checks cast rays from previousPlayerPos and share
 * m_FrontRayCast, which most casts overwrite, so the order of casts inside each method matters.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using System;

public class GamePlayerAI : BaseGamePlayer
{
	/// <summary>
	/// Result of the forward ray raised by jumpHeight in CheckCanJumpOver, kept apart from
	/// m_FrontRayCast so the two hits can be compared.
	/// </summary>
	RaycastHit jumpCast;
	/// <summary>
	/// Time of the most recent swipe passed through OnSwipeReceived, which UpdateAI measures its
	/// cooldown from.
	/// </summary>
	float timeLastMoveMade;
	const float timeBetweenMoves = 0.3f;
	float distanceInfrontBeforeMove = 10f;

	float distanceInfrontBeforeJump = 7f;
	float minDistanceToJump = 2f;
	float distanceInfrontBeforeSlide = 2f;

	float jumpHeight = 1f;

	/// <summary>
	/// Recomputed at the start of every UpdateAI from timeBetweenMoves and run speed, so this
	/// starting value is overwritten before use.
	/// </summary>
	float currentTimeBetweenMoves = 0.15f;

	/// <summary>
	/// Overwritten in CheckForGaps with a landing distance derived from current speed.
	/// </summary>
	float jumpDistance = 5f;
	float distanceInFrontGapCheck = 7;
	float minHeightForGap = 1f;

	float distanceSpringRampCheck = 15f;

	float clearDistanceToJump = 15f;

	float safeObstacleDistance = 15f;

	float randomJumpChance = 1f;

	float distanceInFrontNeededForCoin = 2f;
	float maxDistanceForCoin = 30f;
	/// <summary>
	/// The empty overrides replace the base class's touch input, camera and distance handling with
	/// no-ops, so this player is steered only by the swipes UpdateAI issues.
	/// </summary>
	protected override void UpdateInput()
	{
	}
	protected override void AddTouchManager()
	{
	}
	protected override void SetSmoothCamera()
	{
	}
	protected override void UpdateSmoothCamera()
	{
	}
	protected override void UpdateCameraPos(float dTime, Quaternion newRotation)
	{
	}
	protected override void SetSmoothLerp()
	{
	}
	protected override void SetPlayerPosition()
	{
		Position = Vector3.zero;
		
		// PlayerTimer maps linearly onto a span of about 40 units centred on the origin: 0 gives
		// -19.995, 0.5 gives 0 and 1 gives 19.995, applied along the axis and sign of
		// m_PlayerDirection.
		float range = (PlayerTimer * 39.99f) - 19.995f;
		
		switch(m_PlayerDirection)
		{
			case enCellDir.North:
				Position.z += range;
				break;
			case enCellDir.East:
				Position.x += range;
				break;
			case enCellDir.West:
				Position.x -= range;
				break;
			case enCellDir.South:
				Position.z -= range;
				break;
		}
	}

	protected override void UpdateRunSpeed(float dTime)
	{
		if(GameData.GameState != GameState.Pause && !GameData.InCutscene)
		{
			if(currentPlayerState != PlayerState.NA)
			{	
				// A positive m_Stumble slows progress; at a run speed of 1.3 the timer then
				// advances at 1.0 times dTime and the multiplier.
				PlayerTimer += (dTime * PlayerUpdateTimeMultiplier * (m_Stumble <= 0f ? GameData.PlayerRunSpeed : GameData.PlayerRunSpeed / 1.3f));
			}

			// The AI is ticked here, so it pauses with the game and during cutscenes, and keeps
			// deciding even when the player state is NA.
			UpdateAI();
		}
	}

	protected override void UpdateDistance()
	{
	}
	
	protected override void OnSwipeReceived(object sender, Swipe.SwipeDirection s)
	{
		base.OnSwipeReceived(sender, s);

		// Stamping the time here means each AI-issued swipe, including several issued in one
		// decision, restarts the cooldown checked in UpdateAI.
		timeLastMoveMade = Time.time;

	}

	void UpdateAI()
	{
		// The cooldown scales inversely with speed: at run speed 0.4 it is 0.3 seconds, at 0.8 it
		// is 0.15.
		currentTimeBetweenMoves = timeBetweenMoves * (0.4f / GameData.PlayerRunSpeed);

		// Each check returns true once it has handled the situation, so later checks in the chain
		// are skipped for this decision.
		if(Time.time - timeLastMoveMade > currentTimeBetweenMoves && canSpring)
		{
			if(!FrontCastMove())
			{

				if(!CheckForGaps())
				{
					if(!CheckForRampsAndSprings())
					{
						if(!CheckIfShouldGoForCoin())
						{
							RandomJump();
						}
					}
				}
			}

		}
	}

	bool FrontCastMove()
	{
		// Casts from previousPlayerPos along the run direction; the hit stays in m_FrontRayCast
		// for CheckCanJumpOver and AvoidObstacle to read.
		if(Physics.Raycast(previousPlayerPos + PLAYER_RAY_OFFSET , Vec3Forward, out m_FrontRayCast, 1000f, m_ForwardCollisionMaskAI))
		{
		

			// Tags are read from the collider's parent, so obstacles need their collider on a
			// child of the tagged object.
			var hitObjectTag = m_FrontRayCast.transform.parent.tag;

			//if in range and even distance to a small middle player box
			if(m_FrontRayCast.distance < distanceInfrontBeforeMove || 
				Mathf.Abs((m_FrontRayCast.point - (playerPosition + PLAYER_RAY_OFFSET)).magnitude) < Mathf.Abs((previousPlayerPos - (playerPosition + PLAYER_RAY_OFFSET)).magnitude) )
			{

		
				//stop players going into walls
				if(hitObjectTag == "Wall")
				{
					// A wall hit while at height 1 or more ends the check without steering or
					// jumping.
					if(previousPlayerPos.y >= 1f)
					{
						return true;
					}
				}


				if(hitObjectTag == "Slide")
				{
					if(m_FrontRayCast.distance < distanceInfrontBeforeSlide)
					{
						
						// Slides only within distanceInfrontBeforeSlide.
						OnSwipeReceived(null, Swipe.SwipeDirection.Down);
					}
				}
				else if(hitObjectTag == "Jump" || hitObjectTag == "Grind")
				{
					if(m_FrontRayCast.distance < distanceInfrontBeforeJump)
					{
						
						// CheckCanJumpOver may already issue the jump itself; sidestepping happens
						// when it cannot clear the obstacle, when it is under minDistanceToJump,
						// or when a Jump obstacle is met in the air.
						if(CheckCanJumpOver() == false 
							                || m_FrontRayCast.distance < minDistanceToJump 
							                || (hitObjectTag =="Jump" && !IsOnGround()))
						{
							
							// A Grind obstacle met while already grinding is left alone so the
							// player stays on it.
							if(!(currentPlayerState == PlayerState.Grinding && hitObjectTag == "Grind"))
							{
								AvoidObstacle();
							}
						}
					}
				}

				//stop non collidable objects
				else if(hitObjectTag != "Spring" && hitObjectTag != "Pipe" && hitObjectTag != "Ramp")
				{
					//try to move left or right
					return AvoidObstacle();
				}

				// Spring, Pipe and Ramp hits, farther Slide hits, and Jump or Grind hits beyond
				// distanceInfrontBeforeJump also end here, so nothing later in UpdateAI runs this
				// tick.
				return true;
			}


		}	

		// No hit, or a hit too far ahead, hands control to CheckForGaps.
		return false;
	}

	bool AvoidObstacle()
	{
		// A jump is preferred over a lane change when the obstacle can be cleared from the ground.
		if(CheckCanJumpOver() == true && IsOnGround())
		{
			return true;
		}

		//find out if left or right is clearer

		float leftRayCast = 0;
		float rightRayCast = 0;

		//right cast
		if(Physics.Raycast(previousPlayerPos + PLAYER_RAY_OFFSET + Vector3.right * 1.5f, Vec3Forward, out m_FrontRayCast, 1000f, m_ForwardCollisionMaskAI))
		{
			// The cast offset to the right is stored in leftRayCast and the left one in
			// rightRayCast; a cast that hits nothing leaves its value at 0.
			leftRayCast = m_FrontRayCast.distance;
		}

		//left cast

		if(Physics.Raycast(previousPlayerPos + PLAYER_RAY_OFFSET + Vector3.left * 1.5f, Vec3Forward, out m_FrontRayCast, 1000f, m_ForwardCollisionMaskAI))
		{
			rightRayCast = m_FrontRayCast.distance;
		}

		//already at the side target opposite
		if(previousPlayerPos.x < -1f)
		{
			// From an outer lane the move goes toward the middle, and passing true lets MoveRight
			// try left if the right side is blocked.
			MoveRight(true,false);
			return true;
		}
		else if(previousPlayerPos.x > 1f)
		{
			MoveLeft(true,false);
			return true;
		}

		//default
		if(rightRayCast > leftRayCast)
		{
			// Moves left when the left-offset ray reaches farther: a left hit at 12 and a right
			// hit at 5 gives MoveLeft; ties go right.
			MoveLeft(true,false);
		}
		else
		{
			MoveRight(true,false);
		}
		
		// Always reports handled, even if both side checks refused the move.
		return true;

	}

	//cast up and infront
	bool CheckCanJumpOver()
	{
		// Must run while m_FrontRayCast still holds the front hit it is compared with.
		if(Physics.Raycast(previousPlayerPos + PLAYER_RAY_OFFSET + Vector3.up * jumpHeight , Vec3Forward, out jumpCast, 100f, m_ForwardCollisionMaskAI))
		{
			var tag = jumpCast.transform.parent.tag;

			// A raised hit that is not farther than the front hit means the obstacle is too tall,
			// and the method returns false.
			if(jumpCast.distance > m_FrontRayCast.distance)
			{
				// Example: a front hit at 5 and a raised hit at 20 beats clearDistanceToJump, so
				// the player jumps; a raised hit at 10 on a Wall returns false.
				if(jumpCast.distance > clearDistanceToJump || tag == "Spring" || tag == "Grind"  || tag == "Ramp" )
				{
					//actually jump
					if(m_FrontRayCast.distance < distanceInfrontBeforeJump)
					{
						OnSwipeReceived(null, Swipe.SwipeDirection.Up);
					}

					return true;
				}
				else
				{
					return false;
				}
			}

		}
		//always try to jump if near
		else if(m_FrontRayCast.distance < distanceInfrontBeforeJump)
		{
			// Nothing at jump height means the obstacle can be cleared, so it jumps once within
			// distanceInfrontBeforeJump.
			OnSwipeReceived(null, Swipe.SwipeDirection.Up);
			return true;
		}
		return false;
	}

	bool CheckForGaps()
	{
		// Starts true, so if the downward cast finds nothing within 20 units the method still
		// reports handled.
		var possMove = true;
		//check forward for gaps
		if(Physics.Raycast(previousPlayerPos + PLAYER_RAY_OFFSET + Vector3.forward * distanceInFrontGapCheck , Vector3.down, out m_FrontRayCast, 20, m_ForwardCollisionMaskAI))
		{
			// A gap is a drop of at least minHeightForGap while grounded, or ground below -0.1 at
			// any time.
			if(  (IsOnGround() &&  m_FrontRayCast.distance >= minHeightForGap )  || m_FrontRayCast.point.y < -0.1f )
			{
			
				// Landing distance from current speed: multiplier 1, speed 0.4 and boostMult 1
				// give 0.4 * 25 - 1.5 = 8.5, so the landing cast starts 15.5 ahead.
				jumpDistance = ((PlayerUpdateTimeMultiplier  * (GameData.PlayerRunSpeed / boostMult)) * 25f) - 1.5f;

				if(Physics.Raycast(previousPlayerPos + PLAYER_RAY_OFFSET + Vector3.forward * (distanceInFrontGapCheck + jumpDistance), Vector3.down, out m_FrontRayCast, 20, m_ForwardCollisionMaskAI))
				{
					//if ground detected after jump
					if(m_FrontRayCast.distance < minHeightForGap)
					{
						// Ground within minHeightForGap past the landing distance means a straight
						// jump clears the gap.
						OnSwipeReceived(null, Swipe.SwipeDirection.Up);
					}
					else
					{
						//check if we can jump from gap infront sideways
						CheckIfCanMoveSidewaysFromGap();
					}
				}


				// Handled whether a jump, a sidestep or nothing happened, including when the
				// landing cast misses.
				possMove = true;
			}
			else
			{
				// Solid ground ahead lets the ramp, spring and coin checks run.
				possMove = false;
			}



		}
		return possMove;
	}

	bool CheckIfCanMoveSidewaysFromGap()
	{
		var canChangeSidewaysAndJump = false;

		// No lane changes are attempted while grinding.
		if(currentPlayerState == PlayerState.Grinding)
		{
			return false;
		}

		// Zeroing x puts the side casts on fixed lanes at x = -1.5, 0 and 1.5 whatever the current
		// x.
		Vector3 basePosOffset = new Vector3(0f, previousPlayerPos.y, previousPlayerPos.z);

		bool shouldMoveSideways = false;

		if(Physics.Raycast(previousPlayerPos + PLAYER_RAY_OFFSET + Vector3.forward * distanceInFrontGapCheck, Vector3.down, out m_FrontRayCast, 20, m_ForwardCollisionMaskAI))
		{
			string tagVal =  (m_FrontRayCast.transform.parent.tag);
			
			Debug.DrawRay(basePosOffset + PLAYER_RAY_OFFSET + Vector3.right * 1.5f, Vector3.down, Color.black, 3f);
			// Ground ahead in the current lane, while not already in the right lane, ends the
			// search reporting true with no move.
			if( m_FrontRayCast.distance < minHeightForGap && previousPlayerPos.x < 1f)
			{
				return true;
			}
		}


		int plusSquares = 0;
		int minusSquares = 0;

		if(shouldMoveSideways == false  && Physics.Raycast(basePosOffset + PLAYER_RAY_OFFSET + Vector3.forward * distanceInFrontGapCheck + Vector3.right * 1.5f, Vector3.down, out m_FrontRayCast, 20, m_ForwardCollisionMaskAI))
		{
			var tagVal =  (m_FrontRayCast.transform.parent.tag);
			
				Debug.DrawRay(basePosOffset + PLAYER_RAY_OFFSET + Vector3.right * 1.5f, Vector3.down, Color.black, 3f);
			
			// The right lane has ground ahead; plusSquares counts lanes to cross, 2 when starting
			// left of centre.
			if( m_FrontRayCast.distance < minHeightForGap  && previousPlayerPos.x < 1f)
			{
				// canChangeSidewaysAndJump is set when the lane beside has a drop right now, so
				// the move needs a jump too.
				if(Physics.Raycast(basePosOffset + PLAYER_RAY_OFFSET + Vector3.right * 1.5f, Vector3.down, out m_FrontRayCast, 20, m_ForwardCollisionMaskAI) 
					&& m_FrontRayCast.distance >= minHeightForGap)
				{
					canChangeSidewaysAndJump = true;
				}

				plusSquares = 1;
				if(previousPlayerPos.x < 0f)
				{
					plusSquares = 2;
				}
			}
		}



		//check left and right of display (should always be above there point infront)
		if(shouldMoveSideways == false && Physics.Raycast(basePosOffset + PLAYER_RAY_OFFSET + Vector3.forward * distanceInFrontGapCheck + Vector3.left * 1.5f, Vector3.down, out m_FrontRayCast, 20, m_ForwardCollisionMaskAI))
		{

			Debug.DrawRay(basePosOffset + PLAYER_RAY_OFFSET + Vector3.left * 1.5f, Vector3.down, Color.red, 3f);

			string tagVal =  (m_FrontRayCast.transform.parent.tag);
			
		
			
			// Mirror of the right-lane test; minusSquares is 2 when starting right of centre.
			if( m_FrontRayCast.distance < minHeightForGap && previousPlayerPos.x > -1f)
			{
				if( Physics.Raycast(basePosOffset + PLAYER_RAY_OFFSET + Vector3.left * 1.5f, Vector3.down, out m_FrontRayCast, 20, m_ForwardCollisionMaskAI) 
					&& m_FrontRayCast.distance >= minHeightForGap)
				{
					canChangeSidewaysAndJump = true;
				}

				minusSquares = 1;
				if(previousPlayerPos.x > 0f)
				{
					minusSquares = 2;
				}
			}
		}
		
		//second last square in front
		if(shouldMoveSideways == false && Physics.Raycast(basePosOffset + PLAYER_RAY_OFFSET + Vector3.forward * distanceInFrontGapCheck, Vector3.down, out m_FrontRayCast, 20, m_ForwardCollisionMaskAI))
		{
			
			string tagVal =  (m_FrontRayCast.transform.parent.tag);
			
			
			
			Debug.DrawRay(basePosOffset + PLAYER_RAY_OFFSET, Vector3.down, Color.blue, 3f);
			if( m_FrontRayCast.distance < minHeightForGap) 
			{

				if(Physics.Raycast(basePosOffset + PLAYER_RAY_OFFSET, Vector3.down, out m_FrontRayCast, 20, m_ForwardCollisionMaskAI) 
					&& m_FrontRayCast.distance >= minHeightForGap)
				{

					canChangeSidewaysAndJump = true;
				}

				// With ground ahead in the middle lane, a player in an outer lane is steered
				// straight to the centre, jumping first if the flag is set.
				if(previousPlayerPos.x < -1f  )
				{
					//there may be a starting ramp infront
					if(canChangeSidewaysAndJump == true)
					{
						OnSwipeReceived(null, Swipe.SwipeDirection.Up);
					}

					MoveRight(false,false);
					return true;
				}
				else if(previousPlayerPos.x > 1f)
				{
					if(canChangeSidewaysAndJump == true)
					{
						OnSwipeReceived(null, Swipe.SwipeDirection.Up);
					}
					MoveLeft(false,false);
					return true;
				}
			}
			
			
		}


		// With both side lanes usable, the one needing fewer lane changes wins and a tie is broken
		// at random. Example: at x = 0.5 plusSquares is 1 and minusSquares 2, so it moves right.
		if(plusSquares > 0 && minusSquares > 0)
		{
		//move to the side with less squares until a target node
			if(plusSquares > minusSquares)
			{
				// Two lanes means a move, a jump, then a second move; one lane jumps only if the
				// flag is set. Passing false stops the move from falling back to the other side.
				if(minusSquares > 1)
				{
					MoveLeft(false,false);
					OnSwipeReceived(null, Swipe.SwipeDirection.Up);
				}
				else
				{
					if(canChangeSidewaysAndJump == true)
					{
						OnSwipeReceived(null, Swipe.SwipeDirection.Up);
					}
				}
				
				MoveLeft(false,false);
				return true;
			}
			else if(minusSquares > plusSquares)
			{
				if(plusSquares > 1)
				{
					MoveRight(false,false);
					OnSwipeReceived(null, Swipe.SwipeDirection.Up);
				}
				else
				{
					if(canChangeSidewaysAndJump == true)
					{
						OnSwipeReceived(null, Swipe.SwipeDirection.Up);
					}
				}

				MoveRight(false,false);
				
				return true;
			}
			else
			{
				// Range(0, 2) returns 0 or 1, giving an even split.
				if(UnityEngine.Random.Range(0,2) == 0)
				{
					if(plusSquares > 1)
					{
						MoveRight(false,false);
						OnSwipeReceived(null, Swipe.SwipeDirection.Up);
					}
					else
					{
						if(canChangeSidewaysAndJump == true)
						{
							OnSwipeReceived(null, Swipe.SwipeDirection.Up);
						}
					}

					MoveRight(false,false);
				}
				else
				{


					if(minusSquares > 1)
					{
						MoveLeft(false,false);
						OnSwipeReceived(null, Swipe.SwipeDirection.Up);
					}
					else
					{
						if(canChangeSidewaysAndJump == true)
						{
							OnSwipeReceived(null, Swipe.SwipeDirection.Up);
						}
					}

					MoveLeft(false,false);
					
				}
				
				return true;
				
			}
			
			
		}
		else if(plusSquares > 0)
		{
			if(plusSquares > 1)
			{
				MoveRight(false,false);
				OnSwipeReceived(null, Swipe.SwipeDirection.Up);
			}
			else
			{
				if(canChangeSidewaysAndJump == true)
				{
					OnSwipeReceived(null, Swipe.SwipeDirection.Up);
				}
			}

			MoveRight(false,false);
			
			return true;
			
			
		}
		else if(minusSquares > 0)
		{
			if(minusSquares > 1)
			{
				MoveLeft(false,false);
				OnSwipeReceived(null, Swipe.SwipeDirection.Up);
			}
			else
			{
				if(canChangeSidewaysAndJump == true)
				{
					OnSwipeReceived(null, Swipe.SwipeDirection.Up);
				}
			}

			MoveLeft(false,false);
			
			return true;
		}

		// No lane with ground ahead, so control passes to CheckForRampsAndSprings.
		return false;
	}

	bool CheckForRampsAndSprings()
	{
		var found = false;
		//middle / default

		if(Physics.Raycast(previousPlayerPos + PLAYER_RAY_OFFSET, Vec3Forward, out m_FrontRayCast, distanceSpringRampCheck, m_ForwardCollisionMaskAI))
		{
			var tagVal =  (m_FrontRayCast.transform.parent.tag);

			// A spring or ramp already straight ahead needs no steering, so the coin check runs
			// next.
			if(tagVal == "Spring" || tagVal == "Ramp")
			{
				return false;
				
			}
		}
		Vector3 basePosOffset = new Vector3(0f,previousPlayerPos.y, previousPlayerPos.z);
		

		//check right first, then left
		if(Physics.Raycast(basePosOffset + PLAYER_RAY_OFFSET + Vector3.right * 1.5f, Vec3Forward, out m_FrontRayCast, distanceSpringRampCheck, m_ForwardCollisionMaskAI))
		{
			
			var tagVal =  (m_FrontRayCast.transform.parent.tag);
			
			if(tagVal == "Spring" || tagVal == "Ramp")
			{
				// Ramps count only below height 1; springs count at any height.
				if(tagVal != "Ramp" || previousPlayerPos.y < 1f)
				{
					found = true;
					// Already in the right lane, found stays true and skips the other casts, so
					// the method returns false.
					if(previousPlayerPos.x < 1f)
					{
						MoveRight(false,false);
						return true;
					}
				}
				

				
			}
		}
		
		if(found == false && Physics.Raycast(basePosOffset + PLAYER_RAY_OFFSET + Vector3.left * 1.5f, Vec3Forward, out m_FrontRayCast, distanceSpringRampCheck, m_ForwardCollisionMaskAI))
		{
			
			var tagVal =  (m_FrontRayCast.transform.parent.tag);
			
			if(tagVal == "Spring" || tagVal == "Ramp")
			{
				if(tagVal != "Ramp" || previousPlayerPos.y < 1f)
				{
					found = true;
					
					
					
					if(previousPlayerPos.x > -1f)
					{
						MoveLeft(false,false);
						return true;
					}
				}
				
				
				
			}
		}
		
		
		//middle ray
		
		if(found == false && Physics.Raycast(basePosOffset + PLAYER_RAY_OFFSET, Vec3Forward, out m_FrontRayCast, distanceSpringRampCheck, m_ForwardCollisionMaskAI))
		{
			var tagVal =  (m_FrontRayCast.transform.parent.tag);
			
			
			
			if(tagVal == "Spring" || tagVal == "Ramp")
			{
				if(tagVal != "Ramp" || previousPlayerPos.y < 1f)
				{
					// A spring or ramp in the middle lane pulls the player in from either outer
					// lane.
					if(previousPlayerPos.x < -1f)
					{
						MoveRight(false,false);
						return true;
					}
					else if(previousPlayerPos.x > 1f)
					{
						MoveLeft(false,false);
						return true;
					}
				}
				
			}
		}

		return false;
	}

	void MoveLeft(bool otherwiseRight = true, bool checkForGaps = false)
	{
		// Tries one side and, only when the first flag is true, the other; if neither check
		// passes, no swipe is sent.
		if(CheckMoveLeft(previousPlayerPos, checkForGaps))
		{
			OnSwipeReceived(null, Swipe.SwipeDirection.Left);
		}
		//else otherwise
		else if(otherwiseRight)
		{
			if(CheckMoveRight(previousPlayerPos, checkForGaps))
			{
				OnSwipeReceived(null, Swipe.SwipeDirection.Right);
			}
		}
	}

	void MoveRight(bool otherwiseLeft = true, bool checkForGaps = false)
	{
		if(CheckMoveRight(previousPlayerPos, checkForGaps))
		{
			OnSwipeReceived(null, Swipe.SwipeDirection.Right);
		}
		//else otherwise
		else if(otherwiseLeft)
		{
			if(CheckMoveLeft(previousPlayerPos, checkForGaps))
			{
				OnSwipeReceived(null, Swipe.SwipeDirection.Left);
			}
		}
	}

	bool CheckMoveLeft(Vector3 pos, bool checkForGaps = false)
	{
		var canMove = true;
		//check left for obstacles
		
		RaycastHit hit;
		
		//two rays to hit up straight above incase on a ramp
		if(Physics.Raycast(pos + PLAYER_RAY_OFFSET_SIDE, Vec3Left, out hit, 100f, m_SideCheckCollisionMask))
		{
			// Blocked when a hit lies within one lane width of 1.5; the second ray at
			// PLAYER_RAY_OFFSET_SIDE2 is cast only when the first misses.
			if(hit.distance < 1.5f)
			{
				canMove = false;
			}
		}
		else if(Physics.Raycast(pos + PLAYER_RAY_OFFSET_SIDE2, Vec3Left, out hit, 100f, m_SideCheckCollisionMask))
		{
			if(hit.distance < 1.5f)
			{
				canMove = false;
			}
		}
		
		//check for gaps
		if(checkForGaps && Physics.Raycast(pos + PLAYER_RAY_OFFSET_SIDE + Vector3.left * 1.5f + Vector3.forward * 2f, Vector3.down, out m_FrontRayCast, 20, m_ForwardCollisionMaskAI) 
		   && m_FrontRayCast.distance > minHeightForGap)
		{
			// With checkForGaps, a drop greater than minHeightForGap one lane over and 2 ahead
			// also blocks; this cast overwrites m_FrontRayCast.
			canMove = false;
		}
		
		return canMove;
	}

	bool CheckMoveRight(Vector3 pos, bool checkForGaps = false)
	{
		var canMove = true;
		
		RaycastHit hit;
		
		//two rays to hit up straight above incase on a ramp
		if(Physics.Raycast(pos + PLAYER_RAY_OFFSET_SIDE, Vec3Right, out hit, 100f, m_SideCheckCollisionMask))
		{
			// Mirror of CheckMoveLeft, casting along Vec3Right.
			if(hit.distance < 1.5f)
			{
				canMove = false;
			}
		}
		else if(Physics.Raycast(pos + PLAYER_RAY_OFFSET_SIDE2, Vec3Right, out hit, 100f, m_SideCheckCollisionMask))
		{
			if(hit.distance < 1.5f)
			{
				canMove = false;
			}
		}

		//check for gaps
		if(checkForGaps  && Physics.Raycast(pos + PLAYER_RAY_OFFSET_SIDE + Vector3.right * 1.5f + Vector3.forward * 2f, Vector3.down, out m_FrontRayCast, 20, m_ForwardCollisionMaskAI)  
			&& m_FrontRayCast.distance > minHeightForGap)
		{
			canMove = false;
		}
		
		return canMove;
	}

	bool CheckIfShouldGoForCoin()
	{
		var currentDist = 1000f;
		// Defaulting to the player's own position means that with no coin found both lateral tests
		// fail and the method returns false.
		var nearestCoinPos = playerPosition;

		// The two calls share the ref values, so a coin in the next cell wins only if strictly
		// closer.
		CheckCoins(GameData.PlayerCurrentCell, ref currentDist, ref nearestCoinPos);
		CheckCoins(GameData.PlayerCurrentCell.GetNextCell(), ref currentDist, ref nearestCoinPos);


		//is there a closer coin?
		if(nearestCoinPos.x < playerPosition.x - 0.5f)
		{
			//check obstacle on left
			if(Physics.Raycast(playerPosition + PLAYER_RAY_OFFSET + Vector3.left * 1.5f, Vec3Forward, out m_FrontRayCast, 1000f, m_ForwardCollisionMaskAI))
			{
				var tagVal =  (m_FrontRayCast.transform.parent.tag);
				
				// The move goes ahead only if that lane is clear for safeObstacleDistance or its
				// first hit is a spring or ramp; otherwise false lets RandomJump run.
				if(m_FrontRayCast.distance >= safeObstacleDistance || tagVal == "Spring" || tagVal == "Ramp" )
				{
					//walk left
					MoveLeft(false,true);
					return true;
					
				}
			}
			else
			{
				MoveLeft(false,true);
				return true;
			}
			
		}
		//closer coin on right
		else if(nearestCoinPos.x > playerPosition.x + 0.5f)
		{
			//check obstacle on right
			if(Physics.Raycast(playerPosition + PLAYER_RAY_OFFSET + Vector3.right * 1.5f, Vec3Forward, out m_FrontRayCast, 1000f, m_ForwardCollisionMaskAI))
			{
				var tagVal =  (m_FrontRayCast.transform.parent.tag);
				
				if(m_FrontRayCast.distance >= safeObstacleDistance || tagVal == "Spring" || tagVal == "Ramp" )
				{
					//walk right
					MoveRight(false,true);
					return true;
					
				}
			}
			else
			{
				MoveRight(false,true);
				return true;
			}
			
		}
		
		return false;
	}

	void RandomJump()
	{
		// The int overload excludes 1000, so only a roll of 0 passes: one chance in 1000 per
		// decision.
		if(UnityEngine.Random.Range(0, 1000) < randomJumpChance)
		{
			OnSwipeReceived(null, Swipe.SwipeDirection.Up);
		}

	}

	void CheckCoins(stCell cell, ref float coinDistance, ref Vector3 coinPos)
	{
		// A null cell is skipped and leaves the ref values unchanged.
		if(cell != null)
		{
			var nCoins = cell.m_Coins.Count;

			if(nCoins > 0)
			{
				//get closest coin in
				for(var i = nCoins -1; i >= 0; i--)
				{
					var coin = cell.m_Coins[i];
					
					if(coin.IsActive)
					{
						//weight x more
						var dist = Mathf.Abs(playerPosition.x - coin.Position.x) * 2f 
							+ Mathf.Abs(playerPosition.z - coin.Position.z) 
								+ Mathf.Abs(playerPosition.y - coin.Position.y) * 2f;

						// Lateral and vertical offsets count double: dx 1.5, dz 10, dy 0 scores
						// 13. Only coins more than 2 and under 30 ahead in z qualify.
						if(dist < coinDistance && coin.Position.z > playerPosition.z + distanceInFrontNeededForCoin && coin.Position.z - playerPosition.z < maxDistanceForCoin)
						{
							coinDistance = dist;
							coinPos = coin.Position;
						}
					}
					
				}
				
			}
		}
	}
}
