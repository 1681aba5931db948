using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Boomlagoon.JSON;
using UnityEngine;
using Xunit;

// The engine and the game keep their state in statics, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new launch of the game: no objects, no time, an empty PlayerPrefs folder,
// and the game's statics back to their starting values.
static class Fresh
{
	public static void Launch()
	{
		EngineLoop.Reset();
		// The same rolls each run, so that what a test sees doesn't hang on chance.
		UnityEngine.Random.InitState(1);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		Restart(typeof(GameManager).Assembly);
		// No test reaches the game's fixed server address: without a server stand-in the requests go
		// to a closed port of this machine.
		string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (server == null || !server.StartsWith("http://127.0.0.1:"))
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9/protocol.php");
	}

	// A new launch of the same device: the statics start again, PlayerPrefs stay.
	public static void Relaunch()
	{
		string prefs = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
		Launch();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", prefs);
	}

	// The statics as the game's first launch set them (a copy of each value), taken once.
	static List<(FieldInfo field, object value)> first;

	// .NET runs a type's static initializer once per process, so a new launch puts back a copy of
	// each static's first value (collections and the game's JSON refilled in place where read-only).
	static void Restart(Assembly game)
	{
		if (first == null)
		{
			first = new List<(FieldInfo, object)>();
			foreach (Type t in game.GetTypes())
				if (!t.ContainsGenericParameters)
				{
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral)
							first.Add((f, Copy(f.GetValue(null))));
				}
		}
		foreach ((FieldInfo f, object value) in first)
		{
			if (!f.IsInitOnly)
				f.SetValue(null, Copy(value));
			else if (f.GetValue(null) is IDictionary d)
			{
				d.Clear();
				foreach (DictionaryEntry e in (IDictionary)value)
					d.Add(e.Key, Copy(e.Value));
			}
			else if (f.GetValue(null) is IList l && !l.IsFixedSize)
			{
				l.Clear();
				foreach (object e in (IList)value)
					l.Add(Copy(e));
			}
		}
	}

	static object Copy(object v)
	{
		if (v == null || v is string || v.GetType().IsValueType || v is Delegate || v is Type || v is UnityEngine.Object)
			return v;
		if (v is StringBuilder sb)
			return new StringBuilder(sb.ToString());
		if (v is Array a)
			return a.Clone();
		if (v is JSONObject o)
			return JSONObject.Parse(o.ToString());
		if (v is JSONArray ja)
			return JSONObject.Parse("{\"a\":" + ja + "}")["a"].Array;
		if (v is IDictionary d)
		{
			IDictionary c = (IDictionary)Activator.CreateInstance(v.GetType());
			foreach (DictionaryEntry e in d)
				c.Add(e.Key, Copy(e.Value));
			return c;
		}
		if (v is IList l)
		{
			IList c = (IList)Activator.CreateInstance(v.GetType());
			foreach (object e in l)
				c.Add(Copy(e));
			return c;
		}
		return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
	}
}
