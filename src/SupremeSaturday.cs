/*
 * InitialSetup stores the bonus in GameData.ExtraJackpot for the day, and RemoveBonus puts it back
 * to 0. GetItNow pops the top menu and opens the mystery card popup. The remaining properties give
 * the event's text, icon set and day.
 */
using System;
using UnityEngine;

/// <summary>
/// Saturday: the mystery card jackpot is doubled (GameData.ExtraJackpot adds to its 250,000 coins).
/// </summary>
public class SupremeSaturday : IDailyEvent
{
	/// <summary>
	/// It equals the base jackpot, so the total is 250,000 + 250,000 = 500,000.
	/// </summary>
	private int extraJackpot = 250000;

	public void GetItNow()
	{
		NMenuManager.Manager.PopMenu();
		NMenuManager.Manager.DisplayMenuMysteryCardPopup(true);
	}

	public void InitialSetup()
	{
		GameData.ExtraJackpot = extraJackpot;
	}

	public void RemoveBonus()
	{
		GameData.ExtraJackpot = 0;
	}

	public string Title
	{
		get
		{
			return "Supreme Saturday";
		}
	}

	public string DefinitionTitle
	{
		get
		{
			return "Supreme Jackpot!";
		}
	}

	public string Definition
	{
		get
		{
			return "Double the mystery card jackpot";
		}
	}

	public GameObject IconSet
	{
		get
		{
			return NMenuManager.Manager.m_DailyEvent.supremeSaturdaySet;
		}
	}

	public DayOfWeek Day
	{
		get
		{
			return DayOfWeek.Saturday;
		}
	}
}
