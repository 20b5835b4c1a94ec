/*
 * Monday's daily event: InitialSetup turns GameData.FreeSuperBoosts on and RemoveBonus turns it
 * off again, while GetItNow only pops the top menu.
 */
using System;
using UnityEngine;

/// <summary>
/// Monday: super boosts are free, so the helicopter start costs none.
/// </summary>
public class ManicMonday : IDailyEvent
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
			return "Manic Monday!";
		}
	}

	public string DefinitionTitle
	{
		get
		{
			return "Manic Boost";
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
			// The icon set is read from NMenuManager's m_DailyEvent on each access, so the manager
			// must exist whenever this property is read.
			return NMenuManager.Manager.m_DailyEvent.manicMondaySet;
		}
	}

	public DayOfWeek Day
	{
		get
		{
			return DayOfWeek.Monday;
		}
	}
}
