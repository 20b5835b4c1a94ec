using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The missions the player works through. Resources/Missions.json lists the mission sets in order,
/// each an array of missions { "Type", "Goal", "OneRun" (optional, false) }. The player works on one
/// set at a time (CurrentMissions); progress of every kind goes to the missions of that kind in it,
/// up to their goal. A one-run mission not finished by the end of a run starts again from 0.
/// Finishing every mission of the set earns one star: UpdateCurrentMissionSet then moves on to the
/// next set. CurrentMultiplier is the number of stars (sets finished) and adds to the score
/// multiplier. A mission's Stars is the number of its set (1 for the first set), so the star it
/// shows is the one it earns. After the last set, the slots hold NoMoreMissions.
/// Saved in PlayerPrefs: "MissionSet" (sets finished) and "MissionProgress0".."MissionProgress2",
/// progress as it changes and the set as it moves on, so progress made after a SaveAll is kept too.
/// </summary>
public class Mission
{
	private const string SET_KEY = "MissionSet";

	private const string PROGRESS_KEY = "MissionProgress";

	public MissionType Type;

	public float Goal;

	public bool OneRun;

	public float Progress;

	public int Stars;

	private static List<Mission[]> Sets = new List<Mission[]>();

	private static int CurrentSet;

	/// <summary>
	/// The missions of the set being worked on.
	/// </summary>
	public static Mission[] CurrentMissions = new Mission[0];

	/// <summary>
	/// Set when a mission reaches its goal; the end of the run shows it and clears it.
	/// </summary>
	public static bool CompletedAMission;

	public static int CurrentMultiplier
	{
		get
		{
			return CurrentSet;
		}
	}

	private bool IsComplete
	{
		get
		{
			return Progress >= Goal;
		}
	}

	public static void AddProgressToMissions(MissionType type, float amount)
	{
		for (int i = 0; i < CurrentMissions.Length; i++)
		{
			Mission mission = CurrentMissions[i];
			if (mission.Type == type && !mission.IsComplete)
			{
				mission.Progress += amount;
				if (mission.IsComplete)
				{
					mission.Progress = mission.Goal;
					CompletedAMission = true;
					Debug.Log("Mission complete: " + GenerateDescriptionFromMission(mission));
				}
				PlayerPrefs.SetFloat(PROGRESS_KEY + i, mission.Progress);
			}
		}
	}

	/// <summary>
	/// At the end of a run: one-run missions not finished start again.
	/// </summary>
	public static void ResetOneRunMissions()
	{
		for (int i = 0; i < CurrentMissions.Length; i++)
		{
			if (CurrentMissions[i].OneRun && !CurrentMissions[i].IsComplete)
			{
				CurrentMissions[i].Progress = 0f;
				PlayerPrefs.SetFloat(PROGRESS_KEY + i, 0f);
			}
		}
	}

	/// <summary>
	/// Reads the mission list and the saved place in it.
	/// </summary>
	public static void LoadAll()
	{
		TextAsset data = Resources.Load("Missions", typeof(TextAsset)) as TextAsset;
		Sets = new List<Mission[]>(JsonConvert.DeserializeObject<Mission[][]>(data.text));
		for (int i = 0; i < Sets.Count; i++)
		{
			for (int j = 0; j < Sets[i].Length; j++)
			{
				Sets[i][j].Stars = i + 1;
			}
		}
		CurrentSet = Mathf.Min(PlayerPrefs.GetInt(SET_KEY, 0), Sets.Count);
		SetCurrentMissions();
		for (int i = 0; i < CurrentMissions.Length; i++)
		{
			CurrentMissions[i].Progress = PlayerPrefs.GetFloat(PROGRESS_KEY + i, 0f);
		}
	}

	public static void SaveAll()
	{
		PlayerPrefs.SetInt(SET_KEY, CurrentSet);
		for (int i = 0; i < CurrentMissions.Length; i++)
		{
			PlayerPrefs.SetFloat(PROGRESS_KEY + i, CurrentMissions[i].Progress);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Once every mission of the set is done, the set's star is earned and the next set begins.
	/// </summary>
	public static void UpdateCurrentMissionSet()
	{
		while (CurrentSet < Sets.Count && AllComplete())
		{
			CurrentSet++;
			SetCurrentMissions();
			SaveAll();
		}
	}

	/// <summary>
	/// Called each frame of a run. Every kind of mission is credited by its own caller, and none
	/// depends on the tile under the rider, so there is nothing to update here.
	/// </summary>
	public static void UpdateCurrentTile()
	{
	}

	public static string GenerateDescriptionFromMission(Mission mission)
	{
		string format;
		switch (mission.Type)
		{
		case MissionType.RunDistance:
			format = "跑{0}米";
			break;
		case MissionType.CollectCoins:
			format = "收集{0}枚金币";
			break;
		case MissionType.GainPoints:
			format = "获得{0}分";
			break;
		case MissionType.PlayGame:
			format = "玩{0}局";
			break;
		case MissionType.Jumps:
			format = "跳跃{0}次";
			break;
		case MissionType.DoubleJump:
			format = "二段跳{0}次";
			break;
		case MissionType.Slide:
			format = "滑行{0}次";
			break;
		case MissionType.ChangeLanes:
			format = "变道{0}次";
			break;
		case MissionType.Spring:
			format = "踩弹簧{0}次";
			break;
		case MissionType.GrindForSeconds:
			format = "在栏杆上滑行{0}秒";
			break;
		case MissionType.HitMegaRamp:
			format = "冲上超级坡道{0}次";
			break;
		case MissionType.SecondsInClouds:
			format = "在云端滑翔{0}秒";
			break;
		case MissionType.VisitPark:
			format = "骑进公园{0}次";
			break;
		case MissionType.PickUpPowerup:
			format = "拾取{0}个能力提升";
			break;
		case MissionType.PickupWithMagnet:
			format = "用金币磁铁收集{0}枚金币";
			break;
		case MissionType.PickupWithCoinMultiplier:
			format = "奖励翻倍时收集{0}枚金币";
			break;
		case MissionType.PickupWithGlider:
			format = "滑翔时拾取{0}枚金币";
			break;
		case MissionType.CollectCoinsWithGlider:
			format = "滑翔时收集{0}枚金币";
			break;
		case MissionType.GainPointsWithMultiplier:
			format = "双倍分数时获得{0}分";
			break;
		case MissionType.DistanceWithoutCoins:
			format = "不收集金币跑{0}米";
			break;
		case MissionType.DistanceWithoutPowerup:
			format = "不拾取能力提升跑{0}米";
			break;
		case MissionType.DistanceWithBMX:
			format = "骑陈红跑{0}米";
			break;
		case MissionType.DistanceWithChopper:
			format = "骑超低档跑{0}米";
			break;
		case MissionType.UseHelmet:
			format = "使用安全帽{0}次";
			break;
		case MissionType.Revive:
			format = "复活{0}次";
			break;
		case MissionType.PurchaseAnItem:
			format = "在商店购买{0}件物品";
			break;
		case MissionType.PurchaseAndUseSuperBoost:
			format = "使用超级冲刺{0}次";
			break;
		case MissionType.PurchaseAndUseDeathRocket:
			format = "使用奖金爆炸{0}次";
			break;
		case MissionType.RideAsMax:
			format = "以麦克斯骑行{0}次";
			break;
		case MissionType.RideAsLeon:
			format = "以利昂骑行{0}次";
			break;
		case MissionType.RideAsJosh:
			format = "以乔希骑行{0}次";
			break;
		case MissionType.RideAsAmy:
			format = "以艾米骑行{0}次";
			break;
		case MissionType.RideAsNinja:
			format = "以忍者骑行{0}次";
			break;
		case MissionType.RideAsJohnny:
			format = "以约翰尼骑行{0}次";
			break;
		case MissionType.RideAsCharlie:
			format = "以查理骑行{0}次";
			break;
		case MissionType.RideAsRoboy:
			format = "以机器人骑行{0}次";
			break;
		default:
			return "更多任务即将推出!";
		}
		if (mission.OneRun)
		{
			format = "在一次骑行中" + format;
		}
		return string.Format(format, mission.Goal.ToString("N0"));
	}

	private static bool AllComplete()
	{
		for (int i = 0; i < CurrentMissions.Length; i++)
		{
			if (!CurrentMissions[i].IsComplete)
			{
				return false;
			}
		}
		return true;
	}

	private static void SetCurrentMissions()
	{
		if (CurrentSet < Sets.Count)
		{
			CurrentMissions = Sets[CurrentSet];
			for (int i = 0; i < CurrentMissions.Length; i++)
			{
				CurrentMissions[i].Progress = 0f;
			}
		}
		else
		{
			CurrentMissions = new Mission[3];
			for (int i = 0; i < CurrentMissions.Length; i++)
			{
				CurrentMissions[i] = new Mission
				{
					Type = MissionType.NoMoreMissions
				};
			}
		}
	}
}
