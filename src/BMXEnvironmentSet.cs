/*
 * Holds the tile asset descriptors for two environment themes in static fields, which each nested
 * class's Initialize fills from resource paths. Initialize must run before any getter or tile
 * array is read, because every field starts out null. Single tiles are also grouped into arrays
 * that callers index at random. The Park class also keeps a current and a previous section.
 * GetStraight advances them as a small random state machine, and both GetGate methods and
 * GetSmallBridge read them to pick matching transition and bridge tiles.
 */
using System;

public static class BMXEnvironmentSet
{
	public static class New_York
	{
		public static BMXEnvironmentAssetData StartTile;
		public static BMXEnvironmentAssetData StartTileFirst;

		public static BMXEnvironmentAssetData Straight1;
		public static BMXEnvironmentAssetData Straight2;
		public static BMXEnvironmentAssetData Straight3;
		public static BMXEnvironmentAssetData StraightCross;
		public static BMXEnvironmentAssetData GliderStraight1;
		public static BMXEnvironmentAssetData GliderStraight2;
		public static BMXEnvironmentAssetData GliderStraight3;
		public static BMXEnvironmentAssetData Hill1;

		public static BMXEnvironmentAssetData MegaRamp1;
		public static BMXEnvironmentAssetData MegaRampStart1;

		public static BMXEnvironmentAssetData HalfPipe1;
		public static BMXEnvironmentAssetData HalfPipeEnd1;

		public static BMXEnvironmentAssetData Bridge;
		public static BMXEnvironmentAssetData LeftBridge;
		public static BMXEnvironmentAssetData MiddleBridge;
		public static BMXEnvironmentAssetData RightBridge;
		public static BMXEnvironmentAssetData DoubleBridge;

		public static BMXEnvironmentAssetData TunnelStart;
		public static BMXEnvironmentAssetData TunnelSection;

		public static BMXEnvironmentAssetData RoadBridge;
		public static BMXEnvironmentAssetData ParkGate;
		public static BMXEnvironmentAssetData ParkGateGrass;
		public static BMXEnvironmentAssetData BrokenBridge;
		public static BMXEnvironmentAssetData BrokenBridgeCenter;
		public static BMXEnvironmentAssetData BrokenBridgeRight;
		public static BMXEnvironmentAssetData BrokenBridgeLeft;
		public static BMXEnvironmentAssetData CityBridgeStart;
		public static BMXEnvironmentAssetData CityBridgeEnd;
		public static BMXEnvironmentAssetData CityUnderPassStart;
		public static BMXEnvironmentAssetData CityUnderpassEnd;
		public static BMXEnvironmentAssetData CityUnderpassTile;

		/// <summary>
		/// Pools for random picks, built at the end of Initialize from the single-tile fields
		/// above; they stay null until then.
		/// </summary>
		public static BMXEnvironmentAssetData[] StraightTiles;
		public static BMXEnvironmentAssetData[] HillTiles;
		public static BMXEnvironmentAssetData[] MegaRampTiles;
		public static BMXEnvironmentAssetData[] MegaRampStartTiles;
		public static BMXEnvironmentAssetData[] HalfPipeTiles;
		public static BMXEnvironmentAssetData[] HalfPipeEndTiles;
		public static BMXEnvironmentAssetData[] GliderTiles;
		public static BMXEnvironmentAssetData[] TunnelSections;

		public static void Initialize()
		{
			New_York.StartTile = _Asset("Env/Start/BMX_Tile_Start");
			New_York.StartTileFirst = _Asset("Env/Start/BMX_Tile_Start_First");

			New_York.Straight1 = _Asset("Env/NewYork/BMX_Tile_Straight");
			New_York.Straight2 = _Asset("Env/NewYork/BMX_Tile_Straight_2");
			New_York.Straight3 = _Asset("Env/NewYork/BMX_Tile_Straight_3");
			New_York.StraightCross = _Asset("Env/NewYork/BMX_Tile_Crossroad");

			New_York.Bridge = _Asset("Env/NewYork/Bridges/BMX_Tile_Bridge");
			New_York.LeftBridge = _Asset("Env/NewYork/Bridges/BMX_Tile_Bridge_1_Lane_Left");
			New_York.MiddleBridge = _Asset("Env/NewYork/Bridges/BMX_Tile_Bridge_1_Lane_Middle");
			New_York.RightBridge = _Asset("Env/NewYork/Bridges/BMX_Tile_Bridge_1_Lane_Right");
			New_York.DoubleBridge = _Asset("Env/NewYork/Bridges/BMX_Tile_Bridge_2_Lanes");

			New_York.GliderStraight1 = _Asset("Env/NewYork/BMX_Tile_Straight_1_For_Glider");
			New_York.GliderStraight2 = _Asset("Env/NewYork/BMX_Tile_Straight_2_For_Glider");
			New_York.GliderStraight3 = _Asset("Env/NewYork/BMX_Tile_Straight_3_For_Glider");

			New_York.Hill1 = _Asset("Env/NewYork/BMX_Tile_Hill");
			New_York.MegaRamp1 = _Asset("Env/NewYork/BMX_Tile_Ramp");
			New_York.MegaRampStart1 = _Asset("Env/NewYork/BMX_Tile_Ramp_Start");
			New_York.HalfPipe1 = _Asset("Env/NewYork/BMX_Tile_Halfpipe");
			New_York.HalfPipeEnd1 = _Asset("Env/NewYork/BMX_Tile_HalfpipeEnd");

			New_York.TunnelStart = _Asset("Env/NewYork/Tunnel/BMX_Tile_Tunnel_Start_1");
			New_York.TunnelSection = _Asset("Env/NewYork/Tunnel/BMX_Tile_Tunnel_1");

			New_York.RoadBridge = _Asset("Env/NewYork/Bridges/BMX_Tile_Roadbridge");
			New_York.BrokenBridge = _Asset("Env/NewYork/Bridges/BMX_Tile_Broke_Bridge");
			New_York.BrokenBridgeLeft = _Asset("Env/NewYork/Bridges/BMX_Tile_Broke_Bridge_Left");
			New_York.BrokenBridgeRight = _Asset("Env/NewYork/Bridges/BMX_Tile_Broke_Bridge_Right");
			New_York.BrokenBridgeCenter = _Asset("Env/NewYork/Bridges/BMX_Tile_Broke_Bridge_Center");
			New_York.CityBridgeStart = _Asset("Env/NewYork/Bridges/BMX_Tile_Roadbridge_City2Bridge");
			New_York.CityBridgeEnd = _Asset("Env/NewYork/Bridges/BMX_Tile_Roadbridge_Bridge2City");
			New_York.CityUnderPassStart = _Asset("Env/NewYork/Underpass/BMX_Tile_Underpass_City_Start");
			New_York.CityUnderpassEnd = _Asset("Env/NewYork/Underpass/BMX_Tile_Underpass_City_End");
			New_York.CityUnderpassTile = _Asset("Env/NewYork/Underpass/BMX_Tile_Underpass");
			New_York.ParkGate = _Asset("Env/NewYork/BMX_Tile_City2Park");
			New_York.ParkGateGrass = _Asset("Env/NewYork/BMX_Tile_City2Park_Grass");

			// The arrays are built last because new[] stores the field values as they are at this
			// moment, so reassigning a single field afterwards does not change the array.
			New_York.TunnelSections = new[] {
				New_York.TunnelSection
			};

			New_York.StraightTiles = new[] {
				New_York.Straight1,
				New_York.Straight2,
				New_York.Straight3,
				New_York.StraightCross
			};

			New_York.HillTiles = new[] {
				New_York.Hill1
			};

			New_York.MegaRampTiles = new[] {
				New_York.MegaRamp1
			};

			New_York.MegaRampStartTiles = new[] {
				New_York.MegaRampStart1
			};

			New_York.HalfPipeTiles = new[] {
				New_York.HalfPipe1
			};

			New_York.HalfPipeEndTiles = new[] {
				New_York.HalfPipeEnd1
			};

			New_York.GliderTiles = new[] {
				New_York.GliderStraight1,
				New_York.GliderStraight2,
				New_York.GliderStraight3,
			};
		}

		/// <summary>
		/// Tags each New York asset with the NewYork theme alongside its resource path.
		/// </summary>
		private static BMXEnvironmentAssetData _Asset(string path)
		{
			return new BMXEnvironmentAssetData(enCellTheme.NewYork, path);
		}

		/// <summary>
		/// Any cell type without its own case, including types that are not bridges, gets the plain
		/// Bridge tile.
		/// </summary>
		public static BMXEnvironmentAssetData GetBridge(enCellType type)
		{
			switch(type)
			{
				case enCellType.Bridge:
					return Bridge;

				case enCellType.Bridge_Left_Lane:
					return LeftBridge;

				case enCellType.Bridge_Right_Lane:
					return RightBridge;

				case enCellType.Bridge_Middle_Lane:
					return MiddleBridge;

				case enCellType.Bridge_Two_Lane:
					return DoubleBridge;

				default:
					return Bridge;
			}
		}
		
		/// <summary>
		/// Reads Park's section state, so the choice follows whatever Park.GetStraight last set:
		/// Grass and Lake both take the grass gate, and Pavement takes the plain gate.
		/// </summary>
		public static BMXEnvironmentAssetData GetGate()
		{
			if (Park.currentParkSection == Park.ParkSection.Grass || Park.currentParkSection == Park.ParkSection.Lake)
				return ParkGateGrass;

			return ParkGate;
		}
	}
	public static class Park
	{
		/// <summary>
		/// GetStraight draws among every value of this enum, so a new value would join the random
		/// draw; it matches none of GetStraight's branches and would end at its pavement fallback.
		/// </summary>
		public enum ParkSection
		{
			Grass,
			Pavement,
			Lake
		}

		public static BMXEnvironmentAssetData Grass1;
		public static BMXEnvironmentAssetData Grass1Bridge;
		public static BMXEnvironmentAssetData Pavement1;
		public static BMXEnvironmentAssetData Pavement1Bridge;
		public static BMXEnvironmentAssetData LakeStart;
		public static BMXEnvironmentAssetData LakeTile;
		public static BMXEnvironmentAssetData LakeEnd;
		public static BMXEnvironmentAssetData TunnelStart;
		public static BMXEnvironmentAssetData TunnelSection;
		public static BMXEnvironmentAssetData ParkGate;
		public static BMXEnvironmentAssetData ParkGateGrass;
		public static BMXEnvironmentAssetData GrassToPavement;
		public static BMXEnvironmentAssetData PavementToGrass;
		public static BMXEnvironmentAssetData ParkUnderpassStart;
		public static BMXEnvironmentAssetData ParkUnderpassEnd;
		public static BMXEnvironmentAssetData ParkUnderpassSection;

		public static BMXEnvironmentAssetData[] GrassTiles;
		public static BMXEnvironmentAssetData[] PavementTiles;
		public static BMXEnvironmentAssetData[] LakeTiles;
		public static BMXEnvironmentAssetData[] TunnelSections;

		/// <summary>
		/// Section state shared across calls. GetStraight compares and advances the pair, the
		/// GetGate methods read the current section, and GetSmallBridge reads the previous one.
		/// Both start as Grass, the first enum value.
		/// </summary>
		public static ParkSection currentParkSection;
		public static ParkSection previousParkSection;

		public static void Initialize()
		{
			Park.GrassToPavement = _Asset("Env/Park/BMX_Tile_ParkGrass_2_ParkPavement");
			Park.PavementToGrass = _Asset("Env/Park/BMX_Tile_ParkPavement_2_ParkGrass");
			Park.Grass1 = _Asset("Env/Park/Park_Grass");
			Park.Grass1Bridge = _Asset("Env/Park/Park_Grass_Bridge");
			Park.Pavement1 = _Asset("Env/Park/Park_Pavement");
			Park.Pavement1Bridge = _Asset("Env/Park/Park_Pavement_Bridge");
			Park.LakeStart = _Asset("Env/Park/Park_Lake_Start");
			Park.LakeTile = _Asset("Env/Park/Park_Lake_Straight");
			Park.LakeEnd = _Asset("Env/Park/Park_Lake_End");
			Park.TunnelStart = _Asset("Env/Park/Tunnel/BMX_Tile_Park_Tunnel_Start");
			// The tunnel and underpass sections use New York resource paths, so Park and New_York
			// hold separate descriptor objects for the same path.
			Park.TunnelSection = _Asset("Env/NewYork/Tunnel/BMX_Tile_Tunnel_1");
			Park.ParkGate = _Asset("Env/Park/BMX_Tile_Park2City");
			Park.ParkGateGrass = _Asset("Env/Park/BMX_Tile_Park_Grass_2_City");
			Park.ParkUnderpassStart = _Asset("Env/Park/Underpass/BMX_Tile_Underpass_Park_Start");
			Park.ParkUnderpassEnd = _Asset("Env/Park/Underpass/BMX_Tile_Underpass_Park_End");
			Park.ParkUnderpassSection = _Asset("Env/NewYork/Underpass/BMX_Tile_Underpass");

			Park.TunnelSections = new[] {
				TunnelSection
			};

			Park.GrassTiles= new[] {
				Grass1
			};

			Park.PavementTiles= new[] {
				Pavement1
			};

			Park.LakeTiles = new[] {
				LakeTile
			};
		}

		/// <summary>
		/// Like New_York._Asset, this tags the asset with the NewYork theme.
		/// </summary>
		private static BMXEnvironmentAssetData _Asset(string path)
		{
			return new BMXEnvironmentAssetData(enCellTheme.NewYork, path);
		}

		/// <summary>
		/// Uses the same Grass/Lake test as New_York.GetGate, but returns the park-side gate tiles.
		/// </summary>
		public static BMXEnvironmentAssetData GetGate()
		{
			if (currentParkSection == ParkSection.Grass || currentParkSection == ParkSection.Lake)
				return ParkGateGrass;

			return ParkGate;
		}

		/// <summary>
		/// Returns the next straight park tile and advances the section state. When the two
		/// sections match, it draws a new section: a different draw returns a transition or closing
		/// tile for the section being left, and a repeat draw returns a tile of the same section.
		/// When they differ, the previous call has just switched sections, so this call records the
		/// switch and returns the entry tile of the new section.
		/// </summary>
		public static BMXEnvironmentAssetData GetStraight(bool nextIsStraight)
		{
			if (previousParkSection == currentParkSection)
			{
				Array values = Enum.GetValues(typeof(ParkSection));
				// Random.Range with int bounds excludes the maximum, so this picks index 0, 1 or 2
				// with equal chance, and a third of the time the section stays the same.
				ParkSection newSection = (ParkSection)values.GetValue(UnityEngine.Random.Range(0, values.Length));

				// After this update the pair differs, so the next call takes the else branch
				// below, returns the entry tile and makes the pair equal again.
				previousParkSection = currentParkSection;
				currentParkSection = newSection;

				if (newSection != previousParkSection)
				{
					// Grass to Lake has no transition tile, so this returns an ordinary grass tile
					// and LakeStart follows on the next call.
					if (previousParkSection == ParkSection.Grass)
					{
						if (currentParkSection == ParkSection.Pavement)
							return GrassToPavement;

						return GrassTiles[UnityEngine.Random.Range(0, GrassTiles.Length)];
					}
					else if (previousParkSection == ParkSection.Lake)
					{
						// Leaving a lake always closes it with LakeEnd, whatever section comes
						// next.
						return LakeEnd;
					}
					else if (previousParkSection == ParkSection.Pavement)
					{
						if (currentParkSection == ParkSection.Grass)
							return PavementToGrass;

						// Pavement to Lake likewise returns a plain pavement tile before
						// LakeStart.
						return PavementTiles[UnityEngine.Random.Range(0, PavementTiles.Length)];
					}
				}
				else
				{
					if (currentParkSection == ParkSection.Grass)
					{
						return GrassTiles[UnityEngine.Random.Range(0, GrassTiles.Length)];
					}
					else if (currentParkSection == ParkSection.Lake)
					{
						// The lake continues only when the caller says the next tile is straight;
						// otherwise the lake is closed with LakeEnd, even though the section stays
						// Lake.
						if (nextIsStraight)
							return LakeTiles[UnityEngine.Random.Range(0, LakeTiles.Length)];
						else
							return LakeEnd;
					}
					else if (currentParkSection == ParkSection.Pavement)
						return PavementTiles[UnityEngine.Random.Range(0, PavementTiles.Length)];
				}
			}
			else
			{
				// Example: previous is Grass and current is Lake after a draw. This call sets
				// previous to Lake and returns LakeStart when nextIsStraight is true, and the call
				// after that draws again.
				previousParkSection = currentParkSection;

				if (currentParkSection == ParkSection.Grass)
					return GrassTiles[UnityEngine.Random.Range(0, GrassTiles.Length)];
				else if (currentParkSection == ParkSection.Lake && nextIsStraight)
					return LakeStart;
				else if (currentParkSection == ParkSection.Pavement)
					return PavementTiles[UnityEngine.Random.Range(0, PavementTiles.Length)];
			}

			// Only reached when entering a Lake section with nextIsStraight false; the pair is
			// already equal, so the following call draws a new section.
			return PavementTiles[UnityEngine.Random.Range(0, PavementTiles.Length)];
		}

		/// <summary>
		/// Picks the bridge that matches the section GetStraight last stored as previous, which
		/// equals the current section after an entry call. Lake has no bridge of its own and shares
		/// the grass bridge.
		/// </summary>
		public static BMXEnvironmentAssetData GetSmallBridge()
		{
			if (previousParkSection == ParkSection.Grass)
				return Grass1Bridge;
			else if (previousParkSection == ParkSection.Lake)
				return Grass1Bridge;
			else if (previousParkSection == ParkSection.Pavement)
				return Pavement1Bridge;

			return Grass1Bridge;
		}
	}
}
