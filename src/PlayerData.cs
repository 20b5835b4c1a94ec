/*
 * Stores the player's progress, settings, purchases and flags in Unity PlayerPrefs through one
 * static class whose properties each map to a fixed key. Most properties read and write
 * PlayerPrefs directly, while a few cache the first read in a static field and update both the
 * cache and the store on write. The "secure" helpers save a value under a key passed through
 * AVUtility.ScrambleStringFlip, and integers also get a check copy under the plain key that must
 * match when read back. Writes only stay in memory until PlayerPrefs.Save runs, which happens in
 * SaveAll and in the few setters that call it directly. Static tables of prices, durations and
 * distances sit alongside the stored values.
 */
using UnityEngine;
using System;

public class PlayerData
{
    /// <summary>
    /// Key for the run count read and written by SavedNumberOfRuns; a missing key reads as 0.
    /// </summary>
    private const string SAVED_NUMBER_OF_RUNS = "SAVEDNUMBEROFRUNS";

    public static int SavedNumberOfRuns
    {
        get
        {
            return PlayerPrefs.GetInt(PlayerData.SAVED_NUMBER_OF_RUNS, 0);
        }
        set
        {
            PlayerPrefs.SetInt(PlayerData.SAVED_NUMBER_OF_RUNS, value);
        }
    }

    /// <summary>
    /// Four upgrade price tables with seven entries each, so any index used with them must stay
    /// within 0 to 6.
    /// </summary>
    public static int[] MagnetPrices = new int[7] { 1000, 2000, 4000, 10000, 25000, 50000, 75000 };
    public static int[] DoubleJumpPrices = new int[7] { 500, 1000, 2000, 5000, 15000, 30000, 45000 };
    public static int[] ScoreDoublerPrices = new int[7] { 750, 1500, 3000, 7500, 20000, 40000, 60000 };
    public static int[] GliderPrices = new int[7] { 750, 1500, 3000, 7500, 20000, 40000, 60000 };
    /// <summary>
    /// Flat prices for one-off items, held in mutable static fields so other code can change them
    /// at runtime.
    /// </summary>
    public static int ResurrectionPrice = 2000;
    public static int SuperBoostPrice = 2500;
    public static int MysteryCardPrice = 500;
    public static int HelmetPrice = 500;
    public static int DeathRockePrice = 2500;

    /// <summary>
    /// Five entries; any index used must stay within 0 to 4.
    /// </summary>
    public static int[] DailyRewards = new int[5] { 20000, 50000, 100000, 150000, -500 };

    /// <summary>
    /// Tables of eleven entries each, valid for indexes 0 to 10.
    /// </summary>
    public static float[] TimeSlowLengths = new float[11] { 5, 6, 7, 8, 10, 12, 14, 16, 18, 20, 22 };
    public static int[] SprintDistances = new int[11] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100 };
    public static int[] InvincibilityDistances = new int[11] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100 };

    /// <summary>
    /// The duration tables have eleven entries, except GliderLengths, which has only eight and so
    /// takes indexes 0 to 7 only.
    /// </summary>
    public static float[] CoinMultiplierLengths = new float[11] { 5, 6, 7, 8, 10, 11, 12, 13, 14, 15, 16 };
    public static float[] DoubleJumpLengths = new float[11] { 10f, 11.5f, 13.5f, 16f, 19f, 22.5f, 26.5f, 32f, 14, 15, 16 };
    public static float[] MagnetLengths = new float[11] { 8f, 9f, 10.5f, 12.5f, 15, 18, 21.5f, 25.5f, 14, 15, 16 };
    public static float[] GliderLengths = new float[8] { 3, 4, 5.5f, 7.5f, 10f, 13, 16.5f, 20.5f };
    public static float[] ScoreDoublerLengths = new float[11] { 10f, 11.5f, 13.5f, 16f, 19f, 22.5f, 26.5f, 32f, 14, 15, 16 };

    public static int[] TripleValueDistances = new int[11] { 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100 };
    /// <summary>
    /// Fixed distances for the two boost kinds.
    /// </summary>
    public static int BoostDistance = 1000;
    public static int SuperBoostDistance = 2500;



    

    /// <summary>
    /// The key ends with Application.version, so each app version keeps its own flag and a new
    /// version reads it as 0 until it is set.
    /// </summary>
    public static int ShownMonthlyPopup
    {
        set
        {
            try
            {
                // Any exception while writing is caught and ignored, so a failed write leaves the
                // previous value in place.
                PlayerPrefs.SetInt("MonthlyPopup" + Application.version, value);
            }
            catch (System.Exception e)
            {

            }
        }
        get
        {
            try
            {
                return PlayerPrefs.GetInt("MonthlyPopup" + Application.version, 0);
            }
            catch (Exception e)
            {
                // When reading throws, the getter reports 1 instead of the 0 default.
                return 1;
            }
        }
    }

    /// <summary>
    /// Flushes every pending PlayerPrefs change to disk; setters that don't call Save rely on this
    /// or on Unity's own save at quit.
    /// </summary>
    public static void SaveAll()
    {
        Debug.Log("SAVING ALL DATA");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Booleans are stored as 1 or 0 under the transformed key, and any stored value other than 1
    /// reads as false. This overload uses PlayerPrefs' own default of 0, so a missing key is false.
    /// </summary>
    public static bool GetBoolSecure(string val)
    {
        return PlayerPrefs.GetInt(AVUtility.ScrambleStringFlip(val)) == 1;
    }

    /// <summary>
    /// A missing key falls back to defaultVal, which is encoded as 1 or 0 so that the == 1 test
    /// returns it unchanged.
    /// </summary>
    public static bool GetBoolSecure(string val, bool defaultVal)
    {
        return PlayerPrefs.GetInt(AVUtility.ScrambleStringFlip(val), defaultVal ? 1 : 0) == 1;
    }

    public static void SetBoolSecure(string val, bool flag)
    {
        PlayerPrefs.SetInt(AVUtility.ScrambleStringFlip(val), flag ? 1 : 0);
    }

    /// <summary>
    /// The value is accepted only if transforming its decimal text matches the string stored under
    /// the plain key, the pair that SetIntSecure writes. Otherwise 0 is returned.
    /// </summary>
    public static int GetIntSecure(string val)
    {
        int loaded = PlayerPrefs.GetInt(AVUtility.ScrambleStringFlip(val));
        // Both entries must agree. If only one of them was changed, the check fails and the getter
        // falls back to its default.
        if (AVUtility.ScrambleStringFlip(loaded.ToString()) == PlayerPrefs.GetString(val))
        {
            return loaded;
        }
        return 0;
    }

    /// <summary>
    /// Same check as the overload above, but returns defaultValue when the two entries disagree.
    /// </summary>
    public static int GetIntSecure(string val, int defaultValue)
    {
        int loaded = PlayerPrefs.GetInt(AVUtility.ScrambleStringFlip(val));
        if (AVUtility.ScrambleStringFlip(loaded.ToString()) == PlayerPrefs.GetString(val))
        {
            return loaded;
        }
        return defaultValue;
    }

    /// <summary>
    /// Writes both halves of the pair that GetIntSecure compares, the raw int under the transformed
    /// key and the transformed text under the plain key. Writing only one of them would make later
    /// reads fail the check.
    /// </summary>
    public static void SetIntSecure(string val, int num)
    {
        PlayerPrefs.SetInt(AVUtility.ScrambleStringFlip(val), num);
        PlayerPrefs.SetString(val, AVUtility.ScrambleStringFlip(num.ToString()));
    }

    /// <summary>
    /// Key names for the social flags below; their values are plain ints with a default of 0.
    /// </summary>
    public const string FacebookSignedInKey = "SignInFB";
    public const string FacebookLikeKey = "liktK";
    public const string DoubleCoinsKey = "dblCoins";
    /// <summary>
    /// Stored as a plain int, so any value round-trips, not just 0 or 1.
    /// </summary>
    public static int FacebookLiked
    {
        get
        {
            return PlayerPrefs.GetInt(FacebookLikeKey, 0);
        }
        set
        {
            PlayerPrefs.SetInt(FacebookLikeKey, value);
        }
    }

    public const string TwitterLikeKey = "likfK";
    public static int TwitterLiked
    {
        get
        {
            return PlayerPrefs.GetInt(TwitterLikeKey, 0);
        }
        set
        {
            PlayerPrefs.SetInt(TwitterLikeKey, value);
        }
    }


    public static int SignedInToFacebook
    {
        get
        {
            return PlayerPrefs.GetInt(FacebookSignedInKey, 0);
        }
        set
        {
            PlayerPrefs.SetInt(FacebookSignedInKey, value);
        }
    }

    /// <summary>
    /// Cache for CompletedTutorial, filled from the secure store on the first get.
    /// </summary>
    private static bool LoadedTutorial = false;
    private static bool compTut = false;

    public static bool CompletedTutorial
    {
        get
        {
            // Only the first get touches PlayerPrefs. After that, the cached value is returned
            // until the setter replaces it.
            if (!LoadedTutorial)
            {
                LoadedTutorial = true;
                compTut = GetBoolSecure("CompTut", false);
            }
            return compTut;
        }
        set
        {
            // The setter writes the store and the cache together so the two stay in step; a change
            // made to the store some other way is not seen once the cache is loaded.
            SetBoolSecure("CompTut", value);
            compTut = value;
        }

    }




    public static bool FirstTime
    {
        get
        {
            // Defaults to true, so a fresh install counts as a first run until the flag is set to
            // false.
            return GetBoolSecure("FirstTime", true);
        }
        set
        {
            SetBoolSecure("FirstTime", value);
        }
    }

    public static int RunsDone
    {
        get
        {
            return PlayerPrefs.GetInt("RunsDone", 0);
        }
        set
        {

            PlayerPrefs.SetInt("RunsDone", value);

        }
    }

    public static bool IsInEU
    {
        get
        {
            // Defaults to true when nothing has been stored.
            return GetBoolSecure("IsInEU", true);
        }
        set
        {
            SetBoolSecure("IsInEU", value);
        }
    }

    public static bool ShownConsentForm
    {
        get
        {
            return GetBoolSecure("ShownConsentForm", false);
        }
        set
        {
            SetBoolSecure("ShownConsentForm", value);
        }
    }

    public static string NonPersonalisedAds
    {
        get
        {

            // Kept as a string rather than an int, with "1" returned when the key is missing.
            return PlayerPrefs.GetString("NonPersonalisedAds", "1");
        }
        set
        {
            PlayerPrefs.SetString("NonPersonalisedAds", value);
        }
    }

    public static bool CanShowGemVideo()
    {
        // The current time in whole seconds since the Unix epoch, truncated to int; the same
        // calculation is used by the other time helpers here.
        System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        int curtime = (int)(System.DateTime.UtcNow - epoch).TotalSeconds;
        // The key ends with a space and must be spelled exactly that way here and in
        // GemVideoWatched.
        int lastWatched = PlayerPrefs.GetInt("TimeClickedVideo ", 0);

        // A new video is allowed only after strictly more than 86400 seconds, one day, since the
        // last watch. With no stored time, lastWatched = 0 and this is true.
        if (curtime - lastWatched > (86400))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Records the current epoch-seconds time, which starts CanShowGemVideo's one-day wait again.
    /// </summary>
    public static void GemVideoWatched()
    {
        System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        int curtime = (int)(System.DateTime.UtcNow - epoch).TotalSeconds;
        PlayerPrefs.SetInt("TimeClickedVideo ", curtime);
    }

    /// <summary>
    /// Stamps the current time each time it is called, so calling it again moves the reference
    /// point that SecondsSinceOpen measures from.
    /// </summary>
    public static void SetTimeFirstOpen()
    {
        System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        int curtime = (int)(System.DateTime.UtcNow - epoch).TotalSeconds;
        PlayerPrefs.SetInt("TimeFirstOpen ", curtime);
    }

    /// <summary>
    /// Scratch copies of the stored friend-check time and interval, reloaded from PlayerPrefs on
    /// every TimeForFriendUpdate call.
    /// </summary>
    static int TimeUpdatedFriends;
    static int TimeBeforeNextFriendCheck;
    /// <summary>
    /// Bounds for the random wait between friend checks, in seconds.
    /// </summary>
    const int MaxTimeBeforeFriendCheck = 100;
    const int MinTimeBeforeFriendCheck = 10;

    public static int SecondsSinceOpen()
    {
        System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        int curtime = (int)(System.DateTime.UtcNow - epoch).TotalSeconds;
        // Before SetTimeFirstOpen has run, firstOpen is 0. The result is then the full epoch-seconds
        // count, not time since the app was opened.
        int firstOpen = PlayerPrefs.GetInt("TimeFirstOpen ", 0);
        
        int timeSinceOpen = curtime - firstOpen;
        Debug.Log("SECONDS SINCE OPEN = " + timeSinceOpen);
        return timeSinceOpen;
    }

    /// <summary>
    /// This setter, like several below, calls PlayerPrefs.Save at once, so the flag is kept even if
    /// the app stops before SaveAll.
    /// </summary>
    public static bool BeenOnHill
    {
        get
        {
            return GetBoolSecure("BeenOnHill", false);
        }
        set
        {
            SetBoolSecure("BeenOnHill", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Returns true at most once per randomly chosen interval. With no stored interval the wait is
    /// 10 seconds. Example: last update at 1000 with interval 50 gives false at 1050 and true at
    /// 1051.
    /// </summary>
    public static bool TimeForFriendUpdate()
    {
        System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        int curtime = (int)(System.DateTime.UtcNow - epoch).TotalSeconds;
        TimeUpdatedFriends = PlayerPrefs.GetInt("TimeUpdatedFriends ", 0);
        TimeBeforeNextFriendCheck = PlayerPrefs.GetInt("TimeBeforeNextFriendCheck", MinTimeBeforeFriendCheck);
        if (curtime - TimeUpdatedFriends > TimeBeforeNextFriendCheck)
        {
            // On success it stores the new time and draws the next interval. Unity's int
            // Random.Range excludes its upper bound, so the interval falls between 10 and 99
            // seconds.
            PlayerPrefs.SetInt("TimeUpdatedFriends ", curtime);
            PlayerPrefs.SetInt("TimeBeforeNextFriendCheck", UnityEngine.Random.Range(MinTimeBeforeFriendCheck, MaxTimeBeforeFriendCheck));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each friend id has its own key, made by appending the id to a fixed prefix; an id that has
    /// not been saved reads as 0.
    /// </summary>
    public static int LoadFacebookFriendRuns(string id)
    {
        return PlayerPrefs.GetInt("FacebookFriend" + id, 0);
    }
    public static void SaveFacebookFriendRuns(string id, int amount)
    {
        PlayerPrefs.SetInt("FacebookFriend" + id, amount);
    }

    public static bool Glided
    {
        get
        {
            return GetBoolSecure("Glided", false);
        }
        set
        {
            SetBoolSecure("Glided", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Uses the integer pair check, so if the two stored entries disagree the getter returns 0.
    /// </summary>
    public static int CoinDoubler
    {
        get
        {
            return GetIntSecure(DoubleCoinsKey);
        }
        set
        {
            SetIntSecure(DoubleCoinsKey, value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Plain int counter, saved to disk on every set.
    /// </summary>
    public static int NumTimesPlayed
    {
        get
        {
            return PlayerPrefs.GetInt("TimesPlayed", 0);
        }
        set
        {
            PlayerPrefs.SetInt("TimesPlayed", value);
            PlayerPrefs.Save();
        }
    }

    public static int AskedToRate
    {
        get
        {
            return PlayerPrefs.GetInt("Rated", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Rated", value);
        }
    }

    /// <summary>
    /// Stored with the secure boolean helpers and only flushed by SaveAll.
    /// </summary>
    public static bool Revived
    {
        get
        {
            return GetBoolSecure("Revived", false);
        }
        set
        {
            SetBoolSecure("Revived", value);
        }
    }



    /// <summary>
    /// These defaults are returned until the matching setting is written.
    /// </summary>
    const float DefaultSensitivity = 0.5f;
    const float DefaultMusicLevel = 1;
    const float DefaultSoundLevel = 1;

    public static float Sensitivity
    {
        get
        {
            return PlayerPrefs.GetFloat("Sensitivity", DefaultSensitivity);
        }
        set
        {
            PlayerPrefs.SetFloat("Sensitivity", value);
        }
    }

    public static float Music
    {
        get
        {
            return PlayerPrefs.GetFloat("Music", DefaultMusicLevel);
        }
        set
        {
            PlayerPrefs.SetFloat("Music", value);
        }
    }

    public static float Sound
    {
        get
        {
            return PlayerPrefs.GetFloat("Sound", DefaultSoundLevel);
        }
        set
        {
            PlayerPrefs.SetFloat("Sound", value);
        }
    }

    public static int Tutorial
    {
        get
        {
            // No default is passed, so a missing key reads as 0.
            return PlayerPrefs.GetInt("Tutorial");
        }
        set
        {
            PlayerPrefs.SetInt("Tutorial", value);
        }
    }




    /// <summary>
    /// Cache flag for Coins; once it is set, the getter no longer reads PlayerPrefs.
    /// </summary>
    static bool loadedCoins = false;
    


    static int m_Coins = 0;
    public static int Coins
    {
        get
        {
            // Loads the stored coin count only on the first get and then serves the cached
            // m_Coins.
            if (!loadedCoins)
            {
                m_Coins = PlayerPrefs.GetInt("Coins");
                loadedCoins = true;
            }

            return m_Coins;
        }
        set
        {
            // The cache is updated before the store so the getter sees the new value even if
            // loadedCoins was still false. In that case it stays false, and the next get reloads
            // the same value from PlayerPrefs.
            m_Coins = value;

            PlayerPrefs.SetInt("Coins", m_Coins);

            // Every set above 9000, not only the first, passes the current total to the
            // achievement call. For example, setting 9001 calls it and setting 9000 does not.
            if (m_Coins > 9000)
            {
                PluginInterface.GameServicesInstance.UnlockAchievement(AVAchievementID.AchievementType.HaveCoins, m_Coins);
            }

        }
    }
    /// <summary>
    /// loadedGems and m_Gems are not read by the Gems property, which goes to the secure store on
    /// every access.
    /// </summary>
    static bool loadedGems = false;
    static int m_Gems = 0;
    public static int Gems
    {
        get
        {
            // Returns 10 when the two stored entries fail the pair check.
            return GetIntSecure("GemValue", 10);
        }
        set
        {
            SetIntSecure("GemValue", value);

        }
    }

    public static int FurthestDistance
    {
        get
        {
            return PlayerPrefs.GetInt("FurthestDistance");
        }
        set
        {
            PlayerPrefs.SetInt("FurthestDistance", value);

        }
    }

    public static int MostCoins
    {
        get
        {
            return PlayerPrefs.GetInt("MostCoins");
        }
        set
        {
            PlayerPrefs.SetInt("MostCoins", value);

        }
    }

    public static int TotalDistance
    {
        get
        {
            return PlayerPrefs.GetInt("TotalDistance");
        }
        set
        {
            PlayerPrefs.SetInt("TotalDistance", value);

        }
    }

    public static float BestScore
    {
        get
        {
            // The score is kept as an int, so the float setter truncates toward zero; for example,
            // 123.9 is stored and read back as 123.
            return PlayerPrefs.GetInt("BestScore");
        }
        set
        {
            PlayerPrefs.SetInt("BestScore", (int)value);
        }
    }

    public static int TotalCoins
    {
        get
        {
            return PlayerPrefs.GetInt("TotalCoins");
        }
        set
        {
            PlayerPrefs.SetInt("TotalCoins", value);

        }
    }

    /// <summary>
    /// Copies of the stored flags and count, taken in declaration order when the class is first
    /// initialized. The setters below test these copies, not PlayerPrefs, to decide whether a use
    /// is new.
    /// </summary>
    public static bool LocalHelmet = HelmetUsed;
    public static bool LocalSuperBoost = SuperBoostUsed;
    public static bool LocalDeathRocket = DeathRocketUsed;
    public static int LocalNumDiffConsumablesUsed = NumDiffConsumablesUsed;

    /// <summary>
    /// Reads the flag from the store; the setter works from the LocalHelmet copy instead.
    /// </summary>
    public static bool HelmetUsed
    {
        get
        {
            return GetBoolSecure("HelmetUsed", false);
        }
        set
        {
            // Only a change to true counts, and only once per copy. The first true raises
            // NumDiffConsumablesUsed by one, for example from 0 to 1, and later sets to true or
            // false do nothing.
            if (value && !LocalHelmet)
            {
                // The increment reads through the getter, which applies the pair check, and writes
                // back through the setter, which refreshes LocalNumDiffConsumablesUsed and both
                // stored entries.
                NumDiffConsumablesUsed++;
                LocalHelmet = true;
                SetBoolSecure("HelmetUsed", value);
            }
        }
    }
    public static bool SuperBoostUsed
    {
        get
        {
            return GetBoolSecure("SuperBoostUsed", false);
        }
        set
        {
            if (value && !LocalSuperBoost)
            {
                NumDiffConsumablesUsed++;
                LocalSuperBoost = true;
                SetBoolSecure("SuperBoostUsed", value);
            }
        }
    }

    public static bool DeathRocketUsed
    {
        get
        {
            return GetBoolSecure("DeathRocketUsed", false);
        }
        set
        {
            if (value && !LocalDeathRocket)
            {
                NumDiffConsumablesUsed++;
                LocalDeathRocket = true;
                SetBoolSecure("DeathRocketUsed", value);
            }
        }
    }

    /// <summary>
    /// Distinct consumables used; the getter applies the pair check and the setter keeps the Local
    /// copy in step.
    /// </summary>
    public static int NumDiffConsumablesUsed
    {
        get
        {
            return GetIntSecure("NumDiffConsumablesUsed");
        }
        set
        {
            LocalNumDiffConsumablesUsed = value;
            SetIntSecure("NumDiffConsumablesUsed", value);
        }
    } 

    //POWERUPS

    public static bool LocalMagnet = PickedUpMagnet;
    /// <summary>
    /// Same once-only scheme as the consumables above, applied to the three pickups and their
    /// count.
    /// </summary>
    public static bool LocalMult = PickedUpScoreMultiplier;
    public static bool LocalJetpack = PickedUpJetpack;
    public static int LocalNumDiffPowerupsUsed = NumDiffPowerupsUsed;

    public static bool PickedUpMagnet
    {
        get
        {
            return GetBoolSecure("PickedUpMagnet", false);
        }
        set
        {
            // A first pickup raises NumDiffPowerupsUsed and records the flag; any later set is
            // ignored.
            if (value && !LocalMagnet)
            {
                NumDiffPowerupsUsed++;
                LocalMagnet = true;
                SetBoolSecure("PickedUpMagnet", value);
            }
        }
    }
    public static bool PickedUpScoreMultiplier
    {
        get
        {
            return GetBoolSecure("PickedUpScoreMultiplier", false);
        }
        set
        {
            if (value && !LocalMult)
            {
                NumDiffPowerupsUsed++;
                LocalMult = true;
                SetBoolSecure("PickedUpScoreMultiplier", value);
            }
        }
    }
    public static bool PickedUpJetpack
    {
        get
        {
            return GetBoolSecure("PickedUpJetpack", false);
        }
        set
        {
            if (value && !LocalJetpack)
            {
                NumDiffPowerupsUsed++;
                LocalJetpack = true;
                SetBoolSecure("PickedUpJetpack", value);
            }
        }
    }
    /// <summary>
    /// Its setter refreshes LocalNumDiffPowerupsUsed before writing the pair of secure entries.
    /// </summary>
    public static int NumDiffPowerupsUsed
    {
        get
        {
            return GetIntSecure("NumDiffPowerupsUsed");
        }
        set
        {
            LocalNumDiffPowerupsUsed = value;
            SetIntSecure("NumDiffPowerupsUsed", value);
        }
    }

    public static int Magnet
    {
        get
        {
            return PlayerPrefs.GetInt("Magnet");
        }
        set
        {
            PlayerPrefs.SetInt("Magnet", value);
        }
    }

    /// <summary>
    /// The property name and its stored key differ; the value is kept under "GliderLevel".
    /// </summary>
    public static int Glider
    {
        get
        {
            return PlayerPrefs.GetInt("GliderLevel");
        }
        set
        {
            PlayerPrefs.SetInt("GliderLevel", value);
        }
    }
    public static int DoubleJump
    {
        get
        {
            return PlayerPrefs.GetInt("DoubleJump");
        }
        set
        {
            PlayerPrefs.SetInt("DoubleJump", value);
        }
    }

    public static int ScoreDoubler
    {
        get
        {
            return PlayerPrefs.GetInt("ScoreDoubler");
        }
        set
        {
            PlayerPrefs.SetInt("ScoreDoubler", value);
        }
    }

    //SELECTED
    private static int _CharacterSelected = -1;
    private static int _CharacterCostumeSelected = -1;
    private static int _BikeSelected = -1;
    private static int _GliderSelected = -1;

    /// <summary>
    /// -1 marks the cache as unloaded; PlayerPrefs returns 0 for a missing key, so a fresh install
    /// reads as 0.
    /// </summary>
    public static int CharacterSelected
    {
        get
        {
            // The stored value is read only while the cache still holds -1.
            if (_CharacterSelected == -1)
            {
                _CharacterSelected = PlayerPrefs.GetInt("CharacterSelected");
            }

            return _CharacterSelected;
        }
        set
        {
            // Writes the store and then the cache, so later gets skip PlayerPrefs.
            PlayerPrefs.SetInt("CharacterSelected", value);
            _CharacterSelected = value;
        }
    }

    /// <summary>
    /// Same lazy cache as CharacterSelected, using its own -1 sentinel.
    /// </summary>
    public static int CharacterCostumeSelected
    {
        get
        {
            if (_CharacterCostumeSelected == -1)
            {
                _CharacterCostumeSelected = PlayerPrefs.GetInt("CharacterCostumeSelected");
            }

            return _CharacterCostumeSelected;
        }
        set
        {
            PlayerPrefs.SetInt("CharacterCostumeSelected", value);
            _CharacterCostumeSelected = value;
        }
    }


    /// <summary>
    /// Same lazy cache, for the bike choice.
    /// </summary>
    public static int BikeSelected
    {
        get
        {
            if (_BikeSelected == -1)
            {
                _BikeSelected = PlayerPrefs.GetInt("BikeSelected");
            }

            return _BikeSelected;
        }
        set
        {
            PlayerPrefs.SetInt("BikeSelected", value);
            _BikeSelected = value;
        }
    }

    /// <summary>
    /// Same lazy cache, for the glider choice.
    /// </summary>
    public static int GliderSelected
    {
        get
        {
            if (_GliderSelected == -1)
            {
                _GliderSelected = PlayerPrefs.GetInt("GliderSelected");
            }

            return _GliderSelected;
        }
        set
        {
            PlayerPrefs.SetInt("GliderSelected", value);
            _GliderSelected = value;
        }
    }

    //EXTRAS
    public static int Helmet
    {
        // A player with no stored value starts with 6.
        get
        {
            return PlayerPrefs.GetInt("Helmet", 6);
        }
        set
        {
            PlayerPrefs.SetInt("Helmet", value);
        }
    }

    public static int DeathRocket
    {
        get
        {
            return PlayerPrefs.GetInt("DeathRocket");
        }
        set
        {
            PlayerPrefs.SetInt("DeathRocket", value);
        }
    }
    public static int SuperBoost
    {
        get
        {
            return PlayerPrefs.GetInt("SuperBoost");
        }
        set
        {
            PlayerPrefs.SetInt("SuperBoost", value);
        }
    }
    /// <summary>
    /// Uses the pair check, so disagreeing entries read as 0; the setter flushes to disk right
    /// away.
    /// </summary>
    public static int CoinSkinPack
    {
        get
        {
            return GetIntSecure("CoinSkinPack");
        }
        set
        {
            Debug.Log("Accessed");
            SetIntSecure("CoinSkinPack", value);
            PlayerPrefs.Save();
        }
    }


    #region Tags

    public static bool ShowingNewMissionTag
    {
        get
        {
            // Both tags default to true, so they show until they are set to false.
            return GetBoolSecure("ShowingNewMissionTag", true);
        }
        set
        {
            SetBoolSecure("ShowingNewMissionTag", value);
            PlayerPrefs.Save();
        }
    }

    public static bool ShowingNewDailyMissionTag
    {
        get
        {
            return GetBoolSecure("ShowingNewDailyMissionTag", true);
        }
        set
        {
            SetBoolSecure("ShowingNewDailyMissionTag", value);
            PlayerPrefs.Save();
        }
    }

    #endregion


    public static bool PlayedBefore
    {
        get
        {
            // Stored under the key "FirstPlay" and false until set.
            return GetBoolSecure("FirstPlay", false);
        }
        set
        {
            SetBoolSecure("FirstPlay", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Gem cost of a resurrection, separate from the coin-based ResurrectionPrice above.
    /// </summary>
    public const int ResurrectionGemPrice = 5;

}
