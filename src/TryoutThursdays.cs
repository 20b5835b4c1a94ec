/*
 * Runs the Thursday daily event that lends the player one locked character for a limited time.
 * InitialSetup must run first: it restores state from PlayerPrefs or, on a new day, resets it and
 * picks a character. GetItNow selects that character and starts the timed hour on first use. The
 * static TimeUp check marks the loan as spent once the end time passes, after which the texts
 * change and GetItNow opens character select instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TryoutThursdays : IDailyEvent
{
	/// <summary>
	/// The end of the tryout hour: set and saved when the hour starts, restored by InitialSetup,
	/// and never reached before the hour starts.
	/// </summary>
	public static DateTime TimeOnCharacter = DateTime.Today.AddHours(1);

	/// <summary>
	/// Shared by the static TimeUp and the instance members, and persisted under
	/// DailyEventHadForHour.
	/// </summary>
	private static bool hadForAnHour = false;

	private CharacterData characterToUse;

	private int prevThursdayDay;
	private int prevCharId;
	private int hoursGetToTry = 1;
	private bool startedHour = false;

	public static bool HadForAnHour
	{
		get
		{
			return hadForAnHour;
		}
	}
	#region IDailyEvent implementation

	public void GetItNow ()
	{
		if(hadForAnHour)
		{
			NMenuManager.Manager.DisplayCharacterSelect ();
			NMenuManager.Manager.GetCharacterSelect ().InitScroll (characterToUse.CharacterId);
			NMenuManager.Manager.GetCharacterSelect ().MakeCharacter (characterToUse.CharacterId, 0);
		}
		else
		{
			if(!startedHour)
			{
				startedHour = true;
				PlayerPrefs.SetInt ("DailyEventStartedHour", 1);
				// Only the first call starts the clock. For example, a start at 14:00 with
				// hoursGetToTry 1 ends at 15:00, saved as ticks so InitialSetup can restore it.
				TimeOnCharacter = DateTime.Now.AddHours (hoursGetToTry);
				PlayerPrefs.SetString ("DailyEventTryoutEnd", TimeOnCharacter.Ticks.ToString ());
			}
			PlayerData.CharacterSelected = characterToUse.CharacterId;
			PlayerData.CharacterCostumeSelected = 0;
		}
		NMenuManager.Manager.PopMenu ();
	}

	/// <summary>
	/// Reading this has a side effect: past the end time it sets and saves the spent flag.
	/// </summary>
	public static bool TimeUp {
		get {
			if(DateTime.Now > TimeOnCharacter)
			{
				hadForAnHour = true;
				PlayerPrefs.SetInt ("DailyEventHadForHour", 1);
				PlayerPrefs.Save ();
				return true;
			}
			return false;
		}
	}

	public void InitialSetup ()
	{
		hadForAnHour = PlayerPrefs.GetInt ("DailyEventHadForHour", 0) == 1;
		prevThursdayDay = PlayerPrefs.GetInt ("DailyEventPreThursdayDay");
		prevCharId = PlayerPrefs.GetInt ("DailyEventPrevTryout");
		startedHour = PlayerPrefs.GetInt ("DailyEventStartedHour", 0) == 1;

		// A stored day that differs from today starts a new event; otherwise the saved character
		// id is reloaded.
		if(DateTime.Now.Day != prevThursdayDay)
		{
			//start fresh;
			PlayerPrefs.SetInt ("DailyEventPreThursdayDay", DateTime.Now.Day);
			PlayerPrefs.SetInt ("DailyEventHadForHour", 0);
			hadForAnHour = false;
			PlayerPrefs.SetInt ("DailyEventStartedHour", 0);
			startedHour = false;
			GetUnownedCharacter ();
			PlayerPrefs.Save ();
		}
		else
		{
			characterToUse = CharacterData.GetDataForID (prevCharId);
		}
		// Before the hour starts the end is MaxValue, so TimeUp stays false.
		TimeOnCharacter = startedHour ? new DateTime (long.Parse (PlayerPrefs.GetString ("DailyEventTryoutEnd", "0"))) : DateTime.MaxValue;
	}

	public void RemoveBonus ()
	{
	}

	public string Title {
		get {
			return "Tryout Thursday";
		}
	}

	public string DefinitionTitle {
		get {
			if(!hadForAnHour)
			{
				return "Play As " + characterToUse.Name;
			}
			return "Times Up!";
		}
	}

	public string Definition {
		get {
			if(!hadForAnHour)
			{
				return "Locked character available for 1 hour play";
				
			}
			return "Your time with " + characterToUse.Name + " has run out! Go unlock now!";
		}
	}

	public Sprite Icon {
		get {
			throw new NotSupportedException ();
		}
	}

	public GameObject IconSet {
		get {
			return NMenuManager.Manager.m_DailyEvent.tryoutThursdaySet;
		}
	}

	public DayOfWeek Day {
		get {
			return DayOfWeek.Thursday;
		}
	}

	#endregion

	private void GetUnownedCharacter()
	{
		List<CharacterData> allNotOwned = new List<CharacterData> ();
		foreach(CharacterData cur in CharacterData.CharacterDataList)
		{
			if(!cur.IsUnlocked(0))
			{
				allNotOwned.Add (cur);
			}
		}

		// When every character is unlocked, any character is picked; the saved id lets reloads on
		// the same day reuse the choice.
		if(allNotOwned.Count > 0)
		{
			characterToUse = allNotOwned[UnityEngine.Random.Range (0, allNotOwned.Count)];

		}
		else
		{
			//can't unlock any characters;
			characterToUse = CharacterData.CharacterDataList[UnityEngine.Random.Range (0, CharacterData.CharacterDataList.Count)];
		}
		PlayerPrefs.SetInt ("DailyEventPrevTryout", characterToUse.CharacterId);
	}

}
