// Stand-in for Boomlagoon.JSON's JSONObject: a JSON object (key to JSONValue), read from and written as real JSON.
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace Boomlagoon.JSON
{
	public class JSONObject
	{
		readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();

		// null when the key is absent.
		public JSONValue this[string key]
		{
			get { return GetValue(key); }
			set { values[key] = value; }
		}

		public void Add(string key, JSONValue value)
		{
			values[key] = value;
		}

		public bool ContainsKey(string key)
		{
			return values.ContainsKey(key);
		}

		public JSONValue GetValue(string key)
		{
			JSONValue value;
			values.TryGetValue(key, out value);
			return value;
		}

		public JSONObject GetObject(string key)
		{
			JSONValue value = GetValue(key);
			return value == null ? null : value.Obj;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("{");
			bool first = true;
			foreach (KeyValuePair<string, JSONValue> pair in values)
			{
				if (!first) sb.Append(',');
				first = false;
				sb.Append(JSONValue.Quote(pair.Key)).Append(':').Append(pair.Value == null ? "null" : pair.Value.ToString());
			}
			return sb.Append('}').ToString();
		}

		// The object written in jsonString, or null when it is not a valid JSON object.
		public static JSONObject Parse(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString))
				return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(jsonString))
				{
					if (doc.RootElement.ValueKind != JsonValueKind.Object)
						return null;
					return ReadValue(doc.RootElement).Obj;
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static JSONValue ReadValue(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JSONObject obj = new JSONObject();
					foreach (JsonProperty p in e.EnumerateObject())
						obj.values[p.Name] = ReadValue(p.Value);
					return new JSONValue(obj);
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray())
						array.Add(ReadValue(item));
					return new JSONValue(array);
				case JsonValueKind.String:
					return new JSONValue(e.GetString());
				case JsonValueKind.Number:
					return new JSONValue(e.GetDouble());
				case JsonValueKind.True:
					return new JSONValue(true);
				case JsonValueKind.False:
					return new JSONValue(false);
				default:
					return new JSONValue(JSONValueType.Null);
			}
		}
	}
}
