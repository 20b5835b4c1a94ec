using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then reads typed commands, one a line, and plays them through the frame loop.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length == 2 && args[0] == "--save")
		{
			PlayerPrefs.Folder = args[1];
		}
		Start();
		string line;
		while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!Execute(line))
			{
				break;
			}
		}
		Quit();
		return 0;
	}

	/// <summary>Loads the scene and runs its first frame, as Unity does at launch.</summary>
	public static void Start()
	{
		GameScene.Build();
		EngineLoop.Frame();
	}

	public static void Quit()
	{
		EngineLoop.Quit();
	}

	/// <summary>Plays one command; false once the player quits.</summary>
	public static bool Execute(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return true;
		}
		string arg = words.Length > 1 ? words[1] : "";
		Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
		switch (words[0])
		{
			case "tap":
				Tap(arg);
				EngineLoop.Frame();
				break;
			case "swipe":
				Vector2 dir = arg == "left" ? Vector2.left : arg == "right" ? Vector2.right : arg == "up" ? Vector2.up : Vector2.down;
				Input.QueueTouch(centre, centre + dir * 300f, 6);
				EngineLoop.Run(8f / 60f);
				break;
			case "touch":
				Input.QueueTouch(centre, centre, 2);
				EngineLoop.Run(4f / 60f);
				break;
			case "doubletap":
				Input.QueueTouch(centre, centre, 2);
				Input.QueueTouch(centre, centre, 2);
				EngineLoop.Run(7f / 60f);
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				EngineLoop.Frame();
				break;
			case "wait":
				EngineLoop.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "focus":
				bool on = arg == "on";
				// Leaving: focus is lost, then the app pauses; coming back: it resumes, then regains focus.
				EngineLoop.SendApplicationMessage(on ? "OnApplicationPause" : "OnApplicationFocus", false);
				EngineLoop.SendApplicationMessage(on ? "OnApplicationFocus" : "OnApplicationPause", true);
				EngineLoop.Frame();
				break;
			case "show":
				Console.WriteLine(Show());
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: tap <Component>.<field>, swipe left|right|up|down, touch, doubletap, key <KeyCode>, wait <seconds>, focus off|on, show, quit");
				break;
		}
		return true;
	}

	/// <summary>A field or property of the object, declared on its type or a base type.</summary>
	public static object Member(object owner, string name)
	{
		for (Type t = owner.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null)
			{
				return f.GetValue(owner);
			}
			PropertyInfo p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (p != null)
			{
				return p.GetValue(owner);
			}
		}
		return null;
	}

	/// <summary>A touch on a button: the named field of the first active component of that type.</summary>
	static void Tap(string target)
	{
		string[] parts = target.Split('.');
		Type type = GameScene.FindType(parts[0]);
		UnityEngine.Object owner = type == null ? null : UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault();
		object value = owner == null || parts.Length < 2 ? null : Member(owner, parts[1]);
		// A button inside a list of items (the shop's rows): e.g. MenuShop.ConsumableItems.1.BuyButton.
		for (int i = 2; value != null && i < parts.Length; i++)
		{
			value = value is Array list && int.TryParse(parts[i], out int n) ? (n < list.Length ? list.GetValue(n) : null) : Member(value, parts[i]);
		}
		tk2dUIItem item = value as tk2dUIItem ?? (value as GameObject)?.GetComponent<tk2dUIItem>() ?? (value as Component)?.GetComponent<tk2dUIItem>();
		if (item == null)
		{
			Console.WriteLine("no button " + target);
		}
		else if (!item.gameObject.activeInHierarchy || InHiddenMenu(item.transform))
		{
			Console.WriteLine(target + " is not shown");
		}
		else
		{
			try
			{
				item.SimulateClick();
			}
			catch (Exception e)
			{
				// As in the engine, a failing handler is logged and play goes on.
				Debug.LogException(e);
			}
		}
	}

	/// <summary>A hidden menu keeps its objects; its buttons are not on the screen.</summary>
	static bool InHiddenMenu(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			Component menu = t.GetComponent(GameScene.FindType("IMenu"));
			if (menu != null && !(bool)menu.GetType().GetMethod("IsPanelShowing").Invoke(menu, null))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>The menu stack, the texts of the top menu's active labels, and the run's state.</summary>
	public static string Show()
	{
		var lines = new System.Text.StringBuilder();
		Component manager = GameScene.Get("NMenuManager");
		var stack = ((IEnumerable)Member(manager, "MenuStack")).Cast<Component>().ToList();
		lines.AppendLine("menus: " + (stack.Count == 0 ? "(none)" : string.Join(" < ", stack.Select(m => m.GetType().Name))));
		foreach (Component box in UnityEngine.Object.FindObjectsOfType(GameScene.FindType("AVMsgBoxDialog")).Cast<Component>())
		{
			stack.Insert(0, box);
		}
		if (stack.Count > 0)
		{
			foreach (tk2dTextMesh label in stack[0].GetComponentsInChildren<tk2dTextMesh>())
			{
				if (label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text))
				{
					lines.AppendLine("  " + label.gameObject.name + ": " + label.text.Replace("\n", " "));
				}
			}
		}
		Type data = GameScene.FindType("GameData");
		Type player = GameScene.FindType("PlayerData");
		Component rider = GameScene.Get("GamePlayer");
		lines.Append("run: state=" + StaticMember(data, "GameState") + " rider=" + Member(rider, "currentPlayerState")
			+ " score=" + Convert.ToInt32(StaticMember(data, "ScoreThisRun")) + " distance=" + StaticMember(data, "DistanceThisRun")
			+ " coins=" + StaticMember(data, "CoinsCollectedOnRun") + " | bank coins=" + StaticMember(player, "Coins") + " gems=" + StaticMember(player, "Gems")
			+ " best=" + StaticMember(data, "BestScore"));
		return lines.ToString();
	}

	/// <summary>A static field or property of the type.</summary>
	static object StaticMember(Type type, string name)
	{
		const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		return type.GetField(name, flags)?.GetValue(null) ?? type.GetProperty(name, flags)?.GetValue(null);
	}
}
