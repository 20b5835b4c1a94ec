/*
 * Picks the prefab for each kind of track cell from the New York or Park environment set, using
 * GameData's current theme and subtheme. Every static getter returns null when the theme is not
 * City. Most getters branch on the subtheme in one of two ways: some test for Park first and
 * otherwise use New York, while others use New York only for City or Default and otherwise fall
 * back to a Park asset. A few ignore the subtheme. Results come from ObjectData, so they are null
 * unless the environment manager has loaded the City theme's assets.
 */
using UnityEngine;

public class BMXEnvironmentHelper {
	public BMXEnvironmentHelper() {
	}

	/// <summary>
	/// In Park, the Park set chooses the straight from nextIsStraight; any other subtheme, not only
	/// City, gets a uniformly random New York straight.
	/// </summary>
	public static GameObject GetRandomStraightTile(stCell cell, bool nextIsStraight) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.Park) {
			return BMXEnvironmentSet.Park.GetStraight(nextIsStraight).ObjectData;
		}

		// Random.Range with int arguments excludes its upper bound, so with 4 tiles the index is 0
		// to 3. StraightTiles must not be empty, since Random.Range(0, 0) returns 0 and indexing
		// would then throw IndexOutOfRangeException.
		return BMXEnvironmentSet.New_York.StraightTiles[Random.Range(0, BMXEnvironmentSet.New_York.StraightTiles.Length)].ObjectData;
	}

	/// <summary>
	/// Outside Park there is no separate small bridge; the result is a random New York straight,
	/// the same pick GetRandomStraightTile makes.
	/// </summary>
	public static GameObject GetSmallBridge(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.Park) {
			return BMXEnvironmentSet.Park.GetSmallBridge().ObjectData;
		}

		return BMXEnvironmentSet.New_York.StraightTiles[Random.Range(0, BMXEnvironmentSet.New_York.StraightTiles.Length)].ObjectData;
	}

	/// <summary>
	/// In Park, this getter and the road and broken bridge getters below all return the Park set's
	/// GetStraight(false). Elsewhere, the New York set chooses the bridge from the cell type.
	/// </summary>
	public static GameObject GetCityBridge(stCell cell, enCellType type) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.Park) {
			return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
		}

		return BMXEnvironmentSet.New_York.GetBridge(type).ObjectData;
	}

	public static GameObject GetRoadBridge(stCell cell, enCellType type) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.Park) {
			return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
		}

		// Road and broken bridge pieces are single fixed assets, so type only matters to
		// GetCityBridge.
		return BMXEnvironmentSet.New_York.RoadBridge.ObjectData;
	}

	public static GameObject GetBrokenBridge(stCell cell, enCellType type) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.Park) {
			return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
		}

		return BMXEnvironmentSet.New_York.BrokenBridge.ObjectData;
	}

	public static GameObject GetBrokenBridgeCenter(stCell cell, enCellType type) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.Park) {
			return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
		}

		return BMXEnvironmentSet.New_York.BrokenBridgeCenter.ObjectData;
	}

	public static GameObject GetBrokenBridgeRight(stCell cell, enCellType type) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.Park) {
			return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
		}

		return BMXEnvironmentSet.New_York.BrokenBridgeRight.ObjectData;
	}

	public static GameObject GetBrokenBridgeLeft(stCell cell, enCellType type) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.Park) {
			return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
		}

		return BMXEnvironmentSet.New_York.BrokenBridgeLeft.ObjectData;
	}

	/// <summary>
	/// The tunnel start is one fixed asset per set, while GetTunnelSection picks at random from the
	/// matching set's TunnelSections, which must not be empty.
	/// </summary>
	public static GameObject GetTunnelStart(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.Park) {
			return BMXEnvironmentSet.Park.TunnelStart.ObjectData;
		}

		return BMXEnvironmentSet.New_York.TunnelStart.ObjectData;
	}
	
	public static GameObject GetTunnelSection(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.Park) {
			return BMXEnvironmentSet.Park.TunnelSections[Random.Range(0, BMXEnvironmentSet.Park.TunnelSections.Length)].ObjectData;
		}

		return BMXEnvironmentSet.New_York.TunnelSections[Random.Range(0, BMXEnvironmentSet.New_York.TunnelSections.Length)].ObjectData;
	}

	/// <summary>
	/// Both sets choose their own gate through GetGate, so this getter only routes by subtheme.
	/// </summary>
	public static GameObject GetParkGate(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.Park) {
			return BMXEnvironmentSet.Park.GetGate().ObjectData;
		}

		return BMXEnvironmentSet.New_York.GetGate().ObjectData;
	}

	/// <summary>
	/// This test is for City or Default rather than Park. A subtheme that is none of those three
	/// therefore gets New York pieces from the straight, bridge and tunnel getters but a Park
	/// straight here.
	/// </summary>
	public static GameObject GetRandomHillTile(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default) {
			return BMXEnvironmentSet.New_York.HillTiles[Random.Range(0, BMXEnvironmentSet.New_York.HillTiles.Length)].ObjectData;
		}

		return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
	}

	/// <summary>
	/// MegaRampTiles and MegaRampStartTiles are separate random pools, and both fall back to the
	/// same Park straight.
	/// </summary>
	public static GameObject GetRandomMegaRampTile(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default) {
			return BMXEnvironmentSet.New_York.MegaRampTiles[Random.Range(0, BMXEnvironmentSet.New_York.MegaRampTiles.Length)].ObjectData;
		}

		return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
	}

	public static GameObject GetRandomMegaRampStartTile(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default) {
			return BMXEnvironmentSet.New_York.MegaRampStartTiles[Random.Range(0, BMXEnvironmentSet.New_York.MegaRampStartTiles.Length)].ObjectData;
		}

		return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
	}

	/// <summary>
	/// The half pipe body and end pieces come from separate New York arrays, and each must hold at
	/// least one entry.
	/// </summary>
	public static GameObject GetRandomHalfPipeTile(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default) {
			return BMXEnvironmentSet.New_York.HalfPipeTiles[Random.Range(0, BMXEnvironmentSet.New_York.HalfPipeTiles.Length)].ObjectData;
		}

		return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
	}

	public static GameObject GetRandomHalfPipeEndTile(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default) {
			return BMXEnvironmentSet.New_York.HalfPipeEndTiles[Random.Range(0, BMXEnvironmentSet.New_York.HalfPipeEndTiles.Length)].ObjectData;
		}

		return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
	}

	public static GameObject GetRandomGliderTile(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default) {
			return BMXEnvironmentSet.New_York.GliderTiles[Random.Range(0, BMXEnvironmentSet.New_York.GliderTiles.Length)].ObjectData;
		}

		return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
	}

	/// <summary>
	/// Ignores the subtheme, so every City run starts on a New York tile: StartTile when
	/// playedBefore is false, StartTileFirst when it is true.
	/// </summary>
	public static GameObject GetStartTile(bool playedBefore, stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(!playedBefore) {
			return BMXEnvironmentSet.New_York.StartTile.ObjectData;
		}

		return BMXEnvironmentSet.New_York.StartTileFirst.ObjectData;
	}

	/// <summary>
	/// Unlike GetCityBridge, which tests for Park, the bridge start and end use New York only for
	/// City or Default.
	/// </summary>
	public static GameObject GetCityBridgeStart(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default) {
			return BMXEnvironmentSet.New_York.CityBridgeStart.ObjectData;
		}

		return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
	}

	public static GameObject GetCityBridgeEnd(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default) {
			return BMXEnvironmentSet.New_York.CityBridgeEnd.ObjectData;
		}

		return BMXEnvironmentSet.Park.GetStraight(false).ObjectData;
	}

	/// <summary>
	/// Underpass pieces have real Park counterparts, so here the fallback is the Park underpass
	/// section rather than a plain straight.
	/// </summary>
	public static GameObject GetUnderpassSection(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default) {
			return BMXEnvironmentSet.New_York.CityUnderpassTile.ObjectData;
		}

		return BMXEnvironmentSet.Park.ParkUnderpassSection.ObjectData;
	}

	public static GameObject GetUnderpassStart(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default) {
			return BMXEnvironmentSet.New_York.CityUnderPassStart.ObjectData;
		}

		return BMXEnvironmentSet.Park.ParkUnderpassStart.ObjectData;
	}
	
	/// <summary>
	/// Both branches return CityUnderpassEnd, so the subtheme does not change the result;
	/// GetParkUnderpassEnd likewise returns the Park end in both branches.
	/// </summary>
	public static GameObject GetCityUnderpassEnd(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default) {
			return BMXEnvironmentSet.New_York.CityUnderpassEnd.ObjectData;
		}

		return BMXEnvironmentSet.New_York.CityUnderpassEnd.ObjectData;
	}
	
	public static GameObject GetParkUnderpassEnd(stCell cell) {
		if(GameData.CurrentTheme != enCellTheme.City) {
			return null;
		}

		if(GameData.CurrentSubTheme == enCellSubTheme.City || GameData.CurrentSubTheme == enCellSubTheme.Default) {
			return BMXEnvironmentSet.Park.ParkUnderpassEnd.ObjectData;
		}

		return BMXEnvironmentSet.Park.ParkUnderpassEnd.ObjectData;
	}
}
