using System;
using UnityEngine;

/// <summary>
/// Sunday (every other week): super boosts are free, so the helicopter start costs none.
/// </summary>
public class SuperSunday : IDailyEvent
{
	public void GetItNow()
	{
		NMenuManager.Manager.PopMenu();
	}

	public void InitialSetup()
	{
		GameData.FreeSuperBoosts = true;
	}

	public void RemoveBonus()
	{
		GameData.FreeSuperBoosts = false;
	}

	public string Title
	{
		get
		{
			return "Super Sunday";
		}
	}

	public string DefinitionTitle
	{
		get
		{
			return "Super Boosts!";
		}
	}

	public string Definition
	{
		get
		{
			return "Free super boosts all day";
		}
	}

	public GameObject IconSet
	{
		get
		{
			return NMenuManager.Manager.m_DailyEvent.superSundaySet;
		}
	}

	public DayOfWeek Day
	{
		get
		{
			return DayOfWeek.Sunday;
		}
	}
}
