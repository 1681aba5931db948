using Boomlagoon.JSON;

/// <summary>
/// The companions' entries in the collection: companion f_idx's collection entry is 50 + f_idx,
/// earned again at power level 5 (familyEver5_), money level 100 (100Level_family_) and 200
/// (maxLevel_family_), each earning counted in userData5 up to illust_get_cnt.
/// </summary>
public static class IllustratorClass
{
	public static int[] f100_dKey = CompanionKeys();
	public static int[] f200_dKey = CompanionKeys();
	public static int[] fEver5_dKey = CompanionKeys();

	static int[] CompanionKeys()
	{
		int[] keys = new int[37];
		for (int i = 0; i < keys.Length; i++)
		{
			keys[i] = 50 + i;
		}
		return keys;
	}

	/// <summary>
	/// At the start of the game, the companion milestones already reached whose entry was never
	/// opened (userData6 "0") are earned.
	/// </summary>
	public static void IllustState()
	{
		JSONArray family = FamilyClass.json_sv_data_family;
		for (int i = 0; i < family.Length; i++)
		{
			int f_idx = int.Parse(family[i].Obj["f_idx"].Str);
			if (f_idx < 0 || f_idx >= f100_dKey.Length)
				continue;
			if (GameDatabase.GetInstance().DictionaryGetData("userData6", f100_dKey[f_idx]) != "0")
				continue;

			int f_level = int.Parse(family[i].Obj["f_level"].Str);
			int f_p_level = int.Parse(family[i].Obj["f_p_level"].Str);
			if (f_p_level >= 5)
				GameManager.gm.IllustType("familyEver5_" + f_idx, false);
			else if (f_level >= 200)
				GameManager.gm.IllustType("maxLevel_family_" + f_idx, false);
			else if (f_level >= 100)
				GameManager.gm.IllustType("100Level_family_" + f_idx, false);
		}
	}
}
