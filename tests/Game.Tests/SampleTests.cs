/*
 * Creates sample and helper components directly and checks what they do: log output, movement and
 * alpha fading over time, the save's paired secure values, an XML round trip, and an error handler
 * that reports each distinct error once. Each test except the XML one works inside a disposed
 * TestGame, so state does not carry into the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The sample and helper parts nothing in the game opens, created as a caller would.</summary>
public class SampleTests
{
	[Fact]
	public void TheLoggingSamplesLogWhatTheyShow()
	{
		using (var game = new TestGame())
		{
			string[] lines = TestGame.Logged(() =>
			{
				new GameObject("delegates").AddComponent<DelegateTest>();
				new GameObject("folders").AddComponent<Folders>();
				game.Do("wait 0.1");
				new GenericPolyTest().TestLog(7);
			}).Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
			// Other parts of the game log too, so only the samples' own lines are kept; the
			// expected order is delegates, then folders, then the poly test.
			List<string> mine = lines.Where(l => l.StartsWith("DEL") || l == "users" || l == "uninstall information" || l == "7 ").ToList();
			Assert.Equal(new[] { "DELEGATE INT 10", "DELGATE INT TWO 100", "uninstall information", "users", "7 " }, mine);
		}
	}

	[Fact]
	public void MoveSampleGoesTwoAlongXAndBackAndTheAlphaTweenFades()
	{
		using (var game = new TestGame())
		{
			GameObject mover = new GameObject("mover");
			mover.AddComponent<MoveSample>();
			GameObject sprite = new GameObject("sprite");
			sprite.AddComponent<tk2dSprite>().color = new Color(1f, 0.5f, 0.25f, 1f);
			// Fades alpha to 0 over one second, so after 0.5 s alpha is about 0.5 while green
			// keeps its 0.5.
			TweenTKAlpha.Begin(sprite, 1f, 0f);

			game.Do("wait 0.5");
			Assert.Equal(0.5f, sprite.GetComponent<tk2dSprite>().color.a, 1);
			Assert.Equal(0.5f, sprite.GetComponent<tk2dSprite>().color.g, 3);
			game.Do("wait 0.7");
			Assert.Equal(0f, sprite.GetComponent<tk2dSprite>().color.a, 3);
			// Sampled at 1.2, 2.2 and 3.2 s, the mover is at 2, 0 and 2 on x, and y stays at 0.
			Assert.Equal(2f, mover.transform.position.x, 1);
			game.Do("wait 1");
			Assert.Equal(0f, mover.transform.position.x, 1);
			game.Do("wait 1");
			Assert.Equal(2f, mover.transform.position.x, 1);
			Assert.Equal(0f, mover.transform.position.y, 3);
		}
	}

	[Fact]
	public void TheSaveKeepsCoinsGemsAndSecureValuesAndAPairChangedApartReadsAsItsDefault()
	{
		using (var game = new TestGame())
		{
			Assert.Equal(10, PlayerData.Gems);
			// The first run: the boy's unlock and "played before" are secure values.
			game.Do("tap MenuMain.BoyButton", "wait 1");
			// A restart: the gem video (+25).
			game.RunHost("tap MenuMain2.FreeStuff", "wait 1", "tap AVMsgBoxDialog.OkButton", "wait 1");
			string after = game.RunHost("show");
			Assert.StartsWith("menus: MenuMain2", after.Substring(after.IndexOf("menus: ")));
			// 10 starting gems plus the video's 25 gives 35.
			Assert.Contains("bank coins=0 gems=35", after);
			Assert.Equal(1, PlayerData.GetIntSecure("SkinBoyUnlocked"));
			Assert.Equal(35, PlayerData.Gems);

			// By hand: the number half alone, then the text half alone.
			PlayerPrefs.SetInt(AVUtility.ScrambleStringFlip("GemValue"), 99);
			Assert.Equal(10, PlayerData.Gems);
			// Restores both halves before the text half is changed, so each half is tested apart.
			PlayerData.Gems = 35;
			PlayerPrefs.SetString("GemValue", AVUtility.ScrambleStringFlip("99"));
			Assert.Equal(10, PlayerData.Gems);
			Assert.Equal(0, PlayerData.GetIntSecure("GemValue"));
		}
	}

	public class Record
	{
		public string Name;
		public int Score;
	}

	[Fact]
	public void XmlSerializerWritesAndReadsBackAndGivesNullForAMissingFile()
	{
		// The Guid keeps the file name unique; the finally block deletes it even when an assert
		// fails.
		string path = Path.Combine(Path.GetTempPath(), "bmx-xml-" + Guid.NewGuid().ToString("N") + ".xml");
		try
		{
			Assert.True(XmlSerializer.Serialize(new Record { Name = "rider", Score = 42 }, path));
			Record back = XmlSerializer.Deserialize<Record>(path);
			Assert.Equal("rider", back.Name);
			Assert.Equal(42, back.Score);
			Assert.Null(XmlSerializer.Deserialize<Record>(path + ".missing"));
			// The serializer for object[] does not know Record, so Serialize returns false instead
			// of throwing.
			Assert.False(XmlSerializer.Serialize(new object[] { new Record() }, path)); // a type it was not told of
		}
		finally
		{
			File.Delete(path);
		}
	}

	[Fact]
	public void ErrorHandlerSendsEachDistinctErrorOnce()
	{
		using (var game = new TestGame())
		{
			ErrorHandler handler = new GameObject("errors").AddComponent<ErrorHandler>();
			// Bound to the same handler and method as its own subscription, so removing it in the
			// finally block stops the handler from getting logs after the test.
			var hook = (Application.LogCallback)Delegate.CreateDelegate(typeof(Application.LogCallback), handler, "HandleLog");
			try
			{
				string[] lines = TestGame.Logged(() =>
				{
					game.Do("wait 0.1");
					Debug.LogError("boom");
					Debug.LogError("boom");
					Debug.Log("just a line");
					Debug.LogError("bang");
					game.Do("wait 0.5");
				}).Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
				var sent = (List<string>)typeof(ErrorHandler).GetField("logsAlreadySent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(handler);
				// Each send goes to the code's own address, which the stand-in refuses at once: the refusal is
				// logged as an error, is itself sent once, and never again. (The game's own errors are sent too.)
				const string refused = "Remote Logger Error: Cannot connect to destination host";
				Assert.Equal(1, sent.Count(s => s == "boom"));
				Assert.Equal(1, sent.Count(s => s == "bang"));
				Assert.Equal(1, sent.Count(s => s == refused));
				// Each send logs exactly one refusal line, so the count of sent entries matches
				// the count of those lines.
				Assert.Equal(sent.Count, lines.Count(l => l == "Error: " + refused));
			}
			finally
			{
				Application.logMessageReceived -= hook;
			}
		}
	}
}
