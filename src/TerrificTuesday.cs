/*
 * InitialSetup puts 30 into GameData.MysteryBoxChanceModifier for the day, and RemoveBonus sets it
 * back to 0; until RemoveBonus runs, the modifier stays raised. GetItNow only pops the top menu.
 * The remaining properties give the event's text, icon set and day.
 */
using System;
using UnityEngine;

/// <summary>
/// Tuesday: more mystery boxes during runs, as on Friday.
/// </summary>
public class TerrificTuesday : IDailyEvent
{
	private float mysteryBoxMod = 30;

	public void GetItNow()
	{
		NMenuManager.Manager.PopMenu();
	}

	public void InitialSetup()
	{
		GameData.MysteryBoxChanceModifier = mysteryBoxMod;
	}

	public void RemoveBonus()
	{
		GameData.MysteryBoxChanceModifier = 0;
	}

	public string Title
	{
		get
		{
			return "Terrific Tuesday";
		}
	}

	public string DefinitionTitle
	{
		get
		{
			return "Terrific Treasure";
		}
	}

	public string Definition
	{
		get
		{
			return "Increased chance of Mystery Cards during gameplay";
		}
	}

	public GameObject IconSet
	{
		get
		{
			return NMenuManager.Manager.m_DailyEvent.terrificTuesdaySet;
		}
	}

	public DayOfWeek Day
	{
		get
		{
			return DayOfWeek.Tuesday;
		}
	}
}
