/*
 * Checks the road-building parts on a game started fresh for each test through TestGame: the first
 * cells laid after a rider is picked, the order in which forced tiles and a sub-theme segment
 * enter the spawn list, the models each sub-theme's tables hand out, and scenery cars placed on a
 * cell and returned to the pool. The tests drive the game with host commands, then read its static
 * lists and tables directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The road's parts: the tile and segment data, the segment queue, the pool and the environment tables.</summary>
public class TrackTests
{
	[Fact]
	public void TheFirstRoadIsTheTutorialSegmentFromTheShippedDataOnCityModels()
	{
		using (var game = new TestGame())
		{
			game.Do("tap MenuMain.BoyButton", "wait 1", "tap NMenuManager.continueBtn", "wait 1");

			List<stCell> cells = csGranRun.Instance.m_cells;
			Assert.Equal(enCellType.StartTile, cells[0].CellType);
			Assert.Same(BMXEnvironmentSet.New_York.StartTileFirst.ObjectData, cells[0].CellModel.Prefab);
			AVSegmentLoader.Segment tutorial = AVSegmentLoader.Segments.Single(s => s.Name == "Tutorial");
			// Cell 0 is the start tile, so the tutorial's tile names line up with the cells from
			// index 1 on.
			Assert.Equal(tutorial.Tiles, cells.Skip(1).Select(c => c.TileDefinition.Name));
			Assert.Equal(5, cells[1].TileDefinition.CoinLocations.Length);
			Assert.Equal(AGObstacleType.BUS_MINI, cells[2].TileDefinition.Obstacles[0].Type);
			GameObject[] straights = BMXEnvironmentSet.New_York.StraightTiles.Select(a => a.ObjectData).ToArray();
			Assert.All(cells.Skip(1).Take(4), c => Assert.Contains(c.CellModel.Prefab, straights));
		}
	}

	[Fact]
	public void ForcedTilesComeFirstThenASegmentOfTheSubThemeWithItsModels()
	{
		using (var game = new TestGame())
		{
			game.Do("tap MenuMain.BoyButton", "wait 1");
			GameData.CurrentSubTheme = enCellSubTheme.Park;
			// Clearing the spawn list first makes the forced tiles its first two entries, which
			// the Take(2) check and the segment match on the rest rely on.
			GameData.TileSpawnList.Clear();
			GameData.TileForceSpawnList.Add(enCellType.Bridge_Left_Lane);
			GameData.TileForceSpawnList.Add(enCellType.Hill_Down);

			AGSegmentManager.AddSegments(3);

			Assert.Empty(GameData.TileForceSpawnList);
			Assert.Equal(new[] { enCellType.Bridge_Left_Lane, enCellType.Hill_Down }, GameData.TileSpawnList.Take(2).Select(t => t.Type));
			string[] rest = GameData.TileSpawnList.Skip(2).Select(t => t.Name).ToArray();
			// The rest must equal the tiles of some Park segment, not a fixed one, since the pick
			// among them can vary.
			Assert.Contains(AVSegmentLoader.Segments, s => s.SubThemes.Contains(enCellSubTheme.Park) && s.Tiles.SequenceEqual(rest));

			// The tables: the park's own straights in the park, the city's pieces in the city.
			stCell cell = new stCell(Vector3.zero, enCellDir.North, enCellType.Run, null);
			GameObject[] park = { BMXEnvironmentSet.Park.Grass1.ObjectData, BMXEnvironmentSet.Park.Pavement1.ObjectData,
				BMXEnvironmentSet.Park.LakeStart.ObjectData, BMXEnvironmentSet.Park.LakeTile.ObjectData, BMXEnvironmentSet.Park.LakeEnd.ObjectData,
				BMXEnvironmentSet.Park.GrassToPavement.ObjectData, BMXEnvironmentSet.Park.PavementToGrass.ObjectData };
			// Twenty draws with the flag alternating, so both settings are checked against the
			// park's seven models.
			for (int i = 0; i < 20; i++)
			{
				Assert.Contains(BMXEnvironmentHelper.GetRandomStraightTile(cell, i % 2 == 0), park);
			}
			GameData.CurrentSubTheme = enCellSubTheme.City;
			Assert.Same(BMXEnvironmentSet.New_York.LeftBridge.ObjectData, BMXEnvironmentHelper.GetCityBridge(cell, enCellType.Bridge_Left_Lane));
			Assert.Same(BMXEnvironmentSet.New_York.Hill1.ObjectData, BMXEnvironmentHelper.GetRandomHillTile(cell));
			Assert.True(BMXEnvironmentSet.New_York.Hill1.ObjectData != null);
			GameData.TileSpawnList.Clear();
		}
	}

	[Fact]
	public void SceneryCarsSpreadAlongTheCellAndGoBackToThePoolToBeReused()
	{
		using (var game = new TestGame())
		{
			GameObject prefab = EngineLoop.CreatePrefab("car");
			CarSceneryObjectManager cars = new GameObject("cars").AddComponent<CarSceneryObjectManager>();
			cars.CarMeshPrefab = prefab;
			cars.OnConstruct(4, new stCell(new Vector3(0f, 0f, 40f), enCellDir.North, enCellType.Run, null));

			Transform[] made = Object.FindObjectsOfType<Transform>().Where(t => t.name == "car(Clone)").OrderBy(t => t.position.x).ToArray();
			Assert.Equal(4, made.Length);
			Assert.All(made, t => Assert.Equal(40f, t.position.z, 3));
			// Four cars from -19.8 to 10.2 are spaced (10.2 + 19.8) / 3 = 10 apart: -19.8, -9.8,
			// 0.2, 10.2.
			Assert.Equal(-19.8f, made[0].position.x, 1);
			Assert.Equal(10.2f, made[3].position.x, 1);
			Assert.Equal(270f, made[0].rotation.eulerAngles.y, 1);

			// After 0.1 s of game time, OnUpdate moves the cars, so the leftmost one has left its
			// start x.
			game.Do("wait 0.1");
			cars.OnUpdate();
			Assert.True(made[0].position.x > -19.995f);

			// Release deactivates the cars and pools them, so the next Create for this prefab
			// hands back one of the same transforms, active again.
			cars.Release();
			Assert.All(made, t => Assert.False(t.gameObject.activeSelf));
			Assert.True(PoolingManager.GetIsOneInPool(prefab));
			AVManagedGameObject again = PoolingManager.Create(prefab);
			Assert.Contains(again.transform, made);
			Assert.True(again.gameObject.activeSelf);
		}
	}
}
