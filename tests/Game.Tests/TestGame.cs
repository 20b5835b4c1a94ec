using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game started through the host's own scene, on a save folder of its own.</summary>
public class TestGame : IDisposable
{
	public readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "bmx-test-" + Guid.NewGuid().ToString("N"));

	public TestGame()
	{
		Directory.CreateDirectory(SaveFolder);
		PlayerPrefs.Folder = SaveFolder;
		Program.Start();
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
