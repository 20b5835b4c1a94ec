// Stand-in for the Unity engine: Debug, Application, Screen, SystemInfo, SceneManager, the Android bridge classes.
using System;
using System.Diagnostics;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public enum RuntimePlatform
	{
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum DeviceType
	{
		Handheld = 1
	}

	public static class Debug
	{
		private static bool raising;

		/// <summary>
		/// Always false here; in Unity it is true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild => false;

		public static void Log(object message)
		{
			Write(Text(message), LogType.Log);
		}

		public static void LogWarning(object message)
		{
			Write(Text(message), LogType.Warning);
		}

		public static void LogError(object message)
		{
			Write(Text(message), LogType.Error);
		}

		public static void LogException(Exception exception)
		{
			string stack = exception.StackTrace ?? "";
			int cut = stack.IndexOf("   at System.Reflection.", StringComparison.Ordinal);
			if (cut > 0)
			{
				stack = stack.Substring(0, cut).TrimEnd();
			}
			Write(exception.GetType().FullName + ": " + exception.Message, LogType.Exception, stack);
		}

		/// <summary>
		/// This and DrawRay draw nothing here, while Unity draws the line in the Scene view when
		/// running in the editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f)
		{
		}

		private static string Text(object message)
		{
			return message is null ? "Null" : message.ToString();
		}

		private static void Write(string text, LogType type, string stack = null)
		{
			string prefix = type == LogType.Log ? "" : (type == LogType.Warning ? "Warning: " : (type == LogType.Exception ? "Exception: " : "Error: "));
			Console.Out.WriteLine(prefix + text);
			if (type == LogType.Exception && !string.IsNullOrEmpty(stack))
			{
				Console.Out.WriteLine(stack);
			}
			if (raising)
			{
				return;
			}
			raising = true;
			try
			{
				if (stack is null)
				{
					stack = type == LogType.Log || type == LogType.Warning ? "" : new StackTrace(2, false).ToString();
				}
				Application.RaiseLog(text, stack, type);
			}
			finally
			{
				raising = false;
			}
		}
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// A fixed string here; Unity returns the version set in the project's player settings.
		/// </summary>
		public static string version => "1.0.0";
		public static int targetFrameRate { get; set; } = -1;
		// The machine's network is up (UnityWebRequest reaches this machine; it refuses other hosts at once).
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

		// Sets EngineLoop.QuitRequested; the frame in progress (or the next one) ends with OnApplicationQuit and PlayerPrefs.Save().
		public static void Quit()
		{
			EngineLoop.QuitRequested = true;
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed values here; Unity reports the current screen or window size in pixels.
		/// </summary>
		public static int width => 640;
		public static int height => 1136;
	}

	public static class SystemInfo
	{
		public static string deviceModel => "stand-in";
		public static DeviceType deviceType => DeviceType.Handheld;
		public static bool supportsImageEffects => false;
	}

	// Logs each call; answers default values (there is no Java side).
	public class AndroidJavaObject
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Log(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Log(methodName, args);
			return default(T);
		}

		private void Log(string methodName, object[] args)
		{
			Debug.Log("AndroidJava " + className + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
			: base(className)
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Only logs here; Unity loads the named scene, replacing the current one.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Debug.Log("SceneManager.LoadScene(\"" + sceneName + "\"): there is no other scene");
		}
	}
}

// A namespace needs a type to be seen from another assembly (csGranRun.cs has the `using`).
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
	}
}
