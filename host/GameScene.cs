using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene that Unity would load: the objects the game finds with FindObjectOfType or reaches through
/// inspector fields. Inspector references are blank placeholders; inspector numbers keep the code's defaults.
/// </summary>
public static class GameScene
{
	// The scene's objects, as the game's scene holds them (one GameObject each, active at Awake).
	static readonly string[] SceneComponents =
	{
		"csGranRun", "NMenuManager", "GamePlayer", "GameCoinManager", "BoostHelicopter", "BMXCharaceBikeManager",
		"DailyTaskManager", "DailyEventManager", "InGameFacebookFriends", "InputManager", "AudioManager",
		"GameAudioController", "ConsentForm", "AwardPopdown", "BMXResourceManager", "CytarenSdk", "SochoSdk",
		"MenuMain", "MenuMain2", "MenuPlay", "MenuResurrection", "MenuShop", "MenuFreeCoinGem", "MenuHighScore",
		"MenuMysteryCard", "MenuMysteryCardPopup", "MenuDaredevilPopup", "MenuSantaPopup", "MenuSkeletonPopup",
		"MenuCowboyPopup", "MenuDailyTask", "DailyTaskMissedStreak", "DailyEventPopup", "MenuDeath",
		"MenuCharacterSelect", "MenuMissions", "MenuOptions", "MenuPause", "MenuNotEnoughGems", "MenuMotoPopup",
		"MenuMissionsComplete", "MenuMonthlyPopup", "MenuCardCharacterUnlock", "MenuAwards", "MenuWeeklyHunt",
	};

	static readonly Dictionary<Type, Component> scene = new Dictionary<Type, Component>();

	public static readonly Assembly Game = Assembly.Load("Assembly-CSharp");

	public static Type FindType(string name)
	{
		return Game.GetType(name) ?? typeof(GameObject).Assembly.GetType(name);
	}

	/// <summary>Builds the scene and runs its Awakes, as Unity's scene load does.</summary>
	public static void Build()
	{
		EngineLoop.Reset();
		PluginInterface.Reset();
		scene.Clear();
		Resources.OnPlaceholder = Dress;
		EngineLoop.BeginScene();
		var camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		scene[FindType("csSmoothFollow")] = camera.AddComponent(FindType("csSmoothFollow"));
		foreach (string name in SceneComponents)
		{
			Type type = FindType(name);
			if (type == null || scene.ContainsKey(type))
			{
				continue;
			}
			scene[type] = new GameObject(name).AddComponent(type);
		}
		foreach (Component c in scene.Values.ToList())
		{
			Fill(c, c.gameObject, 0);
		}
		Configure();
		EngineLoop.EndScene();
	}

	/// <summary>
	/// The blank prefabs that Resources gives for the art get the components the code expects on them: riders
	/// and bikes are animated, a rider carries its helmet and jetpack, a bike has two renderers, and a road tile
	/// its ground.
	/// </summary>
	static void Dress(string path, UnityEngine.Object asset)
	{
		if (!(asset is GameObject go))
		{
			return;
		}
		if (path.StartsWith("Characters/") || path.StartsWith("Bikes/") || path.StartsWith("Gliders/"))
		{
			go.AddComponent<Animation>();
		}
		if (path.StartsWith("Characters/"))
		{
			go.AddComponent(FindType("HelmetController"));
			go.AddComponent(FindType("JetpackController"));
		}
		if (path.StartsWith("Bikes/"))
		{
			new GameObject("Frame").AddComponent<MeshRenderer>().transform.parent = go.transform;
			new GameObject("Wheels").AddComponent<MeshRenderer>().transform.parent = go.transform;
		}
		// A road tile carries its ground: 40 long, as a cell, and 14 wide (lanes at x -1.5, 0 and 1.5, a glider tilts
		// to 4.5). The hill's slope drops 10 over its length (csGranRun lowers the next cell by 10); the mega ramp rises
		// 3 over the first 30 of its tile, above the flat ground, so the front wheel finds the ground far below at its
		// lip and the rider takes off.
		if (path.StartsWith("Env/"))
		{
			bool hill = path.EndsWith("/BMX_Tile_Hill");
			Ground(go, new Vector3(0f, hill ? -10f : 0f, 20f), hill ? "Hill" : "Untagged");
			if (path.EndsWith("/BMX_Tile_Ramp"))
			{
				Ground(go, new Vector3(0f, 3f, 10f), "MegaRamp");
			}
		}
	}

	/// <summary>
	/// A 1-thick ground box on layer 9 (which the rider's ground ray hits and its forward rays skip) under a tile,
	/// whose top runs from the tile's near end to end, in the tile's own space.
	/// </summary>
	static void Ground(GameObject tile, Vector3 end, string tag)
	{
		GameObject box = new GameObject("Ground");
		box.AddComponent<BoxCollider>();
		box.layer = 9;
		box.tag = tag;
		box.transform.parent = tile.transform;
		Vector3 start = new Vector3(0f, 0f, -20f);
		Vector3 along = end - start;
		// Positive x turns the box's forward end downwards.
		Quaternion rotation = Quaternion.Euler((float)(Math.Atan2(-along.y, along.z) * 180.0 / Math.PI), 0f, 0f);
		box.transform.localRotation = rotation;
		box.transform.localScale = new Vector3(14f, 1f, along.magnitude);
		box.transform.localPosition = (start + end) * 0.5f - rotation * Vector3.up * 0.5f;
	}

	/// <summary>Scene settings that play needs beyond the code's defaults.</summary>
	static void Configure()
	{
		// The consent form's panel is hidden in the scene until the form is shown.
		((GameObject)Program.Member(Get("NMenuManager"), "consentFormObj")).SetActive(false);
		// So is the pause's banner, with its continue button, until a run pauses.
		((GameObject)Program.Member(Get("NMenuManager"), "BigBannerObj")).SetActive(false);
		// The revive's white flash is a sprite that fades.
		((GameObject)Program.Member(Get("NMenuManager"), "ResurrectionWhiteBack")).AddComponent<tk2dSprite>();
		foreach (Component c in scene.Values)
		{
			Nest(c, 0);
		}
		// The mystery card menu plays clips on its starburst and on each card.
		((GameObject)Program.Member(Get("MenuMysteryCard"), "Starburst")).AddComponent<Animation>();
		foreach (object card in (Array)Program.Member(Get("MenuMysteryCard"), "Cards"))
		{
			((GameObject)Program.Member(card, "Card")).AddComponent<Animation>();
		}
		// The template award panel that a caller hands to AwardManager.basePanel.
		Component awardPanel = new GameObject("AwardPanel").AddComponent(FindType("AwardPanel"));
		Fill(awardPanel, awardPanel.gameObject, 1);
		// The obstacle prefabs get a plain box on a child, where the crash code looks for it: a rider runs into the
		// solid ones, jumps the low ones, slides under the duck ones (layer 15), rides ramps (layer 9), springs and rails.
		object obstacles = Program.Member(Get("csGranRun"), "Obstacles");
		foreach (FieldInfo f in obstacles.GetType().GetFields())
		{
			GameObject prefab = (GameObject)f.GetValue(obstacles);
			GameObject box = new GameObject(f.Name + "Box");
			box.AddComponent<BoxCollider>();
			box.transform.parent = prefab.transform;
			bool low = f.Name.StartsWith("SceneryTrafficCalming") || f.Name == "SceneryFenceJump";
			box.transform.localPosition = new Vector3(0f, low ? 0.3f : 0.5f, 0f);
			box.transform.localScale = new Vector3(1f, low ? 0.6f : f.Name.Contains("Duck") ? 2f : 1f, 1f);
			box.layer = f.Name.Contains("Duck") ? 15 : f.Name.StartsWith("SceneryRamp") ? 9 : 0;
			box.tag = f.Name.StartsWith("Grind") ? "Grind" : f.Name == "SpringPlatform" ? "Spring" : f.Name.StartsWith("SceneryRamp") ? "Ramp" : "Untagged";
			prefab.tag = f.Name.StartsWith("SceneryPipe") ? "Pipe" : "Untagged";
		}
		// The super boost's helicopter plays its "Chopper" clips, the bonus blast's rocket its own.
		((GameObject)Program.Member(Get("BoostHelicopter"), "HelicopterPrefab")).AddComponent<Animation>();
		((GameObject)FindType("BaseGamePlayer").GetField("PlayerDeathRocketPrefab").GetValue(Get("GamePlayer"))).AddComponent<Animation>();
		// The daily word's letter prefab carries the material that shows its letter.
		Component letter = new GameObject("Letter").AddComponent(FindType("LetterMaterial"));
		letter.GetType().GetField("letterMat").SetValue(letter, new Material(Shader.Find("Unlit/Texture")));
		letter.transform.parent = ((GameObject)Program.Member(Get("DailyTaskManager"), "LetterPrefab")).transform;
		// The shop's rows: the four consumables, the four upgrades, and one store product per in-app row.
		Component shop = Get("MenuShop");
		string[] rows = { "SuperBoost", "Helmet", "BonusBlast", "MysteryCard", "Magnet", "Double_Jump", "Score_Doubler", "Glider" };
		for (int i = 0; i < rows.Length; i++)
		{
			object row = ((Array)Program.Member(shop, i < 4 ? "ConsumableItems" : "PowerupItems")).GetValue(i % 4);
			row.GetType().GetField("itemType").SetValue(row, Enum.Parse(FindType("MenuShop+ItemType"), rows[i]));
		}
		Array inApps = (Array)Program.Member(shop, "InAppItems");
		for (int i = 0; i < inApps.Length; i++)
		{
			inApps.GetValue(i).GetType().GetField("inAppArrayPos").SetValue(inApps.GetValue(i), i);
		}
		// The resource pack row is the daredevil pack (store product 9 and the daredevil rider), as its popup sells it.
		foreach (object pack in (Array)Program.Member(shop, "ResourceItems"))
		{
			pack.GetType().GetField("inAppArrayPos").SetValue(pack, 9);
			pack.GetType().GetField("CharacterId").SetValue(pack, Enum.Parse(FindType("BMXCharacterBikeIds+Characters"), "DAREDEVIL"));
		}
		// Music plays under every menu but the pause menu, whose low-pass filter marks the pause.
		foreach (Component c in scene.Values.Where(c => FindType("IMenu").IsInstanceOfType(c)))
		{
			bool pause = c.GetType().Name == "MenuPause";
			c.GetType().GetField("ShouldPlayMusic").SetValue(c, !pause);
			c.GetType().GetField("RequiresAudioFilter").SetValue(c, pause);
		}
	}

	// The objects that the code shows and hides with a button or label of another name: the revive's offers,
	// the like buttons' reward panels, a house ad's holder, the pause's banner, the tutorial's prompt, the
	// glider's bar and a power-up button's count.
	static readonly Dictionary<string, string> Holders = new Dictionary<string, string>
	{
		{ "ButtonSaveMe", "GemButton" }, { "ButtonTutorial", "TutorialButton" }, { "ButtonVideo", "VideoButton" },
		{ "LikeFacebook", "FacebookHolder" }, { "LikeTwitter", "TwitterHolder" }, { "Button", "Holder" },
		{ "continueBtn", "BigBannerObj" }, { "tutorialText", "tutorial" }, { "GliderBarLabel", "GliderBarObject" },
		{ "PowerupAmount", "PowerupButtonObject" },
	};

	/// <summary>
	/// Each button and label sits in the object that the code shows and hides with it, so it is hidden with it: X in
	/// XObject of the same owner (a menu, or a part of one such as a power-up button), or in its holder above.
	/// </summary>
	static void Nest(object owner, int depth)
	{
		foreach (FieldInfo f in Fields(owner.GetType()))
		{
			object value = f.GetValue(owner);
			if (value is tk2dUIItem || value is tk2dTextMesh)
			{
				if (Program.Member(owner, Holders.TryGetValue(f.Name, out string holder) ? holder : f.Name + "Object") is GameObject go)
				{
					((Component)value).transform.parent = go.transform;
				}
			}
			else if (depth == 0 && value != null && IsSerializable(f.FieldType))
			{
				Nest(value, 1);
			}
		}
	}

	public static Component Get(string typeName)
	{
		Type type = FindType(typeName);
		return type != null && scene.TryGetValue(type, out Component c) ? c : null;
	}

	static bool IsInspectorField(FieldInfo f)
	{
		if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(HideInInspector)))
		{
			return false;
		}
		return f.IsPublic || f.IsDefined(typeof(SerializeField));
	}

	static IEnumerable<FieldInfo> Fields(Type type)
	{
		for (Type t = type; t != null && t != typeof(object) && !(t.Namespace ?? "").StartsWith("UnityEngine"); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (IsInspectorField(f))
				{
					yield return f;
				}
			}
		}
	}

	static bool IsUnityType(Type t)
	{
		return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || typeof(UnityEngine.Object).IsAssignableFrom(t);
	}

	/// <summary>A plain class of the game's that the inspector edits inline.</summary>
	static bool IsSerializable(Type type)
	{
		return type.IsClass && type.Assembly == Game && type.IsDefined(typeof(SerializableAttribute)) && type.GetConstructor(Type.EmptyTypes) != null;
	}

	static int ArrayLength(object owner, FieldInfo f)
	{
		// Label arrays are filled from the menu's own string table.
		FieldInfo strs = owner.GetType().GetField("strs", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		if (f.Name == "texts" && strs != null && strs.GetValue(owner) is string[] s)
		{
			return s.Length;
		}
		return 4;
	}

	/// <summary>Fills the empty inspector references of a component with blank placeholders.</summary>
	static void Fill(object owner, GameObject ownerGo, int depth)
	{
		if (depth > 3)
		{
			return;
		}
		foreach (FieldInfo f in Fields(owner.GetType()))
		{
			Type type = f.FieldType;
			object value = f.GetValue(owner);
			if (IsUnityType(type))
			{
				if (value is UnityEngine.Object o && o)
				{
					continue;
				}
				f.SetValue(owner, Reference(type, f.Name, ownerGo, depth, IsPrefab(owner, f)));
			}
			else if (type.IsArray && IsUnityType(type.GetElementType()))
			{
				if (value is Array a && a.Length > 0)
				{
					continue;
				}
				Type e = type.GetElementType();
				Array array = Array.CreateInstance(e, ArrayLength(owner, f));
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(Reference(e, f.Name + i, ownerGo, depth, IsPrefab(owner, f)), i);
				}
				f.SetValue(owner, array);
			}
			else if (type.IsArray && IsSerializable(type.GetElementType()))
			{
				if (value is Array a && a.Length > 0)
				{
					continue;
				}
				Array array = Array.CreateInstance(type.GetElementType(), ArrayLength(owner, f));
				for (int i = 0; i < array.Length; i++)
				{
					array.SetValue(Activator.CreateInstance(type.GetElementType()), i);
					Fill(array.GetValue(i), ownerGo, depth + 1);
				}
				f.SetValue(owner, array);
			}
			else if (IsSerializable(type))
			{
				if (value == null)
				{
					value = Activator.CreateInstance(type);
					f.SetValue(owner, value);
				}
				if (value != null)
				{
					Fill(value, ownerGo, depth + 1);
				}
			}
		}
	}

	/// <summary>Prefabs are assets, not scene objects: the prefab fields and the track's obstacle and power-up sets.</summary>
	static bool IsPrefab(object owner, FieldInfo f)
	{
		return f.Name.Contains("Prefab") || owner.GetType().Name == "GranRunObstacles" || owner.GetType().Name == "Powerups";
	}

	static object Reference(Type type, string name, GameObject parent, int depth, bool prefab)
	{
		if (scene.TryGetValue(type, out Component existing))
		{
			return existing;
		}
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
		{
			return Resources.Load(name, type);
		}
		GameObject go = prefab ? EngineLoop.CreatePrefab(name) : new GameObject(name);
		if (!prefab)
		{
			go.transform.parent = parent.transform;
		}
		if (type == typeof(GameObject))
		{
			return go;
		}
		if (type == typeof(Transform))
		{
			return go.transform;
		}
		if (type.IsAbstract)
		{
			type = type == typeof(Collider) ? typeof(BoxCollider) : type == typeof(Renderer) ? typeof(MeshRenderer) : type;
		}
		Component c = go.AddComponent(type);
		if (c != null && type.Assembly != typeof(GameObject).Assembly)
		{
			Fill(c, go, depth + 1);
		}
		return c;
	}
}
