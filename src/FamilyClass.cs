using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;
using ScottGarland;

/// <summary>
/// The companions. json_sv_data_family is the player's list from the server (f_idx, f_level money
/// level 1-200, f_p_level power level 1-10, f_count copies drawn, f_use field slot 1-6 or 0); the
/// money levels are also kept in EncryptedPlayerPrefs "aFamily_money_lv" + f_idx. The catalogue
/// of the 37 companions is text table "family_info" (one JSON object a line: info_f_idx, f_name,
/// f_rating 0-2, f_def_ability[, f_def_ability2]), the sets are "family_set" (set_idx, set_f_idx,
/// set_ability).
/// </summary>
public static class FamilyClass
{
	public static JSONArray json_sv_data_family = new JSONArray();

	// Copies needed for each power level step, by rating (rows) and level step (columns).
	public static int[,] ever_up_count = new int[,] {
		{ 2, 2, 3, 3, 4, 4, 5, 5, 6, 6 },
		{ 2, 2, 2, 3, 3, 3, 4, 4, 4, 5 },
		{ 1, 2, 2, 2, 3, 3, 3, 4, 4, 4 },
	};

	// From this many paid draws on, the first draw costs high stones instead of stones.
	public static int rfl_chng_hs_1 = 100;

	const int MaxMoneyLevel = 200;
	const int MaxPowerLevel = 10;
	const int FieldSlots = 6;
	// Draw weight of each rating.
	static readonly int[] ratingWeight = { 70, 25, 5 };

	static JSONObject[] familyInfo;
	static JSONArray familySet;

	public static JSONArray json_family_set
	{
		get
		{
			if (familySet == null)
			{
				familySet = new JSONArray();
				foreach (string line in GameDatabase.GetInstance().gInfoValue.GetTxtFileData("family_set"))
				{
					JSONObject set = JSONObject.Parse(line);
					familySet.Add(set);
					string[] ability = set["set_ability"].Str.Split(',');
					switch (int.Parse(set["set_idx"].Str))
					{
					case 9:
						aFamilySetDatabase.set_ability_9 = ability;
						break;
					case 10:
						aFamilySetDatabase.set_ability_10 = ability;
						break;
					case 11:
						aFamilySetDatabase.set_ability_11 = ability;
						break;
					}
				}
			}
			return familySet;
		}
	}

	/// <summary>The catalogue entry of companion f_idx.</summary>
	public static JSONObject FamilyInfo(int f_idx)
	{
		return Catalogue()[f_idx];
	}

	static JSONObject[] Catalogue()
	{
		if (familyInfo == null)
		{
			string[] lines = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("family_info");
			familyInfo = new JSONObject[lines.Length];
			for (int i = 0; i < lines.Length; i++)
			{
				familyInfo[i] = JSONObject.Parse(lines[i]);
			}
		}
		return familyInfo;
	}

	/// <summary>The player's record of companion f_idx, null when not owned.</summary>
	public static JSONObject GetFamilyData(int f_idx)
	{
		for (int i = 0; i < json_sv_data_family.Length; i++)
		{
			if (int.Parse(json_sv_data_family[i].Obj["f_idx"].Str) == f_idx)
				return json_sv_data_family[i].Obj;
		}
		return null;
	}

	/// <summary>The companions on the field: {f_use, f_idx, f_p_level, f_level} each.</summary>
	public static List<int[]> SetList()
	{
		List<int[]> list = new List<int[]>();
		for (int i = 0; i < json_sv_data_family.Length; i++)
		{
			JSONObject f = json_sv_data_family[i].Obj;
			int f_use = int.Parse(f["f_use"].Str);
			if (f_use > 0)
			{
				list.Add(new int[] { f_use, int.Parse(f["f_idx"].Str), int.Parse(f["f_p_level"].Str), int.Parse(f["f_level"].Str) });
			}
		}
		return list;
	}

	/// <summary>
	/// Takes companion idx (list position) off the field, or puts it in the first free slot.
	/// [0] true: it was taken off (its bonus is cleared); [1] true: it was put on; both false: no
	/// slot was free.
	/// </summary>
	public static bool[] BoolSetField(int idx)
	{
		JSONObject f = json_sv_data_family[idx].Obj;
		int f_use = int.Parse(f["f_use"].Str);
		bool[] result = new bool[2];
		if (f_use > 0)
		{
			f["f_use"] = "0";
			result[0] = true;
		}
		else
		{
			bool[] used = new bool[FieldSlots + 1];
			for (int i = 0; i < json_sv_data_family.Length; i++)
			{
				int slot = int.Parse(json_sv_data_family[i].Obj["f_use"].Str);
				if (slot > 0 && slot <= FieldSlots)
					used[slot] = true;
			}
			for (int slot = 1; slot <= FieldSlots; slot++)
			{
				if (!used[slot])
				{
					f["f_use"] = slot.ToString();
					result[1] = true;
					break;
				}
			}
			if (!result[1])
				return result;
		}
		NetworkManager.Instance.aFamilyUpdateSender(int.Parse(f["f_idx"].Str), int.Parse(f["f_p_level"].Str),
			int.Parse(f["f_count"].Str), int.Parse(f["f_use"].Str));
		return result;
	}

	/// <summary>Gold price of the next money level from level f_level.</summary>
	public static BigInteger mUpPrice(int f_level)
	{
		return new BigInteger((long)(100 * System.Math.Pow(1.15, f_level - 1)));
	}

	/// <summary>
	/// Raises companion idx (list position) one money level; "all" (the level-up-all loops) leaves
	/// the save to MoneyLevelCla_SaveAll.
	/// </summary>
	public static void UpMoneyLevel(int idx, int f_idx, string type)
	{
		JSONObject f = json_sv_data_family[idx].Obj;
		int f_level = int.Parse(f["f_level"].Str) + 1;
		if (f_level > MaxMoneyLevel)
			f_level = MaxMoneyLevel;
		f["f_level"] = f_level.ToString();
		if (type != "all")
			EncryptedPlayerPrefs.SetInt("aFamily_money_lv" + f_idx, f_level);
	}

	public static void MoneyLevelCla_SaveAll()
	{
		for (int i = 0; i < json_sv_data_family.Length; i++)
		{
			JSONObject f = json_sv_data_family[i].Obj;
			EncryptedPlayerPrefs.SetInt("aFamily_money_lv" + f["f_idx"].Str, int.Parse(f["f_level"].Str));
		}
	}

	/// <summary>A rebirth puts every companion back to money level 1.</summary>
	public static void Rebirth_F_levelReset()
	{
		for (int i = 0; i < json_sv_data_family.Length; i++)
		{
			json_sv_data_family[i].Obj["f_level"] = "1";
		}
		MoneyLevelCla_SaveAll();
	}

	/// <summary>{potions, stones} a paid first draw costs; the stones are high stones from rfl_chng_hs_1 draws on.</summary>
	public static int[] Raffle1_prc()
	{
		if (Raffle_StonType() == "h1_ston")
			return new int[] { 1000, 10 };
		return new int[] { 1000, 100 };
	}

	/// <summary>Diamonds the second draw costs.</summary>
	public static int Raffle2_prc()
	{
		return 300;
	}

	public static string Raffle_StonType()
	{
		return NetworkManager.Instance.mi_f_raffle1 >= rfl_chng_hs_1 ? "h1_ston" : "ston";
	}

	/// <summary>
	/// One companion drawn among those of at least min_rating not yet at the top power level,
	/// weighted by rating; empty when none is left.
	/// </summary>
	public static List<int> RaffleResultList(int min_rating)
	{
		List<int> candidates = new List<int>();
		int totalWeight = 0;
		for (int f_idx = 0; f_idx < Catalogue().Length; f_idx++)
		{
			int rating = int.Parse(FamilyInfo(f_idx)["f_rating"].Str);
			if (rating < min_rating)
				continue;
			JSONObject owned = GetFamilyData(f_idx);
			if (owned != null && int.Parse(owned["f_p_level"].Str) >= MaxPowerLevel)
				continue;
			candidates.Add(f_idx);
			totalWeight += ratingWeight[rating];
		}

		List<int> result = new List<int>();
		if (candidates.Count == 0)
			return result;

		int roll = Random.Range(0, totalWeight);
		foreach (int f_idx in candidates)
		{
			roll -= ratingWeight[int.Parse(FamilyInfo(f_idx)["f_rating"].Str)];
			if (roll < 0)
			{
				result.Add(f_idx);
				break;
			}
		}
		return result;
	}
}
