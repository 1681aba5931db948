// Stand-in for the game's server: one kind of row a player keeps (city, quest, item …), found by its key fields.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class Table
	{
		public readonly string Group;
		public readonly string List;
		public readonly string[] Keys;
		public readonly string[] Fields;
		public readonly bool Daily;

		// group is CMDG or CMDG/CMDGSUB; list is the name the List command answers under; keys and
		// fields are space-separated, keys first in Fields.
		public Table(string group, string list, string keys, string fields, bool daily = false)
		{
			Group = group;
			List = list;
			Keys = keys.Split(' ');
			Fields = Keys.Concat(fields.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)).ToArray();
			Daily = daily;
		}

		bool Match(Dictionary<string, string> row, Dictionary<string, string> q)
		{
			return Keys.All(k => q.TryGetValue(k, out string v) && row[k] == v);
		}

		// Insert and Update both keep the sent fields on the row with the sent keys.
		public int Write(List<Dictionary<string, string>> rows, Dictionary<string, string> q)
		{
			if (!Keys.All(q.ContainsKey))
				return -1;
			Dictionary<string, string> row = rows.Find(r => Match(r, q));
			if (row == null)
				rows.Add(row = new Dictionary<string, string>());
			foreach (string f in Fields)
				if (q.TryGetValue(f, out string v))
					row[f] = v;
			return 1;
		}

		public bool Delete(List<Dictionary<string, string>> rows, Dictionary<string, string> q)
		{
			return rows.RemoveAll(r => Match(r, q)) > 0;
		}

		// Every field as a string, "0" for one never sent.
		public JsonArray Json(List<Dictionary<string, string>> rows)
		{
			return new JsonArray(rows.Select(r => (JsonNode)new JsonObject(Fields.Select(f =>
				KeyValuePair.Create(f, (JsonNode)(r.TryGetValue(f, out string v) ? v : "0"))))).ToArray());
		}
	}
}
