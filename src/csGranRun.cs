/*
 * Builds and maintains the track as a chain of tile cells, and drives the per-frame update of
 * player, coins and cells. Start warms the object pools and builds the first cells. After that,
 * CreateNewCellsIfNeeded tops up GameData.TileSpawnList from AGSegmentManager, recycles cells
 * behind the player and appends new cells for the queued tiles. The new cells then get models,
 * coins, obstacles and powerups through PoolingManager. m_cells, GameData.TileSpawnList and
 * GameData.PlayerCurrentCell are the shared state, and each rebuild path clears the queue before
 * refilling it. The class also moves the menu camera and reschedules native notifications when the
 * app pauses or regains focus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AVUI;
using System.IO;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml.Serialization;
using UnityEngine.SocialPlatforms;


////////////////////////////////////////////////////////////////////////////////////////
//	The main game manager class.
//	Mostly used to update the internal mechanics of the game.
////////////////////////////////////////////////////////////////////////////////////////
public class csGranRun : MonoBehaviour
{
	/// <summary>
	/// Inspector-set theme assets; only SkyboxMaterial is read, by CreateCells, which assigns it to
	/// RenderSettings.skybox.
	/// </summary>
	[System.Serializable]
	public class GranRunThemePack
	{
		public Material SkyboxMaterial;
	}

    /// <summary>
    /// Inspector-set powerup prefabs, looked up by GetPowerupGameObject; SheriffBadge is the prefab
    /// used for the CowboyBadge type.
    /// </summary>
    [System.Serializable]
    public class Powerups
    {
        public GameObject MagnetPrefab;
        public GameObject ScoreMultiplierPrefab;
        public GameObject MonthlyCollectable;
        public GameObject MysteryBox;
        public GameObject DoubleJump;
        public GameObject ChristmasPresent;
        public GameObject Pumpkin;
        public GameObject SheriffBadge;
    }

    /// <summary>
    /// Inspector-set obstacle prefabs. CreateMeshForObstacleType maps each AGObstacleType to one of
    /// these fields, and the six bus types go through GetRandomBus, which picks among the default,
    /// Blue, Yellow and Red sets below.
    /// </summary>
    [System.Serializable]
    public class GranRunObstacles
    {
        public GameObject SceneryBus;
        public GameObject SceneryBusMini;
        public GameObject SceneryBusBendy;
        public GameObject SceneryBusBendyDouble;
        public GameObject SceneryBusBendyTriple;
        public GameObject SceneryBusBendyQuad;
        public GameObject SceneryBusBendyFive;

        public GameObject SceneryBusBlue;
        public GameObject SceneryBusBendyBlue;
        public GameObject SceneryBusBendyDoubleBlue;
        public GameObject SceneryBusBendyTripleBlue;
        public GameObject SceneryBusBendyQuadBlue;
        public GameObject SceneryBusBendyFiveBlue;

        public GameObject SceneryBusRed;
        public GameObject SceneryBusBendyRed;
        public GameObject SceneryBusBendyDoubleRed;
        public GameObject SceneryBusBendyTripleRed;
        public GameObject SceneryBusBendyQuadRed;
        public GameObject SceneryBusBendyFiveRed;

        public GameObject SceneryBusYellow;
        public GameObject SceneryBusBendyYellow;
        public GameObject SceneryBusBendyDoubleYellow;
        public GameObject SceneryBusBendyTripleYellow;
        public GameObject SceneryBusBendyQuadYellow;
        public GameObject SceneryBusBendyFiveYellow;

        public GameObject ScenerySafeBus, ScenerySafeBusBlue, ScenerySafeBusRed, ScenerySafeBusYellow;
        public GameObject SceneryBollard;
        public GameObject SceneryPipe;
        public GameObject SceneryPipeLong;
        public GameObject SceneryPipeChock;
        public GameObject SceneryRamp;
        public GameObject SceneryRamp2;
        public GameObject SceneryRoadSign;
        public GameObject SceneryTaxi;
        public GameObject SceneryTrafficCalmingMid;
        public GameObject SceneryTrafficCalmingSide;
        public GameObject SceneryTrafficCalmingSideMirror;
        public GameObject SceneryFence;
        public GameObject SceneryFenceDuck;
        public GameObject SceneryFenceJump;
        public GameObject SpringPlatform;

        public GameObject GrindSection;
        public GameObject GrindSectionUp;
        public GameObject GrindSectionDown;
        public GameObject GrindSectionHigh;
        public GameObject GrindSectionLeftToRight;
        public GameObject GrindSectionRightToLeft;
        public GameObject GrindSectionLeftToRightHigh;
        public GameObject GrindSectionRightToLeftHigh;
        public GameObject ArrowDuck;
        public GameObject GrindSectionLeftToRightKerb;
        public GameObject GrindSectionRightToLeftKerb;
        public GameObject GrindSectionDownKerb;
        public GameObject GrindSectionHighKerb;
        public GameObject GrindSectionKerb;
        public GameObject GrindSectionUpKerb;

        public GameObject SceneryAmericanFootballer;
        public GameObject SceneryBanana;
        public GameObject SceneryBurger;
        public GameObject SceneryCoffeDead;
        public GameObject SceneryCoffeeWaving;
        public GameObject SceneryRoadWorks;
        public GameObject SceneryTrex;
        public GameObject SceneryFatMan;
    }

	/// <summary>
	/// Accumulates scaled frame time while playing and unpaused. CreatePowerups(cell) resets it to
	/// 0 on each timer-gated spawn and uses it both to force a spawn after 25 and to block one
	/// before 9.
	/// </summary>
	private float timeSincePowerupSpawned;


// Singleton-Like behavior:
	private static csGranRun _Instance;
	public static csGranRun Instance { get { return _Instance; } }

	
	
public GameObject m_StartTile;
	/// <summary>
	/// Cells in track order: index 0 is the oldest cell still kept and the last entry is the
	/// furthest ahead. CreateNextCell only appends, pruning removes from the front, and after a
	/// prune the player's cell is index 0.
	/// </summary>
	public List<stCell> m_cells = new List<stCell>();

	public GranRunThemePack HollywoodPack;
    public Powerups PowerupPrefabs;

	/// <summary>
	/// Pruning starts this many places behind the player's cell; with 1, every cell before the
	/// player's cell is removed.
	/// </summary>
	const int CELL_POS_BEFORE_REMOVE = 1;
    public GranRunObstacles Obstacles;

    /// <summary>
    /// Candidates for slots of type Random; GetRandomPowerupIndexFromArray picks one of these three
    /// with equal odds.
    /// </summary>
    private PowerUpType[] randomPowerupsForSpawn = new PowerUpType[] { PowerUpType.Magnet, PowerUpType.ScoreMultiplier, PowerUpType.DoubleJump };

	public GamePlayer m_GamePlayer;
	public GameCoinManager m_CoinManager;

	private CameraAttachment m_CameraTrail;

	private GameObject m_CutsceneTileAnimationObject;




	//--------------------------------------------------------------------------------------
	void Awake(){
		// Set in Awake so that other objects can already read Instance in their own Start; nothing
		// here clears it, so a later instance would overwrite it.
		_Instance = this;
	}

	//--------------------------------------------------------------------------------------
	void Start () {

        // Skipped when ProductData already reports purchases as initialised, so a repeated Start
        // does not set them up twice.
        if (!PluginInterface.ProductData.PurchasesInitialised)
        {
            PluginInterface.ProductData.InitialisePurchases();
        }

        string moto = "air.com.torriro.motox3m";
        // If the device reports the package named in moto as installed, character 18 is unlocked
        // through CharacterData.
        if (PluginInterface.NativeInstance.CheckAppInstallation(moto))
        {
            CharacterData.GetDataForID(18).Unlock(0);
        }


        // Seeds the spendable gem count from the saved total.
        GameData.GemsToSpend = PlayerData.Gems;

        // Tile and segment data are loaded here, ahead of CreateCells, whose call to
        // CreateNewCellsIfNeeded asks AGSegmentManager for segments to fill the tile queue.
        AVTileLoader.Load("ServerData_tiles");
        AVSegmentLoader.Load("ServerData_segments");

        // Puts one instance of each spawnable powerup into the pool before any tile needs one.
        CreatePowerups();

        DrawingSettings.DetectDimensions();

        Mission.LoadAll();
		Mission.UpdateCurrentMissionSet();

        SantaToken sToke = new SantaToken();
        

        // Coins are prepared before CreateCells, because building the first cells calls SpawnCoin
        // on m_CoinManager for each tile coin.
        m_CoinManager.CreateCoins(200);
		
		// The sub-theme must be Tutorial before CreateCells runs, because CreateCells skips
		// seeding the StraightEmpty tile for a tutorial start.
		if (!PlayerData.CompletedTutorial) {
			GameData.CurrentSubTheme = enCellSubTheme.Tutorial;
		}

		// Cleared before the first cells are built, so CreateCellModel gives Run cells straight
		// models rather than glider models.
		GameData.SpawnFlightTiles = false;
		GameData.SpawnFlightTiles2 = false;
		GameData.SpawnBoostTiles = false;

		CreateCells();

		// Reset after CreateCells, so any Hill_Down drops added while building the first batch are
		// not counted in tileOffsetY.
		GameData.tileOffsetY = 0.0f;

        Application.targetFrameRate = 60;

        NMenuManager.Manager.m_MissionComplete.SetBarExternal();

        PlayerData.NumTimesPlayed++;
        PluginInterface.GoogleAdsInstance.Create();

       // Ten rounds of eight bus types put 80 bus instances in the pool. Each round picks bus
       // colours at random, so the mix of colour variants pooled differs from launch to launch.
       for (int i = 0; i < 10; i++)
        {
            CreateBuses();
        }

        // Three rounds of the 32 types in CreateInitialObstacles pool 96 more obstacle instances.
        CreateInitialObstacles();
        CreateInitialObstacles();
        CreateInitialObstacles();

        StartCoroutine(CheckForConsent());

    }

    /// <summary>
    /// Waits one second of real time, unaffected by Time.timeScale, before looking at the consent
    /// state.
    /// </summary>
    IEnumerator CheckForConsent()
    {
        yield return new WaitForSecondsRealtime(1f);
        

        // Acts only once the location lookup has finished and the form has not been shown before.
        // An EU player is shown the form; anyone else is marked as shown without it. If the
        // location is still pending after the wait, this coroutine ends without doing anything and
        // does not try again.
        if (!PlayerData.ShownConsentForm && ConsentForm.locationRecieved)
        {
            if (PlayerData.IsInEU)
            {
                NMenuManager.Manager.DisplayConsentForm(false);
            } else
            {
                PlayerData.ShownConsentForm = true;
            }
        }
    }

    /// <summary>
    /// Warms the pool with one instance per listed type by creating it and passing it straight back
    /// to PoolingManager.Recycle. CoinMultiplier has no case in GetPowerupGameObject, so it yields
    /// null and is skipped. The warm-up matters because CreatePowerups(cell) places a mystery box
    /// or seasonal item only when PoolingManager.GetIsOneInPool returns true for its prefab.
    /// </summary>
    private void CreatePowerups()
    {
        GameObject powup = GetPowerupGameObject(PowerUpType.CoinMultiplier);
        if (powup != null)
        {
            PoolingManager.Recycle(PoolingManager.Create(powup, Vector3.zero, Quaternion.identity));
        }

        powup = GetPowerupGameObject(PowerUpType.DoubleJump);
        if (powup != null)
        {
            PoolingManager.Recycle(PoolingManager.Create(powup, Vector3.zero, Quaternion.identity));
        }

        powup = GetPowerupGameObject(PowerUpType.Magnet);
        if (powup != null)
        {
            PoolingManager.Recycle(PoolingManager.Create(powup, Vector3.zero, Quaternion.identity));
        }

        powup = GetPowerupGameObject(PowerUpType.ScoreMultiplier);
        if (powup != null)
        {
            PoolingManager.Recycle(PoolingManager.Create(powup, Vector3.zero, Quaternion.identity));
        }

        powup = GetPowerupGameObject(PowerUpType.MysteryBox);
        if (powup != null)
        {
            PoolingManager.Recycle(PoolingManager.Create(powup, Vector3.zero, Quaternion.identity));
        }

        powup = GetPowerupGameObject(PowerUpType.ChristmasPresent);
        if (powup != null)
        {
            PoolingManager.Recycle(PoolingManager.Create(powup, Vector3.zero, Quaternion.identity));
        }

        powup = GetPowerupGameObject(PowerUpType.Pumpkin);
        if (powup != null)
        {
            PoolingManager.Recycle(PoolingManager.Create(powup, Vector3.zero, Quaternion.identity));
        }

        powup = GetPowerupGameObject(PowerUpType.CowboyBadge);
        if (powup != null)
        {
            PoolingManager.Recycle(PoolingManager.Create(powup, Vector3.zero, Quaternion.identity));
        }
    }

    /// <summary>
    /// Creates one of each bus type and returns it to the pool at once; Start runs this ten times.
    /// </summary>
    private void CreateBuses()
    {
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.BUS));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.BUS_MINI));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.BENDY_BUS));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.BENDY_BUS_2));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.BENDY_BUS_2_TRIPLE));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.BENDY_BUS_2_QUAD));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.BENDY_BUS_2_FIVE));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.SAFE_BUS));
    }

    /// <summary>
    /// Creates and immediately recycles one instance of 32 obstacle types so that building cells
    /// can draw on pooled instances; Start runs this three times.
    /// </summary>
    private void CreateInitialObstacles()
    {
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.PIPE));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.PIPE_LONG));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.PIPE_CHOCK));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.SPRING_PLATFORM));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION_UP));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION_DOWN));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION_HIGH));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION_LEFT_RIGHT));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION_LEFT_RIGHT_HIGH));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION_RIGHT_LEFT));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION_RIGHT_LEFT_HIGH));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.RAMP));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.ROAD_SIGN));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.TAXI));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.TRAFFIC_CALM_MID));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.TRAFFIC_CALM_SIDE));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.TRAFFIC_CALM_SIDE_MIRROR));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.BANANA));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.COFFEE_DEAD));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.COFFEE_WAVING));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.ROAD_WORKS));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.FENCE));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.FENCE_DUCK));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.FENCE_JUMP));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.ARROW_DUCK));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION_LEFT_RIGHT_KERB));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION_RIGHT_LEFT_KERB));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION_DOWN_KERB));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION_HIGH_KERB));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION_KERB));
        PoolingManager.Recycle(CreateMeshForObstacleType(AGObstacleType.GRIND_SECTION_UP_KERB));
    }

    /// <summary>
    /// When fromCoroutine is false, the model is built right away. When it is true, the build is
    /// put off to the end of the current frame through CreateChar. fromMenu is passed on unchanged
    /// in both cases.
    /// </summary>
    public void CreateCharacter(bool fromCoroutine = false, bool fromMenu = false)
    {
        if (!fromCoroutine)
        {
            m_GamePlayer.CreateCharacterModel(fromMenu);
        } else
        {
            StartCoroutine(CreateChar(fromMenu));
        }
    }

    IEnumerator CreateChar(bool fromMenu)
    {
        yield return new WaitForEndOfFrame();
        m_GamePlayer.CreateCharacterModel(fromMenu);
    }

    public void StopObstacleSounds()
    {
        for (int i = 0; i < m_cells.Count; i++)
        {
            m_cells[i].StopSounds();
        }
    }

    /// <summary>
    /// Physics.CheckSphere with a tiny radius is a cheap test for any collider at pos; only if it
    /// finds one are the cells asked in turn. The result is the first transform returned, in
    /// m_cells order, or null when nothing is hit.
    /// </summary>
    public Transform CheckIfCollides(Vector3 pos)
    {
        if (Physics.CheckSphere(pos, 0.001f))
        {
            for (int i = 0; i < m_cells.Count; i++)
            {
                var t = m_cells[i].CheckIfCollideWithAnObstacle(pos);
                if (t && t != null)
                {
                    return t;
                }
            }
        }
        return null;
    }

    public void StopObstacleMovement()
    {
        for (int i = 0; i < m_cells.Count; i++)
        {
            m_cells[i].StopMovement();
        }
    }

    /// <summary>
    /// Mutes or unmutes every cell's obstacles and also the player's rocket sound.
    /// </summary>
    public void MuteObstacles(bool mute)
    {
        for (int i = 0; i < m_cells.Count; i++)
        {
            m_cells[i].Mute(mute);
        }

        m_GamePlayer.MuteRocket(mute);
    }

    /// <summary>
    /// Pauses or resumes obstacle audio without changing mute state.
    /// </summary>
    public void PauseObstacleAudio(bool paused)
    {
        for (int i = 0; i < m_cells.Count; i++)
        {
            m_cells[i].Pause(paused);
        }
    }

	//--------------------------------------------------------------------------------------
	void Update () {
        // Runs every frame, whatever the game state and whether or not the game is paused.
        AGSegmentManager.Update();

		// Shift+P clears testing mode and loads the Editor scene.
		if (REUtility.ShiftHeld() && Input.GetKeyDown(KeyCode.P))
		{
			REMain.IsInTestingMode = false;
			UnityEngine.SceneManagement.SceneManager.LoadScene("Editor");
		}


		if(GameData.GameState == GameState.Playing){
			//player
            m_CoinManager.OnUpdate();
            // The coin manager updates even while paused; the player, the cells, the trash dumper
            // and the powerup timer advance only when not paused.
            if (!GameData.IsPaused)
            {
                // Uses scaled Time.deltaTime, so the powerup timer also stands still when the time
                // scale is 0.
                timeSincePowerupSpawned += Time.deltaTime;
                m_GamePlayer.OnUpdate();

                for (int cellCount = 0; cellCount < m_cells.Count; cellCount++)
                {
                    m_cells[cellCount].OnUpdate();
                }

                AGTrashDumperManager.OnUpdate();
            }

            // Called on every playing frame, paused or not. Without ForceCreate it only prunes and
            // appends once the player has moved past index 0 and PlayerTimer exceeds 0.5.
            CreateNewCellsIfNeeded(false);
		}


		// Comma and period change TestingSpeed at 0.2 per second, kept within 0.4 to 0.8. Example:
		// holding period from 0.4 reaches the 0.8 cap after two seconds.
		if (Input.GetKey(KeyCode.Comma))
		{
			REMain.TestingSpeed -= (0.2f * Time.deltaTime);
			REMain.TestingSpeed = Mathf.Max(REMain.TestingSpeed, 0.4f);
		}
		if (Input.GetKey(KeyCode.Period))
		{
			REMain.TestingSpeed += (0.2f * Time.deltaTime);
			REMain.TestingSpeed = Mathf.Min(REMain.TestingSpeed, 0.8f);
		}
        
    }

    public void ApplyCameraTransform(CutsceneCameraTransform trans)
    {
        // Eased move to the given pose over 0.5.
        ApplyCameraTransform(trans, 0.5f);
    }

    /// <summary>
    /// Without the coroutine the camera jumps at once. With it, the jump is applied after
    /// WaitForEndOfFrame, that is, after this frame has rendered, so the new pose first shows on
    /// the next frame.
    /// </summary>
    public void ApplyInstantCameraTransform(CutsceneCameraTransform trans, bool useCoroutine = true)
    {
        if (!useCoroutine)
        {
            Camera.main.gameObject.transform.position = trans.CamPosition;
            Camera.main.gameObject.transform.rotation = Quaternion.Euler(trans.CamRotation);
        }
        else
        {
            StartCoroutine(LateCameraMove(trans));
        }
    }

    private IEnumerator LateCameraMove(CutsceneCameraTransform trans)
    {
        yield return new WaitForEndOfFrame();
        Camera.main.gameObject.transform.position = trans.CamPosition;
        Camera.main.gameObject.transform.rotation = Quaternion.Euler(trans.CamRotation);
    }

    /// <summary>
    /// Starts position and rotation tweens on the main camera over the given time, both eased out.
    /// CamRotation is read as Euler angles in degrees.
    /// </summary>
    public void ApplyCameraTransform(CutsceneCameraTransform trans, float time)
    {
        TweenPosition tPos = TweenPosition.Begin(Camera.main.gameObject, time, trans.CamPosition);
        tPos.method = UITweener.Method.EaseOut;

        TweenRotation tRot = TweenRotation.Begin(Camera.main.gameObject, time, Quaternion.Euler(trans.CamRotation));
        tRot.method = UITweener.Method.EaseOut;
    }

	/// <summary>
	/// Builds the starting world: the NewYork theme and its environment, the start cell at the
	/// origin facing North, the skybox, and the first run of queued cells.
	/// </summary>
	private void CreateCells(){
		//theme
		GameData.CurrentTheme = enCellTheme.NewYork;
		// Restarts the theme timer at 30 on each rebuild.
		GameData.ThemeChangeTimer = 30.0f;
		BMXEnvironmentManager.Instance.LoadEnvironment(GameData.CurrentTheme);

		//start ramp
		stCell newCell = new stCell(Vector3.zero, enCellDir.North, enCellType.StartTile, null);
		newCell.CellPosition.y = 0.0f;
		// The start cell has no TileDefinition. It is index 0 when CreateNewCellsIfNeeded runs, so
		// only InitializeTile reaches it, and that path null-checks the definition for coins and
		// powerups; CreateObstacles never sees it.
		m_cells.Add(newCell);

		//set skybox
		RenderSettings.skybox = HollywoodPack.SkyboxMaterial;

		//create simple initial world
		if (GameData.CurrentSubTheme != enCellSubTheme.Tutorial)
		{
			// A normal start begins with one empty straight tile; the tutorial start leaves the
			// queue to AGSegmentManager.
			GameData.TileSpawnList.Add(AVTile.StraightEmpty);
		}
		

		// Forced, because the player has not moved off the start cell yet and the unforced
		// condition would not be met.
		CreateNewCellsIfNeeded(true);
	}
	/// <summary>
	/// Rebuilds the track around the origin for a resurrection. All cells are released first, then
	/// a single Run cell is placed at the origin and the queue is seeded with one StraightEmpty
	/// tile.
	/// </summary>
	public void CreateResurrectionCells(){
		DestroyAllCells();
		GameData.TileSpawnList.Clear();

		//create simple initial world
		stCell newCell = new stCell(Vector3.zero, enCellDir.North, enCellType.Run, null);
		// Reads the theme from the player's old cell, which DestroyAllCells has already released
		// but which is still referenced by GameData.PlayerCurrentCell.
		newCell.CellTheme = GameData.PlayerCurrentCell.CellTheme;
		newCell.CellPosition.y = 0.0f;
		m_cells.Add(newCell);
		GameData.TileSpawnList.Add(AVTile.StraightEmpty);

		CreateNewCellsIfNeeded(true);

		// The player is moved onto the new origin cell, replacing the reference to the released
		// one.
		GameData.PlayerCurrentCell = m_cells[0];
	}

	private void CreateNewCellsIfNeeded(bool ForceCreate)
	{
		// Tops up the tile queue while both the queue and m_cells hold six or fewer entries. The
		// counter caps this at 100 attempts, so the loop ends even if a call adds nothing. Once
		// m_cells has more than six cells, no tiles are requested at all.
		for (int safetyNetTimes = 0; GameData.TileSpawnList.Count <= 6 && m_cells.Count <= 6 && safetyNetTimes < 100; safetyNetTimes++)
		{
            // During DeathRocket only empty straight tiles are queued, not segments.
            if(m_GamePlayer.currentPlayerState == PlayerState.DeathRocket)
            {
                GameData.TileSpawnList.Add(AVTile.StraightEmpty);
            } else
            {
                AGSegmentManager.AddSegments(1);
            }
		}

        // Reads as (player index of at least 1 and PlayerTimer above 0.5) or ForceCreate, since &&
        // binds tighter than ||.
        if (m_cells.IndexOf(GameData.PlayerCurrentCell) >= 1 && BaseGamePlayer.Instance.PlayerTimer > 0.5f || ForceCreate)
        {
            if (!ForceCreate)
            {
                // Walks backwards from the cell just behind the player down to index 0, so
                // RemoveAt never shifts an index that is still to be visited. Example: player at
                // index 3, so cells 2, 1 and 0 are recycled and removed, and the player's cell
                // becomes index 0.
                for (int cellCount = m_cells.IndexOf(GameData.PlayerCurrentCell) - CELL_POS_BEFORE_REMOVE; cellCount >= 0; cellCount--)
                {
                    if (GameData.PlayerCurrentCell != m_cells[cellCount])
                    {
                        RecycleCell(m_cells[cellCount]);
                        m_cells.RemoveAt(cellCount);
                    }
                }
            }


            // Remembers where the new cells will start, so that only they get obstacles below.
            int previousCellCount = m_cells.Count;

            // Appends a cell for each queued tile after the current last cell; CreateNextCell
            // recurses until the queue is empty or a branching cell stops it.
            CreateNextCell(m_cells[m_cells.Count - 1], previousCellCount);

            // Only the first six cells get models, coins and powerups. Later cells wait until
            // pruning brings them into that window, and the per-cell flags stop any cell from
            // being built twice.
            for (int cellCount = 0; cellCount < 6 && cellCount < m_cells.Count; cellCount++)
            {
                InitializeTile(m_cells[cellCount]);
            }

            // Obstacles are added for every cell appended in this call, including cells beyond the
            // six-cell window whose models are not built yet.
            for (int cellCount = previousCellCount; cellCount < m_cells.Count; cellCount++)
            {
                InitializeTileObstacles(m_cells[cellCount]);
            }


        }
		
	}

    /// <summary>
    /// Builds the model, coins and powerups of a cell once.
    /// </summary>
    private void InitializeTile(stCell cell)
    {
        if (!cell.HasInitialized)
        {
            // The flag is set before the model is built because CreateCellModel can call
            // ClearUninitilized. That call removes uninitialised cells and re-enters
            // CreateNewCellsIfNeeded, which calls InitializeTile again. With the flag already set,
            // the cell being built survives the clear and is not built a second time.
            cell.HasInitialized = true;
            CreateCellModel(cell);
            CreateCoins(cell);
            InitializeTilePowerups(cell);
        }
    }

    /// <summary>
    /// Adds a cell's obstacles once; the flag is set only after CreateObstacles returns.
    /// </summary>
    private void InitializeTileObstacles(stCell cell)
    {
        if (!cell.HasInitializedObstacles)
        {
            CreateObstacles(cell);
            cell.HasInitializedObstacles = true;
        }
    }

    /// <summary>
    /// Places a cell's powerups once; the flag is set only after the placement pass.
    /// </summary>
    private void InitializeTilePowerups(stCell cell)
    {
        if (!cell.HasInitializedPowerups)
        {
            CreatePowerups(cell);
            cell.HasInitializedPowerups = true;
        }
    }

	/// <summary>
	/// Appends one cell for the front tile of GameData.TileSpawnList after previous, links the two,
	/// and recurses from the new cell. It returns true when at least this first cell was added.
	/// </summary>
	private bool CreateNextCell(stCell previous, int cellCount)
	{
		// A cell with a secondary direction that has not been visited ends the chain. Nothing is
		// appended after it and false is returned, so the queued tiles stay in
		// GameData.TileSpawnList for a later call.
		if(!previous.Visited && previous.CellDirectionSecondary != enCellDir.None)
		{
			return false;
		}

		AVTile nextTile = AVTile.StraightEmpty;



        if (GameData.TileSpawnList.Count > 0)
        {
            nextTile = GameData.TileSpawnList[0];
            // The front entry is dequeued, so tiles become cells in the order they were queued.
            GameData.TileSpawnList.RemoveAt(0);



            Vector3 newPos = previous.CellPosition;

            

            // Each cell sits 39.99 units from the previous one along the previous cell's
            // direction. Example: a previous cell at (0,0,0) facing East gives (39.99,0,0); facing
            // North it gives (0,0,39.99).
            switch (previous.CellDirection)
            {
                case enCellDir.North:
                    {
                        newPos.z += 39.99f;
                    }
                    break;
                case enCellDir.East:
                    {
                        newPos.x += 39.99f;
                    }
                    break;
                case enCellDir.West:
                    {
                        newPos.x -= 39.99f;
                    }
                    break;
                case enCellDir.South:
                    {
                        newPos.z -= 39.99f;
                    }
                    break;
            }


            if(previous != null)
            {
                switch (previous.CellType)
                {
                    case enCellType.StartTile:
                        {
                            newPos.y = newPos.y;
                        }
                        break;
                    case enCellType.Run:
                        {
                            newPos.y = newPos.y;
                        }
                        break;
                    // After a Hill_Down cell the next cell starts 10 units lower, and
                    // GameData.tileOffsetY records the total drop. Example: two Hill_Down cells in
                    // a row put the third cell at y = -20 and leave tileOffsetY at -20. During
                    // DeathRocket the height stays the same.
                    case enCellType.Hill_Down:
                        {
                            if(m_GamePlayer.currentPlayerState != PlayerState.DeathRocket)
                            {
                                newPos.y += -10.0f;
                                GameData.tileOffsetY += -10.0f;
                            } else
                            {
                                newPos.y = newPos.y;
                            }
                        }
                        break;
                    case enCellType.Mega_Ramp_Start:
                        {
                            newPos.y = newPos.y;
                        }
                        break;
                }
            }






            // The constructor is given North, then CellDirection is overwritten with the previous
            // cell's direction, so every cell this method appends keeps the heading of the cell it
            // follows.
            stCell newCell = new stCell(newPos, enCellDir.North, nextTile.Type, previous);


            newCell.TileDefinition = nextTile;
            newCell.CellTheme = GameData.CurrentTheme;
            newCell.CellDirection = previous.CellDirection;
            newCell.Previous = previous;


            // Links the two cells both ways on the side that matches the heading. For North,
            // previous.NeighbourN is the new cell and new.NeighbourS is the previous cell.
            // IsStraightCell and GetCornerCellRotation read these neighbour fields.
            if (previous.CellDirection == enCellDir.North) { previous.NeighbourN = newCell; newCell.NeighbourS = previous; }
            if (previous.CellDirection == enCellDir.South) { previous.NeighbourS = newCell; newCell.NeighbourN = previous; }
            if (previous.CellDirection == enCellDir.East) { previous.NeighbourE = newCell; newCell.NeighbourW = previous; }
            if (previous.CellDirection == enCellDir.West) { previous.NeighbourW = newCell; newCell.NeighbourE = previous; }

            m_cells.Add(newCell);



            // Recursion goes on until the queue is empty or a branching cell is reached, so its
            // depth equals the number of tiles consumed in this call.
            CreateNextCell(newCell, cellCount + 1);

            return true;
        }
		return false;
	}

	/// <summary>
	/// Full rebuild: releases every cell, then builds the starting world again through CreateCells.
	/// </summary>
	public void RecreateCells(){
		DestroyAllCells();
		CreateCells();
	}

	/// <summary>
	/// Drops the queued tiles and every cell that has no model yet, except the player's cell, then
	/// refills under the current settings. CreateCellModel calls this right after it changes the
	/// sub-theme or sets SpawnFlightTiles, so tiles queued under the old state are replaced.
	/// </summary>
	public void ClearUninitilized(){
		GameData.TileSpawnList.Clear();


        AGTrashDumperManager.Release();

        //destroy cells
        for (int cellCount = m_cells.Count - 1; cellCount >= 0; cellCount--)
		{
            // Built cells stay, and so does the cell whose model is being made when this runs from
            // CreateCellModel, because InitializeTile sets HasInitialized before building.
            if (GameData.PlayerCurrentCell != m_cells[cellCount] && !m_cells[cellCount].HasInitialized)
            {
                RecycleCell(m_cells[cellCount]);
                m_cells.RemoveAt(cellCount);
            }
		}

		GameData.TileSpawnList.Clear();
		CreateNewCellsIfNeeded(true);
	}


	/// <summary>
	/// Keeps only the player's cell, clears the flight and boost flags, and starts again from one
	/// StraightEmpty tile. Unlike ClearUninitilized, it also recycles cells that already have
	/// models.
	/// </summary>
	public void DestroyAndCreate(){



		GameData.SpawnFlightTiles = false;
		GameData.SpawnFlightTiles2 = false;
		GameData.SpawnBoostTiles = false;



		GameData.TileSpawnList.Clear();

        AGTrashDumperManager.Release();

        //destroy cells
        for (int cellCount = m_cells.Count - 1; cellCount >= 0; cellCount--)
		{
            if (GameData.PlayerCurrentCell != m_cells[cellCount])
            {
                RecycleCell(m_cells[cellCount]);
                m_cells.RemoveAt(cellCount);
            }
		}
    

		GameData.TileSpawnList.Clear();
		GameData.TileSpawnList.Add(AVTile.StraightEmpty);
		CreateNewCellsIfNeeded(true);
	}

	/// <summary>
	/// Lets each cell remove its own obstacles near the player, from the last cell to the first.
	/// </summary>
	public void RemoveNearbyObstacles()
	{
		for (int cellCount = m_cells.Count - 1; cellCount >= 0; cellCount--)
		{
			m_cells[cellCount].RemoveObstaclesIfNear();
		}
	}

	/// <summary>
	/// Releases every cell, the player's included, and leaves m_cells as a new empty list.
	/// GameData.PlayerCurrentCell still refers to the released cell until a caller sets it again.
	/// </summary>
	private void DestroyAllCells(){
		GameData.TileSpawnList.Clear();

        AGTrashDumperManager.Release();

		for (int cellCount = m_cells.Count - 1; cellCount >= 0; cellCount--)
		{
            RecycleCell(m_cells[cellCount]);
            m_cells.RemoveAt(cellCount);
		}

        m_cells.Clear();
		m_cells = new List<stCell>();
	}

    private void RecycleCell(stCell cell)
    {
        cell.Release();
    }

	/// <summary>
	/// Builds each obstacle listed in the tile definition, wraps it in an AGObstacle tied to the
	/// cell, and spawns that obstacle's coins. Only cells appended by CreateNextCell reach here,
	/// and those always have TileDefinition set.
	/// </summary>
	private void CreateObstacles(stCell cell){




		if(cell.TileDefinition.Obstacles != null){
			foreach (AGObstacleDefinition ob in cell.TileDefinition.Obstacles) {
				AGObstacle newOb = new AGObstacle (CreateMeshForObstacleType (ob.Type), ob, cell);

				cell.m_ObstacleList.Add (newOb);

				// Obstacle coins go through the SpawnCoin overload that takes the obstacle's
				// GameObject as parent. The location is passed as given, with no CellPosition
				// added, unlike tile coins in CreateCoins.
				for(int cCount = 0; cCount < ob.CoinLocations.Length; cCount++){
					CreateCoinsFromObstacle(cell, newOb.m_CachedTransform.gameObject, ob.CoinLocations[cCount]);
				}
			}
		}
	}

	/// <summary>
	/// Spawns the tile's fixed coins and its generated coin curves and records them in
	/// cell.m_Coins. Cells with no definition, such as the start and resurrection cells, get none.
	/// </summary>
	private void CreateCoins(stCell cell){
		if(cell != null && cell.TileDefinition != null && cell.TileDefinition.CoinLocations != null){
			foreach(Vector3 coinPos in cell.TileDefinition.CoinLocations){
				// Coin locations are relative to the cell. Example: a location of (2,0,10) on a
				// cell at (0,-10,39.99) spawns the coin at (2,-10,49.99).
				cell.m_Coins.Add(m_CoinManager.SpawnCoin(coinPos + cell.CellPosition));
			}


			for(int curveCount = 0; curveCount < cell.TileDefinition.CoinCurves.Length; curveCount ++){
				// The speed argument is PlayerUpdateTimeMultiplier × (PlayerRunSpeed ÷ boostMult)
				// × 25, and boostMult is also passed on by itself. Example: multiplier 1, run
				// speed 0.6, boostMult 1.5 gives 1 × 0.4 × 25 = 10. The speed is taken when the
				// cell is initialised, not when the player reaches it.
				CoinCurveGenerator.GenerateCurve(cell.CellPosition + (cell.TileDefinition.CoinCurves[curveCount].Position), m_GamePlayer.PlayerUpdateTimeMultiplier * (GameData.PlayerRunSpeed / m_GamePlayer.boostMult) * 25.0f, cell, m_CoinManager, cell.TileDefinition.CoinCurves[curveCount].MinCoins, cell.TileDefinition.CoinCurves[curveCount].MaxCoins, cell.TileDefinition.CoinCurves[curveCount].JumpType, cell.TileDefinition.CoinCurves[curveCount].FromCenter, m_GamePlayer.boostMult);
			}
		}
	}

	private void CreateCoinsFromObstacle(stCell cell, GameObject parentObject, Vector3 pos){
		cell.m_Coins.Add(m_CoinManager.SpawnCoin(pos, parentObject));
	}

    /// <summary>
    /// Returns one of four colour variants of a bus type with equal odds: 0 default, 1 Blue, 2
    /// Yellow, 3 Red. Any other type, BUS_MINI included, returns null.
    /// </summary>
    public GameObject GetRandomBus(AGObstacleType type)
    {
        // Random.Range with int arguments leaves out the upper bound, so ind is 0 to 3.
        int ind = UnityEngine.Random.Range(0, 4);

        switch (type)
        {
            case AGObstacleType.BUS:
                {
                    switch (ind)
                    {
                        case 0: return Obstacles.SceneryBus;
                        case 1: return Obstacles.SceneryBusBlue;
                        case 2: return Obstacles.SceneryBusYellow;
                        case 3: return Obstacles.SceneryBusRed;
                    }
                } break;

            case AGObstacleType.BENDY_BUS:
                {
                    switch (ind)
                    {
                        case 0: return Obstacles.SceneryBusBendy;
                        case 1: return Obstacles.SceneryBusBendyBlue;
                        case 2: return Obstacles.SceneryBusBendyYellow;
                        case 3: return Obstacles.SceneryBusBendyRed;
                    }
                } break;

            case AGObstacleType.BENDY_BUS_2:
                {
                    switch (ind)
                    {
                        case 0: return Obstacles.SceneryBusBendyDouble;
                        case 1: return Obstacles.SceneryBusBendyDoubleBlue;
                        case 2: return Obstacles.SceneryBusBendyDoubleYellow;
                        case 3: return Obstacles.SceneryBusBendyDoubleRed;
                    }
                } break;

            case AGObstacleType.BENDY_BUS_2_TRIPLE:
                {
                    switch (ind)
                    {
                        case 0: return Obstacles.SceneryBusBendyTriple;
                        case 1: return Obstacles.SceneryBusBendyTripleBlue;
                        case 2: return Obstacles.SceneryBusBendyTripleYellow;
                        case 3: return Obstacles.SceneryBusBendyTripleRed;
                    }
                } break;

            case AGObstacleType.BENDY_BUS_2_QUAD:
                {
                    switch (ind)
                    {
                        case 0: return Obstacles.SceneryBusBendyQuad;
                        case 1: return Obstacles.SceneryBusBendyQuadBlue;
                        case 2: return Obstacles.SceneryBusBendyQuadYellow;
                        case 3: return Obstacles.SceneryBusBendyQuadRed;
                    }
                } break;

            case AGObstacleType.BENDY_BUS_2_FIVE:
                {
                    switch (ind)
                    {
                        case 0: return Obstacles.SceneryBusBendyFive;
                        case 1: return Obstacles.SceneryBusBendyFiveBlue;
                        case 2: return Obstacles.SceneryBusBendyFiveYellow;
                        case 3: return Obstacles.SceneryBusBendyFiveRed;
                    }
                } break;

            case AGObstacleType.SAFE_BUS:
                {
                    switch (ind)
                    {
                        case 0: return Obstacles.ScenerySafeBus;
                        case 1: return Obstacles.ScenerySafeBusBlue;
                        case 2: return Obstacles.ScenerySafeBusYellow;
                        case 3: return Obstacles.ScenerySafeBusRed;
                    }
                }
                break;
        }



        return null;
    }


	/// <summary>
	/// Maps an obstacle type to a new pooled instance of its prefab; bus types get a random colour
	/// on each call. Types with no case return null.
	/// </summary>
	private AVManagedGameObject CreateMeshForObstacleType(AGObstacleType type){

        switch (type)
        {
            case AGObstacleType.BUS:
                {
                    return PoolingManager.Create(GetRandomBus(type));
                }

            case AGObstacleType.BUS_MINI:
                {
                    return PoolingManager.Create(Obstacles.SceneryBusMini);
                }

            case AGObstacleType.BENDY_BUS:
                {
                    return PoolingManager.Create(GetRandomBus(type));
                }

            case AGObstacleType.BENDY_BUS_2:
                {
                    return PoolingManager.Create(GetRandomBus(type));
                }

            case AGObstacleType.BENDY_BUS_2_TRIPLE:
                {
                    return PoolingManager.Create(GetRandomBus(type));
                }

            case AGObstacleType.BENDY_BUS_2_QUAD:
                {
                    return PoolingManager.Create(GetRandomBus(type));
                }

            case AGObstacleType.BENDY_BUS_2_FIVE:
                {
                    return PoolingManager.Create(GetRandomBus(type));
                }

            case AGObstacleType.SAFE_BUS:
                {
                    return PoolingManager.Create(GetRandomBus(type));
                }

            case AGObstacleType.BOLLARD:
                {
                    return PoolingManager.Create(Obstacles.SceneryBollard);
                }

            case AGObstacleType.PIPE:
                {
                    return PoolingManager.Create(Obstacles.SceneryPipe);
                }

            case AGObstacleType.PIPE_LONG:
                {
                    return PoolingManager.Create(Obstacles.SceneryPipeLong);
                }

            case AGObstacleType.PIPE_CHOCK:
                {
                    return PoolingManager.Create(Obstacles.SceneryPipeChock);
                }

            case AGObstacleType.RAMP:
                {
                    return PoolingManager.Create(Obstacles.SceneryRamp);
                }

            case AGObstacleType.SPRING_PLATFORM:
                {
                    return PoolingManager.Create(Obstacles.SpringPlatform);
                }

			case AGObstacleType.GRIND_SECTION:
			{
				return PoolingManager.Create (Obstacles.GrindSection);
			}

			case AGObstacleType.GRIND_SECTION_HIGH:
			{
				return PoolingManager.Create (Obstacles.GrindSectionHigh);
			}

			case AGObstacleType.GRIND_SECTION_UP:
			{
				return PoolingManager.Create (Obstacles.GrindSectionUp);
			}

			case AGObstacleType.GRIND_SECTION_DOWN:
			{
				return PoolingManager.Create (Obstacles.GrindSectionDown);
			}

			case AGObstacleType.GRIND_SECTION_LEFT_RIGHT:
			{
				return PoolingManager.Create (Obstacles.GrindSectionLeftToRight);
			}

			case AGObstacleType.GRIND_SECTION_RIGHT_LEFT:
			{
				return PoolingManager.Create (Obstacles.GrindSectionRightToLeft);
			}

			case AGObstacleType.GRIND_SECTION_LEFT_RIGHT_HIGH:
			{
				return PoolingManager.Create (Obstacles.GrindSectionLeftToRightHigh);
			}

			case AGObstacleType.GRIND_SECTION_RIGHT_LEFT_HIGH:
			{
				return PoolingManager.Create (Obstacles.GrindSectionRightToLeftHigh);
			}

            case AGObstacleType.ROAD_SIGN:
                {
                    return PoolingManager.Create(Obstacles.SceneryRoadSign);
                }

            case AGObstacleType.TAXI:
                {
                    return PoolingManager.Create(Obstacles.SceneryTaxi);
                }

            case AGObstacleType.TRAFFIC_CALM_MID:
                {
                    return PoolingManager.Create(Obstacles.SceneryTrafficCalmingMid);
                }

            case AGObstacleType.TRAFFIC_CALM_SIDE:
                {
                    return PoolingManager.Create(Obstacles.SceneryTrafficCalmingSide);
                }

            case AGObstacleType.TRAFFIC_CALM_SIDE_MIRROR:
                {
                    return PoolingManager.Create(Obstacles.SceneryTrafficCalmingSideMirror);
                }

            case AGObstacleType.AMERICAN_FOOTBALLER:
                {
                    return PoolingManager.Create(Obstacles.SceneryAmericanFootballer);
                }

            case AGObstacleType.BANANA:
                {
                    return PoolingManager.Create(Obstacles.SceneryBanana);
                }

            case AGObstacleType.BURGER:
                {
                    return PoolingManager.Create(Obstacles.SceneryBurger);
                }

            case AGObstacleType.COFFEE_DEAD:
                {
                    return PoolingManager.Create(Obstacles.SceneryCoffeDead);
                }

            case AGObstacleType.COFFEE_WAVING:
                {
                    return PoolingManager.Create(Obstacles.SceneryCoffeeWaving);
                }

            case AGObstacleType.ROAD_WORKS:
                {
                    return PoolingManager.Create(Obstacles.SceneryRoadWorks);
                }

            case AGObstacleType.TREX:
                {
                    return PoolingManager.Create(Obstacles.SceneryTrex);
                }

            case AGObstacleType.FAT_MAN:
                {
                    return PoolingManager.Create(Obstacles.SceneryFatMan);
                }

            case AGObstacleType.FENCE:
                {
                    return PoolingManager.Create(Obstacles.SceneryFence);
                }

            case AGObstacleType.FENCE_JUMP:
                {
                    return PoolingManager.Create(Obstacles.SceneryFenceJump);
                }

            case AGObstacleType.FENCE_DUCK:
                {
                    return PoolingManager.Create(Obstacles.SceneryFenceDuck);
                }

            case AGObstacleType.ARROW_DUCK:
                {
                    return PoolingManager.Create(Obstacles.ArrowDuck);
                }

            case AGObstacleType.GRIND_SECTION_LEFT_RIGHT_KERB:
                {
                    return PoolingManager.Create(Obstacles.GrindSectionLeftToRightKerb);
                }

            case AGObstacleType.GRIND_SECTION_RIGHT_LEFT_KERB:
                {
                    return PoolingManager.Create(Obstacles.GrindSectionRightToLeftKerb);
                }

            case AGObstacleType.GRIND_SECTION_DOWN_KERB:
                {
                    return PoolingManager.Create(Obstacles.GrindSectionDownKerb);
                }

            case AGObstacleType.GRIND_SECTION_HIGH_KERB:
                {
                    return PoolingManager.Create(Obstacles.GrindSectionHighKerb);
                }

            case AGObstacleType.GRIND_SECTION_KERB:
                {
                    return PoolingManager.Create(Obstacles.GrindSectionKerb);
                }

            case AGObstacleType.GRIND_SECTION_UP_KERB:
                {
                    return PoolingManager.Create(Obstacles.GrindSectionUpKerb);
                }

            default: return null;
        }








	}
		
	/// <summary>
	/// Starts a run on cells that already exist; it builds no cells itself. RunAgain calls
	/// CreateCells before it, and EndGame leaves fresh cells in place.
	/// </summary>
	public void StartNewGame(){

		GameData.JustRun = true;
        
		GameData.ShowMainInter = true;
		if (PlayerData.CompletedTutorial)
        {
            // Default rather than City; CreateCellModel treats Default the same as City when a
            // tunnel, park gate or underpass switches the sub-theme.
            GameData.CurrentSubTheme = enCellSubTheme.Default;
        } else
        {
            string character = string.Empty;
            // The analytics label depends only on whether CharacterSelected is 0; every other
            // selection logs the second name.
            if(PlayerData.CharacterSelected == 0) { character = "MAX"; } else { character = "AMY"; }

            PluginInterface.GoogleAnalyticsInstance.LogEvent("Tutorial", "Started", character, 1);

            GameData.CurrentSubTheme = enCellSubTheme.Tutorial;
        }
        PlayerData.RunsDone++;

        MenuPlay.PowerupFill.Reset();
        NMenuManager.Manager.ResetPlay();

		CreatePlayer();
        


		// GameState becomes Playing only after the player is created, since Update calls
		// m_GamePlayer.OnUpdate in that state.
		GameData.GameState = GameState.Playing;
        GameAudioController.PlayMainMusic();

		Mission.UpdateCurrentMissionSet();
        NMenuManager.Manager.m_MissionComplete.SetBarExternal();
        
        NMenuManager.Manager.HideDeathRocketTilt();
    }

	/// <summary>
	/// Resets the per-run counters and spawn flags, rebuilds the world and starts play. ResetData
	/// runs before CreateCells so that the sub-theme it sets decides whether a StraightEmpty tile
	/// is seeded; StartNewGame then changes City to Default.
	/// </summary>
	public void RunAgain(){
        GameData.PresentsThisRun = 0;
        GameData.PumpkinsThisRum = 0;
        GameData.BadgeThisRun = 0;
        GameData.WeeklyTokenThisRun = 0;
        GameData.GotMysteryBoxThisRun = false;
        GameData.MysteryBoxChance = 0.0f;

        GameData.SpawnBoostTiles = false;
        GameData.SpawnFlightTiles = false;
        GameData.SpawnFlightTiles2 = false;
		
		DestroyAllCells();
		ResetData();
		CreateCells();
		StartNewGame();
	}

	/// <summary>
	/// Unloads the current theme's environment. CreateCells then loads the NewYork environment
	/// again and builds fresh cells for the menu. GameState is not changed here.
	/// </summary>
	public void EndGame(){
        
		DestroyAllCells();
		BMXEnvironmentManager.Instance.UnloadEnvironment(GameData.CurrentTheme);
		ResetData();
		CreateCells();
		GameAudioController.PlayAmbientStreet();
	}

	/// <summary>
	/// Clears segment state, sets the sub-theme to City or Tutorial depending on tutorial
	/// completion, and zeroes the run distance.
	/// </summary>
	private void ResetData(){
		AGSegmentManager.ResetData ();
		if (PlayerData.CompletedTutorial)
        {
            GameData.CurrentSubTheme = enCellSubTheme.City;
        } else
        {
            GameData.CurrentSubTheme = enCellSubTheme.Tutorial;
        }
		
			GameData.DistanceThisRun = 0;
	}
		
	/// <summary>
	/// Converts fractions of the screen into pixels. Example: (0.5, 0.25, 0.5, 0.5) on a 1920×1080
	/// screen gives x 960, y 270, width 960, height 540.
	/// </summary>
	public static Rect screenRect(float tx, float ty, float tw, float th)
	{
		float x = tx * Screen.width;
		float y = ty * Screen.height;
		float w = tw * Screen.width;
		float h = th * Screen.height;
		return new Rect(x, y, w, h);
	}

	//--------------------------------------------------------------------------------------
	private void CreatePlayer(){
		m_GamePlayer.CreatePlayer();
	}

	/// <summary>
	/// Decides for each powerup slot of a tile whether to spawn something, and what.
	/// DailyTaskLetter slots follow their own chain and ignore the powerup timer; all other slots
	/// share the timeSincePowerupSpawned gate. Each spawned object is a pooled instance placed at
	/// the slot position plus CellPosition and recorded in cell.PowerUps.
	/// </summary>
	private void CreatePowerups(stCell cell){



        if(cell != null && cell.TileDefinition != null && cell.TileDefinition.Powerups != null){
			foreach (AVPowerupDefinition pup in cell.TileDefinition.Powerups) {

                bool addPup = false;
                PowerUpType slotType = pup.Type;

                // A DailyTaskLetter slot is reused. If no word is available, it can become a
                // mystery box, and once a mystery box has been taken this run it can become a
                // seasonal item. The slot's Type field is overwritten for this spawn only and
                // put back after it, so the tile definition stays a letter slot.
                if(pup.Type == PowerUpType.DailyTaskLetter)
                {
                    // One roll from 0 to 99 serves every test in the letter chain.
                    int chance = UnityEngine.Random.Range(0, 100);

                    Debug.Log("DAILY TASK POWERUP DEFINITION");

                    if(DailyTaskManager.Manager.WordAvailable)
                    {
                        // With UseGlobalChance the threshold is 100, which every roll passes.
                        // Otherwise the roll must be at most Chance, so a Chance of 30 passes 31
                        // rolls out of 100.
                        if(chance <= (pup.UseGlobalChance ? 100f : pup.Chance))
                        {
                            addPup = true;
                        }
                    } else if(!GameData.GotMysteryBoxThisRun)
                    {
                        Debug.Log("SPAWN MYSTERY BOX");

                        // Mystery box: needs timeRunning of at least 25 and a roll below 25, a 25%
                        // chance per slot once that time is reached.
                        if(m_GamePlayer.timeRunning >= 25f && chance < 25)
                        {
                            addPup = true;
                            pup.Type = PowerUpType.MysteryBox;
                        }
                        
                    }
                    else
                    {
                        // Seasonal items are tried in the order present, pumpkin, badge, and the
                        // first whose conditions hold wins. Each needs its event flag, its token
                        // able to receive, fewer than 4 of that item this run, the related
                        // character still locked, a time-since value of at least 120, and a
                        // passing roll.
                        if (GameData.ChristmasTime && SantaToken.Instance.CanReceive && GameData.PresentsThisRun < 4 && !CharacterData.GetDataForID(15).IsUnlocked(0) && BaseGamePlayer.timeSincePreset >= 120 && (chance < (pup.UseGlobalChance ? GameData.PresentChance : pup.Chance)))
                        {
                            {
                                Debug.Log("SPAWN PRESENT");
                                addPup = true;
                                pup.Type = PowerUpType.ChristmasPresent;
                            }
                        } else if(GameData.HalloweenTime && SkeletonToken.Instance.CanReceive && GameData.PumpkinsThisRum < 4 && !CharacterData.GetDataForID(16).IsUnlocked(0) && BaseGamePlayer.timeSincePumpkin >= 120 && (chance < (pup.UseGlobalChance ? GameData.PumpkinChance : pup.Chance))){
                            Debug.Log("SPAWN PUMPKIN");
                            addPup = true;
                            pup.Type = PowerUpType.Pumpkin;
                        } else if(GameData.CowboyTokenTime && CowboyToken.Instance.CanReceive && GameData.BadgeThisRun < 4 && !CharacterData.GetDataForID(19).IsUnlocked(0) && BaseGamePlayer.timeSinceBadge >= 120 && chance < 50){
                            Debug.Log("SPAWN BADGE");
                            addPup = true;
                            pup.Type = PowerUpType.CowboyBadge;
                        }
                    }

                    
                }
                else if (GameData.PlayerRunSpeed < 0.7f)
                {
                    // Below run speed 0.7 a slot spawns if the timer is above 25 or the roll is
                    // within the chance. The global chance is 15 ÷ speed, with speed floored at
                    // 0.4. Example: speed 0.5 gives 30, so rolls 0 to 30 pass (31%); speed 0.3 is
                    // floored to give 37.5 (38%).
                    if (timeSincePowerupSpawned > 25f || UnityEngine.Random.Range(0, 100) <= (pup.UseGlobalChance ? 15f / ((GameData.PlayerRunSpeed < 0.4f ? 0.4f : GameData.PlayerRunSpeed)) : pup.Chance))
                    {
                        // A passing roll still needs more than 9 on the timer, and a spawn resets
                        // the timer to 0. The timer only advances in Update, so at most one
                        // timer-gated slot spawns per frame, however many tiles are initialised in
                        // that frame.
                        if(timeSincePowerupSpawned > 9f)
                        {
                            timeSincePowerupSpawned = 0f;
                            addPup = true;
                        }
                        
                    }
                } else
                {
                    // At speed 0.7 or more the base is 35. Example: speed 0.8 gives 43.75, so
                    // rolls 0 to 43 pass (44%).
                    if (timeSincePowerupSpawned > 25f || UnityEngine.Random.Range(0, 100) <= (pup.UseGlobalChance ? 35f / ((GameData.PlayerRunSpeed < 0.4f ? 0.4f : GameData.PlayerRunSpeed)) : pup.Chance))
                    {
                        if (timeSincePowerupSpawned > 9f)
                        {
                            timeSincePowerupSpawned = 0f;
                            addPup = true;
                        }

                    }
                }


                if (addPup)
                {

                    // Slots of type Random skip this branch and take a type from
                    // randomPowerupsForSpawn below.
                    if (pup.Type != PowerUpType.Random)
                    {
                        // DailyTaskLetter maps to null, so no prefab is spawned for a letter;
                        // SpawnLetter below places it.
                        GameObject powu = GetPowerupGameObject(pup.Type);
                        if (powu != null)
                        {
                            if(pup.Type == PowerUpType.MysteryBox)
                            {
                                // A mystery box also needs one available in the pool, as warmed at
                                // Start. GotMysteryBoxThisRun is checked again here because a slot
                                // whose own type is MysteryBox reaches this point through the
                                // normal chain, not the letter chain.
                                if(!GameData.GotMysteryBoxThisRun && PoolingManager.GetIsOneInPool(powu))
                                {
                                    AVManagedGameObject newPowerup = PoolingManager.Create(powu, pup.Position + cell.CellPosition, Quaternion.identity);
                                    cell.PowerUps.Add(new PowerUpObject(newPowerup, pup.Type));

                                }
                            } else if(pup.Type == PowerUpType.ChristmasPresent){
                                // Seasonal items spawn only when the pool reports one available;
                                // otherwise the slot stays empty.
                                if(PoolingManager.GetIsOneInPool(powu))
                                {
                                    AVManagedGameObject newPowerup = PoolingManager.Create(powu, pup.Position + cell.CellPosition, Quaternion.identity);
                                    cell.PowerUps.Add(new PowerUpObject(newPowerup, pup.Type));
                                }
                            } else if(pup.Type == PowerUpType.Pumpkin){
                                if (PoolingManager.GetIsOneInPool(powu))
                                {
                                    AVManagedGameObject newPowerup = PoolingManager.Create(powu, pup.Position + cell.CellPosition, Quaternion.identity);
                                    cell.PowerUps.Add(new PowerUpObject(newPowerup, pup.Type));
                                }
                            } else if(pup.Type == PowerUpType.CowboyBadge){
                                if (PoolingManager.GetIsOneInPool(powu))
                                {
                                    AVManagedGameObject newPowerup = PoolingManager.Create(powu, pup.Position + cell.CellPosition, Quaternion.identity);
                                    cell.PowerUps.Add(new PowerUpObject(newPowerup, pup.Type));
                                }
                            } else
                            {
                                AVManagedGameObject newPowerup = PoolingManager.Create(powu, pup.Position + cell.CellPosition, Quaternion.identity);
                                cell.PowerUps.Add(new PowerUpObject(newPowerup, pup.Type));
                            }
                        }

                        // Reached with the letter type only when the slot kept it, because the
                        // mystery and seasonal branches rewrite pup.Type before this check.
                        if(pup.Type == PowerUpType.DailyTaskLetter)
                        {
                            DailyTaskManager.Manager.SpawnLetter(cell, pup.Position + cell.CellPosition);
                        }
                    } else
                    {




                        // Random slots draw uniformly from randomPowerupsForSpawn and skip the
                        // pool-availability checks.
                        PowerUpType powType = GetRandomPowerupIndexFromArray();
                        GameObject powu = GetPowerupGameObject(powType);

                        if (powu != null)
                        {
                            AVManagedGameObject newPowerup = PoolingManager.Create(powu, pup.Position + cell.CellPosition, Quaternion.identity);
                            cell.PowerUps.Add(new PowerUpObject(newPowerup, powType));
                        }
                    }
                }
                pup.Type = slotType;
			}
		}
	}

    /// <summary>
    /// Maps a powerup type to its prefab. DailyTaskLetter, and any type without a case such as
    /// CoinMultiplier or Random, yields null, which callers treat as nothing to spawn.
    /// </summary>
    private GameObject GetPowerupGameObject(PowerUpType type)
    {
        switch (type)
        {
            case PowerUpType.Magnet: return PowerupPrefabs.MagnetPrefab;
            case PowerUpType.ScoreMultiplier: return PowerupPrefabs.ScoreMultiplierPrefab;
            case PowerUpType.DailyTaskLetter: return null;
            case PowerUpType.MonthlyCollectable: return PowerupPrefabs.MonthlyCollectable;
            case PowerUpType.MysteryBox: return PowerupPrefabs.MysteryBox;
            case PowerUpType.DoubleJump: return PowerupPrefabs.DoubleJump;
            case PowerUpType.ChristmasPresent: return PowerupPrefabs.ChristmasPresent;
            case PowerUpType.Pumpkin: return PowerupPrefabs.Pumpkin;
            case PowerUpType.CowboyBadge: return PowerupPrefabs.SheriffBadge;
            default: return null;
        }
    }

    /// <summary>
    /// The int overload of Random.Range leaves out the upper bound, so every entry in the array can
    /// be returned and nothing outside it.
    /// </summary>
    private PowerUpType GetRandomPowerupIndexFromArray()
    {
        int index = UnityEngine.Random.Range(0, randomPowerupsForSpawn.Length);
        return randomPowerupsForSpawn[index];
    }

    /// <summary>
    /// Linearly maps value from one range onto another. Example: 5 in 0–10 mapped onto 100–200
    /// gives scale 10 and result 150. Values outside the first range are extrapolated, not clamped.
    /// </summary>
    public static float ConvertRange(float originalStart, float originalEnd, float newStart, float newEnd, float value)
    {
        float scale = (newEnd - newStart) / (originalEnd - originalStart);
        return (newStart + ((value - originalStart) * scale));
    }





	/// <summary>
	/// Spawns the model for a cell according to its type, rotated to its heading, and for some
	/// types changes world state. Mega ramp, tunnel start, park gate, tutorial end and some
	/// underpass transitions call ClearUninitilized. That call re-enters CreateNewCellsIfNeeded
	/// while the caller is still initialising cells, so queued tiles are regenerated under the new
	/// sub-theme or flight flag.
	/// </summary>
	private void CreateCellModel(stCell cell)
	{
		Quaternion yRot = Quaternion.identity;
		// North keeps identity; East, South and West turn the model 90, 180 and 270 degrees around
		// Y.
		switch (cell.CellDirection)
		{
		    case enCellDir.East: { yRot = Quaternion.Euler(0.0f,90.0f, 0.0f); } break;
		    case enCellDir.West: { yRot = Quaternion.Euler(0.0f, 270.0f, 0.0f); } break;
		    case enCellDir.South: { yRot = Quaternion.Euler(0.0f, 180.0f, 0.0f); } break;
		}
		// Cell types without a case here leave CellModel as it was.
		switch (cell.CellType)
		{
		    case enCellType.StartTile: { 

                    // A player who has not played before gets the other start-tile variant.
                    if(!PlayerData.PlayedBefore)
                    {
                        cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetStartTile(true, cell), cell.CellPosition, yRot);
                    }  else
                    {
                        cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetStartTile(false, cell), cell.CellPosition, yRot); 
                    }

                }
		        break;

		    case enCellType.Run: 
		        {
                    // While the player is flying, or after a mega ramp has set SpawnFlightTiles,
                    // Run cells get glider models instead of straight ones.
                    if (m_GamePlayer.currentPlayerState == PlayerState.Flying || GameData.SpawnFlightTiles)
                    {
                        cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomGliderTile(cell), cell.CellPosition, yRot);
                    } else
                    {
                        // The straight tile is told whether the following cell is also a Run cell.
                        // At the end of the chain GetNextCell is null, which counts as not
                        // straight.
                        bool nextTileIsStraight = cell.GetNextCell() != null && cell.GetNextCell().CellType == enCellType.Run;
                        cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomStraightTile(cell, nextTileIsStraight), cell.CellPosition, yRot);
                    }
		        }
		        break;

		    case enCellType.Hill_Down:
	            cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomHillTile(cell), cell.CellPosition, yRot);
	            break;

		    case enCellType.Mega_Ramp:
	            cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomMegaRampTile(cell), cell.CellPosition, yRot);
                // SpawnFlightTiles is set before ClearUninitilized, so the Run cells regenerated
                // after the ramp use glider models.
                GameData.SpawnFlightTiles = true;
                ClearUninitilized();
	            break;

		    case enCellType.Mega_Ramp_Start:
	            cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomMegaRampStartTile(cell), cell.CellPosition, yRot);
	            break;

		    case enCellType.Half_Pipe: 
	            cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomHalfPipeTile(cell), cell.CellPosition, yRot);
	            break;

		    case enCellType.Half_Pipe_End: 
	            cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomHalfPipeEndTile(cell), cell.CellPosition, yRot);
	            break;

            case enCellType.Small_Bridge:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetSmallBridge(cell), cell.CellPosition, yRot);
                break;
            // city
            case enCellType.Tunnel_Start:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetTunnelStart(cell), cell.CellPosition, yRot);
                // Toggles the sub-theme: from City or Default it goes to Park. From any other
                // sub-theme it goes to City and adds one step of VisitPark mission progress.
                if (GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default)
                {
                    GameData.CurrentSubTheme = enCellSubTheme.Park;
                }
                else
                {
                    GameData.CurrentSubTheme = enCellSubTheme.City;
                    Mission.AddProgressToMissions(MissionType.VisitPark, 1);
                }

                ClearUninitilized();
                break;
            case enCellType.Tunnel:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetTunnelSection(cell), cell.CellPosition, yRot);
                break;

            case enCellType.Bridge:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridge(cell, enCellType.Bridge), cell.CellPosition, yRot);
                break;

            case enCellType.Bridge_Left_Lane:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridge(cell, enCellType.Bridge_Left_Lane), cell.CellPosition, yRot);
                break;

            case enCellType.Bridge_Right_Lane:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridge(cell, enCellType.Bridge_Right_Lane), cell.CellPosition, yRot);
                break;

            case enCellType.Bridge_Middle_Lane:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridge(cell, enCellType.Bridge_Middle_Lane), cell.CellPosition, yRot);
                break;

            case enCellType.Bridge_Two_Lane:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridge(cell, enCellType.Bridge_Two_Lane), cell.CellPosition, yRot);
                break;

            case enCellType.Broken_Bridge:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetBrokenBridge(cell, enCellType.Broken_Bridge), cell.CellPosition, yRot);
                break;

            case enCellType.Broken_Bridge_Center:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetBrokenBridgeCenter(cell, enCellType.Broken_Bridge_Center), cell.CellPosition, yRot);
                break;

            case enCellType.Broken_Bridge_Left:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetBrokenBridgeLeft(cell, enCellType.Broken_Bridge_Left), cell.CellPosition, yRot);
                break;

            case enCellType.Broken_Bridge_Right:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetBrokenBridgeRight(cell, enCellType.Broken_Bridge_Right), cell.CellPosition, yRot);
                break;

            case enCellType.RoadBridge:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRoadBridge(cell, enCellType.RoadBridge), cell.CellPosition, yRot);
                break;


            case enCellType.Park_Gate:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetParkGate(cell), cell.CellPosition, yRot);

                // Same toggle and mission progress as Tunnel_Start.
                if (GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default)
                {
                    GameData.CurrentSubTheme = enCellSubTheme.Park;
                }
                else
                {
                    GameData.CurrentSubTheme = enCellSubTheme.City;
                    Mission.AddProgressToMissions(MissionType.VisitPark, 1);
                }

                ClearUninitilized();
                break;
            case enCellType.Park_Underpass_End:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetParkUnderpassEnd(cell), cell.CellPosition, yRot);

                // Always ends in Park; only a switch from City or Default discards and regenerates
                // the queued cells.
                if (GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default)
                {
                    GameData.CurrentSubTheme = enCellSubTheme.Park;
                    ClearUninitilized();
                }
                else
                {
                    GameData.CurrentSubTheme = enCellSubTheme.Park;
                }

                break;
            case enCellType.Underpass_Start:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetUnderpassStart(cell), cell.CellPosition, yRot);
                break;
            case enCellType.City_Underpass_End:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityUnderpassEnd(cell), cell.CellPosition, yRot);

                // Always ends in City. Coming from another sub-theme adds VisitPark progress and
                // regenerates the queued cells.
                if (GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default)
                {
                    GameData.CurrentSubTheme = enCellSubTheme.City;
                }
                else
                {
                    Mission.AddProgressToMissions(MissionType.VisitPark, 1);
                    GameData.CurrentSubTheme = enCellSubTheme.City;
                    ClearUninitilized();
                }

                break;
            case enCellType.Underpass_Tile:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetUnderpassSection(cell), cell.CellPosition, yRot);
                break;

            case enCellType.City_Bridge_Start:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridgeStart(cell), cell.CellPosition, yRot);
                break;

            case enCellType.City_Bridge_End:
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetCityBridgeEnd(cell), cell.CellPosition, yRot);
                break;

            case enCellType.TutorialEnd:
                // Ends the tutorial: the cell gets a straight model, the sub-theme becomes City,
                // and cells queued under the tutorial settings are replaced.
                bool nextTileIsStraight1 = cell.GetNextCell() != null && cell.GetNextCell().CellType == enCellType.Run;
                cell.CellModel = PoolingManager.Create(BMXEnvironmentHelper.GetRandomStraightTile(cell, nextTileIsStraight1), cell.CellPosition, yRot);
                GameData.CurrentSubTheme = enCellSubTheme.City;
                ClearUninitilized();
                break;
			}
		}
	
	
	/// <summary>
	/// Chains the given cells one after another from previousCell, all in one direction; each cell
	/// links both ways to the cell before it. Example: [a, b] after p going North gives
	/// p.NeighbourN = a, a.NeighbourS = p, a.NeighbourN = b and b.NeighbourS = a.
	/// </summary>
	private void LinkCells(stCell[] cellsToLink, stCell previousCell, enCellDir direction)
	{
		for (int cellCount = 0; cellCount < cellsToLink.Length; cellCount++)
		{
			cellsToLink[cellCount].Previous = previousCell;
			switch (direction)
			{
				case enCellDir.North: 
				{ 
					cellsToLink[cellCount].NeighbourS = previousCell; 
					previousCell.NeighbourN = cellsToLink[cellCount]; 
				}
				break;

				case enCellDir.East: 
				{ 
					cellsToLink[cellCount].NeighbourW = previousCell; 
					previousCell.NeighbourE = cellsToLink[cellCount]; 
				}
				break;

				case enCellDir.West: 
				{ 
					cellsToLink[cellCount].NeighbourE = previousCell; 
					previousCell.NeighbourW = cellsToLink[cellCount]; 
				}
				break;

				case enCellDir.South: 
				{ 
					cellsToLink[cellCount].NeighbourN = previousCell; 
					previousCell.NeighbourS = cellsToLink[cellCount]; 
				}
				break;
			}
			previousCell = cellsToLink[cellCount];
		}
	}

	/// <summary>
	/// True when the cell has a neighbour on the side opposite its heading, for example NeighbourS
	/// for a North cell; false otherwise and for any other direction value.
	/// </summary>
	private bool IsStraightCell(stCell cell)
	{
		switch (cell.CellDirection)
		{
			case enCellDir.North: { if (cell.NeighbourS != null) { return true; } }
            break;
        	case enCellDir.East: { if (cell.NeighbourW != null) { return true; } }
            break;
        	case enCellDir.West: { if (cell.NeighbourE != null) { return true; } }
            break;
        	case enCellDir.South: { if (cell.NeighbourN != null) { return true; } }
            break;
		}
		return false;
	}

	/// <summary>
	/// Returns a Y rotation in degrees and whether the turn is to the left, based on the heading
	/// and which side neighbour exists. Example: a North cell with NeighbourW gives 270 and left;
	/// without it, 90 and not left. Unknown headings give 0 and not left.
	/// </summary>
	private float GetCornerCellRotation(stCell cell, out bool left)
	{
		switch (cell.CellDirection)
		{
	        case enCellDir.North:
	            if (cell.NeighbourW != null) { left = true; return 270.0f; }
	            else { left = false; return 90.0f; }
	        case enCellDir.East:
	            if (cell.NeighbourS != null) { left = false; return 180.0f; }
	            else { left = true; return 0.0f; }
	        case enCellDir.South:
	            if (cell.NeighbourW != null) { left = false; return 270.0f; }
	            else { left = true; return 90.0f; }
	        case enCellDir.West:
	            if (cell.NeighbourS != null) { left = true; return 180.0f; }
	            else { left = false; return 0.0f; }
	        default: left = false; return 0.0f; 
		}
	}

	/// <summary>
	/// Largest local X scale among the object and its direct children; deeper descendants are not
	/// checked.
	/// </summary>
	private float GetApproxXScale(AVManagedGameObject obj)
	{
	    float maxSize = obj.transform.localScale.x;
	    for (int cCount = 0; cCount < obj.transform.childCount; cCount++)
	    {
	        float size = obj.transform.GetChild(cCount).transform.localScale.x;
	        if (size > maxSize)
	        {
	            maxSize = size;
	        }
	    }
	    return maxSize;
	}

	/// <summary>
	/// Reschedules notifications when the app goes into the background.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus == true)
		{
			SetUpNotifications();
		}
	}

	/// <summary>
	/// Cancels before scheduling, so each call issues the fixed ids 0–9 and 20–29 afresh.
	/// </summary>
	private void SetUpNotifications()
	{
		PluginInterface.NativeInstance.CancelNotifications();

		ScheduleWeekendNotifications();
		SchedulePeriodicNotifications();
	}

	/// <summary>
	/// Reorders the arguments into the native call's order: id, time, title, contents.
	/// </summary>
	private void SetUpNotif(string title, string contents, DateTime time, int notifID)
	{
		PluginInterface.NativeInstance.SetNotification(notifID, time, title, contents);
	}

	/// <summary>
	/// Seconds since the Unix epoch, as a fraction, taken from UTC now.
	/// </summary>
	public static double GetTime()
	{
		return (DateTime.UtcNow - new DateTime (1970, 1, 1, 0, 0, 0)).TotalSeconds;
	}

	/// <summary>
	/// Also reschedules whenever the app regains focus, so both leaving and returning refresh the
	/// set.
	/// </summary>
	private void OnApplicationFocus(bool focus)
	{
		if (focus == true)
		{
			SetUpNotifications();
		}

	}

	/// <summary>
	/// Schedules five weekly Saturday notifications with ids 0–4 and five weekly Sunday
	/// notifications with ids 5–9, each with a body picked at random.
	/// </summary>
	private void ScheduleWeekendNotifications()
	{
		// GetNextOccurringDay supplies the next Saturday with a 12:05 time of day; the four later
		// entries follow at 7-day steps.
		DateTime time = AVUtility.GetNextOccurringDay(DateTime.Now, DayOfWeek.Saturday, TimeSpan.FromHours(12) + TimeSpan.FromMinutes(5));
		SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], time, 0);
		SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], time.AddDays(7), 1);
		SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], time.AddDays(14), 2);
		SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], time.AddDays(21), 3);
		SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], time.AddDays(28), 4);

		// Same pattern for Sunday, with ids 5 to 9.
		DateTime time2 = AVUtility.GetNextOccurringDay(DateTime.Now, DayOfWeek.Sunday, TimeSpan.FromHours(12) + TimeSpan.FromMinutes(5));
		SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], time2, 5);
		SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], time2.AddDays(7), 6);
		SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], time2.AddDays(14), 7);
		SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], time2.AddDays(21), 8);
		SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], time2.AddDays(28), 9);
	}

	/// <summary>
	/// Schedules weekday notifications at 13:10 local time over ten consecutive days, with ids 20 +
	/// day index.
	/// </summary>
	private void SchedulePeriodicNotifications()
	{

		DateTime time2 = DateTime.Now.Date + TimeSpan.FromHours(13) + TimeSpan.FromMinutes(10);

		// If it is already later than 08:10, the first day moves to tomorrow. Example: at 07:00
		// the first slot is today at 13:10; at 09:00 it is tomorrow at 13:10.
		if (DateTime.Now > time2 - TimeSpan.FromHours(5))
		{
			time2 += TimeSpan.FromDays(1);
		}

		for (int i = 0; i < 10; i++)
		{
			// The first pass adds no days and each later pass adds one, covering ten consecutive
			// days.
			time2 += TimeSpan.FromDays(i > 0 ? 1 : 0);

			// ignore weekend times
			if (time2.DayOfWeek == DayOfWeek.Saturday || time2.DayOfWeek == DayOfWeek.Sunday)
				continue;
			// Skipped weekend days still use up their index, so ids have gaps. Ten days hold 2 to
			// 4 weekend days, giving 6 to 8 notifications. Example: a Monday start schedules
			// Monday to Friday and the following Monday to Wednesday, ids 20–24 and 27–29.
			ScheduleGenericNotificationWithTime(time2, 20 + i);


		}

	}

	private void ScheduleGenericNotificationWithTime(DateTime time, int id)
	{
		// The body is drawn uniformly from notifs under the fixed title.
		SetUpNotif("Bike Blast", notifs[UnityEngine.Random.Range(0, notifs.Length)], time, id);
	}

	/// <summary>
	/// Whole seconds until finalTime, with the fraction dropped by the cast; times in the past give
	/// a negative result.
	/// </summary>
	private long SecondsFromNow(DateTime finalTime)
	{
		return (long)(finalTime - DateTime.Now).TotalSeconds;
	}








    /// <summary>
    /// Notification bodies; every scheduled notification picks one with equal odds through
    /// Random.Range over notifs.Length.
    /// </summary>
    string[] notifs = {
        "是时候回到马鞍上了!",
        "你错过了你生命的旅程!",
        "回来吧，我们想念你!",
        "我们去兜风吧!",
        "为自行车爆炸做好准备!",
        "像一个轮子一样，滚动到自行车爆炸!",
        "滑行到自行车爆炸!"
    };

    /// <summary>
    /// Inspector-set camera poses, one per menu screen, in the CutsceneCameraTransform form that
    /// ApplyCameraTransform and ApplyInstantCameraTransform accept.
    /// </summary>
    [Serializable]
    public class MenuCameraTransforms
    {
        public CutsceneCameraTransform MainMenu;
        public CutsceneCameraTransform Store;
        public CutsceneCameraTransform MoreCoins;
        public CutsceneCameraTransform Options;
        public CutsceneCameraTransform Costumes;
        public CutsceneCameraTransform Missions;
        public CutsceneCameraTransform Achievements;
    }
    public MenuCameraTransforms MenuCamTransforms;



}
