/*
 * Specializes BaseGamePlayer for a run: it owns a GameCamera and feeds it the player's position,
 * lean and jump state through overridden hooks, and moves a background plane to stay ahead of the
 * camera on every update. Each frame, UpdatePlayer either steps input, movement, collisions and
 * animation while alive, or settles a dead body onto the ground below it. UpdateRunSpeed turns
 * time running and the hill, rocket and helicopter multipliers into run speed, which drives score
 * and PlayerTimer. UpdateDistance uses PlayerTimer to step the current cell along the path.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class GamePlayer : BaseGamePlayer
{
	//----------------------------------------------
	// SKELETON CAMERA
	//----------------------------------------------
	[SerializeField] GameObject SkeletonCamera;
	[SerializeField] CameraFilterPack_Color_RGB CameraColourAdjust;

	public InGameFacebookFriends facebookFriends;
	/// <summary>
	/// Smoothed sideways camera offset: seeded from Position.x in SetSmoothCamera, then eased
	/// toward the player's tilt in UpdateLeanCamera.
	/// </summary>
	private float lerpCameraX;

	//----------------------------------------------
	// BACK PLANE PARTICLES
	//----------------------------------------------
	public Transform backPlane;

	//----------------------------------------------
	// HILL SPEED PARTICLES
	//----------------------------------------------
	public GameObject HillSpeedParticlesObject;
	/// <summary>
	/// Clone of HillSpeedParticlesObject made in CreatePlayer; UpdateRunSpeed toggles it, so it
	/// must exist before speed updates run.
	/// </summary>
	private GameObject m_HillSpeedParticlesObject;

	//----------------------------------------------
	// GAME CAMERA
	//----------------------------------------------
	protected GameCamera gameCamera;

	public GamePlayer() : base()
	{

	}

	protected override void InitialSetup() {
		Instance = this;
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		UpdateBackPlanePosition();
	}

	private void UpdateBackPlanePosition()
	{
		// Recomputed on every OnUpdate so the plane stays a constant 130 units along world forward
		// from the camera; needs gameCamera to exist.
		backPlane.position = gameCamera.cameraTran.position + Vector3.forward * 130;
	}

	protected override void SetSmoothLerp()
	{
		m_CameraSmoothFollow.SetLerp(new Vector3(0.0f, 1.89f, -9.67848f), new Vector3(12.54398f, 0.0f, 0.0f));
		// Targets the camera target built by CreateNewCameraTarget, so this must run after that
		// call in CreatePlayer.
		m_CameraSmoothFollow.SetNewTarget(gameCamera.cameraTarget.transform);
	}

	protected override void SetSmoothCamera() {
		lerpCameraX = Position.x;
		m_CameraSmoothFollow = Camera.main.gameObject.GetComponent<csSmoothFollow>();
	}

	protected override void CameraJumpUp(bool jump)
	{
		gameCamera.SetJumpUp(jump);
	}

	protected override void ResetPlayerHeight()
	{
		// Clears all vertical state together (position, jump height, velocity, jump origin, camera
		// heights) so no part resumes from a stale height.
		Position.y = 0.0f;
		playerMovement.m_PlayerJumpHeight = 0.0f;
		playerMovement.m_PlayerJumpVelocity = 0.0f;
		playerMovement.playerPosAtJump = Vector3.zero;
		gameCamera.SetToHeight(0);
		m_CameraSmoothFollow.height = 0;
	}

	protected override void UpdateCameraPos(float dTime, Quaternion newRotation)
	{
		gameCamera.UpdatePosition(Position, newRotation, IsOnGround(), playerMovement.m_PlayerSlide, dTime, currentPlayerState, m_CameraSmoothFollow, inPipe);
	}

	protected override void UpdateLeanCamera(float dTime)
	{
		// Eases by a factor of 8*dTime: at dTime 0.02 and tilt 1, the value goes from 0 toward 0.9
		// and reaches 0.144, so the camera shifts right by 0.1296.
		lerpCameraX = Mathf.Lerp(lerpCameraX, playerMovement.m_tilt * 0.9f, 8.0f * dTime);
		gameCamera.Translate(Vector3.right * lerpCameraX * 0.9f);
	}

	//----------------------------------------------
	// CHARACTER MODEL
	//----------------------------------------------
	public override void CreateCharacterModel(bool fromMenu)
	{
		base.CreateCharacterModel(fromMenu);
		// Character 16 turns on the skeleton camera and colour filter; every other character turns
		// both off, so switching away resets them.
		if (PlayerData.CharacterSelected==16)
		{
			CameraColourAdjust.enabled = true;
			SkeletonCamera.SetActive(true);
		}
		else
		{
			CameraColourAdjust.enabled = false;
			SkeletonCamera.SetActive(false);
		}
	}

	//----------------------------------------------
	// CREATE RUN
	//----------------------------------------------
	public override void CreatePlayer()
	{
		// Created before base.CreatePlayer so that any camera hook the base calls finds a camera.
		gameCamera = new GameCamera();
		base.CreatePlayer();

		gameCamera.CreateNewCameraTarget( PlayerTransform );
		SetSmoothLerp();

		// Spawned at the origin, then parented with a zero local position so it rides with the
		// player, and starts hidden.
		m_HillSpeedParticlesObject = Instantiate(HillSpeedParticlesObject, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0)) as GameObject;
		m_HillSpeedParticlesObject.transform.parent = PlayerTransform;
		m_HillSpeedParticlesObject.transform.localPosition = Vector3.zero;
		m_HillSpeedParticlesObject.SetActive(false);
		facebookFriends.StartRun();
	}

	//----------------------------------------------
	// UPDATE PLAYER
	//----------------------------------------------
	public override void UpdatePlayer()
	{
		// Air time is not reset in this method; achievement 6 unlocks once the floored value
		// reaches its Goal, e.g. Goal 3 with 3.2 seconds floors to 3 and triggers.
		if (!IsOnGround())
		{
			timeInAir += Time.deltaTime;
			if ( Mathf.FloorToInt( timeInAir) >= AVAchievementManager.Instance.AchievementList[6].Goal)
			{
				PluginInterface.GameServicesInstance.UnlockAchievement(AVAchievementManager.Instance.AchievementList[6]);
			}
		}

		// While the resurrection menu is open, only air time advances.
		if (m_IsInResurrectionMenu)
		{
			return;
		}

		if ( ! GameData.InCutscene )
		{ 
			CheckAudio();
		}

		if( currentPlayerState != PlayerState.Dead ) 
		{
			Mission.UpdateCurrentTile();

			UpdateInput();
			CalculateStep();

			if( inPipe )
			{
				CheckInPipe( previousPlayerPos );
				CheckInPipe( PlayerTransform.position );
			}

			UpdateCollisions();


			playerAnim.UpdateAnimationSpeeds( PlayerUpdateTimeMultiplier );
			UpdateTutorial();
			UpdateStumble();
			UpdateResurrectionTimers();
		}
		else
		{
			// Dead branch: cast down from RAY_HEIGHT above the body, one unit behind, against
			// breakable geometry. The body then sinks 3 units per second while above the hit point
			// and snaps up if below it. On a miss, the hit point stays at its default zero, so
			// ground is taken as y = 0.
			Transform playerTran = GamePlayer.m_GamePlayer.PlayerTransform;

			Vector3 rayStart = new Vector3( playerTran.position.x, playerTran.position.y + RAY_HEIGHT, GamePlayer.m_GamePlayer.Position.z - 1.0f );
			int layerMask = m_BreakableLayerMask;
			RaycastHit rayInfo;

			Physics.Raycast(rayStart, Vector3.down, out rayInfo, 1000f, layerMask);

			//height check & overide
			if( m_PlayerObject.transform.position.y > rayInfo.point.y )
			 	m_PlayerObject.transform.Translate( Vector3.up * -3 * Time.deltaTime );		

			if( m_PlayerObject.transform.position.y < rayInfo.point.y )
				m_PlayerObject.transform.position = new Vector3( m_PlayerObject.transform.position.x, rayInfo.point.y, m_PlayerObject.transform.position.z );					
		
			//face right for menu
			m_PlayerObject.transform.rotation = Quaternion.Euler( Vector3.zero );
		}
	}

	protected override void AddDistanceToRun(float distance)
	{
		GameData.AddDistanceToRun((int)distance);
	}

	//----------------------------------------------
	// UPDATE DISTANCE
	//----------------------------------------------
	protected override void UpdateDistance()
	{
		// Each time PlayerTimer reaches 1, the player moves one cell and gains 25 distance; the
		// timer is set to 0 rather than reduced, so any overshoot is dropped.
		if( PlayerTimer >= 1.0f ) 
		{
			m_HasTurned = false;

			AddDistanceToRun( 25f );
			PlayerTimer = 0.0f;

			// A resurrection is counted when leaving a cell marked as used for one.
			if( GameData.PlayerCurrentCell.RezUsedOnCell )
			{
				GameData.ResurrectionsThisRun++;
				OnUsedResurrection();
			}

			switch (GameData.PlayerCurrentCell.CellDirection) {
			case enCellDir.North:
				GameData.PlayerCurrentCell = GameData.PlayerCurrentCell.NeighbourN;
				break;

			case enCellDir.East:
				GameData.PlayerCurrentCell = GameData.PlayerCurrentCell.NeighbourE;
				break;

			case enCellDir.West:
				GameData.PlayerCurrentCell = GameData.PlayerCurrentCell.NeighbourW;
				break;

			case enCellDir.South:
				GameData.PlayerCurrentCell = GameData.PlayerCurrentCell.NeighbourS;
				break;
			}
		}
		// A missing neighbour (the end of the path) sends the player back to the first cell,
		// facing North.
		if( GameData.PlayerCurrentCell == null ) 
		{
			GameData.PlayerCurrentCell = granRunClass.m_cells[0];
			m_PlayerDirection = enCellDir.North;
		}
		else
			GameData.PlayerCurrentCell.Visited = true;

	}

	protected override void UpdateRunSpeed(float dTime)
	{
		//update speed but not if in pause menu
		if ( GameData.GameState != GameState.Pause && !GameData.InCutscene )
		{
			//increase speed based on time in game
			if (PlayerData.CompletedTutorial)
			{
				timeRunning += dTime;

				timeSincePreset += dTime;
				timeSincePumpkin += dTime;
				timeSinceBadge += dTime;
			}

			if (REMain.IsInTestingMode && !REMain.IsIncrementingSpeed)
			{
				GameData.PlayerRunSpeed = REMain.TestingSpeed;
			}
			else
			{
				// Speed rises linearly from 0.4, e.g. 120 s gives 0.4 + 120*0.4/240 = 0.6, and
				// hits the 0.8 cap at 240 s.
				GameData.PlayerRunSpeed = (0.4f) + (timeRunning * 0.4f / (60f * 4));
				GameData.PlayerRunSpeed = Mathf.Clamp( GameData.PlayerRunSpeed, 0.4f, 0.8f );
			}

			//Mystery Box Probability
			if (timeRunning > 25)
			{
				// The chance grows after 25 s: at 325 s it is 300*30/600 = 15. It is capped at 30
				// before the modifier is added.
				GameData.MysteryBoxChance = (timeRunning - 25) * 30 / 600;
				GameData.MysteryBoxChance = GameData.MysteryBoxChanceModifier + Mathf.Clamp( GameData.MysteryBoxChance, 0 , 30);
			}
			else
			{
				GameData.MysteryBoxChance = 0;
			}

			//Gift Probability
			if (timeSincePreset > 120)
			{
				// Jumps from 0 to about 76.7 just past 120 s (30 + 120*70/180), then reaches the
				// 100 cap at 180 s.
				GameData.PresentChance = 30 + (timeSincePreset * 70  / 180); //180 = rest of mission
				GameData.PresentChance = Mathf.Clamp( GameData.PresentChance, 30, 100);
			}
			else
			{
				GameData.PresentChance = 0;
			}

			//Pumpkin Probability
			if (timeSincePumpkin > 120)
			{
				// Same curve as presents, driven by time since the last pumpkin.
				GameData.PumpkinChance = 30 + (timeSincePumpkin * 70  / 180); //180 = rest of mission
				GameData.PumpkinChance = Mathf.Clamp( GameData.PumpkinChance, 30, 100);
			}
			else
			{
				GameData.PumpkinChance = 0;
			}

			// Captured before the hill and boost multipliers, so spawning follows the base speed
			// curve.
			GameData.PlayerSpawnSpeed = GameData.PlayerRunSpeed;

			// On hills and mega ramps (except the ramp start cell), speed is replaced by
			// hillMult*0.5, which approaches 1.0 as hillMult eases toward 2.
			if ( ( currentPlayerState == PlayerState.OnHill || currentPlayerState == PlayerState.MegaRamp ) && GameData.PlayerCurrentCell.CellType != enCellType.Mega_Ramp_Start )
			{
				hillMult = Mathf.Lerp( hillMult, 2.0f, dTime * 0.3f );
				boostMult = Mathf.Lerp( boostMult, 1.0f, dTime * 1.0f );
				GameData.PlayerRunSpeed = ( hillMult * 0.5f );
				if(currentPlayerState == PlayerState.OnHill)
				{
					m_HillSpeedParticlesObject.SetActive(true);
				}
				else
				{
					m_HillSpeedParticlesObject.SetActive(false);
				}
			}
			else 
			{
				if (currentPlayerState == PlayerState.DeathRocket)
				{
					// The rocket overrides the base curve with a flat 0.4 times the boost.
					boostMult = Mathf.Lerp( boostMult, rocketSpeed, dTime * 0.3f );
					GameData.PlayerRunSpeed = ( 0.4f * boostMult );
					m_HillSpeedParticlesObject.SetActive(false);
				}
				else if (currentPlayerState == PlayerState.BoostHelicopter)
				{
					boostMult = Mathf.Lerp( boostMult, helicopterSpeed, dTime * 0.3f );
					// The helicopter also pulls timeRunning toward 60, which moves the base speed
					// toward 0.4 + 60*0.4/240 = 0.5.
					timeRunning = Mathf.Lerp( timeRunning, 60f, dTime * 0.3f);
					GameData.PlayerRunSpeed *= boostMult;
					m_HillSpeedParticlesObject.SetActive(false);
				}
				else
				{
					// Normal running drops the hill bonus at once, but eases the boost back to 1.
					hillMult = 1.0f;
					boostMult = Mathf.Lerp( boostMult, 1.0f, dTime * 1.0f );
					GameData.PlayerRunSpeed *= boostMult;
					m_HillSpeedParticlesObject.SetActive(false);
				}
			
			}

			GameData.PlayerRunSpeed *= tutorialMult;

			// Distance
			if( !DebuggingCamera && currentPlayerState != PlayerState.Dead )
			{ 
				// Distance time advances with speed, and a stumble slows it by a factor of 1.3.
				PlayerTimer += dTime * PlayerUpdateTimeMultiplier * (m_Stumble <= 0 ? GameData.PlayerRunSpeed : GameData.PlayerRunSpeed / 1.3f );

				// Score Multiplier
				float score = (100.0f * dTime * GameData.PlayerRunSpeed * GameData.ScoreMultiplier);

				GameData.AddScoreToRun( score );
			}
		}

		// Delete action queue if its too old
		for (int i = m_ActionQueue.Count - 1; i >= 0; i--) {
			// Runs even while paused; it drops inputs older than 0.4 s, iterating backward so
			// RemoveAt does not skip entries.
			if (  Time.time - m_ActionQueue [i].TimeOfArrival > 0.4f ) {
				m_ActionQueue.RemoveAt (i);
			}
		}
	}

	protected override void CleanupPlayerObjects() {
		base.CleanupPlayerObjects();
		// The camera is cleaned up after the base objects.
		gameCamera.Cleanup();
	}

	protected override void ResetGameValues() {
		base.ResetGameValues();
		AudioManager.Manager.StopAll();
		GameData.ResetData();
	}
}
