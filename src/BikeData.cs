/*
 * Describes each purchasable bike (price, unlock key, bar position, display text) and tracks
 * whether the player owns or has selected it. Every BikeData adds itself to the static
 * BikeDataList from its constructor. The eighteen static entries at the end of the class are
 * created by static field initialization, so the list is filled as soon as the type's statics are
 * first touched. Lookups scan that list by CharacterId or Name. Unlock state lives in PlayerPrefs
 * or the PlayerData secure store under UnlockKey, and the selection lives in
 * PlayerData.BikeSelected.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class BikeData
{
    #region Constructors

    /// <summary>
    /// Registers the new object. With an object initializer the constructor runs first, so the
    /// object enters the list with default fields and gets its values right after.
    /// </summary>
    public BikeData()
    {
        // The list has no initializer, so the first constructed bike creates it.
        if (BikeDataList == null)
        {
            BikeDataList = new List<BikeData>();
        }
        if (!BikeDataList.Contains(this))
        {
            BikeDataList.Add(this);
        }
    }

    #endregion

    #region Enums

    /// <summary>
    /// Chooses the store for the unlock flag: Unsecure uses PlayerPrefs, BasicScramble uses
    /// PlayerData's secure get and set.
    /// </summary>
    public enum SaveType
    {
        Unsecure = 0,
        BasicScramble = 1,
    }

    #endregion

    #region Fields

    /// <summary>
    /// Private, but set in the static entries' initializers, which is allowed inside the class. It
    /// defaults to Unsecure (0) for any instance that does not set it.
    /// </summary>
    private SaveType m_SaveType;
    /// <summary>
    /// Shared registry in creation order. Lookups return the first match, so a later entry with a
    /// duplicate CharacterId or Name is never found.
    /// </summary>
    public static List<BikeData> BikeDataList;

    /// <summary>
    /// Not unique across entries (11 is used by Cheetah, Babymetal and Footballer, for example), so
    /// it cannot serve as a key.
    /// </summary>
    public int PosOnBar;
    public bool IsFree;
    public bool IsSpecial;
    public bool IsPermaLocked;
    public bool IsMobileExclusive;
    public bool IsMonthlyCollectable;
    public bool UseWingRotationOverride;
    public bool UsingV2AnimationNames;
    public int Price;
    public string Name;
    public string PrefabName;

    public string Description;
    /// <summary>
    /// Key of the unlock flag in whichever store m_SaveType selects; IsUnlocked and Unlock both use
    /// it.
    /// </summary>
    public string UnlockKey;
    public string ResourcePath;
    public string ResourcePathIdle;
    /// <summary>
    /// Matched against PlayerData.BikeSelected and by the lookup methods; the static entries use 0
    /// to 17.
    /// </summary>
    public int CharacterId;
    public DateTime CollectableCutoffDate;
    public Vector3 BasePositionOffset;

    /// <summary>
    /// Optional scene object; ShowGameObject and HideGameObject do nothing while it is null.
    /// </summary>
    public GameObject GameObjectData;
    public UISprite UnlockedSprite;

    #endregion

    #region UnityMethods

    #endregion

    #region Properties

    /// <summary>
    /// True for free bikes without touching storage. Otherwise the stored flag must be exactly 1,
    /// so a missing key reads as locked (PlayerPrefs.GetInt returns 0 for a missing key).
    /// </summary>
    public bool IsUnlocked
    {
        get
        {
            if (IsFree)
            {
                return true;
            }
            if(m_SaveType == SaveType.Unsecure)
            {
                return PlayerPrefs.GetInt(UnlockKey) == 1;
            }
            return PlayerData.GetIntSecure(UnlockKey) == 1;
        }
    }

    /// <summary>
    /// Compares ids only, so it does not require the bike to be unlocked.
    /// </summary>
    public bool IsEquipped
    {
        get { return PlayerData.BikeSelected == CharacterId; }
    }

    #endregion

    #region Public

    /// <summary>
    /// Unlock writes the flag, then SetAsSelected re-reads it through IsUnlocked. So the selection
    /// and SaveAll happen only if the store reads back 1.
    /// </summary>
    public void UnlockAndSelect()
    {
        Unlock();
        SetAsSelected();
    }

    /// <summary>
    /// Writes to the store chosen by m_SaveType and does not call PlayerData.SaveAll itself;
    /// UnlockAndSelect reaches that through SetAsSelected.
    /// </summary>
    public void Unlock()
    {
        if (m_SaveType == SaveType.Unsecure)
        {
            PlayerPrefs.SetInt(UnlockKey, 1);
        }
        else
        {
            PlayerData.SetIntSecure(UnlockKey, 1);
        }
    }

    /// <summary>
    /// Ignores locked bikes without any signal. For an unlocked one it stores CharacterId as the
    /// selection and calls PlayerData.SaveAll; for example, CowboyBike once unlocked sets
    /// BikeSelected to 17.
    /// </summary>
    public void SetAsSelected()
    {
        if (IsUnlocked)
        {
            PlayerData.BikeSelected = CharacterId;
            PlayerData.SaveAll();
        }
    }

    public void ShowGameObject()
    {
        if (GameObjectData != null)
        {
            GameObjectData.SetActive(true);
        }
    }

    public void HideGameObject()
    {
        if (GameObjectData != null)
        {
            GameObjectData.SetActive(false);
        }
    }

    /// <summary>
    /// Throws when no entry has the id. GetDataForID does the same scan but returns null instead.
    /// </summary>
    public static BikeData GetDataForType(int type)
    {
        foreach (BikeData data in BikeDataList)
        {
            if (data.CharacterId == type)
            {
                return data;
            }
        }
        throw new Exception("AGCharacterData.GetDataForType Exception: " + type);
    }

    public static BikeData GetDataForID(int ID)
    {
        foreach (BikeData data in BikeDataList)
        {
            if (data.CharacterId == ID)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Compares the display Name with ==, an exact ordinal match, so the text must be passed
    /// exactly as stored.
    /// </summary>
    public static BikeData GetDataForName(string name)
    {
        foreach (BikeData data in BikeDataList)
        {
            if (data.Name == name)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns -1 for an unknown id, so callers should check for it before treating the result as a
    /// cost.
    /// </summary>
    public static int GetPriceForType(int type)
    {
        foreach (BikeData data in BikeDataList)
        {
            if (data.CharacterId == type)
            {
                return data.Price;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns false both for bikes that are not special and for unknown ids.
    /// </summary>
    public static bool GetIsSpecialCostume(int type)
    {
        foreach (BikeData data in BikeDataList)
        {
            if (data.CharacterId == type)
            {
                return data.IsSpecial;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns a new array of the eight entries with ids 0 to 7, in a fixed display order. The ten
    /// later entries are not included, and the array holds the shared instances, not copies.
    /// </summary>
    public static BikeData[] GetOrderedCharacters()
    {
        List<BikeData> ordered = new List<BikeData>()
        {
            BoyBike,
            GirlBike,
            EricBike,
            TrendyBike,
            CheetahBike,
            DaredevilBike,
            NinjaBike,
            RobotBike
        };
        return ordered.ToArray();
    }

    #endregion

    #region Protected

    #endregion

    #region Private
    #endregion

    #region Coroutines

    #endregion

    #region Event Handlers

    #endregion

    #region Bike Data

    /// <summary>
    /// Static entries. Every one sets m_SaveType to BasicScramble, so their unlock flags go through
    /// PlayerData's secure store. None sets IsFree, so IsUnlocked always consults that store for
    /// them.
    /// </summary>
    public static BikeData BoyBike = new BikeData()
    {
        IsSpecial = false,
        Price = 10000,
        PosOnBar = 4,
        PrefabName = "Max's Bike",
        Name = "陈红",
        Description = "这是一辆男孩的自行车!",
        UnlockKey = "BikeBoyUnlocked",
        CharacterId = 0,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData EricBike = new BikeData()
    {
        IsSpecial = false,
        Price = 75000,
        PosOnBar = 8,
        PrefabName = "Leon's Bike",
        Name = "超低档",
        Description = "这是利昂的自行车!",
        UnlockKey = "BikeEricUnlocked",
        CharacterId = 1,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData GirlBike = new BikeData()
    {
        IsSpecial = false,
        Price = 10000,
        PosOnBar = 5,
        PrefabName = "Amy's Bike",
        Name = "向往",
        Description = "这是女孩的自行车!",
        UnlockKey = "BikeGirlUnlocked",
        CharacterId = 2,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData NinjaBike = new BikeData()
    {
        IsSpecial = false,
        Price = 50000,
        PosOnBar = 7,
        PrefabName = "Ninja's Bike",
        Name = "风暴",
        Description = "这是辆忍者自行车!",
        UnlockKey = "BikeNinjaUnlocked",
        CharacterId = 3,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData CheetahBike = new BikeData()
    {
        IsSpecial = false,
        Price = 150000,
        PosOnBar = 11,
        PrefabName = "Charlies's Bike",
        Name = "荒野",
        Description = "那是印度豹的自行车!",
        UnlockKey = "BikeCheetahUnlocked",
        CharacterId = 4,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData DaredevilBike = new BikeData()
    {
        IsSpecial = false,
        PosOnBar = 12,
        Price = 1,
        PrefabName = "Johnny's Bike",
        Name = "超胆侠",
        Description = "这是一辆强尼自行车!",
        UnlockKey = "BikeJohnnyUnlocked",
        CharacterId = 5,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData TrendyBike = new BikeData()
    {
        IsSpecial = false,
        Price = 30000,
        PosOnBar = 2,
        PrefabName = "Josh's Bike",
        Name = "特拉",
        Description = "这是乔希的自行车!",
        UnlockKey = "BikeTrendyUnlocked",
        CharacterId = 6,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData RobotBike = new BikeData()
    {
        IsSpecial = false,
        Price = 40000,
        PosOnBar = 13,
        PrefabName = "Roboys's Bike",
        Name = "闪电",
        Description = "这是辆机器人的自行车!",
        UnlockKey = "BikeRobotUnlocked",
        CharacterId = 7,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData SamBike = new BikeData()
    {
        IsSpecial = false,
        Price = 100000,
        PosOnBar = 9,
        PrefabName = "sams's Bike",
        Name = "掠夺者",
        Description = "这是萨姆斯的自行车!",
        UnlockKey = "BikeSamUnlock",
        CharacterId = 8,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData MonkeyBike = new BikeData()
    {
        IsSpecial = false,
        Price = 10000,
        PosOnBar = 0,
        PrefabName = "Monkeys's Bike",
        Name = "黑星",
        Description = "这是辆猴子自行车!",
        UnlockKey = "BikeMonkeyUnlocked",
        CharacterId = 9,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData SashaBike = new BikeData()
    {
        IsSpecial = false,
        Price = 10000,
        PosOnBar = 1,
        PrefabName = "Sashas's Bike",
        Name = "迪瓦",
        Description = "这是一辆萨沙的自行车!",
        UnlockKey = "BikeSashaUnlocked",
        CharacterId = 10,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData CoreyBike = new BikeData()
    {
        IsSpecial = false,
        Price = 10000,
        PosOnBar = 2,
        PrefabName = "Coreys's Bike",
        Name = "亡灵",
        Description = "这是一辆科里自行车!",
        UnlockKey = "BikeCoreyUnlocked",
        CharacterId = 11,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData WrestlerBike = new BikeData()
    {
        IsSpecial = false,
        Price = 125000,
        PosOnBar = 10,
        PrefabName = "Wrestler's Bike",
        Name = "摔跤",
        Description = "这是一辆摔跤手自行车!",
        UnlockKey = "BikeWrestlerUnlocked",
        CharacterId = 12,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData BabymetalBike = new BikeData()
    {
        IsSpecial = false,
        Price = 175000,
        PosOnBar = 11,
        PrefabName = "Babymetals's Bike",
        Name = "重金属",
        Description = "这是一个合金女孩的车",
        UnlockKey = "BikeBabymetalUnlocked",
        CharacterId = 13,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData FootballerBike = new BikeData()
    {
        IsSpecial = false,
        Price = 135000,
        PosOnBar = 11,
        PrefabName = "Footballers's Bike",
        Name = "欧元",
        Description = "这是一辆足球运动员的自行车!",
        UnlockKey = "BikeFootballerUnlocked",
        CharacterId = 14,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData SantaBike = new BikeData()
    {
        IsSpecial = false,
        Price = 135000,
        PosOnBar = 3,
        PrefabName = "Santa's Bike",
        Name = "鲁道夫",
        Description = "这是圣诞老人的自行车!",
        UnlockKey = "BikeSantaUnlocked",
        CharacterId = 15,
        m_SaveType = SaveType.BasicScramble
    };

    public static BikeData SkeletonBike = new BikeData()
    {
        IsSpecial = false,
        Price = 135000,
        PosOnBar = 3,
        PrefabName = "Skeletons's Bike",
        Name = "南瓜王",
        Description = "这是骷髅的自行车!",
        UnlockKey = "BikeSkeletonUnlock",
        CharacterId = 16,
        m_SaveType = SaveType.BasicScramble
    };

    /// <summary>
    /// Last registered entry, id 17. A new bike added below is registered when the statics
    /// initialize, but GetOrderedCharacters still lists only its eight fixed entries.
    /// </summary>
    public static BikeData CowboyBike = new BikeData()
    {
        IsSpecial = false,
        Price = 100000,
        PosOnBar = 3,
        PrefabName = "Duke's Bike",
        Name = "千里马",
        Description = "感受马力!",
        UnlockKey = "BikeCowboyUnlock",
        CharacterId = 17,
        m_SaveType = SaveType.BasicScramble
    };

    #endregion
}
