// Stand-in for Boomlagoon.JSON's JSONArray: an ordered list of JSON values.
using System.Collections.Generic;
using System.Text;

namespace Boomlagoon.JSON
{
	public class JSONArray
	{
		readonly List<JSONValue> values = new List<JSONValue>();

		public JSONValue this[int index]
		{
			get { return values[index]; }
			set { values[index] = value; }
		}

		public int Length { get { return values.Count; } }

		public void Add(JSONValue value)
		{
			values.Add(value);
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("[");
			for (int i = 0; i < values.Count; i++)
			{
				if (i > 0) sb.Append(',');
				sb.Append(values[i] == null ? "null" : values[i].ToString());
			}
			return sb.Append(']').ToString();
		}
	}
}
