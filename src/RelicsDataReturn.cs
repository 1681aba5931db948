using System.Collections.Generic;

/// <summary>
/// The relics (GameDatabase.rDataReturn): 40 of them, their levels in "userData3". A relic's value
/// is its level times its line of text table "relic_value" (a share, or percent points for 16-19,
/// 32 and 33); 0 while it is not owned.
/// </summary>
public class RelicsDataReturn
{
	const int RelicCount = 40;

	// Filled by RelicsIn; GameManager.Awake adds zeros before the first fill.
	public List<float> rebrithValue = new List<float>();
	public int[] mRelicsLevel = new int[RelicCount];
	// Relics owned.
	public int mRelicsProssAllCount;

	GameDatabase Db { get { return GameDatabase.GetInstance(); } }

	public bool GetRelicsBoolCheck(int relic)
	{
		return int.Parse(Db.DictionaryGetData("userData3", relic)) > 0;
	}

	/// <summary>Reads the relic levels and works out their values.</summary>
	public void RelicsIn()
	{
		string[] perLevel = Db.gInfoValue.GetTxtFileData("relic_value");
		rebrithValue.Clear();
		mRelicsProssAllCount = 0;
		for (int i = 0; i < RelicCount; i++)
		{
			mRelicsLevel[i] = int.Parse(Db.DictionaryGetData("userData3", i));
			rebrithValue.Add(mRelicsLevel[i] * float.Parse(perLevel[i]));
			if (mRelicsLevel[i] > 0)
			{
				mRelicsProssAllCount++;
			}
		}
	}

	/// <summary>Percent points added to a recipe's chance: relic 16 + rank, ranks 0-3, when owned.</summary>
	public float RebirthMakingPlusPercent(int rank)
	{
		int relic = 16 + rank;
		if (rank < 0 || rank > 3 || !GetRelicsBoolCheck(relic))
		{
			return 0f;
		}
		return int.Parse(Db.DictionaryGetData("userData3", relic)) * float.Parse(Db.gInfoValue.GetTxtFileData("relic_value")[relic]);
	}

	/// <summary>
	/// Relic points given back for a relic of the level sold: a share ("game_rule") of the points
	/// its upgrades cost ("rebirth_up_point"; the diamond levels of Relice cost no points).
	/// </summary>
	public long RebirthRefound(int level)
	{
		long points = 0;
		for (int l = 0; l < level; l++)
		{
			if (!Relice.getInstance().ReliceLevelUpType(l))
			{
				points += long.Parse(Db.gInfoValue.GetTxtFileData("rebirth_up_point")[l]);
			}
		}
		return (long)(points * Db.gInfoValue.Rule(GameInfoValue.RuleRelicRefund));
	}
}
