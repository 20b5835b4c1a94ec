/*
 * Runs the daily word task. Each day a random word is picked, its letters are spawned one at a
 * time into the level, and collecting every letter completes the day, awards that day's prizes and
 * advances the streak. Awake restores state from PlayerPrefs and checks for a new day and a broken
 * streak, and Update keeps checking for a day change. The streak compares whole days since the
 * start date with days completed: falling behind flags ShowResetStreakPopup while the last
 * completion is under 72 hours old and resets the streak after that. Save writes all state back to
 * PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Globalization;

public class DailyTaskManager : MonoBehaviour {


    /// <summary>
    /// Set to the last instance that ran Awake; other classes reach the manager through it.
    /// </summary>
    public static DailyTaskManager Manager;
    public GameObject LetterPrefab;
    /// <summary>
    /// Only one letter exists at a time, and SpawnLetter does nothing while this is set.
    /// </summary>
    public static AVManagedGameObject LetterObject;
    Texture2D m_CurrentTexture;
    /// <summary>
    /// Static and never saved. It becomes false once today's word is finished or when completed
    /// days are ahead of elapsed days.
    /// </summary>
    public static bool SpawningLetters = true;

    string m_CurrentWord = string.Empty;
    /// <summary>
    /// Number of letters of the current word already collected, which is also the index of the next
    /// letter to spawn.
    /// </summary>
    int m_WordLetterIndex = 0;
    public int DaysSinceStarting;
    /// <summary>
    /// Days completed in the streak, which is also the index into the prize list for the next
    /// completion.
    /// </summary>
    public int CurrentDay;
    public DateTime DateOfMostRecentTaskComplete;
    public DateTime DateOfStartingTaskStreak;
    public DateTime TimeOfLastCheck;

    /// <summary>
    /// Once elapsed and completed days are equal and both above this number, the streak restarts.
    /// </summary>
    int totalDaysPossible = 29;
    /// <summary>
    /// Hours after the last completion during which a missed day can still be saved.
    /// </summary>
    int hoursAllowedToSaveStreak = 72;

    public static string[] Words =
    {
        "wild",
    "bike",
    "ramp",
    "rail",
    "pegs",
    "bail",
    "jump",
    "flip",
    "spin",
    "whip",
    "bars",
    "grip",
    "cool",
    "sick",
    "coin",
    "seat",
    "park",
    "city",
    "foot",
    "hand",
    "grab",
    "body",
    "back",
    "pick",
    "rock",
    "roll",
    "rear",
    "kick",
    "look",
    "down",
    "heel",
    "ride",
    "knee",
    "hops",
    "wall",
    "turn",
    "fast",
    "dude",
    "race",
    "dash",
    "curb",
    "trick",
    "grind",
    "stunt",
    "glide",
    "boost",
    "wheel",
    "crank",
    "score",
    "chain",
    "brake",
    "pedal",
    "blast",
    "cycle",
    "combo",
    "front",
    "tooth",
    "rodeo",
    "magic",
    "stand",
    "point",
    "swing",
    "candy",
    "hitch",
    "elbow",
    "funky",
    "flail",
    "stall",
    "slide",
    "plant",
    "split",
    "biker",
    "gears",
    "crazy",
    "sweet",
    "wacky",
    "quick",
    "turbo",
    "bonus",
    "shred",
    "style",
    "ledge"
    };

    void Awake()
    {
        Manager = this;

        // Defaults to now when nothing is stored, so a first run is not read as a new day.
        TimeOfLastCheck = DateTime.Now;
        if (PlayerPrefs.HasKey("TimeOfLastCheck"))
        {
            // Dates are stored and parsed back with the invariant culture, so a change of the
            // device's language or region does not change how they read.
            TimeOfLastCheck = DateTime.Parse(PlayerPrefs.GetString("TimeOfLastCheck"), CultureInfo.InvariantCulture);
        }
        m_WordLetterIndex = PlayerPrefs.GetInt("NumLetters", 0);
        m_CurrentWord = PlayerPrefs.GetString("CurrentWord", string.Empty);
        CurrentDay = PlayerPrefs.GetInt("CurrentDay", 0);
        // A fresh install starts its streak now. DateOfMostRecentTaskComplete stays at
        // DateTime.MinValue, so a missed day on that streak resets at once instead of offering a
        // save.
        DateOfStartingTaskStreak = DateTime.Now;
        if (PlayerPrefs.HasKey("StartingDate"))
        {
            DateOfStartingTaskStreak = DateTime.Parse(PlayerPrefs.GetString("StartingDate"), CultureInfo.InvariantCulture);
        }
        if (PlayerPrefs.HasKey("LastWordDate"))
        {
            DateOfMostRecentTaskComplete = DateTime.Parse(PlayerPrefs.GetString("LastWordDate"), CultureInfo.InvariantCulture);
        }

        // A stored empty word is replaced here; the streak check then sets the elapsed-day count
        // and the popup flag.
        CheckForWordReset();
        CheckForStreakReset();
    }

    public int GetCurrentDayIntoStreak()
    {
        return DaysSinceStarting;
    }

    public int GetDaysCompleted()
    {

        // Caps the count shown to the player at 29; for example, 35 completed days reads as 29.
        return CurrentDay >= 30 ? 29 : CurrentDay;
    }

    public int GetDaysCompletedUncapped()
    {
        return CurrentDay;
    }

    public string GetCurrentWord()
    {
        return m_CurrentWord;
    }

    public int GetNumLettersCollected()
    {
        return m_WordLetterIndex;
    }

    public bool WordAvailable
    {
        get { return SpawningLetters; }
    }

    public bool m_WordDirty = true;
    /// <summary>
    /// Returns whether a letter was awarded since the last call and then clears the flag, so only
    /// the first caller after an award sees true.
    /// </summary>
    public bool LettersCollectedSinceLastCheck()
    {
        bool retVal = m_WordDirty;
        m_WordDirty = false;
        return retVal;
    }

    void Update()
    {
        CheckForWordReset();
    }

    [ContextMenu("Skip To Next Day")]
    public void SkipToNextDay()
    {
        // Moving both dates back one day makes the next checks treat now as a new day.
        DateOfStartingTaskStreak = DateOfStartingTaskStreak.AddDays(-1);
        TimeOfLastCheck = TimeOfLastCheck.AddDays(-1);
    }
	
	public void CheckForStreakReset()
	{
        showResetStreakPopup = false;
        // Whole days since the streak began, truncated, so 1.9 days counts as 1.
        DaysSinceStarting = (int)((DateTime.Now.Subtract(DateOfStartingTaskStreak)).TotalDays);
        Debug.Log("DAYS " + DaysSinceStarting + " " + CurrentDay);
        // For example, a start date one day ahead gives -1 here. The restart sets the start to
        // now, and the recursive call computes 0.
        if (DaysSinceStarting < 0) {
            // Something wrong with date
            CurrentDay = 0;
            DateOfStartingTaskStreak = DateTime.Now;
            ResetWord();
            CheckForStreakReset();
        }
        
        // More days elapsed than completed means a day was missed. Example: the streak started 3
        // days ago, 2 days are completed and the last completion was 30 hours ago. That is under
        // 72, so the save popup is flagged; at 72 hours or more the streak restarts at day 0.
        if (DaysSinceStarting > CurrentDay)
        {
            if ((DateTime.Now - DateOfMostRecentTaskComplete).TotalHours >= hoursAllowedToSaveStreak)
            {
                CurrentDay = 0;
                DateOfStartingTaskStreak = DateTime.Now;
                ResetWord();
                CheckForStreakReset();
            }
            else 
            {
                showResetStreakPopup = true;
            }
        }
        // Today's word is already done, so no more letters spawn until the next day.
        if (DaysSinceStarting < CurrentDay)
        {
            SpawningLetters = false;
        }
        
        // With totalDaysPossible at 29, reaching 30 elapsed days with 30 completed starts the
        // streak over.
        if (DaysSinceStarting == CurrentDay && DaysSinceStarting > totalDaysPossible)
        {
            CurrentDay = 0;
            DateOfStartingTaskStreak = DateTime.Now;
            ResetWord();
            CheckForStreakReset();
        }
	}

    /// <summary>
    /// CheckForStreakReset sets this when a missed day can still be saved. It is cleared at the
    /// start of each check and by UserSaveStreak.
    /// </summary>
    bool showResetStreakPopup;
    public bool ShowResetStreakPopup { get { return showResetStreakPopup; } set { showResetStreakPopup = value; } }

    public void UserSaveStreak(bool save)
    {
        showResetStreakPopup = false;
        if (save)
        {
            Debug.Log(" DATE 1 " + DateOfStartingTaskStreak.Date + " " + DateTime.Now.Hour + " " + DateOfMostRecentTaskComplete.Hour);
            // Shifts the start date forward by the days missed, so elapsed days again match
            // CurrentDay and today's word can be collected.
            DateOfStartingTaskStreak = DateOfStartingTaskStreak.AddDays(DaysSinceStarting - CurrentDay);
            Debug.Log(" DATE 2 " + DateOfStartingTaskStreak.Date);
            CheckForStreakReset();
        }
        else
        {
            // Declining moves the last completion back by exactly the window, so the next check
            // finds it at 72 hours or more and restarts the streak.
            DateOfMostRecentTaskComplete = DateTime.Now.AddHours(-hoursAllowedToSaveStreak);
            CheckForStreakReset();
        }
        // Saved in both branches so the new dates survive a restart.
        Save();
    }

	public void CheckForWordReset()
	{
        // After a word is finished it is set to empty, so the next frame picks a new one. The
        // streak check inside ResetWord then turns spawning off again, because completed days are
        // now ahead of elapsed days.
        if (m_CurrentWord == string.Empty)
        {
            ResetWord();
            return;
        }

        if ((DateTime.Now - TimeOfLastCheck).Seconds > 10)
        {
            // A day change is detected from the day of the month and the month; a new day gets a
            // new word and a fresh streak check.
            if (DateTime.Now.Date.Day != TimeOfLastCheck.Date.Day
                || DateTime.Now.Date.Month != TimeOfLastCheck.Date.Month)
            {
                ResetWord();
                CheckForStreakReset();
            }
            TimeOfLastCheck = DateTime.Now;
        }
	}

    public void ResetWord()
    {
        Debug.Log("RESET WORD");
        PlayerData.ShowingNewDailyMissionTag = true;
        // Random.Range with int arguments excludes the upper bound, so any word in the list can be
        // picked and the index stays in range.
        m_CurrentWord = Words[UnityEngine.Random.Range(0, Words.Length)];
        m_WordLetterIndex = 0;
        SpawningLetters = true;
        // The streak check runs after SpawningLetters is set to true, so it can turn spawning off
        // again when today is already complete.
        CheckForStreakReset();
        Save();
    }

    public string GetCurrentProgress()
    {
        string cutWord = string.Empty;
        // Builds the collected prefix; with the word ramp and 2 letters collected it returns ra.
        for (int x = 0; x < m_WordLetterIndex; x++)
        {
            cutWord += m_CurrentWord[x];
        }
        return cutWord;
    }

    public void SpawnLetter(stCell cell, Vector3 pos)
    {
        if (WordAvailable && LetterObject == null)
        {
            LetterObject = PoolingManager.Create(LetterPrefab);
            LetterObject.transform.position = pos;
            LetterObject.transform.localScale = new Vector3(1,1,1);
            
            // The previous letter texture is unloaded before the next one is loaded.
            if (m_CurrentTexture != null)
            {
                Resources.UnloadAsset(m_CurrentTexture);
                m_CurrentTexture = null;
            }
            // Loads the texture named after the next letter from Resources/Letters; for the word
            // ramp with 0 letters collected that is r. A missing texture leaves the prefab's own
            // material texture in place.
            m_CurrentTexture = Resources.Load("Letters/" + m_CurrentWord[m_WordLetterIndex], typeof(Texture2D)) as Texture2D;
            
            if (m_CurrentTexture != null)
            {
                LetterObject.gameObject.GetComponentInChildren<LetterMaterial>().letterMat.SetTexture("_MainTex", m_CurrentTexture);
            }
            cell.PowerUps.Add(new PowerUpObject(LetterObject, PowerUpType.DailyTaskLetter));

            // Turns the letter to face along the cell's direction, with a yaw of 0 for north, 90
            // for east, 180 for south and 270 for west. Any other direction keeps the rotation the
            // pooled object already had.
            switch (cell.CellDirection)
            {
                case enCellDir.North:
                    LetterObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    break;
                case enCellDir.East:
                    LetterObject.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                    break;
                case enCellDir.West:
                    LetterObject.transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
                    break;
                case enCellDir.South:
                    LetterObject.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    break;
                default:
                    break;
            }
        }
    }
    public void KillLetter()
    {
        if (LetterObject != null)
        {
            // Returns the letter to the pool and clears the slot so SpawnLetter can place the next
            // one.
            PoolingManager.Recycle(LetterObject);
            LetterObject = null;
        }
    }

    public void AwardLetter()
    {
        m_WordDirty = true;
        KillLetter();
        m_WordLetterIndex++;
        // Example: for the word bike, which has 4 letters, the fourth award takes the index to 4
        // and completes the day.
        if (m_WordLetterIndex >= m_CurrentWord.Length)
        {
            NMenuManager.Manager.SendNotification("日常任务完成", string.Empty);
            m_CurrentWord = string.Empty;
            SpawningLetters = false;
            DateOfMostRecentTaskComplete = DateTime.Now;
            // Award Prizes
            DailyTaskPrizes.AwardPrizes(DailyTaskPrizes.DayDataList[CurrentDay]);
            GameData.CoinsToSpend = PlayerData.Coins;
            GameData.GemsToSpend = PlayerData.Gems;

            // Iterate day
            CurrentDay++;
            Save();
        }
        else
        {
            NMenuManager.Manager.SendLetterNotification();
        }
    }

    public void Save()
    {
        // Only sets the keys; nothing here calls PlayerPrefs.Save, so when they reach disk is up
        // to other code or to Unity.
        PlayerPrefs.SetString("CurrentWord", m_CurrentWord);
        PlayerPrefs.SetInt("CurrentDay", CurrentDay);
        PlayerPrefs.SetInt("NumLetters", m_WordLetterIndex);
        PlayerPrefs.SetString("StartingDate", DateOfStartingTaskStreak.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetString("LastWordDate", DateOfMostRecentTaskComplete.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetString("TimeOfLastCheck", TimeOfLastCheck.ToString(CultureInfo.InvariantCulture));
    }
}
