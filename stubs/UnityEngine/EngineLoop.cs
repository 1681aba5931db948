// Stand-in for Unity's engine: the player loop (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy called by name), Time, Destroy at the end of the frame and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	// Not a Unity API: the host's handle on the engine, for the start program and the tests.
	// Frame() runs one frame, Advance(seconds) runs frames until that much unscaled time has passed,
	// StartScene(name) opens a scene at once, Reset() drops everything between tests.
	// A scene change (SceneManager.LoadScene, Application.LoadLevel[Async]) happens at the end of the
	// frame: every root object not kept by DontDestroyOnLoad is destroyed, the scene becomes active
	// and SceneManager.sceneLoaded is raised. The objects its handlers make are woken (Awake,
	// OnEnable) only after the handlers return, as a loaded scene's objects are, so the host can
	// build the scene's objects and fill their fields first.
	public static class EngineLoop
	{
		// Unscaled length of one frame; Time.deltaTime is this times Time.timeScale.
		public static float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<WWW> requests = new List<WWW>();
		internal static int holdWake;
		internal static int frameCount;
		internal static double time;
		internal static float deltaTime;
		internal static float timeScale = 1f;
		static string pendingScene;
		static AsyncOperation pendingLoad;
		internal static Scene activeScene;
		internal static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		// Set by Application.Quit; the host ends the program when it sees it.
		public static bool QuitRequested { get; internal set; }

		// What Application.internetReachability reports.
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		// The live objects that have no parent.
		public static GameObject[] Roots
		{
			get { return objects.FindAll(go => !go.destroyed && go.tf.parentTf == null).ToArray(); }
		}

		// Input.GetKeyDown(key) is true during the next frame, Input.GetKeyUp(key) in the one after.
		public static void PressKey(KeyCode key) { keysPressed.Add(key); }

		// While true a finger holds the screen: Input.GetMouseButton(0), one touch.
		public static bool ScreenHeld;

		public static void Advance(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++)
				Frame();
		}

		// One frame: Start for new scripts, Update, due Invokes, coroutines, LateUpdate, then the
		// objects destroyed during the frame go, and a requested scene is loaded. HTTP requests
		// (WWW) in flight are waited for first, so the network takes no game time.
		public static void Frame()
		{
			frameCount++;
			deltaTime = FrameTime * timeScale;
			time += deltaTime;
			keysUp.Clear();
			keysUp.UnionWith(keysDown);
			keysDown.Clear();
			keysDown.UnionWith(keysPressed);
			keysPressed.Clear();
			WaitForRequests();

			int count = behaviours.Count;
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour mb = behaviours[i];
				if (!mb.started && mb.isOn && !mb.destroyed)
				{
					mb.started = true;
					Messages.Send(mb, "Start");
				}
			}
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour mb = behaviours[i];
				if (mb.updateCall != null && mb.started && mb.isOn && !mb.destroyed)
					Messages.Run(mb.updateCall);
			}
			Invocation.RunAll();
			Coroutine.RunAll();
			for (int i = 0; i < count; i++)
			{
				MonoBehaviour mb = behaviours[i];
				if (mb.lateUpdateCall != null && mb.started && mb.isOn && !mb.destroyed)
					Messages.Run(mb.lateUpdateCall);
			}
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingScene != null)
			{
				string name = pendingScene;
				AsyncOperation op = pendingLoad;
				pendingScene = null;
				pendingLoad = null;
				StartScene(name);
				op.isDone = true;
			}
			behaviours.RemoveAll(mb => mb.destroyed);
			objects.RemoveAll(go => go.destroyed);
			PlayerPrefs.Flush();
		}

		// Opens a scene now: destroys every root not kept by DontDestroyOnLoad, makes the scene
		// active and raises SceneManager.sceneLoaded, then wakes the objects its handlers made.
		// The host calls it for the first scene.
		public static void StartScene(string name)
		{
			foreach (GameObject root in Roots)
				if (!root.keepOnLoad)
					DestroyNow(root);
			activeScene = new Scene(name);
			holdWake++;
			try
			{
				SceneManager.RaiseSceneLoaded(activeScene);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				holdWake--;
			}
			foreach (GameObject root in Roots)
				ActivateTree(root);
		}

		internal static AsyncOperation RequestScene(string name)
		{
			pendingScene = name;
			pendingLoad = new AsyncOperation();
			return pendingLoad;
		}

		// Sends OnApplicationPause(paused) to the scripts of the active objects, as when the app
		// goes to the background (true) and comes back (false).
		public static void Pause(bool paused) { SendToAll("OnApplicationPause", paused); }

		// Sends OnApplicationQuit to the scripts of the active objects and saves PlayerPrefs.
		public static void Quit()
		{
			SendToAll("OnApplicationQuit", null);
			PlayerPrefs.Flush();
		}

		static void SendToAll(string message, object value)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.destroyed || !mb.go.activeInHierarchy)
					continue;
				MethodInfo m = Messages.Find(mb.GetType(), message, true);
				if (m != null)
					Messages.Call(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
		}

		// Drops every object without calling its scripts, and clears time (and FrameTime), scene, input, scene
		// handlers, log handlers and the PlayerPrefs held in memory (saved first; read again from
		// the file on next use). Tests call it between tests.
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			toDestroy.Clear();
			requests.Clear();
			Coroutine.running.Clear();
			Invocation.pending.Clear();
			holdWake = 0;
			FrameTime = 1f / 60f;
			frameCount = 0;
			time = 0;
			deltaTime = 0f;
			timeScale = 1f;
			pendingScene = null;
			pendingLoad = null;
			activeScene = new Scene(string.Empty);
			keysPressed.Clear();
			keysDown.Clear();
			keysUp.Clear();
			ScreenHeld = false;
			QuitRequested = false;
			Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			SceneManager.ClearHandlers();
			Application.ClearHandlers();
			Screen.Reset();
			PlayerPrefs.Unload();
		}

		static void WaitForRequests()
		{
			requests.RemoveAll(r => r.isDone);
			if (requests.Count > 0)
				Task.WaitAll(requests.ConvertAll(r => r.task).ToArray(), TimeSpan.FromSeconds(60));
		}

		internal static void ScheduleDestroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed)
				return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed; destroy its GameObject instead.");
				return;
			}
			if (!toDestroy.Contains(obj))
				toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && mb.isOn)
					{
						mb.isOn = false;
						Messages.Send(mb, "OnDisable");
					}
				foreach (Transform child in go.tf.children.ToArray())
					DestroyNow(child.go);
				foreach (Component c in go.components.ToArray())
					DestroyComponent(c);
				go.destroyed = true;
				if (go.tf.parentTf != null)
					go.tf.parentTf.children.Remove(go.tf);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.go.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed)
				return;
			if (c is MonoBehaviour mb)
			{
				if (mb.isOn)
				{
					mb.isOn = false;
					Messages.Send(mb, "OnDisable");
				}
				if (mb.awoken)
					Messages.Send(mb, "OnDestroy");
				Coroutine.Stop(co => co.owner == mb);
				Invocation.Cancel(mb, null);
			}
			c.destroyed = true;
		}

		// Awake once, then OnEnable if the script is enabled and its object active.
		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Type t = mb.GetType();
				mb.started = Messages.Find(t, "Start", false) == null;
				mb.updateCall = Messages.Action(mb, "Update");
				mb.lateUpdateCall = Messages.Action(mb, "LateUpdate");
				behaviours.Add(mb);
				Messages.Send(mb, "Awake");
			}
			if (mb.enabledValue && !mb.isOn && !mb.destroyed && mb.go.activeInHierarchy)
			{
				mb.isOn = true;
				Messages.Send(mb, "OnEnable");
			}
		}

		internal static void ActivateTree(GameObject go)
		{
			if (holdWake > 0 || go.destroyed || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy)
					Wake(mb);
			foreach (Transform child in go.tf.children.ToArray())
				if (child.go.activeSelfValue)
					ActivateTree(child.go);
		}

		internal static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					Coroutine.Stop(co => co.owner == mb);
					if (mb.isOn)
					{
						mb.isOn = false;
						Messages.Send(mb, "OnDisable");
					}
				}
			foreach (Transform child in go.tf.children.ToArray())
				if (child.go.activeSelfValue)
					DeactivateTree(child.go);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.awoken)
				return;
			if (mb.enabledValue && !mb.isOn && mb.go.activeInHierarchy)
			{
				mb.isOn = true;
				Messages.Send(mb, "OnEnable");
			}
			else if (!mb.enabledValue && mb.isOn)
			{
				mb.isOn = false;
				Messages.Send(mb, "OnDisable");
			}
		}
	}

	// Finds and calls a script's messages by name, private ones too, as Unity does; an exception
	// in one is logged and the caller goes on.
	static class Messages
	{
		static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

		// The most derived method of that name with no parameter (or, if oneParam, at most one).
		internal static MethodInfo Find(Type type, string name, bool oneParam)
		{
			var key = (type, name, oneParam);
			MethodInfo found;
			if (cache.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && (n == 0 || (oneParam && n == 1)) && !m.ContainsGenericParameters)
					{
						found = m;
						break;
					}
				}
			cache[key] = found;
			return found;
		}

		internal static Action Action(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, false);
			if (m == null)
				return null;
			if (m.ReturnType == typeof(void))
				return (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
			return () => Call(mb, m, null);
		}

		internal static void Send(MonoBehaviour mb, string name)
		{
			MethodInfo m = Find(mb.GetType(), name, false);
			if (m != null)
				Call(mb, m, null);
		}

		// A message that returns an IEnumerator (e.g. IEnumerator Start) runs as a coroutine.
		internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator e)
					mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		internal static void Run(Action call)
		{
			try
			{
				call();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}

	public static class Time
	{
		public static float time { get { return (float)EngineLoop.time; } }
		public static float deltaTime { get { return EngineLoop.deltaTime; } }

		public static float timeScale
		{
			get { return EngineLoop.timeScale; }
			set { EngineLoop.timeScale = value; }
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly string mName;

		internal Scene(string name) { mName = name; }

		public string name { get { return mName ?? string.Empty; } }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		// Raised after a scene has become active (see EngineLoop); the host builds its objects here.
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return EngineLoop.activeScene; }

		// The scene changes at the end of the current frame.
		public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName); }

		internal static void RaiseSceneLoaded(Scene scene)
		{
			if (sceneLoaded != null)
				sceneLoaded(scene, LoadSceneMode.Single);
		}

		internal static void ClearHandlers() { sceneLoaded = null; }
	}
}
