/*
 * Defines the playable characters as static CharacterData instances and tracks which ones are
 * unlocked and selected. Each constructor call adds the new instance to the static
 * CharacterDataList. The static fields below therefore fill the list in declaration order when the
 * type initialises. The static lookups then scan that list and return the first match. Unlocks are
 * stored per character and costume under UnlockKey, in PlayerPrefs or PlayerData secure storage
 * depending on m_SaveType. The current selection is kept in PlayerData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterData
{
	/// <summary>
	/// Picks the store for unlock flags: Unsecure uses PlayerPrefs, BasicScramble uses PlayerData's
	/// secure getters and setters.
	/// </summary>
	public enum SaveType
	{
		Unsecure,
		BasicScramble
	}

	/// <summary>
	/// Holds every constructed instance, including any built outside this class.
	/// </summary>
	public static List<CharacterData> CharacterDataList;
	public CharacterData()
	{
		// The list has no initializer, so the first static instance to initialise creates it here.
		if (CharacterDataList == null)
		{
			CharacterDataList = new List<CharacterData>();
		}
		if (!CharacterDataList.Contains(this))
		{
			CharacterDataList.Add(this);
		}
	}

	/// <summary>
	/// Defaults to Unsecure, but every instance defined below sets BasicScramble.
	/// </summary>
	private CharacterData.SaveType m_SaveType;
	public int PosOnBar;
	/// <summary>
	/// Read only by IsUnlocked, and only for costume 0.
	/// </summary>
	public bool IsFree;
	public bool IsSpecial;
	public bool IsPermaLocked;
	public bool IsMobileExclusive;
	public bool IsMonthlyCollectable;
	public bool UseWingRotationOverride;
	public bool UsingV2AnimationNames;
	/// <summary>
	/// Only Price[0] is read in this class.
	/// </summary>
	public int[] Price;
	public string Name;
	public string PrefabName;
	public string Description;
	public string UnlockKey;
	public string ResourcePath;
	public string ResourcePathIdle;
	/// <summary>
	/// The key used by GetDataForType, GetDataForID, GetPriceForType, GetIsSpecialCostume and
	/// IsEquipped; every value defined below is distinct.
	/// </summary>
	public int CharacterId;
	public int ExtraMultiplier;
	public DateTime CollectableCutoffDate;
	public Vector3 BasePositionOffset;
	public GameObject GameObjectData;
	public UISprite UnlockedSprite;

	/// <summary>
	/// Costume 0 uses the bare UnlockKey and other costumes append their number, so Boy's costume 2
	/// reads "SkinBoyUnlocked2". IsFree unlocks only costume 0; every other case needs a stored
	/// value of exactly 1.
	/// </summary>
	public bool IsUnlocked(int costume = 0)
	{
		string text = costume.ToString();
		if (costume == 0)
		{
			text = string.Empty;
		}
		if (this.IsFree && costume == 0) return true;
		if (this.m_SaveType == CharacterData.SaveType.Unsecure)
		{
			return PlayerPrefs.GetInt(this.UnlockKey + text) == 1;
		}
		return PlayerData.GetIntSecure(this.UnlockKey + text) == 1;
	}
	public bool IsEquipped(int costume)
	{
		// True only when both the character ID and the costume match the current selection.
		return PlayerData.CharacterSelected == this.CharacterId && PlayerData.CharacterCostumeSelected == costume;
	}
	public void UnlockAndSelect(int costume)
	{
		// Unlock must come first, because SetAsSelected ignores any costume that IsUnlocked
		// reports as locked.
		this.Unlock(costume);
		this.SetAsSelected(costume);
	}
	/// <summary>
	/// Builds the same key as IsUnlocked and writes 1 to the store chosen by m_SaveType.
	/// </summary>
	public void Unlock(int costume)
	{
		string text = costume.ToString();
		if (costume == 0) text = string.Empty;
		if (this.m_SaveType == CharacterData.SaveType.Unsecure)
		{
			PlayerPrefs.SetInt(this.UnlockKey + text, 1);
		}
		else
		{
			PlayerData.SetIntSecure(this.UnlockKey + text, 1);
		}
	}
	/// <summary>
	/// A locked costume is skipped with no error. An unlocked one becomes the selection, and
	/// PlayerData.SaveAll saves it.
	/// </summary>
	public void SetAsSelected(int costume)
	{
		if (this.IsUnlocked(costume))
		{
			PlayerData.CharacterSelected = this.CharacterId;
			PlayerData.CharacterCostumeSelected = costume;
			PlayerData.SaveAll();
		}
	}
	public void ShowGameObject()
	{
		if (this.GameObjectData != null)
		{
			this.GameObjectData.SetActive(true);
		}
	}
	public void HideGameObject()
	{
		if (this.GameObjectData != null)
		{
			this.GameObjectData.SetActive(false);
		}
	}

	/// <summary>
	/// Throws when no CharacterId matches, whereas GetDataForID runs the same search and returns
	/// null.
	/// </summary>
	public static CharacterData GetDataForType(int type)
	{
		foreach (CharacterData characterData in CharacterDataList)
		{
			if (characterData.CharacterId == type)
			{
				return characterData;
			}
		}
		throw new Exception("AGCharacterData.GetDataForType Exception: " + type);
	}
	public static CharacterData GetDataForID(int ID)
	{
		foreach (CharacterData characterData in CharacterDataList)
		{
			if (characterData.CharacterId == ID)
			{
				return characterData;
			}
		}
		return null;
	}
	/// <summary>
	/// Matches the exact Name string, which for the instances below is the display name.
	/// </summary>
	public static CharacterData GetDataForName(string name)
	{
		foreach (CharacterData characterData in CharacterDataList)
		{
			if (characterData.Name == name)
			{
				return characterData;
			}
		}
		return null;
	}
	/// <summary>
	/// Returns -1 when no CharacterId matches.
	/// </summary>
	public static int GetPriceForType(int type)
	{
		foreach (CharacterData characterData in CharacterDataList)
		{
			if (characterData.CharacterId == type)
			{
				return characterData.Price[0];
			}
		}
		return -1;
	}
	/// <summary>
	/// Returns false both for characters that are not special and for unknown IDs.
	/// </summary>
	public static bool GetIsSpecialCostume(int type)
	{
		foreach (CharacterData characterData in CharacterDataList)
		{
			if (characterData.CharacterId == type)
			{
				return characterData.IsSpecial;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns a new array holding a fixed ten characters in this order; others defined below, such
	/// as Corey or Santa, are left out.
	/// </summary>
	public static CharacterData[] GetOrderedCharacters()
	{
		List<CharacterData> ordered = new List<CharacterData>
		{
			Boy,
			Girl,
			Eric,
			Trendy,
			Cheetah,
			Daredevil,
			Ninja,
			Robot,
			Sam,
			Monkey
		};
		return ordered.ToArray();
	}

	/// <summary>
	/// UnlockKey is the storage key, so renaming it leaves earlier unlocks for that character
	/// unreadable. PosOnBar is not unique among these instances: 16 and 14 each appear twice.
	/// </summary>
	public static CharacterData Babymetal = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			150000
		},
		PosOnBar = 15,
		PrefabName = "Babymetal",
		Name = "苏西",
		Description = "这是一个骑在自行车上的合金女孩!",
		UnlockKey = "SkinBabymetalUnlocked",
		CharacterId = 13,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};

	public static CharacterData Boy = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			5000,
			-25
		},
		Name = "麦克斯",
		Description = "这是一个骑自行车的男孩!",
		PosOnBar = 8,
		PrefabName = "Max",
		UnlockKey = "SkinBoyUnlocked",
		CharacterId = 0,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Cheetah = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			1
		},
		PosOnBar = 7,
		PrefabName = "Charlie",
		UnlockKey = "SkinCheetahUnlocked",
		Name = "查理",
		Description = "这是一只骑自行车的猎豹!",
		CharacterId = 6,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Corey = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			25000
		},
		PosOnBar = 3,
		PrefabName = "Corey",
		UnlockKey = "SkinCoreyUnlocked",
		Name = "科里",
		Description = "这是一个骑自行车的科里!",
		CharacterId = 11,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Cowboy = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			100000
		},
		PosOnBar = 14,
		PrefabName = "Cowboy",
		UnlockKey = "SkinCowboyUnlocked",
		Name = "杜克",
		Description = "全天下最好的牛仔! 咦嗬!",
		CharacterId = 19,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Daredevil = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			1
		},
		PosOnBar = 16,
		PrefabName = "Johnny",
		UnlockKey = "SkinDaredevilUnlocked",
		Name = "约翰尼",
		Description = "这是骑自行车的超胆侠!",
		CharacterId = 5,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Eric = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			50000
		},
		PosOnBar = 12,
		PrefabName = "Leon",
		UnlockKey = "SkinEricUnlocked",
		Name = "利昂",
		Description = "这是骑自行车的埃里克",
		CharacterId = 1,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Footballer = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			150000
		},
		PosOnBar = 16,
		PrefabName = "Footballer",
		UnlockKey = "SkinFootballerUnlocked",
		Name = "法比安",
		Description = "是个骑自行车的足球运动员!",
		CharacterId = 14,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Girl = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			5000,
			-25
		},
		PosOnBar = 9,
		PrefabName = "Amy",
		UnlockKey = "SkinGirlUnlocked",
		Name = "艾米",
		Description = "这是一个骑自行车的女孩!",
		CharacterId = 3,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Monkey = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			25000
		},
		PosOnBar = 0,
		PrefabName = "Bubbles",
		UnlockKey = "SkinMonekyUnlocked",
		Name = "泡泡",
		Description = "这是骑自行车的泡泡",
		CharacterId = 9,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Moto = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			5000,
			-25
		},
		PosOnBar = 4,
		PrefabName = "Moto",
		UnlockKey = "SkinMotoUnlocked",
		Name = "莫托",
		Description = "这是骑自行车的莫托!",
		CharacterId = 18,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Ninja = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			25000
		},
		PosOnBar = 11,
		PrefabName = "Ninja",
		UnlockKey = "SkinNinjaUnlocked",
		Name = "忍者",
		Description = "这是一个骑自行车的忍者!",
		CharacterId = 4,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Robot = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			20000
		},
		PosOnBar = 17,
		PrefabName = "Robot",
		UnlockKey = "SkinRobotUnlock",
		Name = "机器人",
		Description = "这是一个机器人，也是一个男孩",
		CharacterId = 7,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Sam = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			75000
		},
		PosOnBar = 13,
		PrefabName = "Sam",
		UnlockKey = "SkinSamUnlocked",
		Name = "山姆",
		Description = "这是骑自行车的山姆!",
		CharacterId = 8,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Santa = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			150000
		},
		PosOnBar = 6,
		PrefabName = "Santa",
		UnlockKey = "SkinSantaUnlocked",
		Name = "圣诞老人",
		Description = "这是骑自行车的圣诞老人!",
		CharacterId = 15,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	/// <summary>
	/// Lookups go by CharacterId or Name, so this character is found with ID 10, not by the field
	/// name.
	/// </summary>
	public static CharacterData Sasha = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			25000
		},
		PosOnBar = 1,
		PrefabName = "Erica",
		UnlockKey = "SkinEricaUnlocked",
		Name = "埃里卡",
		Description = "这是骑自行车的埃里卡!",
		CharacterId = 10,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Skeleton = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			150000
		},
		PosOnBar = 5,
		PrefabName = "Skeleton",
		UnlockKey = "SkinSkeletonUnlocked",
		Name = "亡灵先生",
		Description = "这是一具骑自行车的亡灵!",
		CharacterId = 16,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	public static CharacterData Trendy = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			10000
		},
		PosOnBar = 10,
		PrefabName = "Josh",
		UnlockKey = "SkinTrendyUnlocked",
		Name = "乔希",
		Description = "这是一个骑自行车的乔希!",
		CharacterId = 2,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
	/// <summary>
	/// Declared last, so the type initialiser adds it as the final entry of CharacterDataList.
	/// </summary>
	public static CharacterData Wrestler = new CharacterData
	{
		IsSpecial = false,
		Price = new int[]
		{
			100000
		},
		PosOnBar = 14,
		PrefabName = "Wrestler",
		UnlockKey = "SkinWrestlerUnlocked",
		Name = "奇想的怪人",
		Description = "这是一位骑自行车的摔跤手!",
		CharacterId = 12,
		m_SaveType = CharacterData.SaveType.BasicScramble
	};
}
