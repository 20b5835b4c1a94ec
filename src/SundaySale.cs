using System;
using UnityEngine;

/// <summary>
/// Sunday (the other weeks): the shop's sale day. It changes no game value; its button opens the
/// shop.
/// </summary>
public class SundaySale : IDailyEvent
{
	public void GetItNow()
	{
		NMenuManager.Manager.PopMenu();
		NMenuManager.Manager.DisplayShopMenu(NMenuManager.neither, "DailyEvent");
	}

	public void InitialSetup()
	{
	}

	public void RemoveBonus()
	{
	}

	public string Title
	{
		get
		{
			return "Sunday Sale";
		}
	}

	public string DefinitionTitle
	{
		get
		{
			return "Shop Sunday!";
		}
	}

	public string Definition
	{
		get
		{
			return "Stock up in the shop";
		}
	}

	public GameObject IconSet
	{
		get
		{
			return NMenuManager.Manager.m_DailyEvent.sundaySaleSet;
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
