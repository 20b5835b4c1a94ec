using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game started through the host's own scene, on a save folder of its own.</summary>
public class TestGame : IDisposable
{
	public readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "bmx-test-" + Guid.NewGuid().ToString("N"));

	static Dictionary<FieldInfo, object> firstStatics;

	public TestGame()
	{
		ResetStatics();
		Directory.CreateDirectory(SaveFolder);
		PlayerPrefs.Folder = SaveFolder;
		Program.Start();
	}

	/// <summary>
	/// Each test starts as a new launch of the game: the game's static state goes back to what it was before the
	/// first test ran (collections copied, so a test's changes to them don't carry over).
	/// </summary>
	static void ResetStatics()
	{
		bool first = firstStatics == null;
		if (first)
		{
			firstStatics = new Dictionary<FieldInfo, object>();
			foreach (Type type in GameScene.Game.GetTypes())
			{
				if (type.ContainsGenericParameters)
				{
					continue;
				}
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsLiteral && !f.IsInitOnly)
					{
						firstStatics[f] = Copy(f.GetValue(null));
					}
				}
			}
			return;
		}
		foreach (KeyValuePair<FieldInfo, object> pair in firstStatics)
		{
			pair.Key.SetValue(null, Copy(pair.Value));
		}
	}

	static object Copy(object value)
	{
		if (value is Array array)
		{
			return array.Clone();
		}
		if (value is ICollection && !(value is Stack) && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() != typeof(Stack<>))
		{
			return Activator.CreateInstance(value.GetType(), value);
		}
		return value;
	}

	/// <summary>The game is closed and launched again on its save, as a new process of the host.</summary>
	public void Relaunch()
	{
		PlayerPrefs.Save();
		EngineLoop.Reset();
		ResetStatics();
		PlayerPrefs.Folder = SaveFolder;
		Program.Start();
	}

	/// <summary>Runs the action with the console captured; returns what was logged.</summary>
	public static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>The first line of `show`: the menu stack.</summary>
	public string Menus()
	{
		return Show().Split('\n')[0].Trim();
	}

	/// <summary>Plays the host's commands, one a line.</summary>
	public void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Execute(command);
		}
	}

	public string Show()
	{
		return Program.Show();
	}

	/// <summary>Runs the host program itself on this save, with the commands on its standard input.</summary>
	public string RunHost(params string[] commands)
	{
		PlayerPrefs.Save();
		var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" --save \"" + SaveFolder + "\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		using (Process host = Process.Start(start))
		{
			host.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
			host.StandardInput.Close();
			string output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			PlayerPrefs.Folder = SaveFolder;
			return output;
		}
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		Directory.Delete(SaveFolder, true);
	}
}
