using System;
using System.IO;
using System.Reflection;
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
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		Restart(typeof(GameManager).Assembly);
	}

	// A new launch of the same device: the statics start again, PlayerPrefs stay.
	public static void Relaunch()
	{
		string prefs = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
		Launch();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", prefs);
	}

	static void Restart(Assembly game)
	{
		foreach (Type t in game.GetTypes())
		{
			if (t.ContainsGenericParameters)
				continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null)
				t.TypeInitializer.Invoke(null, null);
		}
	}
}
