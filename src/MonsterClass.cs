using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// The boss head collection. The server's BossMapList (jry_mnsBosClc) has one row per map
/// rotation: map_idx is the rotation, map_num0 … map_num4 how many of the boss heads 1 to
/// MaxHead of that map have been collected (in order). A boss whose collection is not complete
/// drops its next head with the chance HeadPercent[collected].
/// </summary>
public static class MonsterClass
{
	public static JSONArray jry_mnsBosClc = new JSONArray();

	public const int MaxHead = 10;
	static readonly int[] HeadPercent = { 50, 40, 35, 30, 25, 20, 15, 10, 8, 5 };

	static JSONObject RotationRow(int map_rot)
	{
		for (int i = 0; i < jry_mnsBosClc.Length; i++)
		{
			if (int.Parse(jry_mnsBosClc[i].Obj["map_idx"].Str) == map_rot)
				return jry_mnsBosClc[i].Obj;
		}
		return null;
	}

	static int Collected(int map_rot, int map_num)
	{
		JSONObject row = RotationRow(map_rot);
		if (row == null)
			return 0;
		return int.Parse(row["map_num" + map_num].Str);
	}

	/// <summary>True when every head of this map in this rotation is collected.</summary>
	public static bool BossCollectionState(int map_rot, int map_num)
	{
		return Collected(map_rot, map_num) >= MaxHead;
	}

	/// <summary>{next head, percent chance}, or null when the collection is complete.</summary>
	public static int[] BossCollectionStar_Percent(int map_rot, int map_num)
	{
		int collected = Collected(map_rot, map_num);
		if (collected >= MaxHead)
			return null;
		return new int[] { collected + 1, HeadPercent[collected] };
	}

	/// <summary>The heads already collected, one of which the boss wears.</summary>
	public static List<int> ClearCollectionRandom(int map_rot, int map_num)
	{
		List<int> heads = new List<int>();
		int collected = Collected(map_rot, map_num);
		for (int i = 1; i <= collected; i++)
			heads.Add(i);
		return heads;
	}

	/// <summary>The next head is collected; the rotation's row is inserted or updated on the server.</summary>
	public static void BossCollectionUpdate(int map_rot, int map_num)
	{
		JSONObject row = RotationRow(map_rot);
		bool insert = row == null;
		if (insert)
		{
			row = new JSONObject();
			row.Add("map_idx", map_rot.ToString());
			for (int i = 0; i < 5; i++)
				row.Add("map_num" + i, "0");
			jry_mnsBosClc.Add(row);
		}

		int collected = int.Parse(row["map_num" + map_num].Str);
		if (collected < MaxHead)
			row["map_num" + map_num] = (collected + 1).ToString();

		if (insert)
			NetworkManager.Instance.BossCollectionInsert(row);
		else
			NetworkManager.Instance.BossCollectionUpdate(row);
	}
}
