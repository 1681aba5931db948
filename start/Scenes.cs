using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

// The objects the game's scenes hold, made as Unity makes them when it loads a scene: the scene's
// components on objects named as the code finds them, and every reference the scene would fill
// (a serialized field of a Unity object type, or an array or List of them, still null) filled with
// a blank object, the blank components' own references too, down to MaxDepth. No scene or prefab
// is written: what a blank object lacks shows up where the code reads it.
public static class Scenes
{
	// How many levels of blank components get their own references filled.
	public static int MaxDepth = 3;

	// The components the scene holds once (GameManager, SoundMgr, ...): a field of their type
	// points at that one.
	static readonly Dictionary<Type, Component> held = new Dictionary<Type, Component>();
	static readonly Action<Scene, LoadSceneMode> onLoaded = (scene, mode) => Build(scene.name);
	static Dictionary<string, int> arrayLengths;
	static Dictionary<string, bool> opened;
	static Dictionary<string, string> sources;

	// Builds each scene SceneManager loads ("Intro", "Game"). Call again after EngineLoop.Reset.
	public static void Hook()
	{
		SceneManager.sceneLoaded -= onLoaded;
		SceneManager.sceneLoaded += onLoaded;
	}

	public static void Build(string scene)
	{
		if (scene == "Intro")
			BuildIntro();
		else if (scene == "Game")
			BuildGame();
	}

	// The Intro scene: GPGSMng, which signs in and leads on to the Game scene.
	public static GPGSMng BuildIntro()
	{
		held.Clear();
		FillPrefabs();
		return Place<GPGSMng>("GPGSMng");
	}

	// The Game scene: the objects the code finds by name (with the component it takes from them),
	// SoundMgr, and GameManager.
	public static GameManager BuildGame()
	{
		held.Clear();
		FillPrefabs();
		foreach (Match m in Regex.Matches(AllSources(), "GameObject\\.Find\\(\"([^\"]+)\"\\)(?:\\.GetComponent<(\\w+)>\\(\\))?"))
		{
			GameObject go = GameObject.Find(m.Groups[1].Value);
			if (go == null)
				go = new GameObject(m.Groups[1].Value);
			Type t = m.Groups[2].Success ? FindType(m.Groups[2].Value) : null;
			if (t != null && go.GetComponent(t) == null)
			{
				go.SetActive(false);
				Fill(go.AddComponent(t), 0);
				go.SetActive(true);
			}
		}
		Place<SoundMgr>("SoundMgr");
		return Place<GameManager>("GameManager");
	}

	// A root object holding T, held once in the scene, its references filled; woken when the
	// scene's objects wake (or at once outside a scene load).
	public static T Place<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		held[typeof(T)] = c;
		Fill(c, 0);
		go.SetActive(true);
		return c;
	}

	// Fills the component's null references as the scene would.
	public static void Fill(Component c)
	{
		Fill(c, 0);
	}

	static void Fill(Component c, int depth)
	{
		for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine" && t != typeof(object); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (Serialized(f) && f.GetValue(c) == null)
				{
					object v = Value(f.FieldType, f.Name, c, depth);
					if (v != null)
						f.SetValue(c, v);
				}
	}

	static bool Serialized(FieldInfo f)
	{
		if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(HideInInspector), false))
			return false;
		return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
	}

	// What Unity puts in a serialized field left empty: a blank object for a reference, "" for a
	// string, an array or List (see ArrayLength), a linear curve.
	static object Value(Type type, string name, Component owner, int depth)
	{
		if (type == typeof(string))
			return "";
		if (type == typeof(AnimationCurve))
			return AnimationCurve.Linear(0f, 0f, 1f, 1f);
		if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			return Blank(type, name, owner, depth);
		Type element = type.IsArray ? type.GetElementType()
			: type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
		if (element != null)
		{
			bool reference = typeof(UnityEngine.Object).IsAssignableFrom(element);
			int n = reference ? ArrayLength(name, 1) : type.IsArray ? ArrayLength(name, 0) : 0;
			IList list = type.IsArray ? Array.CreateInstance(element, n) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < n; i++)
			{
				object e = reference ? Blank(element, name + "[" + i + "]", owner, depth) : element == typeof(string) ? "" : null;
				if (!type.IsArray)
					list.Add(e);
				else if (e != null)
					list[i] = e;
			}
			return list;
		}
		return null;
	}

	// A blank object for a reference of that type, made under the owner's object: a GameObject, a
	// Transform, a component on its own object (or the one the scene holds once), or an asset.
	static UnityEngine.Object Blank(Type type, string name, Component owner, int depth)
	{
		if (type.IsAbstract || type.ContainsGenericParameters || type == typeof(UnityEngine.Object) || type == typeof(Component)
			|| type == typeof(Behaviour) || type == typeof(MonoBehaviour))
			return null;
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
		{
			UnityEngine.Object asset = type == typeof(Material) ? new Material((Shader)null)
				: type.GetConstructor(Type.EmptyTypes) != null ? (UnityEngine.Object)Activator.CreateInstance(type) : null;
			if (asset != null)
				asset.name = name;
			return asset;
		}
		if (typeof(Component).IsAssignableFrom(type) && HeldOnce(type))
			return Held(type);
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.SetParent(owner.transform, false);
		UnityEngine.Object result = go;
		if (type == typeof(Transform))
			result = go.transform;
		else if (type != typeof(GameObject))
		{
			Component c = go.AddComponent(type);
			result = c;
			if (c is UIDraggablePanel2 panel)
				MakeTemplate(panel, owner.GetType(), depth + 1);
			if (depth + 1 <= MaxDepth)
				Fill(c, depth + 1);
		}
		go.SetActive(!StartsClosed(name));
		return result;
	}

	// A type the scene holds once: one already made or placed, one the code reaches through a
	// static field of its own type (GameManager.gm, SoundMgr.GetInstance, NetworkManager.Instance),
	// or a Singleton.
	static bool HeldOnce(Type type)
	{
		if (held.ContainsKey(type))
			return true;
		for (Type b = type.BaseType; b != null; b = b.BaseType)
			if (b.IsGenericType && (b.GetGenericTypeDefinition() == typeof(Singleton<>) || b.GetGenericTypeDefinition() == typeof(MonoSingletonBase<>)))
				return true;
		foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			if (f.FieldType == type)
				return true;
		return false;
	}

	static Component Held(Type type)
	{
		Component c;
		if (held.TryGetValue(type, out c) && c != null)
			return c;
		c = (Component)UnityEngine.Object.FindObjectOfType(type);
		if (c == null)
		{
			GameObject go = new GameObject(type.Name);
			go.SetActive(false);
			c = go.AddComponent(type);
			held[type] = c;
			Fill(c, 0);
			go.SetActive(true);
		}
		held[type] = c;
		return c;
	}

	// The row a scroll list copies: an inactive object with the row components its owner takes
	// from the list's items (item.Target.GetComponent<MailInfo>() ...).
	static void MakeTemplate(UIDraggablePanel2 panel, Type owner, int depth)
	{
		GameObject row = new GameObject("TemplateObject");
		row.SetActive(false);
		row.transform.SetParent(panel.transform, false);
		panel.TemplateObject = row;
		foreach (Type t in RowTypes(owner))
			Fill(row.AddComponent(t), depth);
	}

	public static List<Type> RowTypes(Type owner)
	{
		List<Type> rows = new List<Type>();
		foreach (Match m in Regex.Matches(SourceOf(owner), "Target\\.GetComponent<(\\w+)>"))
		{
			Type t = FindType(m.Groups[1].Value);
			if (t != null && typeof(Component).IsAssignableFrom(t) && !rows.Contains(t))
				rows.Add(t);
		}
		return rows;
	}

	// A popup starts closed: one the code opens with POPUP_OPEN(…) (or POPUP_TapList_OPEN), or one
	// named as a popup that the code opens with SetActive(…, true). An array's element is judged
	// by itself (field[5]) when the code opens it by a constant index.
	public static bool StartsClosed(string name)
	{
		if (opened == null)
		{
			opened = new Dictionary<string, bool>();
			string all = AllSources();
			string target = "(?:[\\w.]*?\\.)?(\\w+)(?:\\[([^\\]]*)\\])?(?:\\.gameObject)?";
			foreach (Match m in Regex.Matches(all, "SetActive\\(\\s*" + target + "\\s*,\\s*true\\s*\\)"))
				Opened(m, false);
			foreach (Match m in Regex.Matches(all, "(\\w+)(?:\\[([^\\]]*)\\])?(?:\\.gameObject)?\\.SetActive\\(\\s*true\\s*\\)"))
				Opened(m, false);
			foreach (Match m in Regex.Matches(all, "POPUP_\\w*OPEN\\(\\s*" + target + "\\s*[,)]"))
				Opened(m, true);
		}
		bool byPopupOpen;
		if (!opened.TryGetValue(name, out byPopupOpen))
			return false;
		return byPopupOpen || name.IndexOf("pop", StringComparison.OrdinalIgnoreCase) >= 0;
	}

	static void Opened(Match m, bool byPopupOpen)
	{
		string key = m.Groups[1].Value;
		if (m.Groups[2].Success)
		{
			int i = Index(m.Groups[2].Value);
			if (i < 0)
				return;
			key += "[" + i + "]";
		}
		bool old;
		opened[key] = byPopupOpen || (opened.TryGetValue(key, out old) && old);
	}

	// The length of an array the scene fills: the highest constant index the code reads on a
	// field of that name, plus one (name[3], name[(int)SomeEnum.Value]); else 1 for an array of
	// references, 0 for one of values.
	public static int ArrayLength(string name, int otherwise)
	{
		if (arrayLengths == null)
		{
			arrayLengths = new Dictionary<string, int>();
			foreach (Match m in Regex.Matches(AllSources(), "\\b(\\w+)\\s*\\[([^\\[\\]]+)\\]"))
			{
				int i = Index(m.Groups[2].Value);
				int old;
				if (i >= 0 && (!arrayLengths.TryGetValue(m.Groups[1].Value, out old) || old < i + 1))
					arrayLengths[m.Groups[1].Value] = i + 1;
			}
		}
		int n;
		return arrayLengths.TryGetValue(name, out n) ? n : otherwise;
	}

	// A constant index: a number, or (int)SomeEnum.Value; -1 for anything else.
	static int Index(string text)
	{
		int i;
		text = text.Trim();
		if (int.TryParse(text, out i))
			return i;
		Match m = Regex.Match(text, "^\\(int\\)\\s*([\\w.]+)\\.(\\w+)$");
		if (!m.Success)
			return -1;
		Type t = FindType(m.Groups[1].Value);
		if (t == null || !t.IsEnum || !Enum.IsDefined(t, m.Groups[2].Value))
			return -1;
		return Convert.ToInt32(Enum.Parse(t, m.Groups[2].Value));
	}

	// The placeholder prefabs GameDatabase makes for the game's components get their references
	// filled too, as a prefab holds them; copies of them then carry their own.
	static void FillPrefabs()
	{
		FieldInfo f = typeof(GameDatabase).GetField("prefabComponent", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		IDictionary map = f == null ? null : f.GetValue(null) as IDictionary;
		if (map == null)
			return;
		foreach (string name in map.Keys)
			foreach (Component c in GameDatabase.LoadResourcesPrefab(name).GetComponents<Component>())
				if (!(c is Transform))
					Fill(c, 0);
	}

	// A type of the game or of the stand-ins by its name, or its dotted path (GameManager.Kind).
	static Type FindType(string path)
	{
		Type found = null;
		foreach (Assembly a in new[] { typeof(GameManager).Assembly, typeof(GameObject).Assembly })
			foreach (Type t in a.GetTypes())
			{
				string full = t.FullName.Replace('+', '.');
				if (full == path)
					return t;
				if (found == null && full.EndsWith("." + path))
					found = t;
			}
		return found;
	}

	// The game's sources, embedded at build time (src/*.cs).
	static Dictionary<string, string> Sources()
	{
		if (sources == null)
		{
			sources = new Dictionary<string, string>();
			Assembly a = typeof(Scenes).Assembly;
			foreach (string res in a.GetManifestResourceNames())
				if (res.StartsWith("src/"))
					using (StreamReader r = new StreamReader(a.GetManifestResourceStream(res)))
						sources[res.Substring(4)] = r.ReadToEnd();
		}
		return sources;
	}

	static string AllSources()
	{
		return string.Join("\n", Sources().Values);
	}

	// The files of a class: Name.cs and its parts Name.2.cs ...
	static string SourceOf(Type t)
	{
		string text = "";
		foreach (KeyValuePair<string, string> s in Sources())
			if (s.Key == t.Name + ".cs" || (s.Key.StartsWith(t.Name + ".") && Regex.IsMatch(s.Key.Substring(t.Name.Length), "^\\.\\d+\\.cs$")))
				text += s.Value + "\n";
		return text;
	}
}
