// Stand-in for Unity's engine: Application, Debug (to the console), Screen, QualitySettings, Input (keys the host presses) and Resources (text files under Resources/).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string productName { get { return "Game"; } }
		public static string bundleIdentifier { get { return "com.example.sword"; } }
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		public static NetworkReachability internetReachability { get { return EngineLoop.Reachability; } }

		// The folder named by UNITY_PERSISTENT_DATA_PATH, else "PlayerData" under the current folder.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), "PlayerData") : path;
			}
		}

		// The scene changes at the end of the frame.
		public static void LoadLevel(string name) { EngineLoop.RequestScene(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return EngineLoop.RequestScene(name); }

		// Nothing is opened: the address is recorded.
		public static readonly System.Collections.Generic.List<string> openedUrls = new System.Collections.Generic.List<string>();
		public static void OpenURL(string url) { openedUrls.Add(url); }

		// Sends OnApplicationQuit and saves PlayerPrefs; EngineLoop.QuitRequested tells the host.
		public static void Quit()
		{
			EngineLoop.Quit();
			EngineLoop.QuitRequested = true;
		}

		internal static void Log(string message, string stackTrace, LogType type)
		{
			if (logMessageReceived != null)
				logMessageReceived(message, stackTrace, type);
		}

		internal static void ClearHandlers()
		{
			logMessageReceived = null;
			targetFrameRate = 0;
			runInBackground = false;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message, null); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }

		// Everything goes to standard error, so the host's own output stays apart.
		static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text + (stackTrace != null ? Environment.NewLine + stackTrace : ""));
			Application.Log(text, stackTrace ?? string.Empty, type);
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static int sleepTimeout { get; set; }

		static Screen() { Reset(); }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}

		// A portrait phone screen.
		internal static void Reset()
		{
			width = 720;
			height = 1280;
			sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// One finger in the middle of the screen (the left mouse button) while the host holds the
	// screen (EngineLoop.ScreenHeld), else none; a key is down only when the host presses it (EngineLoop.PressKey).
	public static class Input
	{
		public static int touchCount { get { return EngineLoop.ScreenHeld ? 1 : 0; } }
		public static Touch[] touches { get { return EngineLoop.ScreenHeld ? new[] { new Touch { position = new Vector2(Screen.width / 2, Screen.height / 2), phase = TouchPhase.Stationary } } : new Touch[0]; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return button == 0 && EngineLoop.ScreenHeld; }
		public static bool GetKeyDown(KeyCode key) { return EngineLoop.keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return EngineLoop.keysUp.Contains(key); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { bytes = System.Text.Encoding.UTF8.GetBytes(text); }

		internal TextAsset(byte[] bytes) { this.bytes = bytes; }

		public byte[] bytes { get; private set; }
		// UTF-8 unless a byte order mark says otherwise; the mark itself is not part of the text.
		public string text { get { return new StreamReader(new MemoryStream(bytes), System.Text.Encoding.UTF8, true).ReadToEnd(); } }
	}

	// Loads text: Resources/<path> under the program's folder, by its exact name or with any
	// extension (.txt first). Anything else (prefabs, textures) is not there and gives null.
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				return null;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!File.Exists(file))
			{
				string dir = Path.GetDirectoryName(file);
				string[] found = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(file) + ".*") : new string[0];
				Array.Sort(found, (a, b) => (b.EndsWith(".txt") ? 1 : 0) - (a.EndsWith(".txt") ? 1 : 0));
				if (found.Length == 0)
					return null;
				file = found[0];
			}
			TextAsset asset = new TextAsset(File.ReadAllBytes(file));
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}
}
