/*
 * Builds and serves three lookup tables of prefab entries: characters, bikes and gliders. Awake
 * calls Initialize, which publishes this component as the static Instance and fills each table.
 * Each table is a List of BMXCharacterAssetData arrays: the list index is an id from
 * BMXCharacterBikeIds and the array index is a costume. Entries hold only a path, and loading is
 * left to callers through each entry's Load; the Clear methods drop the loaded references but keep
 * the tables. Every getter and Clear method reads the lists, so none of them may run before Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class BMXCharaceBikeManager : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// Set in Initialize to the component whose Awake ran most recently; nothing stops a second
    /// component from replacing it.
    /// </summary>
    public static BMXCharaceBikeManager Instance;

    /// <summary>
    /// Outer index is a character id, inner index a costume. Null until Initialize runs, and its
    /// non-null state is what marks all three tables as built.
    /// </summary>
    private List<BMXCharacterAssetData[]> m_CharacterAssetData;
    /// <summary>
    /// Bike entries by bike id; each array holds one entry, so the costume index must be 0.
    /// </summary>
    private List<BMXCharacterAssetData[]> m_BikeAssetData;
    /// <summary>
    /// Glider entries by glider id; like the bikes, there is one entry per id.
    /// </summary>
    private List<BMXCharacterAssetData[]> m_GliderAssetData;

    #endregion

    #region UnityMethods
    /// <summary>
    /// Unity calls Awake before any Start in the same scene load, so scripts loaded with this one
    /// can read Instance from their own Start.
    /// </summary>
    private void Awake()
    {
        Initialize();
    }
    #endregion

    /// <summary>
    /// Calls Unload on every costume of every character, which only nulls each cached GameObject.
    /// Paths and table shape stay, so the entries can be loaded again later.
    /// </summary>
    public void ClearCharacters()
    {
        // Outer loop over ids, inner loop over that id's costumes; an empty list makes this a
        // no-op.
        for (int i = 0; i < m_CharacterAssetData.Count; i++)
        {
            for (int j = 0; j < m_CharacterAssetData[i].Length; j++)
            {
                m_CharacterAssetData[i][j].Unload();
            }
        }
    }

    /// <summary>
    /// Same walk as ClearCharacters, over the bike table.
    /// </summary>
    public void ClearBikes()
    {
        for (int i = 0; i < m_BikeAssetData.Count; i++)
        {
            for (int j = 0; j < m_BikeAssetData[i].Length; j++)
            {
                m_BikeAssetData[i][j].Unload();
            }
        }
    }

    /// <summary>
    /// Same walk, over the glider table.
    /// </summary>
    public void ClearGliders()
    {
        for (int i = 0; i < m_GliderAssetData.Count; i++)
        {
            for (int j = 0; j < m_GliderAssetData[i].Length; j++)
            {
                m_GliderAssetData[i][j].Unload();
            }
        }
    }

    /// <summary>
    /// Clears cached references in all three tables; it destroys no scene objects and leaves the
    /// lists and paths intact.
    /// </summary>
    public void DestroyAll()
    {
        ClearCharacters();
        // The order of the three calls does not matter, since each touches only its own table.
        ClearBikes();
        ClearGliders();
    }

    /// <summary>
    /// Returns the entry for a character id and costume, or null when pos is at or past the table
    /// size. Only the upper bound of pos is checked: a negative pos makes the list indexer throw.
    /// costume must be below GetCharacterCostumeCount(pos), or the array indexer throws.
    /// </summary>
    public BMXCharacterAssetData GetCharacter(int pos, int costume)
    {
        if (m_CharacterAssetData.Count > pos)
        {
            // Example: with the BMX_BOY id as pos, costume 0 gives the Characters/Bmx Boy entry
            // and costume 1 gives the Characters/MaxCostume1 entry.
            return m_CharacterAssetData[pos][costume];
        }
        // Null here means an unknown id, not an unloaded entry; a known but unloaded entry is
        // returned as is, and its ObjectData is still null.
        return null;
    }

    /// <summary>
    /// Gives 0 for an id past the table, so a loop from 0 to this count never calls GetCharacter
    /// with a bad costume for such an id. BMX_BOY and BMX_GIRL give 2; the other characters give 1.
    /// </summary>
    public int GetCharacterCostumeCount(int pos)
    {
        if (m_CharacterAssetData.Count > pos)
        {
            return m_CharacterAssetData[pos].Length;
        }
        return 0;
    }

    /// <summary>
    /// Same rules as GetCharacter. Each bike array has one entry, so only costume 0 is valid.
    /// </summary>
    public BMXCharacterAssetData GetBike(int pos, int costume)
    {
        if (m_BikeAssetData.Count > pos)
        {
            return m_BikeAssetData[pos][costume];
        }
        return null;
    }

    /// <summary>
    /// Same rules as GetBike, over the glider table.
    /// </summary>
    public BMXCharacterAssetData GetGlider(int pos, int costume)
    {
        if (m_GliderAssetData.Count > pos)
        {
            return m_GliderAssetData[pos][costume];
        }
        return null;
    }

    /// <summary>
    /// Runs from Awake and fills the tables in a fixed order. List Insert throws when the index
    /// exceeds the current count, and an index below the count shifts later entries up. So for
    /// every entry to end at its own id, the ids in each section must run 0, 1, 2 and so on in call
    /// order. Reordering these blocks or changing an id value without the other breaks that.
    /// </summary>
    private void Initialize()
    {
        // Assigned before the guard, so a repeated call on an already built component still
        // republishes it.
        Instance = this;

        // The character list alone stands for all three lists, since the three are created
        // together just below.
        if (m_CharacterAssetData != null)
        {
            return;
        }

        // Each list starts empty, so the first Insert in each section must use index 0.
        m_CharacterAssetData = new List<BMXCharacterAssetData[]>();
        m_BikeAssetData = new List<BMXCharacterAssetData[]>();
        m_GliderAssetData = new List<BMXCharacterAssetData[]>();

        // Characters
        {
            // BMX_BOY is given two costumes: the base prefab at index 0 and the MaxCostume1 prefab
            // at index 1.
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_BOY},
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_BOY_DINO},
            };
            // Insert acts as an append here: this call must run when the list holds exactly
            // BMXCharacterBikeIds.BMX_BOY entries.
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.BMX_BOY, item);
        }

        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.ERIC},
           };
            // Single-costume characters follow the same shape: a one-entry array, so costume 0 is
            // the only valid index.
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.ERIC, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.TRENDY_BOY},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.TRENDY_BOY, item);
        }
        {
            // Second character with two costumes: the base Girl prefab at index 0 and AmyUnicorn
            // at index 1.
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_GIRL_CHAR},
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_GIRL_CHAR_UNICORN},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.BMX_GIRL, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.NINJA},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.NINJA, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.DAREDEVIL},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.DAREDEVIL, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.CHEETAH},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.CHEETAH, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.ROBOT},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.ROBOT, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.KATNISS},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.SAM, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.MONKEY},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.MONKEY, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.ERICA},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.ERICA, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.COREY},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.COREY, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.WRESTLER},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.WRESTLER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BABYMETAL},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.BABYMETAL, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.FOOTBALLER},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.FOOTBALLER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.SANTA},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.SANTA, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.SKELETON},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.SKELETON, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.SKELETON_MENU},
           };
            // SKELETON_MENU gets its own slot rather than a second costume under SKELETON, so it
            // is fetched by its own id with costume 0.
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.SKELETON_MENU, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.MOTO},
           };
            // MOTO has a character path, but no bike or glider entry is registered for it here.
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.MOTO, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.COWBOY},
           };
            m_CharacterAssetData.Insert(BMXCharacterBikeIds.COWBOY, item);
        }


        // Bikes
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_BOY_BIKE},
           };
            // Bike table, indexed by the *_BIKE ids; the append rule applies within this list on
            // its own, apart from the character table.
            m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_BOY_BIKE, item);
        }

        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_ERIC_BIKE},
           };
            m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_ERIC_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_GIRL_BIKE},
           };
            m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_GIRL_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_NINJA},
           };
            // The path constant here is BMX_NINJA, which holds the ninja bike path even though it
            // has no _BIKE suffix.
            m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_NINJA_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_CHEETAH_BIKE},
           };
            m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_CHEETAH_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_DAREDEVIL_BIKE},
           };
            m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_DAREDEVIL_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_HIPSTER_BIKE},
           };
            // Hipster has a bike and a glider entry here, but no character entry of that name.
            m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_HIPSTER_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_ROBOT_BIKE},
           };
            m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_ROBOT_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_KATNISS_BIKE},
           };
            // Stored under BMX_SAM_BIKE, while the path constant is BMX_KATNISS_BIKE; both lead to
            // Bikes/Bmx_Sam.
            m_BikeAssetData.Insert(BMXCharacterBikeIds.BMX_SAM_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_MONKEY_BIKE},
           };
            m_BikeAssetData.Insert(BMXCharacterBikeIds.MONKEY_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_ERICA_BIKE},
           };
            m_BikeAssetData.Insert(BMXCharacterBikeIds.ERICA_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_COREY_BIKE},
           };
            m_BikeAssetData.Insert(BMXCharacterBikeIds.COREY_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_WRESTLER_BIKE},
           };
            m_BikeAssetData.Insert(BMXCharacterBikeIds.WRESTLER_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_BABYMETAL_BIKE},
           };
            m_BikeAssetData.Insert(BMXCharacterBikeIds.BABYMETAL_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_FOOTBALLER_BIKE},
           };
            m_BikeAssetData.Insert(BMXCharacterBikeIds.FOOTBALLER_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_SANTA_BIKE},
           };
            m_BikeAssetData.Insert(BMXCharacterBikeIds.SANTA_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_SKELETON_BIKE},
           };
            m_BikeAssetData.Insert(BMXCharacterBikeIds.SKELETON_BIKE, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_COWBOY_BIKE},
           };
            // Cowboy is the last bike; the glider section below starts its own sequence from an
            // empty list.
            m_BikeAssetData.Insert(BMXCharacterBikeIds.COWBOY_BIKE, item);
        }


        // Gliders
        {
            // Glider table, indexed by the *_GLIDER ids. It is filled in the same order as the
            // bikes and under the same append rule.
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_BOY_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_BOY_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
            {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_ERIC_GLIDER},
            };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_ERIC_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_GIRL_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_GIRL_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_NINJA_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_NINJA_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_CHEETAH_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_CHEETAH_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_DAREDEVIL_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_DAREDEVIL_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_HIPSTER_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_HIPSTER_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_ROBOT_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.BMX_ROBOT_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_KATNISS_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.SAM_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_MONKEY_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.MONKEY_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_ERICA_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.ERICA_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_COREY_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.COREY_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_WRESTLER_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.WRESTLER_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_BABYMETAL_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.BABYMETAL_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_FOOTBALLER_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.FOOTBALLER_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_SANTA_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.SANTA_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_SKELETON_GLIDER},
           };
            m_GliderAssetData.Insert(BMXCharacterBikeIds.SKELETON_GLIDER, item);
        }
        {
            BMXCharacterAssetData[] item = new BMXCharacterAssetData[]
           {
                new BMXCharacterAssetData(){Path = BMXBikeCharacterPrefabPaths.BMX_COWBOY_GLIDER},
           };
            // Last insert; the tables are now complete, and no entry has been loaded yet.
            m_GliderAssetData.Insert(BMXCharacterBikeIds.COWBOY_GLIDER, item);
        }

    }
}
