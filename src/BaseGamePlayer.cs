/*
 * Runs the player of a lane-based bike runner. OnUpdate drives the camera hooks, UpdatePlayer and
 * CheckState, and UpdatePlayer advances movement in fixed substeps before sweeping coins,
 * power-ups and obstacles between last frame's position and this frame's. Track progress is
 * PlayerTimer, a 0-to-1 fraction of the current cell, which UpdateDistance turns into 25 distance
 * units and SetPlayerPosition turns into world coordinates. Swipe, tap and double-tap events from
 * InputManager drive lane changes, jumps, slides and helmets, and tutorial tile names gate them.
 * Crashes lead to helmet absorption, a death rocket, resurrection or the end-of-run menu through
 * pause-aware coroutines, with run state shared through static GameData and PlayerData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseGamePlayer : MonoBehaviour
{
	private bool jumped;

	private bool ducked;

	private float slideTime;

	private float jumpTime;

	public static GamePlayer Instance;

	/// <summary>
	/// Fraction of the current track cell already covered, from 0 at its start to 1 at its end.
	/// UpdateRunSpeed advances it and UpdateDistance wraps it to 0 once it reaches 1. The tutorial,
	/// resurrection and coin-ring code all branch on its value.
	/// </summary>
	[HideInInspector]
	public float PlayerTimer;

	/// <summary>
	/// Interpolated sample position written by UpdateCollisions for each sweep step; the coin and
	/// collision helpers take a parameter of the same name that shadows it.
	/// </summary>
	protected Vector3 playerPosition;

	/// <summary>
	/// Seconds of glide left. OpenGlider sets it, StopFlying counts it down, and OnUpdate passes it
	/// to the glider HUD every frame while playing.
	/// </summary>
	private float gliderTimeRemaining;

	/// <summary>
	/// Elapsed time in the current phase of EndRocket, reset at the start of each phase; CheckState
	/// spawns coin rings once it reaches 2 s.
	/// </summary>
	private float timeInDeathRocket;

	private float JumpStartTime;

	/// <summary>
	/// Continuous airborne time, grown by UpdatePlayer while IsOnGround is false and cleared when a
	/// jump starts or a landing is handled; feeds the air-time achievement and the landing sound.
	/// </summary>
	protected float timeInAir;

	/// <summary>
	/// When true, OnJumpLanded plays the landing sound; it is cleared after each handled landing,
	/// and CheckAudio passes its inverse to the riding sound.
	/// </summary>
	public bool canJumpLand;

	/// <summary>
	/// Set when the current model was built for the menu, so a repeated menu call with unchanged
	/// selections reuses that model instead of rebuilding it.
	/// </summary>
	private bool createdMenuPlayer;

	private Vector3 shadowScale;

	public Trails.TrailEmitter trailEmmiter;

	public BMXCharaceBikeManager CharacterBikeManager;

	public BoostHelicopter boostHelicopter;

	/// <summary>
	/// True while the rider is inside a pipe collider. It blocks lane changes and jumps, and
	/// UpdatePlayer clears it once either sampled position leaves pipeCollider's bounds.
	/// </summary>
	[HideInInspector]
	public bool inPipe;

	private BoxCollider pipeCollider;

	private float timeSinceLastCoin;

	/// <summary>
	/// False during the first 1.25 s of StartRocketUp and true once the rocket is allowed to move.
	/// </summary>
	[HideInInspector]
	public bool moveRocket;

	private float stumbleRot;

	public float timeRunning;

	private HelmetController helmetController;

	private JetpackController jetpackController;

	protected PlayerAnimation playerAnim;

	protected PlayerMovement playerMovement;

	private PlayerPowerups playerPowerups;

	/// <summary>
	/// Assigned in Awake; GamePlayerPlayerState reads through it, and the dead-rider raycast reads
	/// its Position.
	/// </summary>
	protected static BaseGamePlayer m_GamePlayer;

	/// <summary>
	/// Current movement mode. CheckState resets it to Running every frame unless it is Dead,
	/// Flying, DeathRocket, Grinding or a helicopter state, and then re-derives it from the cell
	/// type.
	/// </summary>
	public PlayerState currentPlayerState;

	private AGObstacleDefinition.HitSound obsHitSound;

	private const int BREAKABLE_LAYER = 13;

	private const int WALKABLE_LAYER = 14;

	private const int RAMP_LAYER = 17;

	private const int SLIDABLE_LAYER = 15;

	private const int SPRING_LAYER = 16;

	private const int GRIND_SIDE_LAYER = 18;

	private const int GRIND_LAYER = 19;

	private const int UI_LAYER = 9;

	/// <summary>
	/// Height above the player where downward rays start. IsOnGround's 0.56 threshold sits just
	/// over it, and CheckSides measures shadow scale from it.
	/// </summary>
	public const float RAY_HEIGHT = 0.55f;

	private const float INSTA_DROP_HEIGHT = 1f;

	public const int m_BreakableLayerMask = -8193;

	public const int m_ForwardCollisionMask = -418305;

	public const int m_ForwardCollisionMaskAI = -8705;

	public const int m_SlidingCollisionMask = -516609;

	public const int m_SlidingGroundCollisionMask = -40961;

	private const int m_BackgroundCollisionMask = 16384;

	protected const int m_SideCheckCollisionMask = -262145;

	private const int m_ShadowCollisionMask = -262145;

	private const int m_GrindCurveCheckCollisionMask = 524288;

	/// <summary>
	/// Probe offsets added to positions without rotation: the centre, the left and right corners,
	/// the front (z 0.85) and rear (z −0.1) side rays, and two rail rays set 0.3 and 0.6 to the
	/// left and 0.2 below.
	/// </summary>
	protected static readonly Vector3 PLAYER_RAY_OFFSET = new Vector3(0f, 0.1f, 0.05f);

	protected static readonly Vector3 PLAYER_RAY_OFFSET_RIGHT = new Vector3(0.25f, 0.1f, 0.05f);

	protected static readonly Vector3 PLAYER_RAY_OFFSET_LEFT = new Vector3(-0.25f, 0.1f, 0.05f);

	protected static readonly Vector3 PLAYER_RAY_OFFSET_SIDE = new Vector3(0f, 0.1f, 0.85f);

	protected static readonly Vector3 PLAYER_RAY_OFFSET_SIDE2 = new Vector3(0f, 0.1f, -0.1f);

	protected static readonly Vector3 PLAYER_RAY_OFFSET_GRIND = new Vector3(-0.3f, -0.2f, 0f);

	protected static readonly Vector3 PLAYER_RAY_OFFSET_GRIND2 = new Vector3(-0.6f, -0.2f, 0f);

	protected RaycastHit m_CeilingRayCast;

	protected RaycastHit m_FrontRayCast;

	protected RaycastHit m_BackgroundRayCast;

	/// <summary>
	/// Heading of the rider. The Vec3 properties, SetPlayerPosition and UpdatePosition map it to
	/// axes and a yaw, and any value other than East, West or South is treated as North.
	/// </summary>
	protected enCellDir m_PlayerDirection;

	/// <summary>
	/// Direction of the latest lane change; it selects which side CheckSides probes and which
	/// corner CalculateForwardCollisionForPosition tests.
	/// </summary>
	private bool m_MovingLeft;

	/// <summary>
	/// Set by each lane-change swipe. CheckSides then probes that side on every substep until a
	/// side ray finds a wall within 0.2.
	/// </summary>
	[HideInInspector]
	public bool checkSides;

	/// <summary>
	/// Stumble strength. Stumble sets it to 1 and UpdateStumble decays it at 2 per second, so it
	/// lasts 0.5 s at normal time scale. While it is positive, PlayerTimer advances 1.3 times
	/// slower.
	/// </summary>
	protected float m_Stumble;

	/// <summary>
	/// When true, lane-change swipes are ignored; UpdateDistance clears it each time a cell is
	/// completed.
	/// </summary>
	protected bool m_HasTurned;

	private InputManager m_InputManager;

	protected csSmoothFollow m_CameraSmoothFollow;

	private float TiltSpeed;

	protected csGranRun granRunClass;

	private GameCoinManager CoinManager;

	public GameObject[] PlayerGliderPrefabs;

	public GameObject[] PlayerHelmetPrefabs;

	public GameObject PlayerJetpackPrefab;

	public GameObject MagnetHelmetPrefab;

	public GameObject PlayerDeathRocketPrefab;

	public GameObject ShadowPrefab;

	public ParticleSystem MultiplierParticles;

	public ParticleSystem SmokeParticles;

	public ParticleSystem CoinParticles;

	public ParticleSystem GrindSparkParticles;

	public ParticleSystem[] SplashParticles;

	public ParticleSystem[] SwimParticles;

	protected GameObject m_PlayerObject;

	private GameObject m_PlayerBikeObject;

	private GameObject m_PlayerGliderObject;

	private GameObject m_PlayerDeathRocket;

	private AudioSource m_PlayerDeathRocketAudio;

	private GameObject m_PlayerShadow;

	private Transform m_CoinParticlesTransform;

	[HideInInspector]
	public Transform PlayerTransform;

	private Transform PlayerLeanRotationTransform;

	private Transform PlayerShadowTransform;

	public Material GranPoweredMaterial;

	public Material RezMaterial;

	public Material BoostMaterial;

	public Material SuperBoostMaterial;

	public Vector3 Position;

	/// <summary>
	/// When true, UpdateRunSpeed stops advancing PlayerTimer and score.
	/// </summary>
	protected bool DebuggingCamera;

	/// <summary>
	/// Static counters that UpdateRunSpeed advances only after the tutorial is complete; the first
	/// two feed PresentChance and PumpkinChance.
	/// </summary>
	public static float timeSincePreset = 0f;

	public static float timeSincePumpkin = 0f;

	public static float timeSinceBadge = 0f;

	/// <summary>
	/// Holds the coin count of the cell CheckCoins is scanning, and is only meaningful within one
	/// call.
	/// </summary>
	private int m_CoinCount;

	/// <summary>
	/// While true, UpdatePlayer does nothing beyond the airtime check. OpenResurrectionPrompt sets
	/// it, and WaitForResurrection and ResetPlayerData clear it.
	/// </summary>
	protected bool m_IsInResurrectionMenu;

	private float timeSinceSwipe;

	private bool canDoubleTap = true;

	/// <summary>
	/// Death animation chosen by the last obstacle or water hit; PlayDeathAnimation plays it.
	/// </summary>
	private AGObstacleDefinition.AnimationType deathAnim = AGObstacleDefinition.AnimationType.DEFAULT;

	/// <summary>
	/// Speed factor set by UpdateTutorial. It is 1 outside slow tutorial tiles and can fall to 0 to
	/// hold the rider until the prompted input arrives, and it is multiplied into PlayerRunSpeed.
	/// </summary>
	protected float tutorialMult = 1f;

	/// <summary>
	/// Cleared when the double jump is used and restored by OnJumpLanded, allowing one air jump per
	/// airtime.
	/// </summary>
	private bool canDoubleJump = true;

	private bool firstRun = true;

	/// <summary>
	/// Last sample position seen by CalculateForwardCollisionForPosition. The zero vector means
	/// unset, and the first sample replaces it so the sweep ray does not start from the origin.
	/// </summary>
	protected Vector3 previousPlayerPos = Vector3.zero;

	/// <summary>
	/// Spring cooldown. A bounce clears it and ResetSpring restores it 0.5 s later, so one spring
	/// cannot launch the rider again within that window.
	/// </summary>
	protected bool canSpring = true;

	/// <summary>
	/// Targets that boostMult eases toward in UpdateRunSpeed during the death rocket and the boost
	/// helicopter; StartRocketUp and EndRocket overwrite rocketSpeed during the rocket phases.
	/// </summary>
	protected float rocketSpeed = 10f;

	protected float helicopterSpeed = 8f;

	/// <summary>
	/// Eased toward 2 on hills and mega ramps, giving a run speed of up to 1.0 there; it is reset
	/// to 1 in the other non-rocket, non-helicopter states.
	/// </summary>
	protected float hillMult = 1f;

	/// <summary>
	/// Speed factor eased toward rocketSpeed, helicopterSpeed or 1 depending on the state; reset to
	/// 1 at player creation and on every reset.
	/// </summary>
	[HideInInspector]
	public float boostMult = 1f;

	/// <summary>
	/// Buffered inputs. A jump swiped while falling is stored here and replayed by OnJumpLanded if
	/// the landing comes within 0.4 s; UpdateRunSpeed drops older entries.
	/// </summary>
	protected List<QueueableAction> m_ActionQueue = new List<QueueableAction>();

	private float yRotation;

	/// <summary>
	/// Scales PlayerTimer, stumble decay and animation speed; values above 1 also block lane
	/// changes.
	/// </summary>
	[HideInInspector]
	public float PlayerUpdateTimeMultiplier = 1f;

	/// <summary>
	/// Last heading for which yRotation was computed. It starts at None so that the first
	/// UpdatePosition always sets the yaw.
	/// </summary>
	private enCellDir newDirection = enCellDir.None;

	/// <summary>
	/// Player position at the end of the previous UpdateCollisions. It is where this frame's sweep
	/// starts, and it is zero after ResetGameValues.
	/// </summary>
	private Vector3 m_PreviousPositionForCoinCalc;

	/// <summary>
	/// Reports the live player's state, or Running when no player has run Awake yet.
	/// </summary>
	public static PlayerState GamePlayerPlayerState
	{
		get
		{
			if (m_GamePlayer != null)
			{
				return m_GamePlayer.currentPlayerState;
			}
			return PlayerState.Running;
		}
	}

	/// <summary>
	/// World axis the rider travels along for each heading; Vec3Left and Vec3Right are that axis
	/// turned 90 degrees. For example, heading East gives forward +x, left +z and right −z.
	/// </summary>
	protected Vector3 Vec3Forward
	{
		get
		{
			switch (m_PlayerDirection)
			{
			case enCellDir.East:
				return Vector3.right;
			case enCellDir.West:
				return Vector3.left;
			case enCellDir.South:
				return Vector3.back;
			default:
				return Vector3.forward;
			}
		}
	}

	protected Vector3 Vec3Left
	{
		get
		{
			switch (m_PlayerDirection)
			{
			case enCellDir.East:
				return Vector3.forward;
			case enCellDir.West:
				return Vector3.back;
			case enCellDir.South:
				return Vector3.right;
			default:
				return Vector3.left;
			}
		}
	}

	protected Vector3 Vec3Right
	{
		get
		{
			switch (m_PlayerDirection)
			{
			case enCellDir.East:
				return Vector3.back;
			case enCellDir.West:
				return Vector3.forward;
			case enCellDir.South:
				return Vector3.left;
			default:
				return Vector3.right;
			}
		}
	}

	/// <summary>
	/// Looks up the track builder, coin manager and input manager once by type and registers this
	/// object as the static player; Start and input handling rely on all three being present.
	/// </summary>
	private void Awake()
	{
		granRunClass = UnityEngine.Object.FindObjectOfType(typeof(csGranRun)) as csGranRun;
		CoinManager = UnityEngine.Object.FindObjectOfType(typeof(GameCoinManager)) as GameCoinManager;
		m_InputManager = UnityEngine.Object.FindObjectOfType(typeof(InputManager)) as InputManager;
		m_GamePlayer = this;
	}

	/// <summary>
	/// Runs the subclass setup hooks, caches the coin-particle transform that OnUpdate and
	/// CheckCoins use every frame, then subscribes to input. CoinParticles must be assigned before
	/// this runs.
	/// </summary>
	private void Start()
	{
		InitialSetup();
		SetSmoothCamera();
		m_CoinParticlesTransform = CoinParticles.transform;
		AddTouchManager();
	}

	protected virtual void InitialSetup()
	{
	}

	protected virtual void SetSmoothCamera()
	{
	}

	/// <summary>
	/// Subscribes the swipe, tap and double-tap handlers; an override replaces all three
	/// subscriptions unless it calls the base.
	/// </summary>
	protected virtual void AddTouchManager()
	{
		m_InputManager.TouchSwipe += OnSwipeReceived;
		m_InputManager.TouchTap += OnTapReceived;
		m_InputManager.TouchDoubleTap += OnDoubleTap;
	}

	/// <summary>
	/// After 30 distance units the camera also gets rotation damping 5. Distance damping is 6 and
	/// target distance is 4 in every case.
	/// </summary>
	protected virtual void UpdateSmoothCamera()
	{
		if (GameData.DistanceThisRun >= 30)
		{
			m_CameraSmoothFollow.rotationDamping = 5f;
			m_CameraSmoothFollow.distanceDamping = 6f;
		}
		else
		{
			m_CameraSmoothFollow.distanceDamping = 6f;
		}
		m_CameraSmoothFollow.TargetDistance = 4f;
		if (currentPlayerState == PlayerState.Dead)
		{
			m_CameraSmoothFollow.TargetDistance = 4f;
		}
	}

	/// <summary>
	/// Per-frame entry point. Unity does not call it by name, so it runs only when invoked.
	/// UpdatePlayer moves the rider before GameData.PlayerPosition is published and before
	/// CheckState re-derives the state from the new cell.
	/// </summary>
	public virtual void OnUpdate()
	{
		if (GameData.GameState != GameState.Playing)
		{
			// Outside play, drains every queued swipe from the input manager each frame so none
			// accumulate.
			for (int i = m_InputManager.SwipeDataAvailable(); i > 0; i--)
			{
				m_InputManager.GetSwipeData();
			}
		}
		// From 30 distance units onward, asks the menu to hide the starting consumables; this
		// repeats every frame.
		if (GameData.DistanceThisRun >= 30)
		{
			NMenuManager.Manager.OnHideStartingConsumables();
		}
		UpdateSmoothCamera();
		SmoothTiltingStart();
		UpdatePlayer();
		UpdateSlideAward();
		UpdateJumpAward();
		GameData.PlayerPosition = m_PlayerObject.transform.position;
		// Keeps the coin burst oriented relative to the rider by adding a fixed Euler offset to
		// the player's rotation.
		m_CoinParticlesTransform.rotation = Quaternion.Euler(m_PlayerObject.transform.rotation.eulerAngles + new Vector3(320f, 290f, 180f));
		playerAnim.CheckRightAnimationPlaying(IsOnGround(), currentPlayerState);
		CheckState();
		if (GameData.GameState == GameState.Playing)
		{
			NMenuManager.Manager.UpdateGliderDisplay(currentPlayerState, gliderTimeRemaining);
		}
	}

	private void UpdateSlideAward()
	{
		if (!ducked)
		{
			slideTime += Time.deltaTime;
			if (slideTime > 1f)
			{
				slideTime -= 1f;
			}
		}
	}

	private void UpdateJumpAward()
	{
		if (!jumped)
		{
			jumpTime += Time.deltaTime;
			if (jumpTime > 1f)
			{
				jumpTime -= 1f;
			}
		}
	}

	private void SmoothTiltingStart()
	{
		if (GameData.DistanceThisRun >= 25)
		{
			if (TiltSpeed < 6f)
			{
				TiltSpeed += 0.1f * (Time.deltaTime * PlayerUpdateTimeMultiplier);
				if (TiltSpeed > 6f)
				{
					TiltSpeed = 6f;
				}
			}
		}
		else
		{
			TiltSpeed = 0f;
		}
	}

	/// <summary>
	/// Builds the rider and bike, plus the glider when the call is for a run, from the selected
	/// character, bike, glider and costumes, loading each asset first if it is not yet loaded.
	/// </summary>
	public virtual void CreateCharacterModel(bool fromMenu)
	{
		// The model is rebuilt unless all of these hold: the call comes from the menu, a menu
		// model already exists, and the character, character costume, bike and bike costume all
		// match the ones recorded last time. A call for a run therefore always rebuilds.
		if (m_PlayerObject == null || !fromMenu || (fromMenu && !createdMenuPlayer) || PlayerData.CharacterSelected != GameData.CharacterUsedOnRun || PlayerData.CharacterCostumeSelected != GameData.CharacterCostumeUsedOnRun || PlayerData.BikeSelected != GameData.BikeUsedOnRun || GameData.CurrentBikeCostume != GameData.BikeCostumeUsedOnRun)
		{
			if (m_PlayerObject != null)
			{
				UnityEngine.Object.Destroy(m_PlayerObject);
				m_PlayerObject = null;
			}
			if (!fromMenu)
			{
				createdMenuPlayer = false;
			}
			else
			{
				createdMenuPlayer = true;
			}
			// When the asset is not loaded, the manager's loaded characters are cleared before
			// loading; the asset is instantiated either way. Bikes and gliders follow the same
			// pattern below.
			if (CharacterBikeManager.GetCharacter(PlayerData.CharacterSelected, PlayerData.CharacterCostumeSelected).IsLoaded())
			{
				m_PlayerObject = UnityEngine.Object.Instantiate(CharacterBikeManager.GetCharacter(PlayerData.CharacterSelected, PlayerData.CharacterCostumeSelected).ObjectData);
			}
			else
			{
				CharacterBikeManager.ClearCharacters();
				CharacterBikeManager.GetCharacter(PlayerData.CharacterSelected, PlayerData.CharacterCostumeSelected).Load();
				m_PlayerObject = UnityEngine.Object.Instantiate(CharacterBikeManager.GetCharacter(PlayerData.CharacterSelected, PlayerData.CharacterCostumeSelected).ObjectData);
			}
			// Spawn point. UpdatePosition clamps z to the same −5.8, so the rider never moves
			// behind it.
			m_PlayerObject.transform.position = new Vector3(0f, 0.02f, -5.8f);
			if (CharacterBikeManager.GetBike(PlayerData.BikeSelected, GameData.CurrentBikeCostume).IsLoaded())
			{
				m_PlayerBikeObject = UnityEngine.Object.Instantiate(CharacterBikeManager.GetBike(PlayerData.BikeSelected, GameData.CurrentBikeCostume).ObjectData);
			}
			else
			{
				CharacterBikeManager.ClearBikes();
				CharacterBikeManager.GetBike(PlayerData.BikeSelected, GameData.CurrentBikeCostume).Load();
				m_PlayerBikeObject = UnityEngine.Object.Instantiate(CharacterBikeManager.GetBike(PlayerData.BikeSelected, GameData.CurrentBikeCostume).ObjectData);
			}
			if (!fromMenu)
			{
				if (CharacterBikeManager.GetGlider(PlayerData.GliderSelected, GameData.CurrentGliderCostume).IsLoaded())
				{
					m_PlayerGliderObject = UnityEngine.Object.Instantiate(CharacterBikeManager.GetGlider(PlayerData.GliderSelected, GameData.CurrentGliderCostume).ObjectData);
				}
				else
				{
					CharacterBikeManager.ClearGliders();
					CharacterBikeManager.GetGlider(PlayerData.GliderSelected, GameData.CurrentGliderCostume).Load();
					m_PlayerGliderObject = UnityEngine.Object.Instantiate(CharacterBikeManager.GetGlider(PlayerData.GliderSelected, GameData.CurrentGliderCostume).ObjectData);
				}
			}
			PlayerTransform = m_PlayerObject.transform;
			m_PlayerBikeObject.transform.parent = PlayerTransform;
			m_PlayerBikeObject.transform.localPosition = Vector3.zero;
		}
		else if (!fromMenu)
		{
			createdMenuPlayer = false;
		}
		// An optional item on the model's footballer helmet controller is hidden whether or not
		// the model was rebuilt.
		HelmetControllerFootballer helmetControllerFootballer = (HelmetControllerFootballer)m_PlayerObject.GetComponent("HelmetControllerFootballer");
		if (helmetControllerFootballer != null && helmetControllerFootballer.OptionalItemToDisable != null)
		{
			helmetControllerFootballer.OptionalItemToDisable.SetActive(false);
		}
		// Records the selections just used so the next menu call can detect an unchanged model.
		GameData.CharacterUsedOnRun = PlayerData.CharacterSelected;
		GameData.BikeUsedOnRun = PlayerData.BikeSelected;
		GameData.BikeCostumeUsedOnRun = GameData.CurrentBikeCostume;
		GameData.CharacterCostumeUsedOnRun = PlayerData.CharacterCostumeSelected;
	}

	/// <summary>
	/// Builds everything a run needs, and the order matters. PlayerMovement must exist before
	/// ResetGameValues writes its fields. CreateCharacterModel(false) must run before
	/// PlayerAnimation is built from the objects and before the glider, trail and rocket are
	/// parented to PlayerTransform.
	/// </summary>
	public virtual void CreatePlayer()
	{
		boostMult = 1f;
		boostHelicopter.OnStart();
		playerMovement = new PlayerMovement();
		playerPowerups = new PlayerPowerups();
		ResetGameValues();
		CreateCharacterModel(false);
		GameData.CharacterUsedOnRun = PlayerData.CharacterSelected;
		GameData.BikeUsedOnRun = PlayerData.BikeSelected;
		GameData.BikeCostumeUsedOnRun = GameData.CurrentBikeCostume;
		GameData.CharacterCostumeUsedOnRun = PlayerData.CharacterCostumeSelected;
		// The death rocket is created here, parented under the rider and hidden until a rocket is
		// launched; its audio follows the global SFX mute.
		m_PlayerDeathRocket = UnityEngine.Object.Instantiate(PlayerDeathRocketPrefab, new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
		m_PlayerDeathRocketAudio = m_PlayerDeathRocket.GetComponent<AudioSource>();
		MuteRocket(AudioManager.SFXMuted);
		playerAnim = new PlayerAnimation(m_PlayerObject, m_PlayerBikeObject, m_PlayerGliderObject, m_PlayerDeathRocket, GrindSparkParticles);
		m_PlayerBikeObject.transform.localPosition = Vector3.zero;
		m_PlayerGliderObject.transform.parent = PlayerTransform;
		m_PlayerGliderObject.transform.localPosition = Vector3.zero;
		m_PlayerGliderObject.SetActive(false);
		if (trailEmmiter != null)
		{
			// The trail joins the bike's parent, which is PlayerTransform, 0.05 above the rider's
			// origin.
			trailEmmiter.transform.parent = m_PlayerBikeObject.transform.parent;
			trailEmmiter.transform.localPosition = new Vector3(0f, 0.05f, 0f);
		}
		m_PlayerDeathRocket.transform.parent = PlayerTransform;
		m_PlayerDeathRocket.transform.localPosition = Vector3.zero;
		m_PlayerDeathRocket.SetActive(false);
		// The run starts in the first generated cell heading North, with PlayerTimer at 0.348.
		// SetPlayerPosition turns that into 0.348 × 39.99 − 19.995 ≈ −6.08 along the cell.
		GameData.PlayerCurrentCell = granRunClass.m_cells[0];
		PlayerTimer = 0.348f;
		m_PlayerDirection = enCellDir.North;
		// The shadow spawns far off-screen and CheckSides moves it under the rider on the first
		// substep.
		m_PlayerShadow = UnityEngine.Object.Instantiate(ShadowPrefab, new Vector3(-10000f, -10000f, -10000f), Quaternion.identity);
		PlayerShadowTransform = m_PlayerShadow.transform;
		shadowScale = PlayerShadowTransform.localScale;
		helmetController = (HelmetController)m_PlayerObject.GetComponent("HelmetController");
		if (helmetController != null)
		{
			helmetController.Setup(UnityEngine.Object.Instantiate(PlayerHelmetPrefabs[0], new Vector3(0f, 0f, 0f), Quaternion.Euler(-90f, 0f, 0f)), UnityEngine.Object.Instantiate(MagnetHelmetPrefab, new Vector3(0f, 0f, 0f), Quaternion.Euler(-90f, 0f, 0f)), PlayerTransform);
		}
		jetpackController = (JetpackController)m_PlayerObject.GetComponent("JetpackController");
		if (jetpackController != null)
		{
			// The jetpack takes the main texture of the bike's second renderer, so the bike prefab
			// needs at least two renderers in its children.
			jetpackController.Setup(PlayerTransform, m_PlayerBikeObject.GetComponentsInChildren<Renderer>()[1].material.mainTexture);
		}
		playerPowerups.Start(helmetController, jetpackController, MultiplierParticles);
		csGranRun.Instance.ApplyInstantCameraTransform(CutsceneCameraTransform.AGR2_MAINMENU, false);
	}

	protected virtual void SetSmoothLerp()
	{
	}

	/// <summary>
	/// Enables or disables the rocket's AudioSource; does nothing before CreatePlayer has created
	/// the rocket.
	/// </summary>
	public void MuteRocket(bool mute)
	{
		if (m_PlayerDeathRocketAudio != null)
		{
			if (mute)
			{
				m_PlayerDeathRocketAudio.enabled = false;
			}
			else
			{
				m_PlayerDeathRocketAudio.enabled = true;
			}
		}
	}

	/// <summary>
	/// Returns per-run movement state to a standing start in Running and discards queued swipes.
	/// playerMovement must already exist, because ResetPlayerHeight writes into it.
	/// </summary>
	protected virtual void ResetGameValues()
	{
		jumped = false;
		ducked = false;
		boostMult = 1f;
		canSpring = true;
		inPipe = false;
		ResetPlayerHeight();
		Position = Vector3.zero;
		playerMovement.m_tilt = 0f;
		playerMovement.m_TargetTilt = 0f;
		m_PreviousPositionForCoinCalc = Vector3.zero;
		playerMovement.m_PlayerSlide = 0f;
		currentPlayerState = PlayerState.Running;
		m_InputManager.ClearSwipeData();
	}

	/// <summary>
	/// Airtime is tracked even while the resurrection menu is open. For a living rider the steps
	/// run in this order: tile and input, substepped movement, pipe exit checks at both ends of the
	/// frame's motion, collision sweeps, animation, tutorial speed, stumble and resurrection
	/// timers.
	/// </summary>
	public virtual void UpdatePlayer()
	{
		if (!IsOnGround())
		{
			timeInAir += Time.deltaTime;
			// Unlocks the achievement at list index 6 once a single airtime reaches its goal; the
			// call repeats on every airborne frame past the goal.
			if (timeInAir >= Singleton<AVAchievementManager>.Instance.AchievementList[6].Goal)
			{
				PluginInterface.GameServicesInstance.UnlockAchievement(Singleton<AVAchievementManager>.Instance.AchievementList[6]);
			}
		}
		if (!m_IsInResurrectionMenu)
		{
			if (!GameData.InCutscene)
			{
				CheckAudio();
			}
			if (currentPlayerState != PlayerState.Dead)
			{
				Mission.UpdateCurrentTile();
				UpdateInput();
				CalculateStep();
				// Checks both the previous sample and the current position, so leaving the pipe
				// collider at either point clears inPipe.
				if (inPipe)
				{
					CheckInPipe(previousPlayerPos);
					CheckInPipe(PlayerTransform.position);
				}
				UpdateCollisions();
				playerAnim.UpdateAnimationSpeeds(PlayerUpdateTimeMultiplier);
				UpdateTutorial();
				UpdateStumble();
				UpdateResurrectionTimers();
			}
			else
			{
				// A dead rider sinks at 3 units per second onto the ground below and is snapped up
				// if below it.
				Vector3 origin = new Vector3(PlayerTransform.position.x, PlayerTransform.position.y + RAY_HEIGHT, m_GamePlayer.Position.z - 1f);
				int layerMask = m_BreakableLayerMask;
				RaycastHit hitInfo;
				Physics.Raycast(origin, Vector3.down, out hitInfo, 1000f, layerMask);
				if (m_PlayerObject.transform.position.y > hitInfo.point.y)
				{
					m_PlayerObject.transform.Translate(Vector3.up * -3f * Time.deltaTime);
				}
				if (m_PlayerObject.transform.position.y < hitInfo.point.y)
				{
					m_PlayerObject.transform.position = new Vector3(m_PlayerObject.transform.position.x, hitInfo.point.y, m_PlayerObject.transform.position.z);
				}
				m_PlayerObject.transform.rotation = Quaternion.Euler(Vector3.zero);
			}
		}
	}

	/// <summary>
	/// One fixed substep: run speed and PlayerTimer first, then position from the new timer, then
	/// rail steering while grinding.
	/// </summary>
	private void IterativeUpdate(float dT)
	{
		UpdateRunSpeed(dT);
		UpdatePosition(dT);
		if (currentPlayerState == PlayerState.Grinding)
		{
			CheckGrindCurve(dT);
		}
	}

	/// <summary>
	/// Splits the frame time into substeps of at most 1/60 s. A 0.04 s frame runs three substeps of
	/// 0.0167, 0.0167 and 0.0067 s, and a zero-length frame runs none.
	/// </summary>
	protected void CalculateStep()
	{
		float maxStep = 1f / 60f;
		float deltaTime = Time.deltaTime;
		while (deltaTime > 0f)
		{
			float step = ((deltaTime < maxStep) ? deltaTime : maxStep);
			deltaTime -= step;
			IterativeUpdate(step);
		}
	}

	/// <summary>
	/// Forwards any tap to the glider prompt together with the current state.
	/// </summary>
	private void OnTapReceived(object sender, Touch t)
	{
		NMenuManager.Manager.TapGlider(currentPlayerState);
	}

	/// <summary>
	/// A double tap raises the helmet. Unless the tutorial is complete, the game is playing and the
	/// rider is alive, it is allowed only on tutorial tiles ending in DoubleTap or FreeMove during
	/// play.
	/// </summary>
	private void OnDoubleTap(object sender, Touch t)
	{
		if (!PlayerData.CompletedTutorial || GameData.GameState != GameState.Playing || currentPlayerState == PlayerState.Dead)
		{
			canDoubleTap = false;
			if (GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.TileDefinition != null && GameData.GameState == GameState.Playing)
			{
				string name = GameData.PlayerCurrentCell.TileDefinition.Name;
				if (name != null && (name.StartsWith("Tutorial") || name.StartsWith("Tut")) && (name.EndsWith("DoubleTap") || name.EndsWith("FreeMove")))
				{
					canDoubleTap = true;
				}
			}
		}
		else
		{
			canDoubleTap = true;
		}
		// Also refused on downhill and mega ramp cells, and while on a mega ramp, flying or in the
		// death rocket.
		if (canDoubleTap && GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.CellType != enCellType.Hill_Down && GameData.PlayerCurrentCell.CellType != enCellType.Mega_Ramp_Start && GameData.PlayerCurrentCell.CellType != enCellType.Mega_Ramp && currentPlayerState != PlayerState.MegaRamp && currentPlayerState != PlayerState.Flying && currentPlayerState != PlayerState.DeathRocket)
		{
			if (GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.TileDefinition != null)
			{
				string name = GameData.PlayerCurrentCell.TileDefinition.Name;
				// On the double-tap tutorial tile, grants one helmet if none is held and clears
				// the tile name so the prompt counts as done.
				if (name != null && name.StartsWith("Tutorial") && name.EndsWith("DoubleTap"))
				{
					if (GameData.HelmetQuantity <= 0)
					{
						GameData.HelmetQuantity = 1;
					}
					GameData.PlayerCurrentCell.TileDefinition.Name = string.Empty;
				}
			}
			helmetController.ShowHelmet();
		}
	}

	/// <summary>
	/// Starts a ground trail only while grounded; the slide passes an x offset of −0.18.
	/// </summary>
	private void EmitTrail(float length = 50f, float xOffset = 0f)
	{
		if (IsOnGround())
		{
			trailEmmiter.NewTrail(length, xOffset);
		}
	}

	private void HideTrail()
	{
		trailEmmiter.RemoveTrails();
	}

	/// <summary>
	/// Ignored unless the game is playing, the rider is alive and the game is not paused. Before
	/// the tutorial is complete every action starts disabled, and only the one named by the current
	/// tutorial tile is enabled. Slide and jump steps also wait until PlayerTimer passes 0.35, and
	/// a FreeMove tile enables all four actions.
	/// </summary>
	protected virtual void OnSwipeReceived(object sender, Swipe.SwipeDirection s)
	{
		if (GameData.GameState != GameState.Playing || currentPlayerState == PlayerState.Dead || GameData.IsPaused)
		{
			return;
		}
		bool canSwipeLeft = true;
		bool canSwipeRight = true;
		bool canJump = true;
		bool canSlide = true;
		if (!PlayerData.CompletedTutorial)
		{
			canSwipeLeft = false;
			canSwipeRight = false;
			canJump = false;
			canSlide = false;
			if (GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.TileDefinition != null)
			{
				string name = GameData.PlayerCurrentCell.TileDefinition.Name;
				if (name != null && (name.StartsWith("Tutorial") || name.StartsWith("Tut")))
				{
					if (name.EndsWith("Swipe Left") || name.EndsWith("Swipe Left 2"))
					{
						canSwipeLeft = true;
					}
					else if (name.EndsWith("Swipe Right"))
					{
						canSwipeRight = true;
					}
					else if ((name.EndsWith("Sliding") || name.EndsWith("Sliding 2")) && PlayerTimer > 0.35f)
					{
						canSlide = true;
					}
					else if ((name.EndsWith("Jumping") || name.EndsWith("Jumping 2")) && PlayerTimer > 0.35f)
					{
						canJump = true;
					}
					else if (!name.EndsWith("DoubleTap") && name.EndsWith("FreeMove"))
					{
						canSwipeLeft = true;
						canSwipeRight = true;
						canJump = true;
						canSlide = true;
					}
				}
			}
		}
		// Swipes act only while running, on a half-pipe or grinding; other states drop them after
		// the tutorial checks above.
		if (currentPlayerState != PlayerState.Running && currentPlayerState != PlayerState.Halfpipe && currentPlayerState != PlayerState.Grinding)
		{
			return;
		}
		// Lane changes are blocked while time is sped up or after m_HasTurned is set. Each lane
		// change moves the target tilt by 1.5, one lane.
		if (PlayerUpdateTimeMultiplier <= 1f && !m_HasTurned)
		{
			if (s == Swipe.SwipeDirection.Left && canSwipeLeft && (currentPlayerState == PlayerState.Running || currentPlayerState == PlayerState.Grinding) && !inPipe)
			{
				checkSides = true;
				m_MovingLeft = true;
				playerMovement.m_TargetTilt -= 1.5f;
				playerAnim.ChangeLane(true, IsOnGround());
				Mission.AddProgressToMissions(MissionType.ChangeLanes, 1f);
				// Clearing the tutorial tile's name marks the step as done, so that tile no longer
				// gates input or slows the rider.
				if (GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.TileDefinition != null)
				{
					string name = GameData.PlayerCurrentCell.TileDefinition.Name;
					if (name != null && name.StartsWith("Tutorial") && (name.EndsWith("Swipe Left") || name.EndsWith("Swipe Left 2")))
					{
						GameData.PlayerCurrentCell.TileDefinition.Name = string.Empty;
					}
				}
			}
			if (s == Swipe.SwipeDirection.Right && canSwipeRight && (currentPlayerState == PlayerState.Running || currentPlayerState == PlayerState.Grinding) && !inPipe)
			{
				checkSides = true;
				m_MovingLeft = false;
				playerMovement.m_TargetTilt += 1.5f;
				playerAnim.ChangeLane(false, IsOnGround());
				Mission.AddProgressToMissions(MissionType.ChangeLanes, 1f);
				if (GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.TileDefinition != null)
				{
					string name = GameData.PlayerCurrentCell.TileDefinition.Name;
					if (name != null && name.StartsWith("Tutorial") && name.EndsWith("Swipe Right"))
					{
						GameData.PlayerCurrentCell.TileDefinition.Name = string.Empty;
					}
				}
			}
			// A target beyond ±1.5 means a swipe past the outer lane; for example, a left swipe
			// from −1.5 gives −3. That triggers a stumble, and the target is not pulled back here.
			if (playerMovement.m_TargetTilt < -1.5f || playerMovement.m_TargetTilt > 1.5f)
			{
				Stumble(m_MovingLeft);
			}
		}
		// Sliding is refused only while grinding on the ground, and the slide trail uses an x
		// offset of −0.18.
		if (s == Swipe.SwipeDirection.Down && canSlide && (currentPlayerState != PlayerState.Grinding || !IsOnGround()))
		{
			playerMovement.OnSlide(playerAnim);
			ducked = true;
			EmitTrail(80f, -0.18f);
			if (GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.TileDefinition != null)
			{
				string name = GameData.PlayerCurrentCell.TileDefinition.Name;
				if (name != null && name.StartsWith("Tutorial") && (name.EndsWith("Sliding") || name.EndsWith("Sliding 2")))
				{
					GameData.PlayerCurrentCell.TileDefinition.Name = string.Empty;
				}
			}
		}
		// Jumping is refused inside a pipe.
		if (s == Swipe.SwipeDirection.Up && canJump && !inPipe)
		{
			OnJump();
			if (GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.TileDefinition != null)
			{
				string name = GameData.PlayerCurrentCell.TileDefinition.Name;
				if (name != null && name.StartsWith("Tutorial") && (name.EndsWith("Jumping") || name.EndsWith("Jumping 2")))
				{
					GameData.PlayerCurrentCell.TileDefinition.Name = string.Empty;
				}
			}
		}
	}

	/// <summary>
	/// Restarts the jump clock and the airtime counter without applying any force.
	/// </summary>
	public void resetTime()
	{
		JumpStartTime = Time.time;
		timeInAir = 0f;
	}

	/// <summary>
	/// Sets upward velocity to 3.84 × jumpMod only when that exceeds the current velocity. A spring
	/// (jumpMod 2, giving 7.68) can therefore boost a jump, but a normal jump never slows a faster
	/// rise. The slide is cancelled, and a double jump counts toward the double-jump mission and
	/// triggers the jetpack.
	/// </summary>
	private void ApplyJumpForce(bool doubleJump = false, float jumpMod = 1f)
	{
		JumpStartTime = Time.time;
		timeInAir = 0f;
		if (trailEmmiter.Active)
		{
			trailEmmiter.EndTrail();
		}
		if (3.8400002f * jumpMod > playerMovement.m_PlayerJumpVelocity)
		{
			playerMovement.m_PlayerJumpVelocity = 3.8400002f * jumpMod;
			WorkOutMaxJumpHeight(playerMovement.m_PlayerJumpVelocity, -7.3799996f);
		}
		playerMovement.m_PlayerSlide = 0f;
		playerAnim.Jump(doubleJump);
		playerMovement.OnJump();
		GameAudioController.PlayJump();
		if (!doubleJump)
		{
			Mission.AddProgressToMissions(MissionType.Jumps, 1f);
		}
		else
		{
			Mission.AddProgressToMissions(MissionType.DoubleJump, 1f);
			jetpackController.Jump();
		}
	}

	/// <summary>
	/// Jumps from the ground, or once in the air with the double-jump power-up; canDoubleJump is
	/// restored on landing. Inside a no-jump zone only the sound and the trail ending happen.
	/// </summary>
	private void OnJump()
	{
		if (IsOnGround() || (playerPowerups.CanDoubleJump && canDoubleJump))
		{
			jumped = true;
			GameAudioController.PlayJump();
			if (trailEmmiter.Active)
			{
				trailEmmiter.EndTrail();
			}
			if (!NoJumpZone.IsInNoJumpZone(PlayerTransform.position))
			{
				if (IsOnGround())
				{
					ApplyJumpForce();
				}
				else
				{
					ApplyJumpForce(true);
					canDoubleJump = false;
				}
				CameraJumpUp(true);
			}
			else
			{
				Debug.Log("Was in no jump zone!");
			}
		}
		else if (playerMovement.m_PlayerJumpVelocity < 0f)
		{
			// Reached only in the air without a double jump available. A jump while falling is
			// buffered for OnJumpLanded, and a jump while rising is dropped.
			QueueableAction queueableAction = new QueueableAction();
			queueableAction.Type = QueueableAction.QueueableActionType.JUMP;
			queueableAction.TimeOfArrival = Time.time;
			m_ActionQueue.Add(queueableAction);
		}
	}

	protected virtual void CameraJumpUp(bool jump)
	{
	}

	/// <summary>
	/// Probes left from the front side offset, and tries the rear offset only when the front ray
	/// hits nothing at all, not when it hits something farther away. A wall within 0.2 pushes a
	/// leftward lane change back one lane, makes the rider stumble and stops side checking until
	/// the next swipe.
	/// </summary>
	public void CheckLeft(Vector3 pos)
	{
		RaycastHit hitInfo;
		if (Physics.Raycast(pos + PLAYER_RAY_OFFSET_SIDE, Vec3Left, out hitInfo, 100f, m_SideCheckCollisionMask))
		{
			if (hitInfo.distance < 0.2f)
			{
				if (m_MovingLeft)
				{
					playerMovement.m_TargetTilt += 1.5f;
				}
				Stumble(true);
				checkSides = false;
			}
		}
		else if (Physics.Raycast(pos + PLAYER_RAY_OFFSET_SIDE2, Vec3Left, out hitInfo, 100f, m_SideCheckCollisionMask) && hitInfo.distance < 0.2f)
		{
			if (m_MovingLeft)
			{
				playerMovement.m_TargetTilt += 1.5f;
			}
			Stumble(true);
			checkSides = false;
		}
	}

	/// <summary>
	/// Mirror of CheckLeft for the right side; it pushes a rightward lane change back by
	/// subtracting 1.5.
	/// </summary>
	public void CheckRight(Vector3 pos)
	{
		RaycastHit hitInfo;
		if (Physics.Raycast(pos + PLAYER_RAY_OFFSET_SIDE, Vec3Right, out hitInfo, 100f, m_SideCheckCollisionMask))
		{
			if (hitInfo.distance < 0.2f)
			{
				if (!m_MovingLeft)
				{
					playerMovement.m_TargetTilt -= 1.5f;
				}
				Stumble(false);
				checkSides = false;
			}
		}
		else if (Physics.Raycast(pos + PLAYER_RAY_OFFSET_SIDE2, Vec3Right, out hitInfo, 100f, m_SideCheckCollisionMask) && hitInfo.distance < 0.2f)
		{
			if (!m_MovingLeft)
			{
				playerMovement.m_TargetTilt -= 1.5f;
			}
			Stumble(false);
			checkSides = false;
		}
	}

	/// <summary>
	/// While grinding on the ground, finds the rail with rays cast along Vec3Right from two
	/// offsets. It snaps the target tilt one lane over whenever the rail's x is more than half a
	/// lane (0.75) from the target, and grindMod keeps the remainder. For example, with target 0
	/// and the rail at x = −1.2: −1.19 &lt; −0.75, so the target becomes −1.5 and grindMod is 0.31.
	/// It also adds dt to the grind mission.
	/// </summary>
	public void CheckGrindCurve(float dt)
	{
		Mission.AddProgressToMissions(MissionType.GrindForSeconds, dt);
		RaycastHit hitInfo;
		if (IsOnGround() && Physics.Raycast(m_PlayerObject.transform.position + PLAYER_RAY_OFFSET_GRIND, Vec3Right, out hitInfo, 100f, m_GrindCurveCheckCollisionMask))
		{
			Debug.DrawLine(m_PlayerObject.transform.position + PLAYER_RAY_OFFSET_GRIND, hitInfo.point);
			if (hitInfo.point.x + 0.01f < playerMovement.m_TargetTilt - 0.75f)
			{
				playerMovement.m_TargetTilt -= 1.5f;
			}
			else if (hitInfo.point.x + 0.01f > playerMovement.m_TargetTilt + 0.75f)
			{
				playerMovement.m_TargetTilt += 1.5f;
			}
			playerMovement.grindMod = hitInfo.point.x + 0.01f - playerMovement.m_TargetTilt;
		}
		else if (IsOnGround() && Physics.Raycast(m_PlayerObject.transform.position + PLAYER_RAY_OFFSET_GRIND2, Vec3Right, out hitInfo, 100f, m_GrindCurveCheckCollisionMask))
		{
			Debug.DrawLine(m_PlayerObject.transform.position + PLAYER_RAY_OFFSET_GRIND, hitInfo.point);
			if (hitInfo.point.x + 0.01f < playerMovement.m_TargetTilt - 0.75f)
			{
				playerMovement.m_TargetTilt -= 1.5f;
			}
			else if (hitInfo.point.x + 0.01f > playerMovement.m_TargetTilt + 0.75f)
			{
				playerMovement.m_TargetTilt += 1.5f;
			}
			playerMovement.grindMod = hitInfo.point.x + 0.01f - playerMovement.m_TargetTilt;
		}
	}

	protected void CheckAudio()
	{
		GameAudioController.PlayRiding(!canJumpLand, currentPlayerState);
	}

	/// <summary>
	/// The rider counts as grounded when the last ground ray is within 0.56, or within 0.75 when
	/// ShouldInstaDrop holds, so slopes and rails catch the rider sooner. Every call that answers
	/// airborne also ends the active trail.
	/// </summary>
	public bool IsOnGround()
	{
		if (ShouldInstaDrop())
		{
			if (playerMovement.m_GroundRayCast.distance <= 0.75f)
			{
				return true;
			}
		}
		else if (playerMovement.m_GroundRayCast.distance <= 0.56f)
		{
			return true;
		}
		if (trailEmmiter.Active)
		{
			trailEmmiter.EndTrail();
		}
		return false;
	}

	/// <summary>
	/// True on ground tagged Hill, or on a hill, on a half-pipe, or grinding with a rail just
	/// ahead, but never on a mega ramp start cell. The Hill tag is checked first, so on Hill ground
	/// the state branch is not reached.
	/// </summary>
	public bool ShouldInstaDrop()
	{
		if (playerMovement.m_GroundRayCast.transform != null && playerMovement.m_GroundRayCast.transform.tag == "Hill")
		{
			if (GameData.PlayerCurrentCell.CellType != enCellType.Mega_Ramp_Start)
			{
				return true;
			}
		}
		else if (currentPlayerState == PlayerState.OnHill || currentPlayerState == PlayerState.Halfpipe || (currentPlayerState == PlayerState.Grinding && CheckFutureGrind()))
		{
			if (GameData.PlayerCurrentCell.CellType != enCellType.Mega_Ramp_Start)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Obstacle test for one sample position; during the helicopter or the death rocket it only
	/// records the position. Otherwise it probes the track's collision query at the centre, raised
	/// 0.25 while rising. If that finds nothing, it casts forward from the previous sample, and a
	/// hit counts when it is within 0.2 or closer to the current sample than the previous sample
	/// is, that is, inside this step.
	/// </summary>
	private void CalculateForwardCollisionForPosition(Vector3 playerPosition)
	{
		if (currentPlayerState == PlayerState.BoostHelicopterStart || currentPlayerState == PlayerState.BoostHelicopter || currentPlayerState == PlayerState.DeathRocket)
		{
			previousPlayerPos = playerPosition;
			return;
		}
		int layerMask = m_ForwardCollisionMask;
		if (playerMovement.m_PlayerSlide > 0f)
		{
			layerMask = m_SlidingCollisionMask;
		}
		bool canHarm = true;
		if (previousPlayerPos == Vector3.zero)
		{
			previousPlayerPos = playerPosition;
		}
		bool hitBoth = false;
		// During a lane change (tilt more than 0.15 from the target), a crash also needs the
		// leading corner, 0.9 ahead on the side being moved to, to overlap. If only the centre
		// overlaps, hitBoth stays false and CheckFrontRayTran stumbles the rider instead of
		// killing.
		if (Mathf.Abs(playerMovement.m_tilt - playerMovement.m_TargetTilt) > 0.15f)
		{
			if (m_MovingLeft)
			{
				Transform leftHit = granRunClass.CheckIfCollides(playerPosition + PLAYER_RAY_OFFSET_LEFT + Vector3.forward * 0.9f + ((playerMovement.m_PlayerJumpVelocity <= 0f) ? Vector3.zero : (Vector3.up * 0.25f)));
				if (leftHit != null)
				{
					hitBoth = true;
				}
			}
			if (!m_MovingLeft)
			{
				Transform rightHit = granRunClass.CheckIfCollides(playerPosition + PLAYER_RAY_OFFSET_RIGHT + Vector3.forward * 0.9f + ((playerMovement.m_PlayerJumpVelocity <= 0f) ? Vector3.zero : (Vector3.up * 0.25f)));
				if (rightHit != null)
				{
					hitBoth = true;
				}
			}
		}
		else
		{
			hitBoth = true;
		}
		Transform centerHit = granRunClass.CheckIfCollides(playerPosition + PLAYER_RAY_OFFSET + ((playerMovement.m_PlayerJumpVelocity <= 0f) ? Vector3.zero : (Vector3.up * 0.25f)));
		if (centerHit != null)
		{
			CheckFrontRayTran(centerHit, canHarm, hitBoth);
		}
		else if (Physics.Raycast(previousPlayerPos + PLAYER_RAY_OFFSET + ((playerMovement.m_PlayerJumpVelocity <= 0f) ? Vector3.zero : (Vector3.up * 0.25f)), Vec3Forward, out m_FrontRayCast, 1000f, layerMask))
		{
			Transform frontHit = m_FrontRayCast.transform;
			if (m_FrontRayCast.distance < 0.2f || Mathf.Abs((m_FrontRayCast.point - (playerPosition + PLAYER_RAY_OFFSET)).magnitude) < Mathf.Abs((previousPlayerPos - (playerPosition + PLAYER_RAY_OFFSET)).magnitude))
			{
				CheckFrontRayTran(frontHit, canHarm, hitBoth);
			}
		}
		// While sliding, a second forward sweep with the normal mask detects entering a pipe,
		// whose collider then bounds inPipe.
		if (playerMovement.m_PlayerSlide > 0f && Physics.Raycast(previousPlayerPos + PLAYER_RAY_OFFSET, Vec3Forward, out m_FrontRayCast, 1000f, m_ForwardCollisionMask))
		{
			Transform slideHit = m_FrontRayCast.transform;
			if (m_FrontRayCast.distance < 0.1f || Mathf.Abs((m_FrontRayCast.point - (playerPosition + PLAYER_RAY_OFFSET)).magnitude) < Mathf.Abs((previousPlayerPos - (playerPosition + PLAYER_RAY_OFFSET)).magnitude))
			{
				if (slideHit.parent.tag == "Pipe")
				{
					inPipe = true;
					pipeCollider = slideHit.GetComponent<BoxCollider>();
				}
			}
		}
		// Saved as the start of the next sample's sweep ray.
		previousPlayerPos = playerPosition;
	}

	/// <summary>
	/// Resolves a front hit. Springs bounce the rider with double jump force on a 0.5 s cooldown
	/// and are harmless, and a pipe entered on the ground sets inPipe and is harmless. A full
	/// harmful hit kills unless IsInvincible or SpawnBoostTiles is set, and a corner-only harmful
	/// hit stumbles the rider.
	/// </summary>
	private void CheckFrontRayTran(Transform frontRayTran, bool canHarm, bool hitBoth)
	{
		string parentTag = string.Empty;
		if (frontRayTran.parent != null)
		{
			parentTag = frontRayTran.parent.tag;
		}
		Transform obstacleTransform = null;
		if (frontRayTran.tag == "Spring")
		{
			canHarm = false;
			if (canSpring)
			{
				Mission.AddProgressToMissions(MissionType.Spring, 1f);
				GameAudioController.PlaySpring();
				ApplyJumpForce(false, 2f);
				canSpring = false;
				StartCoroutine(ResetSpring());
			}
		}
		else if (IsOnGround() && parentTag == "Pipe")
		{
			inPipe = true;
			pipeCollider = frontRayTran.GetComponent<BoxCollider>();
			canHarm = false;
		}
		// The smash, animation and sound lookup run for any full hit not tagged HarmlessObstacle,
		// springs and pipes included; only canHarm decides the sound and the kill.
		if (frontRayTran.tag != "HarmlessObstacle" && hitBoth)
		{
			deathAnim = AGObstacleDefinition.AnimationType.DEFAULT;
			obstacleTransform = frontRayTran.parent.transform;
			bool smash = true;
			if (obstacleTransform.GetComponent<SmashObstacle>())
			{
				obstacleTransform.GetComponent<SmashObstacle>().OnHit(smash);
			}
			if (obstacleTransform.GetComponent<ObstacleOverride>())
			{
				deathAnim = obstacleTransform.GetComponent<ObstacleOverride>().animationToPlay;
				obsHitSound = obstacleTransform.GetComponent<ObstacleOverride>().hitSoundToPlay;
			}
			else
			{
				deathAnim = AGObstacleDefinition.AnimationType.DEFAULT;
				obsHitSound = AGObstacleDefinition.HitSound.DEFAULT;
			}
			if (canHarm)
			{
				GameAudioController.PlayObstacleHit(obsHitSound);
			}
		}
		else if (frontRayTran.tag == "HarmlessObstacle" || frontRayTran.tag == "Grind")
		{
			canHarm = false;
		}
		if (canHarm && hitBoth)
		{
			if (!GameData.IsInvincible && !GameData.SpawnBoostTiles)
			{
				KillPlayer(false, obstacleTransform, false);
			}
		}
		else if (canHarm && !hitBoth)
		{
			Stumble(true);
		}
	}

	private Vector3 ReOrient(Vector3 vec)
	{
		enCellDir cellDirection = GameData.PlayerCurrentCell.CellDirection;
		if (cellDirection == enCellDir.East)
		{
			return new Vector3(vec.z, 0f, 0f - vec.x);
		}
		if (cellDirection == enCellDir.South)
		{
			return new Vector3(0f - vec.x, vec.y, 0f - vec.z);
		}
		if (cellDirection == enCellDir.West)
		{
			return new Vector3(0f - vec.z, 0f, vec.x);
		}
		return vec;
	}

	/// <summary>
	/// Sweeps the frame's motion from last frame's end position to this one in steps of 1/n, with n
	/// taken from deltaTime / 0.016, checking coins, rings, power-ups and obstacles at each sample.
	/// A 0.033 s frame gives n = 2, with samples at 0 and 0.5; the end point becomes next frame's
	/// first sample. Power-up and helmet timers then tick once per frame.
	/// </summary>
	protected void UpdateCollisions()
	{
		Vector3 position = PlayerTransform.position;
		float step = 1f / AVUtility.RoundFloatToInt(Time.deltaTime / 0.016f);
		float lerpAmount = 0f;
		while (lerpAmount < 1f)
		{
			playerPosition = Vector3.Lerp(m_PreviousPositionForCoinCalc, position, lerpAmount);
			UpdateCoins(playerPosition);
			UpdateCoinRings(playerPosition);
			if (currentPlayerState != PlayerState.DeathRocket)
			{
				playerPowerups.UpdatePowerUpCollisions(playerPosition);
			}
			CalculateForwardCollisionForPosition(playerPosition);
			lerpAmount += step;
		}
		playerPowerups.UpdatePowerups(Time.deltaTime);
		helmetController.UpdateHelmet(Time.deltaTime);
		m_PreviousPositionForCoinCalc = position;
		UpdateDistance();
	}

	/// <summary>
	/// On Tutorial Slow tiles, eases speed toward a halt as PlayerTimer nears the prompt point.
	/// Jumping tiles use (0.42 − t) × 14 between 0.35 and 0.42 (0.98 at 0.35, 0 past 0.42), sliding
	/// tiles (0.4 − t) × 10 between 0.3 and 0.4, and other tiles (0.4 − t) × 5 between 0.2 and 0.4.
	/// Because speed drives PlayerTimer, a zero factor holds the rider until the swipe clears the
	/// tile name, which restores 1.
	/// </summary>
	protected void UpdateTutorial()
	{
		if (GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.TileDefinition != null)
		{
			string name = GameData.PlayerCurrentCell.TileDefinition.Name;
			if (name != null && name.StartsWith("Tutorial Slow"))
			{
				if (name.EndsWith("Jumping") || name.EndsWith("Jumping 2"))
				{
					if (PlayerTimer > 0.42)
					{
						tutorialMult = 0f;
					}
					else if (PlayerTimer > 0.35)
					{
						tutorialMult = (0.42f - PlayerTimer) * 14f;
					}
				}
				else if (name.EndsWith("Sliding") || name.EndsWith("Sliding 2"))
				{
					if (PlayerTimer > 0.4)
					{
						tutorialMult = 0f;
					}
					else if (PlayerTimer > 0.3)
					{
						tutorialMult = (0.4f - PlayerTimer) * 10f;
					}
				}
				else if (PlayerTimer > 0.4)
				{
					tutorialMult = 0f;
				}
				else if (PlayerTimer > 0.2)
				{
					tutorialMult = (0.4f - PlayerTimer) * 5f;
				}
			}
			else if (tutorialMult < 1f)
			{
				tutorialMult = 1f;
			}
			// Reaching the tutorial end cell marks the tutorial as complete and logs an analytics
			// event once.
			if (GameData.PlayerCurrentCell.CellType == enCellType.TutorialEnd && !PlayerData.CompletedTutorial)
			{
				PlayerData.CompletedTutorial = true;
				PluginInterface.GoogleAnalyticsInstance.LogEvent("Tutorial", "Completed", "Completed", 1L);
			}
		}
		else if (tutorialMult < 1f)
		{
			tutorialMult = 1f;
		}
		GameData.TutorialSpeed = tutorialMult;
	}

	protected virtual void UpdateInput()
	{
	}

	/// <summary>
	/// Restarts a crashed rider. It faces the current cell's direction, reattaches the bike that
	/// the death rocket detaches, zeroes height and jump velocity, returns the animation to running
	/// and tells the menu a resurrection was used.
	/// </summary>
	public void ActivatePaidResurrection()
	{
		GameData.IsResurrectionActive = true;
		m_PlayerDirection = GameData.PlayerCurrentCell.CellDirection;
		m_PlayerBikeObject.transform.parent = PlayerTransform;
		m_PlayerBikeObject.transform.localPosition = Vector3.zero;
		ResetPlayerHeight();
		playerAnim.m_playerAnimationState = PlayerAnimation.AnimationState.RUNNING;
		NMenuManager.Manager.OnResurrectionUsed();
	}

	private bool CanUseResurrect()
	{
		return GameData.GameState == GameState.Playing && !GameData.IsResurrectionActive && !GameData.IsSuperResurrectionActive;
	}

	/// <summary>
	/// While a resurrection is active, its time runs down. At zero it ends at once if less than 0.3
	/// of the cell has passed. Otherwise the cell is flagged, and UpdateDistance ends it at the
	/// cell's end, counting it and starting a 4 s cooldown. The cooldown only counts down while no
	/// resurrection is active.
	/// </summary>
	public void UpdateResurrectionTimers()
	{
		if (GameData.IsResurrectionActive)
		{
			GameData.ResurrectionTimeLeft -= Time.deltaTime;
			if (GameData.ResurrectionTimeLeft <= 0f)
			{
				if (PlayerTimer < 0.3f)
				{
					GameData.IsResurrectionActive = false;
				}
				else if (!GameData.PlayerCurrentCell.RezUsedOnCell)
				{
					GameData.PlayerCurrentCell.RezUsedOnCell = true;
				}
			}
		}
		if (!GameData.IsResurrectionActive && !GameData.IsSuperResurrectionActive)
		{
			GameData.ResurrectionCooldownLeft -= Time.deltaTime;
		}
	}

	protected void OnUsedResurrection()
	{
		GameData.ResurrectionTimeLeft = 0f;
		GameData.IsResurrectionActive = false;
		GameData.IsSuperResurrectionActive = false;
		GameData.ResurrectionCooldownLeft = 4f;
	}

	/// <summary>
	/// Base speed rises linearly from 0.4 by 0.4 per 240 s of running and is clamped to 0.4–0.8, so
	/// it is 0.6 after 120 s; that clock runs only after the tutorial. Mystery box chance grows by
	/// 30 per 600 s after the first 25 s, capped at 30 plus the modifier (15 at t = 325). State
	/// factors apply next, then the tutorial factor.
	/// </summary>
	protected virtual void UpdateRunSpeed(float dTime)
	{
		if (GameData.GameState != GameState.Pause && !GameData.InCutscene)
		{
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
				GameData.PlayerRunSpeed = 0.4f + timeRunning * 0.4f / 240f;
				GameData.PlayerRunSpeed = Mathf.Clamp(GameData.PlayerRunSpeed, 0.4f, 0.8f);
			}
			if (timeRunning > 25f)
			{
				GameData.MysteryBoxChance = (timeRunning - 25f) * 30f / 600f;
				GameData.MysteryBoxChance = GameData.MysteryBoxChanceModifier + Mathf.Clamp(GameData.MysteryBoxChance, 0f, 30f);
			}
			else
			{
				GameData.MysteryBoxChance = 0f;
			}
			// Present and pumpkin chances stay 0 for 120 s, then jump to 30 + t × 70 / 180, which
			// is about 77 at t = 121, and reach the 100 cap at t = 180.
			if (timeSincePreset > 120f)
			{
				GameData.PresentChance = 30f + timeSincePreset * 70f / 180f;
				GameData.PresentChance = Mathf.Clamp(GameData.PresentChance, 30f, 100f);
			}
			else
			{
				GameData.PresentChance = 0f;
			}
			if (timeSincePumpkin > 120f)
			{
				GameData.PumpkinChance = 30f + timeSincePumpkin * 70f / 180f;
				GameData.PumpkinChance = Mathf.Clamp(GameData.PumpkinChance, 30f, 100f);
			}
			else
			{
				GameData.PumpkinChance = 0f;
			}
			// Spawn speed is captured before the hill, rocket, helicopter and tutorial factors are
			// applied.
			GameData.PlayerSpawnSpeed = GameData.PlayerRunSpeed;
			if ((currentPlayerState == PlayerState.OnHill || currentPlayerState == PlayerState.MegaRamp) && GameData.PlayerCurrentCell.CellType != enCellType.Mega_Ramp_Start)
			{
				// On hills, speed is hillMult × 0.5, with hillMult easing toward 2, so speed
				// approaches 1.0. The rocket uses 0.4 × boostMult, and the helicopter multiplies
				// base speed by boostMult while pulling timeRunning toward 60.
				hillMult = Mathf.Lerp(hillMult, 2f, dTime * 0.3f);
				boostMult = Mathf.Lerp(boostMult, 1f, dTime * 1f);
				GameData.PlayerRunSpeed = hillMult * 0.5f;
			}
			else if (currentPlayerState == PlayerState.DeathRocket)
			{
				boostMult = Mathf.Lerp(boostMult, rocketSpeed, dTime * 0.3f);
				GameData.PlayerRunSpeed = 0.4f * boostMult;
			}
			else if (currentPlayerState == PlayerState.BoostHelicopter)
			{
				boostMult = Mathf.Lerp(boostMult, helicopterSpeed, dTime * 0.3f);
				timeRunning = Mathf.Lerp(timeRunning, 60f, dTime * 0.3f);
				GameData.PlayerRunSpeed *= boostMult;
			}
			else
			{
				hillMult = 1f;
				boostMult = Mathf.Lerp(boostMult, 1f, dTime * 1f);
				GameData.PlayerRunSpeed *= boostMult;
			}
			GameData.PlayerRunSpeed *= tutorialMult;
			if (!DebuggingCamera && currentPlayerState != PlayerState.Dead)
			{
				// PlayerTimer gains dTime × time multiplier × speed, divided by 1.3 while
				// stumbling; at speed 0.4 a cell takes 2.5 s. Score gains 100 × dTime × speed ×
				// multiplier, which is 40 per second at speed 0.4 and multiplier 1.
				PlayerTimer += dTime * PlayerUpdateTimeMultiplier * ((m_Stumble <= 0f) ? GameData.PlayerRunSpeed : (GameData.PlayerRunSpeed / 1.3f));
				float scoreToAdd = 100f * dTime * GameData.PlayerRunSpeed * GameData.ScoreMultiplier;
				GameData.AddScoreToRun(scoreToAdd);
			}
		}
		// Buffered actions expire 0.4 s after arrival; this pruning runs even while paused or in a
		// cutscene.
		for (int i = m_ActionQueue.Count - 1; i >= 0; i--)
		{
			if (Time.time - m_ActionQueue[i].TimeOfArrival > 0.4f)
			{
				m_ActionQueue.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Decays the stumble and yaws the main camera by a random jitter within ±3 × m_Stumble
	/// degrees, which shrinks to nothing as the stumble fades. stumbleRot ends up holding the
	/// per-frame rotation step, not an accumulated angle.
	/// </summary>
	protected void UpdateStumble()
	{
		if (m_Stumble > 0f)
		{
			m_Stumble -= Time.deltaTime * PlayerUpdateTimeMultiplier * 2f;
			if (m_Stumble <= 0f)
			{
				m_Stumble = 0f;
			}
			stumbleRot = Mathf.Lerp(stumbleRot, UnityEngine.Random.Range((0f - m_Stumble) * 3f, m_Stumble * 3f), Time.deltaTime * 15f) - stumbleRot;
			Camera.main.transform.Rotate(Vector3.up, stumbleRot);
		}
	}

	protected virtual void AddDistanceToRun(float distance)
	{
	}

	/// <summary>
	/// At the end of a cell (PlayerTimer ≥ 1), adds 25 distance, resets the timer to 0 (discarding
	/// any overshoot), re-enables lane changes and settles a resurrection flagged on that cell.
	/// Without a current cell it falls back to the first generated cell heading North; otherwise
	/// the cell is marked visited.
	/// </summary>
	protected virtual void UpdateDistance()
	{
		if (PlayerTimer >= 1f)
		{
			m_HasTurned = false;
			AddDistanceToRun(25f);
			PlayerTimer = 0f;
			if (GameData.PlayerCurrentCell.RezUsedOnCell)
			{
				GameData.ResurrectionsThisRun++;
				OnUsedResurrection();
			}
		}
		if (GameData.PlayerCurrentCell == null)
		{
			GameData.PlayerCurrentCell = granRunClass.m_cells[0];
			m_PlayerDirection = enCellDir.North;
		}
		else
		{
			GameData.PlayerCurrentCell.Visited = true;
		}
	}

	/// <summary>
	/// Sets the glide length to GliderLengths[level] × GliderPower + BaseGlider. It then waits at
	/// least 0.1 s, and until neither this cell nor the next is a broken bridge, before opening the
	/// glider, then waits another 0.2 s under the same rule before playing its sound. Only unpaused
	/// time counts, and the coroutine ends if the game leaves Playing and Pause.
	/// </summary>
	public IEnumerator OpenGlider()
	{
		gliderTimeRemaining = PlayerData.GliderLengths[GameData.GliderLevel] * GameData.GliderPower + GameData.BaseGlider;
		float timeToWait = 0.1f;
		float timeWaited = 0f;
		while (timeWaited < timeToWait || GameData.PlayerCurrentCell.CellType == enCellType.Broken_Bridge || GameData.PlayerCurrentCell.GetNextCell().CellType == enCellType.Broken_Bridge)
		{
			if (GameData.GameState != GameState.Pause)
			{
				timeWaited += Time.deltaTime;
			}
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		playerAnim.OpenGlider();
		timeToWait = 0.2f;
		timeWaited = 0f;
		while (timeWaited < timeToWait || GameData.PlayerCurrentCell.CellType == enCellType.Broken_Bridge || GameData.PlayerCurrentCell.GetNextCell().CellType == enCellType.Broken_Bridge)
		{
			if (GameData.GameState != GameState.Pause)
			{
				timeWaited += Time.deltaTime;
			}
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		GameAudioController.PlayGliderOpen();
	}

	/// <summary>
	/// Counts the glide down for the HUD, extending past its length while over or before a broken
	/// bridge; the remaining time then goes negative. Afterwards a living rider returns to Running
	/// and the glider UI hides. 3 s later flight tile spawning switches from the first set to the
	/// second, and 15 s after that it stops.
	/// </summary>
	public IEnumerator StopFlying()
	{
		float timeToWait = PlayerData.GliderLengths[GameData.GliderLevel] * GameData.GliderPower + GameData.BaseGlider;
		float timeWaited = 0f;
		gliderTimeRemaining = timeToWait - timeWaited;
		while (timeWaited < timeToWait || GameData.PlayerCurrentCell.CellType == enCellType.Broken_Bridge || GameData.PlayerCurrentCell.GetNextCell().CellType == enCellType.Broken_Bridge)
		{
			if (GameData.GameState != GameState.Pause)
			{
				timeWaited += Time.deltaTime;
			}
			gliderTimeRemaining = timeToWait - timeWaited;
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		// Mission credit uses the nominal glide length, not the extra time spent over bridges.
		Mission.AddProgressToMissions(MissionType.SecondsInClouds, timeToWait);
		if (currentPlayerState != PlayerState.Dead)
		{
			currentPlayerState = PlayerState.Running;
			playerAnim.StopGlide();
			playerMovement.m_TargetTilt = 0f;
		}
		NMenuManager.Manager.HideGliderMeter();
		NMenuManager.Manager.HideTapGlider();
		NMenuManager.Manager.HiderTiltGlider();
		PlayerData.BeenOnHill = true;
		PlayerData.Glided = true;
		GameAudioController.PlayGliderClose();
		timeToWait = 3f;
		timeWaited = 0f;
		while (timeWaited < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
			{
				timeWaited += Time.deltaTime;
			}
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		GameData.SpawnFlightTiles = false;
		GameData.SpawnFlightTiles2 = true;
		csGranRun.Instance.ClearUninitilized();
		timeToWait = 15f;
		timeWaited = 0f;
		while (timeWaited < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
			{
				timeWaited += Time.deltaTime;
			}
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		GameData.SpawnFlightTiles2 = false;
		csGranRun.Instance.ClearUninitilized();
	}

	/// <summary>
	/// Restores canSpring after 0.5 s of unpaused time, using the wait pattern of every coroutine
	/// here: WaitForEndOfFrame each frame, no time counted during Pause, and an early exit if the
	/// state becomes anything but Playing or Pause. After an early exit, canSpring stays false
	/// until ResetGameValues.
	/// </summary>
	private IEnumerator ResetSpring()
	{
		float timeToWait = 0.5f;
		float timeWaited = 0f;
		while (timeWaited < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
			{
				timeWaited += Time.deltaTime;
			}
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		canSpring = true;
	}

	/// <summary>
	/// Zeroes height, jump velocity and jump origin; used by resets and resurrection.
	/// </summary>
	protected virtual void ResetPlayerHeight()
	{
		Position.y = 0f;
		playerMovement.m_PlayerJumpHeight = 0f;
		playerMovement.m_PlayerJumpVelocity = 0f;
		playerMovement.playerPosAtJump = Vector3.zero;
	}

	/// <summary>
	/// Landing handler, ignored during the helicopter. It restores the double jump, then, unless in
	/// the death rocket, either replays a buffered jump and returns early, leaving airtime and
	/// canJumpLand untouched, or reacts to the surface tag: spring bounce, grind start, water
	/// death, or a normal landing with sound and trail.
	/// </summary>
	public void OnJumpLanded(Transform rayTran, RaycastHit m_RaycastHit)
	{
		if (currentPlayerState == PlayerState.BoostHelicopter || currentPlayerState == PlayerState.BoostHelicopterStart)
		{
			return;
		}
		canDoubleJump = true;
		if (currentPlayerState != PlayerState.Dead)
		{
			playerAnim.JumpLand();
		}
		if (currentPlayerState != PlayerState.DeathRocket)
		{
			for (int i = m_ActionQueue.Count - 1; i >= 0; i--)
			{
				if (m_ActionQueue[i].Type == QueueableAction.QueueableActionType.JUMP)
				{
					m_ActionQueue.RemoveAt(i);
					ApplyJumpForce();
					return;
				}
			}
			if (rayTran.tag == "Spring")
			{
				if (canSpring)
				{
					Mission.AddProgressToMissions(MissionType.Spring, 1f);
					GameAudioController.PlaySpring();
					ApplyJumpForce(false, 2f);
					canSpring = false;
					StartCoroutine(ResetSpring());
				}
			}
			else if (rayTran.tag == "Grind")
			{
				currentPlayerState = PlayerState.Grinding;
			}
			else if (rayTran.tag == "Water")
			{
				// Water always plays the swim death setup and the splashes, even when invincible;
				// only the kill is skipped.
				deathAnim = AGObstacleDefinition.AnimationType.SWIM;
				m_PlayerShadow.gameObject.SetActive(false);
				if (!GameData.IsInvincible)
				{
					KillPlayer(false, rayTran, true);
				}
				foreach (ParticleSystem particleSystem in SplashParticles)
				{
					particleSystem.transform.position = m_RaycastHit.point;
					particleSystem.Play();
				}
			}
			else if (currentPlayerState != PlayerState.Dead)
			{
				if (canJumpLand)
				{
					GameAudioController.PlayLand(timeInAir);
				}
				// A sliding rider's landing trail uses the same −0.18 offset as the slide swipe.
				if (!trailEmmiter.Active && playerAnim.m_playerAnimationState != PlayerAnimation.AnimationState.SLIDING)
				{
					EmitTrail(20f, 0f);
				}
				else if (!trailEmmiter.Active && playerAnim.m_playerAnimationState == PlayerAnimation.AnimationState.SLIDING)
				{
					EmitTrail(20f, -0.18f);
				}
			}
			canJumpLand = false;
		}
		timeInAir = 0f;
	}

	/// <summary>
	/// Places the rider along the cell with offset = PlayerTimer × 39.99 − 19.995. So t = 0 gives
	/// −19.995, t = 0.5 the cell centre and t = 1 gives +19.995, applied along +z, +x, −x or −z for
	/// North, East, West or South.
	/// </summary>
	protected virtual void SetPlayerPosition()
	{
		Position = GameData.PlayerCurrentCell.CellPosition;
		float offset = PlayerTimer * 39.99f - 19.995f;
		switch (m_PlayerDirection)
		{
		case enCellDir.North:
			Position.z += offset;
			break;
		case enCellDir.East:
			Position.x += offset;
			break;
		case enCellDir.West:
			Position.x -= offset;
			break;
		case enCellDir.South:
			Position.z -= offset;
			break;
		}
	}

	/// <summary>
	/// Per substep, sets the yaw from the heading (0, 90, 180 or 270), places the rider along the
	/// cell with z clamped to at least −5.8, and runs UpdatePlayerMovement before writing the
	/// transform. Position is then reduced to its y and z, the camera hooks and side checks run,
	/// half-pipe and flying add roll from the bike or glider rotation, and super boost hands
	/// control to the boost helicopter.
	/// </summary>
	protected virtual void UpdatePosition(float dTime)
	{
		if (m_PlayerDirection != newDirection)
		{
			if (m_PlayerDirection == enCellDir.North)
			{
				yRotation = 0f;
			}
			if (m_PlayerDirection == enCellDir.South)
			{
				yRotation = 180f;
			}
			if (m_PlayerDirection == enCellDir.East)
			{
				yRotation = 90f;
			}
			if (m_PlayerDirection == enCellDir.West)
			{
				yRotation = 270f;
			}
			newDirection = m_PlayerDirection;
		}
		SetPlayerPosition();
		if (Position.z < -5.8f)
		{
			Position.z = -5.8f;
		}
		Quaternion rotation = Quaternion.Euler(playerMovement.GetXRot(), yRotation, 0f);
		Position.y = 0f;
		playerMovement.UpdatePlayerMovement(dTime, this, playerAnim, m_PlayerObject.GetComponent<Animation>());
		PlayerTransform.position = Position;
		PlayerTransform.rotation = rotation;
		Position = new Vector3(0f, Position.y, Position.z);
		UpdateCameraPos(dTime, rotation);
		UpdateLeanCamera(dTime);
		CheckSides();
		if (currentPlayerState == PlayerState.Halfpipe || currentPlayerState == PlayerState.Flying)
		{
			rotation = Quaternion.Euler(playerMovement.GetXRot(), yRotation, (currentPlayerState != PlayerState.Halfpipe) ? playerMovement.gliderRot : playerMovement.bikeRot);
			PlayerTransform.rotation = rotation;
		}
		if (GameData.IsSuperBoosting)
		{
			boostHelicopter.OnUpdate(PlayerTransform.position, dTime, ref currentPlayerState, playerAnim);
		}
	}

	protected virtual void UpdateCameraPos(float dTime, Quaternion newRotation)
	{
	}

	protected virtual void UpdateLeanCamera(float dTime)
	{
	}

	/// <summary>
	/// Runs the side wall probe for the latest lane change, then places the shadow. A ray from
	/// RAY_HEIGHT above puts it 0.01 above the hit, aligned to the surface normal and scaled by 1 +
	/// (distance − 0.55), so standing gives ×1 and one unit up gives ×2. With no hit, the shadow
	/// moves to y = 0 under the rider.
	/// </summary>
	private void CheckSides()
	{
		if (checkSides)
		{
			if (m_MovingLeft)
			{
				CheckLeft(m_PlayerObject.transform.position);
			}
			else
			{
				CheckRight(m_PlayerObject.transform.position);
			}
		}
		RaycastHit hitInfo;
		if (Physics.Raycast(PlayerTransform.position + new Vector3(0f, RAY_HEIGHT, 0f), Vector3.down, out hitInfo, 100f, m_ShadowCollisionMask))
		{
			PlayerShadowTransform.position = hitInfo.point + new Vector3(0f, 0.01f, 0f);
			PlayerShadowTransform.localScale = shadowScale * (1f + (hitInfo.distance - RAY_HEIGHT));
			PlayerShadowTransform.rotation = Quaternion.FromToRotation(Vector3.up, hitInfo.normal);
		}
		else
		{
			PlayerShadowTransform.position = new Vector3(PlayerTransform.position.x, 0f, PlayerTransform.position.z);
		}
	}

	/// <summary>
	/// Collects every active ring in the current, previous and next cells whose position is within
	/// 0.45 in x, 1.8 in z and 0.65 in y of the sample, comparing absolute coordinates; each
	/// collected ring emits one particle.
	/// </summary>
	private void UpdateCoinRings(Vector3 playerPosition)
	{
		int count = GameData.PlayerCurrentCell.m_CoinCircles.Count;
		if (count > 0)
		{
			for (int i = 0; i < count; i++)
			{
				CoinCircleGenerator coinCircleGenerator = GameData.PlayerCurrentCell.m_CoinCircles[i];
				if (coinCircleGenerator != null && coinCircleGenerator.active && Mathf.Abs(Mathf.Abs(playerPosition.x) - Mathf.Abs(coinCircleGenerator.GetRingPos().x)) <= 0.45f && Mathf.Abs(Mathf.Abs(playerPosition.z) - Mathf.Abs(coinCircleGenerator.GetRingPos().z)) <= 1.8f && Mathf.Abs(Mathf.Abs(playerPosition.y) - Mathf.Abs(coinCircleGenerator.GetRingPos().y)) <= 0.65f)
				{
					coinCircleGenerator.CollectAllCoins(CoinManager);
					CoinParticles.Emit(1);
				}
			}
		}
		if (GameData.PlayerCurrentCell.Previous != null)
		{
			count = GameData.PlayerCurrentCell.Previous.m_CoinCircles.Count;
			if (count > 0)
			{
				for (int j = 0; j < count; j++)
				{
					CoinCircleGenerator previousCellRing = GameData.PlayerCurrentCell.Previous.m_CoinCircles[j];
					if (previousCellRing != null && previousCellRing.active && Mathf.Abs(Mathf.Abs(playerPosition.x) - Mathf.Abs(previousCellRing.GetRingPos().x)) <= 0.45f && Mathf.Abs(Mathf.Abs(playerPosition.z) - Mathf.Abs(previousCellRing.GetRingPos().z)) <= 1.8f && Mathf.Abs(Mathf.Abs(playerPosition.y) - Mathf.Abs(previousCellRing.GetRingPos().y)) <= 0.65f)
					{
						previousCellRing.CollectAllCoins(CoinManager);
						CoinParticles.Emit(1);
					}
				}
			}
		}
		if (GameData.PlayerCurrentCell.GetNextCell() == null)
		{
			return;
		}
		count = GameData.PlayerCurrentCell.GetNextCell().m_CoinCircles.Count;
		if (count <= 0)
		{
			return;
		}
		for (int k = 0; k < count; k++)
		{
			CoinCircleGenerator nextCellRing = GameData.PlayerCurrentCell.GetNextCell().m_CoinCircles[k];
			if (nextCellRing != null && nextCellRing.active && Mathf.Abs(Mathf.Abs(playerPosition.x) - Mathf.Abs(nextCellRing.GetRingPos().x)) <= 0.45f && Mathf.Abs(Mathf.Abs(playerPosition.z) - Mathf.Abs(nextCellRing.GetRingPos().z)) <= 1.8f && Mathf.Abs(Mathf.Abs(playerPosition.y) - Mathf.Abs(nextCellRing.GetRingPos().y)) <= 0.65f)
			{
				nextCellRing.CollectAllCoins(CoinManager);
				CoinParticles.Emit(1);
			}
		}
	}

	/// <summary>
	/// Checks the previous, current and next cells, so coins lying just across a cell boundary are
	/// still found.
	/// </summary>
	private void UpdateCoins(Vector3 playerPosition)
	{
		CheckCoins(playerPosition, GameData.PlayerCurrentCell.Previous);
		CheckCoins(playerPosition, GameData.PlayerCurrentCell);
		CheckCoins(playerPosition, GameData.PlayerCurrentCell.GetNextCell());
	}

	/// <summary>
	/// Scans the cell's coins backwards so RemoveAt does not skip the following coin. A coin within
	/// 1 unit on each axis is collected, except that a grounded rider skips coins below its height.
	/// Each pickup adds the coin's value, 10 × multiplier score and a particle burst at the coin,
	/// and one sound plays per call, marked if any curve coin was taken.
	/// </summary>
	public void CheckCoins(Vector3 playerPosition, stCell cell)
	{
		bool collectedCoin = false;
		bool collectedCurveCoin = false;
		if (cell == null)
		{
			return;
		}
		m_CoinCount = cell.m_Coins.Count;
		if (m_CoinCount <= 0)
		{
			return;
		}
		for (int i = m_CoinCount - 1; i >= 0; i--)
		{
			Coin coin = cell.m_Coins[i];
			if (!coin.IsActive)
			{
				continue;
			}
			if (Mathf.Abs(playerPosition.x - coin.Position.x) <= 1f * ((GameData.MagnetTimeRemaining <= 0f) ? 1 : 1) && Mathf.Abs(playerPosition.z - coin.Position.z) <= 1f * ((GameData.MagnetTimeRemaining <= 0f) ? 1 : 1) && Mathf.Abs(playerPosition.y - coin.Position.y) <= 1f && (!IsOnGround() || !(playerPosition.y > coin.Position.y)))
			{
				GameData.AddCoinsToRun(coin.MonetaryValue);
				if (currentPlayerState == PlayerState.Flying)
				{
					Mission.AddProgressToMissions(MissionType.CollectCoinsWithGlider, coin.MonetaryValue);
				}
				NMenuManager.Manager.UpdateCoinDisplay();
				GameData.CoinHUDString = GameData.CoinsCollectedOnRun.ToString();
				GameData.AddScoreToRun(10 * GameData.ScoreMultiplier);
				cell.m_Coins.RemoveAt(i);
				collectedCoin = true;
				m_CoinParticlesTransform.position = coin.Position;
				CoinManager.DestroyCoin(coin, CoinDestroyReason.PLAYER_PICKUP);
				if (coin.FromCurve)
				{
					collectedCurveCoin = true;
				}
				CoinParticles.Emit(1);
			}
			// With the magnet active, coins within 10 units on each axis move toward the sample at
			// 20 units per second; without it, the range multiplier is 0.
			if (Mathf.Abs(playerPosition.x - coin.Position.x) <= 10f * ((GameData.MagnetTimeRemaining <= 0f) ? 0 : 1) && Mathf.Abs(playerPosition.z - coin.Position.z) <= 10f * ((GameData.MagnetTimeRemaining <= 0f) ? 0 : 1) && Mathf.Abs(playerPosition.y - coin.Position.y) <= 10f * ((GameData.MagnetTimeRemaining <= 0f) ? 0 : 1))
			{
				coin.transform.position = coin.transform.position + Vector3.Normalize(playerPosition - coin.Position) * 20f * Time.deltaTime;
				coin.Position = coin.transform.position;
				coin.Magnetised = true;
			}
		}
		if (collectedCoin)
		{
			GameAudioController.PlayCoin(collectedCurveCoin);
		}
	}

	/// <summary>
	/// Clears inPipe when the point, nudged 0.1 along world +z, falls outside the pipe collider's
	/// bounds, or when no collider is recorded.
	/// </summary>
	protected void CheckInPipe(Vector3 playerPos)
	{
		playerPos += Vector3.forward * 0.1f;
		if (pipeCollider == null || !pipeCollider.bounds.Contains(playerPos))
		{
			inPipe = false;
		}
	}

	/// <summary>
	/// Crash handler; a wall hit always counts as instant. An active helmet or the death rocket
	/// absorbs a normal crash: outside the rocket, the cell's obstacles are removed, the helmet
	/// breaks and the rider stumbles. Otherwise the partial cell distance is added (PlayerTimer 0.6
	/// gives 15). A forced death then resets and saves immediately, a non-instant crash may launch
	/// the death rocket, and anything else plays the death animation.
	/// </summary>
	public void KillPlayer(bool forceDeath, Transform hitObject, bool instantKill = false)
	{
		CheckWhichCharacterUsed();
		CheckCheetah();
		HideTrail();
		if (hitObject != null && hitObject.tag == "Wall")
		{
			instantKill = true;
		}
		PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.Crash, 1);
		if ((helmetController != null && helmetController.IsActive()) || currentPlayerState == PlayerState.DeathRocket)
		{
			if (!forceDeath && !instantKill)
			{
				playerMovement.m_PlayerSlide = 0f;
				if (currentPlayerState != PlayerState.DeathRocket)
				{
					GameData.PlayerCurrentCell.RemoveObstacles();
					SmokeParticles.Play();
					if (PlayerData.CompletedTutorial)
					{
						csGranRun.Instance.DestroyAndCreate();
					}
					if (helmetController != null && helmetController.IsActive())
					{
						playerAnim.HelmetHit();
						helmetController.HideHelmet();
						Stumble(true, false);
						GameAudioController.PlayHelmetLost();
					}
					else
					{
						Stumble(true);
					}
				}
				return;
			}
		}
		AddDistanceToRun((int)(PlayerTimer * 25f));
		if (forceDeath)
		{
			Mission.ResetOneRunMissions();
			ResetPlayerData();
			SaveToPrefs();
			DailyTaskManager.Manager.Save();
			CleanupPlayerObjects();
		}
		else if (!instantKill && playerMovement.CheckDeathRocket(ref currentPlayerState, playerAnim))
		{
			StartCoroutine(StartRocketUp());
			GameData.PlayerCurrentCell.RemoveObstacles();
			SmokeParticles.Play();
			csGranRun.Instance.DestroyAndCreate();
		}
		else
		{
			// When ShouldDeathRocket is set on an instant death, it is cleared and one death
			// rocket is added back to the quantity saved in PlayerData.
			if (instantKill && GameData.ShouldDeathRocket)
			{
				GameData.ShouldDeathRocket = false;
				GameData.DeathRocketQuantity++;
				PlayerData.DeathRocket = GameData.DeathRocketQuantity;
			}
			StartCoroutine(PlayDeathAnimation());
		}
	}

	/// <summary>
	/// Restarts a full-strength stumble; leftOrRight picks the animation side.
	/// </summary>
	private void Stumble(bool leftOrRight, bool playAnim = true)
	{
		stumbleRot = 0f;
		if (playAnim)
		{
			playerAnim.Stumble(leftOrRight);
		}
		m_Stumble = 1f;
	}

	public void SaveToPrefs()
	{
		PlayerData.SuperBoost = GameData.SuperBoostQuantity;
		PlayerData.Helmet = GameData.HelmetQuantity;
		PlayerData.DeathRocket = GameData.DeathRocketQuantity;
	}

	/// <summary>
	/// Marks the rider dead, hides the shadow, freezes obstacles and waits 1.6 s of unpaused time.
	/// It then resurrects automatically if a resurrection is active, offers the resurrection prompt
	/// when gems are in use, or ends the run.
	/// </summary>
	private IEnumerator PlayDeathAnimation()
	{
		m_PlayerShadow.gameObject.SetActive(false);
		currentPlayerState = PlayerState.Dead;
		playerAnim.PlayDeathAnim(deathAnim);
		granRunClass.StopObstacleMovement();
		float timeToWait = 1.6f;
		float timeWaited = 0f;
		while (timeWaited < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
			{
				timeWaited += Time.deltaTime;
			}
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		if (GameData.IsResurrectionActive || GameData.IsSuperResurrectionActive)
		{
			GameData.PlayerCurrentCell.RezUsedOnCell = true;
			OnMenuResurrect();
		}
		else if (GameConstants.UsingGems())
		{
			OpenResurrectionPrompt();
		}
		else
		{
			SendToDeathMenu();
		}
	}

	/// <summary>
	/// First rocket phase: shows the tilt hint, and after 1.25 s lets the rocket move, starts
	/// EndRocket, detaches the bike and launches the rider upward at velocity 10.
	/// </summary>
	private IEnumerator StartRocketUp()
	{
		NMenuManager.Manager.ShowDeathRocketTilt();
		moveRocket = false;
		rocketSpeed = 4f;
		GameAudioController.PlayDeathRocketStart();
		float timeToWait = 1.25f;
		float timeWaited = 0f;
		while (timeWaited < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
			{
				timeWaited += Time.deltaTime;
			}
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		moveRocket = true;
		StartCoroutine(EndRocket());
		m_PlayerBikeObject.transform.parent = null;
		playerMovement.m_PlayerJumpVelocity = 10f;
	}

	/// <summary>
	/// Remaining rocket phases, timed with timeInDeathRocket: 11 s of flight, 1.6 s slowing
	/// (rocketSpeed 0.1) while the movement ends the rocket, 2 s falling at −5.4, then death with a
	/// 10% score bonus. After 1.6 s more it makes the same outcome choice as PlayDeathAnimation,
	/// about 17.5 s after launch in all.
	/// </summary>
	private IEnumerator EndRocket()
	{
		float timeToWait = 11f;
		timeInDeathRocket = 0f;
		while (timeInDeathRocket < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
			{
				timeInDeathRocket += Time.deltaTime;
			}
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		rocketSpeed = 0.1f;
		playerMovement.EndDeathRocket(ref currentPlayerState, playerAnim);
		timeToWait = 1.6f;
		timeInDeathRocket = 0f;
		while (timeInDeathRocket < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
			{
				timeInDeathRocket += Time.deltaTime;
			}
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		NMenuManager.Manager.HideDeathRocketTilt();
		playerMovement.m_PlayerJumpVelocity = -5.3999996f;
		timeToWait = 2f;
		timeInDeathRocket = 0f;
		while (timeInDeathRocket < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
			{
				timeInDeathRocket += Time.deltaTime;
			}
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		currentPlayerState = PlayerState.Dead;
		GameData.AddScoreToRun(GameData.ScoreThisRun * 0.1f);
		timeToWait = 1.6f;
		timeInDeathRocket = 0f;
		GameAudioController.PlayDeathRocketLand();
		while (timeInDeathRocket < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
			{
				timeInDeathRocket += Time.deltaTime;
			}
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		if (GameData.IsResurrectionActive || GameData.IsSuperResurrectionActive)
		{
			GameData.PlayerCurrentCell.RezUsedOnCell = true;
			OnMenuResurrect();
		}
		else if (GameConstants.UsingGems())
		{
			OpenResurrectionPrompt();
		}
		else
		{
			SendToDeathMenu();
		}
	}

	/// <summary>
	/// Resets speeds, chances, resurrection, power-up timers and movement to run-start values.
	/// Score, coins and distance are untouched, so SendToDeathMenu can still save them after
	/// calling this.
	/// </summary>
	public void ResetPlayerData()
	{
		GameData.MysteryBoxChance = 0f;
		GameData.PresentChance = 30f;
		GameData.PumpkinChance = 30f;
		GameData.ShouldDeathRocket = false;
		GameData.HelicopterMod = 1f;
		timeRunning = 0f;
		GameData.PlayerRunSpeed = 0.4f;
		GameData.PlayerSpawnSpeed = 0.4f;
		GameData.IsResurrectionActive = false;
		GameData.IsSuperResurrectionActive = false;
		GameData.MagnetTimeRemaining = 0f;
		GameData.CoinMultiplierTimeRemaining = 0f;
		GameData.ScoreMultiplierTimeRemaining = 0f;
		GameData.IsSuperBoosting = false;
		GameData.ChavTilesRemaining = 0;
		GameData.ChavTimeUntilAvailable = 10f;
		playerMovement.m_tilt = 0f;
		playerMovement.m_PlayerJumpHeight = 0f;
		playerMovement.m_PlayerJumpVelocity = 0f;
		m_Stumble = 0f;
		playerMovement.m_PlayerSlide = 0f;
		GameData.BoughtResurrectionsThisRun = 0;
		m_IsInResurrectionMenu = false;
		currentPlayerState = PlayerState.Running;
		GameData.TileForceSpawnList.Clear();
	}

	/// <summary>
	/// Ends the run. It counts the run (logging analytics on every fifth run, such as 5 and 10),
	/// resets and saves, then shows the mission complete, new high score or plain death menu, in
	/// that priority. SavePlayerData sets HitHighscore, so it must run before that choice.
	/// </summary>
	public void SendToDeathMenu()
	{
		GameData.SavedNumberOfRuns++;
		PlayerData.SavedNumberOfRuns = GameData.SavedNumberOfRuns;
		if (GameData.SavedNumberOfRuns % 5 == 0)
		{
			PluginInterface.GoogleAnalyticsInstance.LogEvent("Run", "Complete", string.Empty + GameData.SavedNumberOfRuns, 1L);
		}
		PluginInterface.GameServicesInstance.UnlockAchievementExact(AVAchievementID.AchievementType.CollectExactCoins, GameData.CoinsCollectedOnRun);
		granRunClass.StopObstacleSounds();
		Mission.ResetOneRunMissions();
		ResetPlayerData();
		GameData.GameState = GameState.Death;
		currentPlayerState = PlayerState.Dead;
		CleanupPlayerObjects();
		SavePlayerData();
		PlayerData.SaveAll();
		Mission.AddProgressToMissions(MissionType.PlayGame, 1f);
		bool hasTokens = false;
		if (GameData.BestScoreWeekly < GameData.ScoreThisRun)
		{
			GameData.BestScoreWeekly = (int)GameData.ScoreThisRun;
		}
		if (Mission.CompletedAMission)
		{
			Mission.CompletedAMission = false;
			NMenuManager.Manager.DisplayMissionCompleteMenu(GameData.GotMysteryBoxThisRun || GameData.UnlockedSanta || GameData.UnlockedSkeleton || GameData.UnlockedCowboy);
		}
		else if (GameData.HitHighscore)
		{
			NMenuManager.Manager.DisplayMenuHighScore(GameData.GotMysteryBoxThisRun || GameData.UnlockedSanta || GameData.UnlockedSkeleton || GameData.UnlockedCowboy);
		}
		else
		{
			NMenuManager.Manager.OnDeathMenuShow(GameData.GotMysteryBoxThisRun || GameData.UnlockedSanta || GameData.UnlockedSkeleton || GameData.UnlockedCowboy);
		}
		GameData.PresentsThisRun = 0;
		GameData.PumpkinsThisRum = 0;
		GameData.BadgeThisRun = 0;
		GameData.WeeklyTokenThisRun = 0;
		// A mystery box card takes the place of the rating prompt; the prompt appears at most
		// once, and only after 300 s since the game started.
		if (GameData.GotMysteryBoxThisRun)
		{
			GameData.GotMysteryBoxThisRun = false;
			NMenuManager.Manager.DisplayMenuMysteryCard(GameData.UnlockedSanta || GameData.UnlockedSkeleton || GameData.UnlockedCowboy);
		}
		else if (PlayerData.AskedToRate != 1 && Time.time > 300f && !hasTokens)
		{
			AVRateMe.ShowRateMePopup(null);
			PlayerData.AskedToRate = 1;
		}
		// Each unlocked character gets its own card, so several cards can show after one run.
		if (GameData.UnlockedSanta)
		{
			NMenuManager.Manager.DisplayMenuCardCharacterUnlock(Tokens.TokenType.SANTA);
		}
		if (GameData.UnlockedSkeleton)
		{
			NMenuManager.Manager.DisplayMenuCardCharacterUnlock(Tokens.TokenType.SKELETON);
		}
		if (GameData.UnlockedCowboy)
		{
			NMenuManager.Manager.DisplayMenuCardCharacterUnlock(Tokens.TokenType.COWBOY);
		}
	}

	public void OnMenuResurrect()
	{
		StartCoroutine(WaitForResurrection());
	}

	/// <summary>
	/// Fades to white for 0.5 s, stops boost and flight tile spawning, restores the shadow and the
	/// Running state, reactivates the rider and asks the track builder for resurrection cells.
	/// </summary>
	private IEnumerator WaitForResurrection()
	{
		NMenuManager.Manager.OpenResurrectionWhiteBack();
		float timeToWait = 0.5f;
		float timeWaited = 0f;
		while (timeWaited < timeToWait)
		{
			if (GameData.GameState != GameState.Pause)
			{
				timeWaited += Time.deltaTime;
			}
			if (GameData.GameState != GameState.Playing && GameData.GameState != GameState.Pause)
			{
				yield break;
			}
			yield return new WaitForEndOfFrame();
		}
		GameData.SpawnBoostTiles = false;
		GameData.SpawnFlightTiles = false;
		GameData.SpawnFlightTiles2 = false;
		m_PlayerShadow.gameObject.SetActive(true);
		NMenuManager.Manager.CloseResurrectionWhiteBack();
		m_IsInResurrectionMenu = false;
		currentPlayerState = PlayerState.Running;
		ActivatePaidResurrection();
		granRunClass.CreateResurrectionCells();
	}

	public void OpenResurrectionPrompt()
	{
		m_IsInResurrectionMenu = true;
		NMenuManager.Manager.OpenResurrectionMenu();
	}

	/// <summary>
	/// Adds the run's distance and coins to the lifetime totals and bests, credits the coins to the
	/// wallet, stores consumable counts and missions, and flags a new best score for
	/// SendToDeathMenu.
	/// </summary>
	public void SavePlayerData()
	{
		PlayerData.TotalDistance += GameData.DistanceThisRun;
		PlayerData.TotalCoins += GameData.CoinsCollectedOnRun;
		if (PlayerData.MostCoins < GameData.CoinsCollectedOnRun)
		{
			PlayerData.MostCoins = GameData.CoinsCollectedOnRun;
		}
		if (PlayerData.FurthestDistance < GameData.DistanceThisRun)
		{
			PlayerData.FurthestDistance = GameData.DistanceThisRun;
		}
		PlayerData.Coins += GameData.CoinsCollectedOnRun;
		GameData.CoinsToSpend = PlayerData.Coins;
		DailyTaskManager.Manager.Save();
		PlayerData.SuperBoost = GameData.SuperBoostQuantity;
		PlayerData.Helmet = GameData.HelmetQuantity;
		PlayerData.DeathRocket = GameData.DeathRocketQuantity;
		Mission.SaveAll();
		if (PlayerData.BestScore < GameData.ScoreThisRun)
		{
			PlayerData.BestScore = GameData.ScoreThisRun;
			GameData.BestScore = (int)GameData.ScoreThisRun;
			GameData.HitHighscore = true;
		}
	}

	/// <summary>
	/// Detaches the trail emitter first, because CreatePlayer parented it under the player
	/// transform. It then hands the shadow, rider, bike and glider to the pool and nulls the
	/// references.
	/// </summary>
	protected virtual void CleanupPlayerObjects()
	{
		trailEmmiter.transform.parent = null;
		if (m_PlayerShadow != null)
		{
			PoolingManager.Recycle(m_PlayerShadow);
			m_PlayerShadow = null;
			PlayerShadowTransform = null;
		}
		if (m_PlayerObject != null)
		{
			PoolingManager.Recycle(m_PlayerObject);
			m_PlayerObject = null;
		}
		if (m_PlayerBikeObject != null)
		{
			PoolingManager.Recycle(m_PlayerBikeObject);
			m_PlayerBikeObject = null;
		}
		if (m_PlayerGliderObject != null)
		{
			PoolingManager.Recycle(m_PlayerGliderObject);
			m_PlayerGliderObject = null;
		}
		jetpackController.Cleanup();
	}

	/// <summary>
	/// Re-derives the state each frame from the current cell. Downhill and mega ramp start cells
	/// give OnHill (glider prompts only on downhill), a mega ramp gives MegaRamp, half-pipe cells
	/// give Halfpipe, and anything else gives Running. Flying, rocket, helicopter and grinding
	/// states persist, each with its own UI, steering or coin rings.
	/// </summary>
	private void CheckState()
	{
		if (currentPlayerState != PlayerState.Dead)
		{
			if (currentPlayerState != PlayerState.Flying && currentPlayerState != PlayerState.DeathRocket && currentPlayerState != PlayerState.BoostHelicopter && currentPlayerState != PlayerState.BoostHelicopterStart && currentPlayerState != PlayerState.Grinding)
			{
				currentPlayerState = PlayerState.Running;
				if (GameData.PlayerCurrentCell.CellType == enCellType.Hill_Down || GameData.PlayerCurrentCell.CellType == enCellType.Mega_Ramp_Start)
				{
					GameData.CanUpdateGlider = true;
					if (GameData.PlayerCurrentCell.CellType != enCellType.Mega_Ramp_Start)
					{
						NMenuManager.Manager.ShowGliderDisplay();
						NMenuManager.Manager.ShowTapGlider();
					}
					currentPlayerState = PlayerState.OnHill;
					// Entering a hill recentres the lane. A rider right of centre plays the left
					// lane-change animation, because true means left in OnSwipeReceived.
					if (playerMovement.m_TargetTilt > 0f)
					{
						playerAnim.ChangeLane(true, IsOnGround());
					}
					else if (playerMovement.m_TargetTilt < 0f)
					{
						playerAnim.ChangeLane(false, IsOnGround());
					}
					playerMovement.m_TargetTilt = 0f;
				}
				else if (GameData.PlayerCurrentCell.CellType == enCellType.Mega_Ramp)
				{
					currentPlayerState = PlayerState.MegaRamp;
				}
				else if (currentPlayerState != PlayerState.Flying && currentPlayerState != PlayerState.BoostHelicopter && currentPlayerState != PlayerState.BoostHelicopterStart && (GameData.PlayerCurrentCell.CellType == enCellType.Half_Pipe || GameData.PlayerCurrentCell.CellType == enCellType.Half_Pipe_End))
				{
					currentPlayerState = PlayerState.Halfpipe;
				}
			}
			else if (currentPlayerState == PlayerState.Grinding)
			{
				CheckGrindCurve(0f);
			}
			else if (currentPlayerState == PlayerState.Flying)
			{
				NMenuManager.Manager.ShowTiltGlider();
				NMenuManager.Manager.HideTapGlider();
				NMenuManager.Manager.ShowGliderDisplay();
				if (playerMovement.m_PlayerJumpVelocity <= 0f)
				{
					CreateCoinRings(false);
				}
			}
			else if (currentPlayerState == PlayerState.BoostHelicopter || currentPlayerState == PlayerState.BoostHelicopterStart)
			{
				if (playerMovement.m_TargetTilt > 0f)
				{
					playerAnim.ChangeLane(true, IsOnGround());
				}
				else if (playerMovement.m_TargetTilt < 0f)
				{
					playerAnim.ChangeLane(false, IsOnGround());
				}
				playerMovement.m_TargetTilt = 0f;
			}
		}
		// During the rocket ride, coin rings spawn once 2 s of the current phase have passed and
		// the end animation is not playing.
		if (currentPlayerState == PlayerState.DeathRocket && playerAnim.m_playerAnimationState == PlayerAnimation.AnimationState.RIDE_DEATH_ROCKET && !m_PlayerObject.GetComponent<Animation>().IsPlaying("DeathRocketEnd") && timeInDeathRocket >= 2f)
		{
			CreateCoinRings(true);
		}
	}

	/// <summary>
	/// Spawns at most one ring per 0.65 s of accumulated calls. The ring is placed at a random x
	/// within ±1.875, at the rider's height (+0.4 when gliding), and 35 units ahead when gliding or
	/// 45 in the rocket. It is registered on NeighbourN once the rider is past the current cell's
	/// midpoint.
	/// </summary>
	private void CreateCoinRings(bool fromDeathRocket)
	{
		timeSinceLastCoin += Time.deltaTime;
		if (!(timeSinceLastCoin > 0.65f))
		{
			return;
		}
		timeSinceLastCoin = 0f;
		if (GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.TileDefinition != null)
		{
			CoinCircleGenerator coinCircleGenerator = new CoinCircleGenerator();
			float spread = 1f;
			Vector3 center = new Vector3(UnityEngine.Random.Range(-1.875f * spread, 1.875f * spread), GameData.PlayerPosition.y + (fromDeathRocket ? 0f : 0.4f), 25f + GameData.PlayerPosition.z + (fromDeathRocket ? 20 : 10));
			stCell cell = GameData.PlayerCurrentCell;
			if (PlayerTimer >= 0.5f)
			{
				cell = GameData.PlayerCurrentCell.NeighbourN;
			}
			coinCircleGenerator.OnStart(cell, CoinManager, 7, center);
			if (cell.m_CoinCircles != null)
			{
				cell.m_CoinCircles.Add(coinCircleGenerator);
			}
		}
	}

	/// <summary>
	/// Peak height for a launch speed, v² / 14.76, twice the 7.38 that ApplyJumpForce passes as
	/// gravity. A normal jump at 3.84 peaks at about 1.0, and a spring at 7.68 at about 4.0.
	/// </summary>
	public float WorkOutMaxJumpHeight(float velocity, float gravity)
	{
		return (float)(Math.Pow(velocity, 2.0) / 14.75999927520752);
	}

	/// <summary>
	/// Casts 4 units down from one unit above and one unit ahead in world z, against all layers,
	/// and reports whether the ray lands on a Grind-tagged collider.
	/// </summary>
	public bool CheckFutureGrind()
	{
		Vector3 origin = new Vector3(PlayerTransform.position.x, PlayerTransform.position.y + 1f, PlayerTransform.position.z + 1f);
		RaycastHit hitInfo;
		if (Physics.Raycast(origin, Vector3.down, out hitInfo, 4f) && hitInfo.transform.tag == "Grind")
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Credits the ride-as mission for character ids 0 to 7; other ids add nothing.
	/// </summary>
	private void CheckWhichCharacterUsed()
	{
		switch (GameData.CharacterUsedOnRun)
		{
		case 0:
			Mission.AddProgressToMissions(MissionType.RideAsMax, 1f);
			break;
		case 1:
			Mission.AddProgressToMissions(MissionType.RideAsLeon, 1f);
			break;
		case 2:
			Mission.AddProgressToMissions(MissionType.RideAsJosh, 1f);
			break;
		case 3:
			Mission.AddProgressToMissions(MissionType.RideAsAmy, 1f);
			break;
		case 4:
			Mission.AddProgressToMissions(MissionType.RideAsNinja, 1f);
			break;
		case 5:
			Mission.AddProgressToMissions(MissionType.RideAsJohnny, 1f);
			break;
		case 6:
			Mission.AddProgressToMissions(MissionType.RideAsCharlie, 1f);
			break;
		case 7:
			Mission.AddProgressToMissions(MissionType.RideAsRoboy, 1f);
			break;
		}
	}

	/// <summary>
	/// Increments the cheetah achievement only when the matching character and bike were both used
	/// on the run.
	/// </summary>
	private void CheckCheetah()
	{
		if (GameData.CharacterUsedOnRun == BMXCharacterBikeIds.CHEETAH && GameData.BikeUsedOnRun == BMXCharacterBikeIds.BMX_CHEETAH_BIKE)
		{
			PluginInterface.GameServicesInstance.IncrementAchievement(AVAchievementID.AchievementType.RideAsCheetahOnCheetah, 1);
		}
	}
}
