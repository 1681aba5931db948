// Stand-in for Unity's engine: PlayerPrefs, kept in PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	// Read from the file on first use; written by Save, at the end of every frame in which a value
	// changed, on quit and on EngineLoop.Reset. The file holds {"int":{...},"float":{...},"string":{...}}.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string file;
		static bool dirty;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
					Load();
				return values;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				dirty = true;
		}

		public static void DeleteAll()
		{
			Values.Clear();
			dirty = true;
		}

		public static void Save()
		{
			dirty = true;
			Flush();
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			dirty = true;
		}

		static void Load()
		{
			values = new Dictionary<string, object>();
			file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
			if (!File.Exists(file))
				return;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
			{
				JsonElement root = doc.RootElement, part;
				if (root.TryGetProperty("int", out part))
					foreach (JsonProperty p in part.EnumerateObject())
						values[p.Name] = p.Value.GetInt32();
				if (root.TryGetProperty("float", out part))
					foreach (JsonProperty p in part.EnumerateObject())
						values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? float.Parse(p.Value.GetString(), CultureInfo.InvariantCulture) : p.Value.GetSingle();
				if (root.TryGetProperty("string", out part))
					foreach (JsonProperty p in part.EnumerateObject())
						values[p.Name] = p.Value.GetString();
			}
		}

		internal static void Flush()
		{
			if (!dirty || values == null)
				return;
			dirty = false;
			var ints = new SortedDictionary<string, int>();
			var floats = new SortedDictionary<string, float>();
			var strings = new SortedDictionary<string, string>();
			foreach (KeyValuePair<string, object> kv in values)
			{
				if (kv.Value is int i)
					ints[kv.Key] = i;
				else if (kv.Value is float f)
					floats[kv.Key] = f;
				else
					strings[kv.Key] = (string)kv.Value;
			}
			var all = new Dictionary<string, object> { { "int", ints }, { "float", floats }, { "string", strings } };
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			string temp = file + ".tmp";
			File.WriteAllText(temp, JsonSerializer.Serialize(all, new JsonSerializerOptions { WriteIndented = true, NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals }));
			File.Move(temp, file, true);
		}

		// Saves, then forgets what is held in memory; the next use reads the file again.
		internal static void Unload()
		{
			Flush();
			values = null;
			dirty = false;
		}
	}
}
