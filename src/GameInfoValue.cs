using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using ScottGarland;

/// <summary>
/// The game's rule book (GameDatabase.gInfoValue): the text tables, the player's currencies and
/// consumables, the sword, monster, damage, skill, companion, everlasting, quest, treasure, day and
/// boss dungeon, jewel and rebirth rules, the options and the play counters.
/// Slots of "userData0" it reads and writes: 0 sword level, 2 touch-damage level, 3 potions,
/// 4 stones, 9 pet level, 22 rebirths, 26 high stones, 38/39 kept boss dungeon deco/relic points,
/// 44 diamonds; "userData1" 0 rotation, 1 map; "userData2" the monsters left on the map;
/// "userData4" 0-3 equipment, 4-7 skill levels; "userData10"/"userData11" quest levels/progress;
/// "userData16" everlasting levels (7 the day-dungeon sword); "userData21" consumables 0-3 and the
/// free city productions 4-5 of items 1-2.
/// The values no code shows are the lines of text table "game_rule", by the indexes below.
/// </summary>
public class GameInfoValue
{
	// Indexes of "game_rule".
	const int RuleMaxRotate = 0;		// field rotations that have hp_monster tables
	const int RuleEvoMaxLevel = 1;
	const int RuleItemSpeedTime = 2;
	const int RuleItemPowerTime = 3;
	const int RuleSkillX = 4;
	const int RuleFieldVideoBox = 5;
	const int RuleBossVideoBox = 6;
	const int RuleSwordVideoBox = 7;
	const int RuleTimeVideoBox = 8;
	const int RuleFailBoxMin = 9;
	const int RuleFailDropMin = 10;
	const int RuleFailLineBoxMin = 11;
	internal const int RulePetSpeed = 12;		// pet throws a second at level 0
	internal const int RulePetSpeedLv = 13;		// and more for each pet level
	internal const int RulePetBossX = 14;		// a boss pet hits as hard as this many pets
	internal const int RuleRelicRefund = 15;	// share of a relic's upgrade points given back on sale

	const int CompanionCount = 37;

	Dictionary<string, string[]> txtFile = new Dictionary<string, string[]>();

	// Sword tables loaded by SwordRfnSetting and SwordStonPrcSetting.
	long[] swordPrice;
	float[] swordPercent;
	int[][] swordPotionSton;
	float[] stonPercent;
	long[] swordMinDmg = new long[2];
	long[] swordMaxDmg = new long[2];

	int[] equipLevel = new int[4];
	float relicMakingDrop;
	// What the last PSD_Counsume sent to the server took, given back by PSD_Fail.
	int[] pendingSpend;

	JSONObject dayDungeonCurrent;
	JSONObject dayDungeonItem;

	public int MaxSwordLevel = 260;
	public int RelicsMaxLevel = 20;
	public int BossKillRebPointMaxCnt = 200;
	public int EquipmentCount = 4;
	public int MaxOoraProperty = 8;
	public int MaxOoraSelect = 4;

	public int Option_Sound;
	public int Option_AutoSkill;
	public int Option_AutoSkillChange;

	public bool MagicFinger;
	public bool MindFinger;
	public bool AngelFinger;
	public int AutoSkillAtPwrX2;
	public int AutoSkillAtPwrX5;
	public int AutoSkillAtSpdUp;

	public int myTouchCount;
	public int mySwordReinforce;
	// The synopsis is shown to a player with nothing saved on this device.
	public bool sinopState = EncryptedPlayerPrefs.GetString(GameDatabase.SaveKey) == string.Empty;

	public long mDamagePoint;
	public float mCritical;
	public float mCriticalDmg;
	public float mAutoAttackSpd = 1f;
	public float[] mSkillPercent = new float[4];
	public long[] mFamilyDmg = new long[CompanionCount];
	public long[] mDef_FamilyDmg = new long[CompanionCount];
	public long[] m_jry_ability_fDmg = new long[CompanionCount];
	public int[] mFamilyOpnLv = new int[CompanionCount];
	public float[] mEverlastingStat = new float[9];
	public float[] mEverlastingDmg = new float[9];
	// Resistances of the day dungeon monster; [2] is against skills, the one the game reads.
	public float[] DayDungeonAbility = new float[3];
	public float[] DayDungeonAddAbility = new float[5];

	float jewelry0, jewelry1, jewelry3, jewelry4;

	public JSONObject JewelryBuyData = JSONObject.Parse(
		"{\"Jewelry_Data\":{\"JewelryBuy\":{\"jewelryBuyList0\":{\"j_idx\":-1,\"j_lv\":-1,\"j_cnt\":-1},\"jewelryBuyList1\":{\"j_idx\":-1,\"j_lv\":-1,\"j_cnt\":-1}," +
		"\"jewelryBuyList2\":{\"j_idx\":-1,\"j_lv\":-1,\"j_cnt\":-1},\"jewelryBuyList3\":{\"j_idx\":-1,\"j_lv\":-1,\"j_cnt\":-1},\"jewelryBuyList4\":{\"j_idx\":-1,\"j_lv\":-1,\"j_cnt\":-1}}}}");

	public int t_vbox;

	public GameInfoValue()
	{
		t_vbox = (int)Rule(RuleTimeVideoBox);
	}

	GameDatabase Db { get { return GameDatabase.GetInstance(); } }

	int Slot(string table, int index)
	{
		return int.Parse(Db.DictionaryGetData(table, index));
	}

	internal float Rule(int index)
	{
		return float.Parse(GetTxtFileData("game_rule")[index]);
	}

	float TableFloat(string name, int index)
	{
		return float.Parse(GetTxtFileData(name)[index]);
	}

	long TableLong(string name, int index)
	{
		return long.Parse(GetTxtFileData(name)[index]);
	}

#region text tables
	/// <summary>The lines of Resources/&lt;name&gt;.txt, read once; a missing table has none.</summary>
	public string[] GetTxtFileData(string name)
	{
		string[] lines;
		if (!txtFile.TryGetValue(name, out lines))
		{
			TextAsset asset = Resources.Load<TextAsset>(name);
			lines = new string[0];
			if (asset != null)
			{
				lines = asset.text.Split('\n');
				if (lines[lines.Length - 1] == string.Empty)
				{
					System.Array.Resize(ref lines, lines.Length - 1);
				}
			}
			txtFile.Add(name, lines);
		}
		return lines;
	}

	public int GetTextFieldValueLenth(string name)
	{
		return GetTxtFileData(name).Length;
	}

	public void DicDataPrefSave(string table)
	{
		Db.SaveTable(table);
	}
#endregion

#region currencies and consumables
	public int PotionAll() { return Slot("userData0", 3); }
	public int StonAll() { return Slot("userData0", 4); }
	public int HighStonAll() { return Slot("userData0", 26); }
	public int DiamondAll() { return Slot("userData0", 44); }

	void AddPSD(int potion, int ston, int diamond, int highSton)
	{
		Db.DictionarySetData("userData0", 3, (PotionAll() + potion).ToString());
		Db.DictionarySetData("userData0", 4, (StonAll() + ston).ToString());
		Db.DictionarySetData("userData0", 44, (DiamondAll() + diamond).ToString());
		Db.DictionarySetData("userData0", 26, (HighStonAll() + highSton).ToString());
		DicDataPrefSave("userData0");
	}

	/// <summary>
	/// Adds potions, stones, diamonds and high stones and saves them; send: the new counts go to
	/// the server; view: their labels are refreshed with the effect.
	/// </summary>
	public void PSD_Save(int potion, int ston, int diamond, int highSton, bool send, bool view = false)
	{
		AddPSD(potion, ston, diamond, highSton);
		if (send)
		{
			NetworkManager.Instance.UserInfoSender();
		}
		if (view)
		{
			if (potion > 0) GameManager.gm.MoneyViewRefresh("potion", true);
			if (ston > 0) GameManager.gm.MoneyViewRefresh("ston", true);
			if (diamond > 0) GameManager.gm.MoneyViewRefresh("diamond", true);
			if (highSton > 0) GameManager.gm.MoneyViewRefresh("h1ston", true);
		}
	}

	/// <summary>
	/// Spends them, saves and shows the counts it lowered; send: the new counts go to the server and
	/// the spending is kept until PSD_Fail gives it back (the request that follows it failed).
	/// </summary>
	public void PSD_Counsume(int potion, int ston, int diamond, int highSton, bool send = false)
	{
		AddPSD(-potion, -ston, -diamond, -highSton);
		if (potion > 0) GameManager.gm.MoneyViewRefresh("potion", false);
		if (ston > 0) GameManager.gm.MoneyViewRefresh("ston", false);
		if (diamond > 0) GameManager.gm.MoneyViewRefresh("diamond", false);
		if (highSton > 0) GameManager.gm.MoneyViewRefresh("h1ston", false);
		if (send)
		{
			pendingSpend = new int[] { potion, ston, diamond, highSton };
			NetworkManager.Instance.UserInfoSender();
		}
	}

	public void PSD_Fail()
	{
		if (pendingSpend != null)
		{
			int[] back = pendingSpend;
			pendingSpend = null;
			PSD_Save(back[0], back[1], back[2], back[3], true, true);
		}
	}

	/// <summary>Consumable i: 0 boss dungeon keys, 1-3 the expend items.</summary>
	public int CounsumItemCount(int i)
	{
		return Slot("userData21", i);
	}

	public void CounsumeItemPlus(int i, int count)
	{
		Db.DictionarySetData("userData21", i, (CounsumItemCount(i) + count).ToString());
		DicDataPrefSave("userData21");
	}

	/// <summary>
	/// Uses one; items 1 and 2 are shown together with their free city production (slots 4 and 5),
	/// which is used when none is bought.
	/// </summary>
	public void CounsumeItemMinus(int i)
	{
		int slot = i;
		if (CounsumItemCount(i) <= 0 && (i == 1 || i == 2))
		{
			slot = i + 3;
		}
		int count = CounsumItemCount(slot);
		if (count > 0)
		{
			Db.DictionarySetData("userData21", slot, (count - 1).ToString());
			DicDataPrefSave("userData21");
		}
	}
#endregion

#region sword
	/// <summary>Loads the reinforcement tables, by sword level.</summary>
	public void SwordRfnSetting()
	{
		int count = MaxSwordLevel + 1;
		swordPrice = new long[count];
		swordPercent = new float[count];
		swordPotionSton = new int[count][];
		for (int l = 0; l < count; l++)
		{
			swordPrice[l] = TableLong("sword_price", l);
			swordPercent[l] = TableFloat("sword_percent", l);
			swordPotionSton[l] = new int[] {
				int.Parse(GetTxtFileData("sword_potion")[l]),
				int.Parse(GetTxtFileData("sword_ston")[l]),
				int.Parse(GetTxtFileData("sword_hston")[l]) };
		}
	}

	/// <summary>Loads the chance a stone adds: normal, high1, high2.</summary>
	public void SwordStonPrcSetting()
	{
		stonPercent = new float[3];
		for (int i = 0; i < 3; i++)
		{
			stonPercent[i] = TableFloat("sword_ston_percent", i);
		}
	}

	int SwordLevel()
	{
		return Slot("userData0", 0);
	}

	public long SwordReinforcePrice(int level)
	{
		if (swordPrice == null) SwordRfnSetting();
		return swordPrice[level];
	}

	/// <summary>{potions, stones, high stones} one reinforcement at the current level uses.</summary>
	public int[] SwordReinforcePotionSton()
	{
		if (swordPotionSton == null) SwordRfnSetting();
		return swordPotionSton[SwordLevel()];
	}

	public float SwordReinforceStonPercentUp(string type)
	{
		if (stonPercent == null) SwordStonPrcSetting();
		switch (type)
		{
			case "h1ston": return stonPercent[1];
			case "h2ston": return stonPercent[2];
			default: return stonPercent[0];
		}
	}

	/// <summary>
	/// The chance in percent of the next reinforcement: the level's chance, plus the stone in use,
	/// plus what the expend item 2 gathered on failed stoned rolls; at most 100.
	/// </summary>
	public float SwordReinforcePercent()
	{
		if (swordPercent == null) SwordRfnSetting();
		float percent = swordPercent[SwordLevel()];
		if (GameManager.sDM.StoneOnOff) percent += SwordReinforceStonPercentUp("ston");
		else if (GameManager.sDM.High1StonOff) percent += SwordReinforceStonPercentUp("h1ston");
		else if (GameManager.sDM.High2StonOff) percent += SwordReinforceStonPercentUp("h2ston");
		percent += EncryptedPlayerPrefs.GetFloat("userData21_expend_value2");
		return Mathf.Min(percent, 100f);
	}

	/// <summary>
	/// Sword damage of kind 0 (the field sword, by sword level) or 1 (the day-dungeon sword: the
	/// same raised by "dg_sword_buf" percent at its level), raised by the companion set bonus 2.
	/// </summary>
	public void SettingSwordDamage(int kind)
	{
		int level = SwordLevel();
		float x = 1f + aFamilySetDatabase.LoadSetAbility(2);
		if (kind == 1)
		{
			x *= 1f + TableFloat("dg_sword_buf", Slot("userData16", 7)) * 0.01f;
		}
		swordMinDmg[kind] = (long)(TableLong("sword_min_dmg", level) * x);
		swordMaxDmg[kind] = (long)(TableLong("sword_max_dmg", level) * x);
	}

	public long GetSwordMinDmg(int kind)
	{
		SettingSwordDamage(kind);
		return swordMinDmg[kind];
	}

	public long GetSwordMaxDmg(int kind)
	{
		SettingSwordDamage(kind);
		return swordMaxDmg[kind];
	}

	/// <summary>The touch damage shown: sword damage of the game being played plus mDamagePoint.</summary>
	public void TotalDamage()
	{
		int kind = GameManager.gm.gType == GameType.DayDungeon ? 1 : 0;
		GameManager.gm.attack_minDmg = GetSwordMinDmg(kind) + mDamagePoint;
		GameManager.gm.attack_maxDmg = GetSwordMaxDmg(kind) + mDamagePoint;
	}

	/// <summary>Touch damage added by the touch-damage level ("damage_plus"), with set bonus 1.</summary>
	public void PlusDamage()
	{
		mDamagePoint = (long)(TableLong("damage_plus", Slot("userData0", 2)) * (1f + aFamilySetDatabase.LoadSetAbility(1)));
	}

	public long GetDamagePlusLevelUpPrice()
	{
		return TableLong("damage_plus_price", Slot("userData0", 2));
	}

	public long GetPetLevelUpPrice()
	{
		return TableLong("pet_price", Slot("userData0", (int)UserDataIntValue.Pocket));
	}
#endregion

#region equipment, critical, skills
	/// <summary>Reads the levels of the four equipment pieces (hat, armor, gloves, shoes).</summary>
	public void Equip()
	{
		for (int i = 0; i < EquipmentCount; i++)
		{
			equipLevel[i] = Slot(GameDatabase.EI, i);
		}
	}

	public long EquipmentLevelUpPrice(int i)
	{
		return TableLong("equip_price", Slot(GameDatabase.EI, i));
	}

	/// <summary>Critical chance in percent: the hat ("equip_ability_0") and companions 6 and 9.</summary>
	public void CriticalPercent()
	{
		mCritical = TableFloat("equip_ability_0", equipLevel[0]) + (aFamilyDatabase.ability_idx_6_0 + aFamilyDatabase.ability_idx_9_0) * 100f;
	}

	/// <summary>Critical damage share: the armor ("equip_ability_1"), companions 6 and 9, set bonus 4.</summary>
	public void CriticalDamage()
	{
		mCriticalDmg = TableFloat("equip_ability_1", equipLevel[1]) + aFamilyDatabase.ability_idx_6_1 + aFamilyDatabase.ability_idx_9_1 + aFamilySetDatabase.LoadSetAbility(4);
	}

	/// <summary>Seconds between auto attacks, from the gloves ("equip_ability_2").</summary>
	public void AutoAttackSpeed()
	{
		mAutoAttackSpd = TableFloat("equip_ability_2", equipLevel[2]);
	}

	/// <summary>Gold of each 0.2 s tick: per mille ("equip_ability_3", the shoes) of the reinforce price.</summary>
	public void OnSecondGold()
	{
		GameManager.gm.mOneScondGold = (long)(SwordReinforcePrice(SwordLevel()) * TableFloat("equip_ability_3", equipLevel[3]) / 1000f);
	}

	/// <summary>
	/// Skill shares by the levels of "userData4" 4-7: [0] and [2] the two skills ("skill_percent"),
	/// [1] and [3] the x2 and x5 attack items ("skill_power").
	/// </summary>
	public void SkillData()
	{
		for (int i = 0; i < 4; i++)
		{
			mSkillPercent[i] = TableFloat(i % 2 == 0 ? "skill_percent" : "skill_power", Slot("userData4", 4 + i));
		}
	}

	public int Equipment_KG_EvoMaxLevel { get { return (int)Rule(RuleEvoMaxLevel); } }
	public float ItemAttackSpeedTime { get { return Rule(RuleItemSpeedTime); } }
	public float ItemAttackPowerTime { get { return Rule(RuleItemPowerTime); } }
	public float xSkl_kg_x { get { return Rule(RuleSkillX); } }
#endregion

#region companions
	/// <summary>
	/// mDef_FamilyDmg: "family_dmg" of the companion's rating times its money level times
	/// "family_power_x" of its power level, with set bonus 0; mFamilyDmg: that under the attack
	/// items; m_jry_ability_fDmg: that with jewel 3; mFamilyOpnLv: the money level.
	/// </summary>
	public void SettingFamilyDamage()
	{
		for (int i = 0; i < CompanionCount; i++)
		{
			JSONObject data = FamilyClass.GetFamilyData(i);
			long def = 0;
			int level = 0;
			if (data != null)
			{
				int rating = int.Parse(FamilyClass.FamilyInfo(i)["f_rating"].Str);
				level = int.Parse(data["f_level"].Str);
				int power = int.Parse(data["f_p_level"].Str);
				def = (long)(TableLong("family_dmg", rating) * level * TableFloat("family_power_x", power) * (1f + aFamilySetDatabase.LoadSetAbility(0)));
			}
			mDef_FamilyDmg[i] = def;
			mFamilyDmg[i] = AttackItemDamage(def);
			m_jry_ability_fDmg[i] = (long)(mFamilyDmg[i] * jewelry3 + mFamilyDmg[i]);
			mFamilyOpnLv[i] = level;
		}
	}

	/// <summary>Damage raised by the x2/x5 attack items while one is on.</summary>
	internal long AttackItemDamage(long damage)
	{
		if (GameManager.sDM.ItemAttackPowerUpX2 || GameManager.sDM.ItemAttackPowerUpX5)
		{
			return GameManager.gm.PowerSkillDamageUpX(damage, xSkl_kg_x);
		}
		return damage;
	}
#endregion

#region everlasting
	public int EverMaxLv(int i)
	{
		return int.Parse(GetTxtFileData("everlasting_max_lv")[i]);
	}

	/// <summary>Each stat: "everlasting_step" a level (mEverlastingDmg) times its level in "userData16".</summary>
	public void EverlastingData()
	{
		for (int i = 0; i < mEverlastingStat.Length; i++)
		{
			mEverlastingDmg[i] = TableFloat("everlasting_step", i);
			mEverlastingStat[i] = mEverlastingDmg[i] * Slot("userData16", i);
		}
	}

	/// <summary>The hero's health in the day dungeon, by everlasting stat 6 ("everlasting_hp").</summary>
	public long GetKhcHp()
	{
		return TableLong("everlasting_hp", Slot("userData16", 6));
	}
#endregion

#region field, monsters, treasure
	int MaxRotate { get { return (int)Rule(RuleMaxRotate); } }

	/// <summary>The rotation of the field, kept within the rotations that have hp tables.</summary>
	public int MapRotateCount()
	{
		return Mathf.Min(Slot("userData1", 0), MaxRotate - 1);
	}

	public int BossDungeonMapRotateCount(int rotate)
	{
		return Mathf.Min(rotate, MaxRotate - 1);
	}

	/// <summary>
	/// Distance in metres: 20 a map (5 maps a rotation) plus the monsters already beaten of the
	/// map's 18 ("userData2" holds those left).
	/// </summary>
	public int MapRotateMapNumberAndMeter()
	{
		int maps = Slot("userData1", 0) * 5 + Slot("userData1", 1);
		return maps * 20 + Mathf.Max(0, 18 - Db.UserDicCount("userData2"));
	}

	/// <summary>Row of "meter_point" and "meter_xReli_reward": a row each 100 m, the last for further.</summary>
	public int MeterInt()
	{
		return Mathf.Min(MapRotateMapNumberAndMeter() / 100, GetTextFieldValueLenth("meter_point") - 1);
	}

	/// <summary>Line `number` of table hp_monster_&lt;rotation&gt;_&lt;map&gt; (19 the treasure box, 20 the boss).</summary>
	public BigInteger GetMonsterHp(string table, int number)
	{
		return new BigInteger(GetTxtFileData(table)[number]);
	}

	/// <summary>Refills the monsters left on the map when none are kept though the map is not at its boss.</summary>
	public void InitFieldMonsterCount()
	{
		int number = Mathf.Max(1, Slot("userData1", 2));
		if (Db.UserDicCount("userData2") == 0 && number <= 18)
		{
			for (int i = number; i <= 18; i++)
			{
				Db.DictionarySetData("userData2", i - number, i.ToString());
			}
			DicDataPrefSave("userData2");
		}
	}

	/// <summary>The pets caught never exceed what the pet level allows.</summary>
	public void InitPocketBallCount()
	{
		PetDataReturn pet = Db.pDataReturn;
		Db.DictionarySetData("userData0", (int)ENUM_DATA_USERDATA0.mDefaltCount, Mathf.Min(pet.mDefaltCnt, pet.mPetDefaltLevel).ToString());
		Db.DictionarySetData("userData0", (int)ENUM_DATA_USERDATA0.mBossCount, Mathf.Min(pet.mPetBossCnt, pet.mPetBossLevel).ToString());
	}

	public int TreasureCnt { get { return GetTextFieldValueLenth("treasure_gold"); } }

	/// <summary>A box rating from minRating up to the best the rotation gives ("treasure_rating").</summary>
	public int TreasureRating(int rotate, int minRating)
	{
		string[] best = GetTxtFileData("treasure_rating");
		int rating = Random.Range(0, int.Parse(best[Mathf.Min(rotate, best.Length - 1)]) + 1);
		return Mathf.Max(rating, minRating);
	}

	/// <summary>Gold (times the reinforce price), potions and stones of a box rating.</summary>
	public string[] TreasureRewardValue(int rating)
	{
		string[] value = new string[3];
		value[(int)ENUM_TREASUREBOX_INDEX.ValueGold] = GetTxtFileData("treasure_gold")[rating];
		value[(int)ENUM_TREASUREBOX_INDEX.ValuePotion] = GetTxtFileData("treasure_potion")[rating];
		value[(int)ENUM_TREASUREBOX_INDEX.ValueStone] = GetTxtFileData("treasure_ston")[rating];
		return value;
	}

	// Chances out of 100 that a box is a video box: field, boss kill, sword level, timed.
	public int m_vbox { get { return (int)Rule(RuleFieldVideoBox); } }
	public int b_vbox { get { return (int)Rule(RuleBossVideoBox); } }
	public int s_vbox { get { return (int)Rule(RuleSwordVideoBox); } }

	// Floors of what failed boss fights lower (and the cap of the drop penalty).
	public float mBossfail_rBox_min { get { return Rule(RuleFailBoxMin); } }
	public float mBossfail_psDrop_min { get { return Rule(RuleFailDropMin); } }
	public float mBossfail_mlBox_min { get { return Rule(RuleFailLineBoxMin); } }

	/// <summary>{least, most} potions a monster drops at the rotation.</summary>
	public int[] MonsterKillDropPotion()
	{
		int r = MapRotateCount();
		return new int[] { int.Parse(GetTxtFileData("drop_potion_min")[r]), int.Parse(GetTxtFileData("drop_potion_max")[r]) };
	}

	/// <summary>{ancient coins} a high stone drop gives at the rotation.</summary>
	public int[] HighStonMakingDropItemCnt()
	{
		return new int[] { int.Parse(GetTxtFileData("drop_ancient")[MapRotateCount()]) };
	}
#endregion

#region relics and rebirth
	/// <summary>Making drops share added by relics 29, 30 and 31, read again at each check.</summary>
	public void Relics293031Check()
	{
		relicMakingDrop = 0f;
		for (int i = 29; i <= 31; i++)
		{
			if (Db.rDataReturn.GetRelicsBoolCheck(i))
			{
				relicMakingDrop += Db.rDataReturn.rebrithValue[i];
			}
		}
	}

	public float ReliceMakingDropCount()
	{
		return relicMakingDrop;
	}

	/// <summary>
	/// Rebirth grade of a rebirth count (-1: the player's, "userData0" 22): [0] the grade, 0 before
	/// the first rebirth, -10 past the last; [1] the count; [Th] the sword level a rebirth needs
	/// (30, then GameDatabase.RecoveryLevel); [3] unused; [4] diamonds of the grade ("juven_dia",
	/// -1 none).
	/// </summary>
	public int[] JuvenInfo(int count = -1)
	{
		if (count < 0)
		{
			count = Slot("userData0", 22);
		}
		List<int> levels = Db.RecoveryLevel;
		int[] info = new int[5];
		info[1] = count;
		if (count > levels.Count)
		{
			info[0] = -10;
			info[(int)ChracterOption.Th] = levels[levels.Count - 1];
			info[4] = -1;
		}
		else
		{
			info[0] = count;
			info[(int)ChracterOption.Th] = count == 0 ? 30 : levels[count - 1];
			info[4] = int.Parse(GetTxtFileData("juven_dia")[count]);
		}
		return info;
	}

	/// <summary>
	/// Relic points of a rebirth: "recovery_reward_point" of the sword level plus the kept boss
	/// dungeon relic points, times the distance bonus (from row 3 of "meter_xReli_reward") and the
	/// costume wallet bonus (ability 7).
	/// </summary>
	public long JuvenAllRewardRelics()
	{
		long points = TableLong("recovery_reward_point", SwordLevel()) + long.Parse(Db.DictionaryGetData("userData0", 39));
		int meters = MeterInt();
		float meterX = meters >= 3 ? TableFloat("meter_xReli_reward", meters) * 0.01f : 1f;
		return (long)(points * meterX * (1f + CostumeData.GetChoCostumeAbility(7)));
	}

	/// <summary>
	/// Deco points of a rebirth: "meter_point" of the distance (times everlasting stat 5 when it is
	/// over 1 and levelled) plus the kept boss dungeon deco points (times city ability 11), times
	/// the roulette.
	/// </summary>
	public long DecoReward()
	{
		float eve = mEverlastingStat[5] > 1 && Slot("userData16", 5) > 0 ? mEverlastingStat[5] : 1f;
		float city = CityAbility.getInstance().CityActive11();
		if (city <= 0) city = 1f;
		long points = (long)(TableLong("meter_point", MeterInt()) * eve) + (long)(BossDungeonRewardKipValue()[0] * city);
		return points * Mathf.Max(1, NetworkManager.Instance.DecoRouletteX);
	}

	/// <summary>The hero's head: one a rebirth.</summary>
	public int HeadSpriteCnt()
	{
		return Slot("userData0", 22);
	}
#endregion

#region boss dungeon
	/// <summary>{deco, relic} points kept from the boss dungeon ("userData0" 38 and 39).</summary>
	public long[] BossDungeonRewardKipValue()
	{
		return new long[] { long.Parse(Db.DictionaryGetData("userData0", 38)), long.Parse(Db.DictionaryGetData("userData0", 39)) };
	}

	public void BossDungeonSetRewardKip(int deco, int relic)
	{
		long[] kept = BossDungeonRewardKipValue();
		Db.DictionarySetData("userData0", 38, (kept[0] + deco).ToString());
		Db.DictionarySetData("userData0", 39, (kept[1] + relic).ToString());
		DicDataPrefSave("userData0");
	}
#endregion

#region day dungeon
	/// <summary>{"in_cnt", "in_max_cnt", "day0"…"day4": {"clear_level"}}, kept in "DayDungeonCurrent".</summary>
	public JSONObject DayDungeonCurrent
	{
		get
		{
			if (dayDungeonCurrent == null)
			{
				string saved = EncryptedPlayerPrefs.GetString("DayDungeonCurrent");
				dayDungeonCurrent = JSONObject.Parse(saved != string.Empty ? saved :
					"{\"in_cnt\":0,\"in_max_cnt\":0,\"day0\":{\"clear_level\":0},\"day1\":{\"clear_level\":0},\"day2\":{\"clear_level\":0},\"day3\":{\"clear_level\":0},\"day4\":{\"clear_level\":0}}");
			}
			return dayDungeonCurrent;
		}
	}

	/// <summary>{"DayDungeonItem": {"Item": [{"i_idx", "i_cnt"} an item of "hole_add_item"]}}, kept in "DayDungeonItem".</summary>
	public JSONObject DayDungeonItem
	{
		get
		{
			if (dayDungeonItem == null)
			{
				string saved = EncryptedPlayerPrefs.GetString("DayDungeonItem");
				if (saved == string.Empty)
				{
					JSONArray items = new JSONArray();
					for (int i = 0; i < GetTextFieldValueLenth("hole_add_item"); i++)
					{
						JSONObject item = new JSONObject();
						item.Add("i_idx", i);
						item.Add("i_cnt", "0");
						items.Add(item);
					}
					saved = "{\"DayDungeonItem\":{\"Item\":" + items + "}}";
				}
				dayDungeonItem = JSONObject.Parse(saved);
			}
			return dayDungeonItem;
		}
	}

	public void DayDungeonItemDrop(int item, long count)
	{
		JSONObject slot = DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[item].Obj;
		slot["i_cnt"] = (long.Parse(slot["i_cnt"].Str) + count).ToString();
		GPGServiceDataManager.DayDungeonItemClaSave();
	}

	/// <summary>An entry of the day dungeon is used.</summary>
	public void InDayDungeonDeduction()
	{
		int count = (int)DayDungeonCurrent["in_cnt"].Number - 1;
		DayDungeonCurrent["in_cnt"] = count;
		NetworkManager.Instance.DayDgInCnt = count;
		GPGServiceDataManager.DayDungeonCurrentClaSave();
	}

	/// <summary>Entry `type` of text table "dayDg_&lt;key&gt;" ("name": the dungeon's monster).</summary>
	public string DayDg_DataText(int type, string key)
	{
		return GetTxtFileData("dayDg_" + key)[type];
	}

	/// <summary>Resistance of the dungeon's monster to skills ("dayDg_resist" by level, plus "dayDg_add_resist" by type).</summary>
	public void DayDungeonMonsterAbility(int type, int level)
	{
		DayDungeonAbility[2] = TableFloat("dayDg_resist", level - 1);
		for (int i = 0; i < DayDungeonAddAbility.Length; i++)
		{
			DayDungeonAddAbility[i] = TableFloat("dayDg_add_resist", i);
		}
	}

	/// <summary>{jewel level (0-based), count} a cleared dungeon level gives.</summary>
	public int[] DayDungeonRewardJewelryCount(int level)
	{
		return new int[] { int.Parse(GetTxtFileData("dayDg_rwd_jry_lv")[level]), int.Parse(GetTxtFileData("dayDg_rwd_jry_cnt")[level]) };
	}

	/// <summary>{item (the dungeon's own, of "hole_add_item"), count} a cleared dungeon level gives.</summary>
	public string[] DayDungeonRewardItemCount(int type, int level)
	{
		return new string[] { type.ToString(), GetTxtFileData("dayDg_rwd_item_cnt")[level] };
	}
#endregion

#region jewels
	/// <summary>The sword level whose jewel slots are in use.</summary>
	public int SwordJewelryLevel()
	{
		return Db.SsSwordLvAtlasLv(SwordLevel());
	}

	// Sum over the sword's slots of the jewels of one type: "jry_ability_<type>" by jewel level.
	float JewelAbility(int swordLevel, int type)
	{
		float sum = 0f;
		JSONObject slots = NewJewelryDataBase.NowSwordSlotInfo(Db.SsSwordLvAtlasLv(swordLevel));
		if (slots == null)
		{
			return sum;
		}
		for (int k = 1; k <= 5; k++)
		{
			int jewel = int.Parse(slots["ss_slot" + k].Str);
			int level = int.Parse(slots["ss_level" + k].Str);
			if (jewel == type && level > 0)
			{
				sum += TableFloat("jry_ability_" + type, level - 1);
			}
		}
		return sum;
	}

	/// <summary>The adding jewels of the sword: 0 skill damage, 3 companion damage.</summary>
	public void SwordO_JewelryProperty(int swordLevel)
	{
		jewelry0 = JewelAbility(swordLevel, 0);
		jewelry3 = JewelAbility(swordLevel, 3);
	}

	/// <summary>The multiplying jewels of the sword: 1 attack items, 4 critical damage.</summary>
	public void SwordX_JewelryProperty(int swordLevel)
	{
		jewelry1 = JewelAbility(swordLevel, 1);
		jewelry4 = JewelAbility(swordLevel, 4);
	}

	public float Jewelry0_Ability() { return jewelry0; }
	public float Jewelry1_Ability() { return jewelry1; }
	public float Jewelry3_Ability() { return jewelry3; }
	public float Jewelry4_Ability() { return jewelry4; }

	/// <summary>Diamonds a jewel of the level costs in the shop.</summary>
	public string JewelryBuyCount(int level)
	{
		return GetTxtFileData("jry_buy_price")[level];
	}

	/// <summary>Diamonds for opening jewel hole `slot` of a sword (times the sword's "holeadd_dCnt_slot").</summary>
	public int SlotAddDiamondPrice(int slot)
	{
		return int.Parse(GetTxtFileData("jry_slot_price")[slot]);
	}
#endregion

#region costumes, quests, options, counters
	static readonly string[] costumeRating = { "costume_head_rating", "costume_amor_rating", "costume_gloves_rating", "costume_shoes_rating" };

	/// <summary>{slots, table} of costume type 1-4: slot 0 the worn one, then one a costume of the type.</summary>
	public object[] GetCostumeTypeCount(int type)
	{
		return new object[] { GetTextFieldValueLenth(costumeRating[type - 1]) + 1, "userData" + (16 + type) };
	}

	public int QuestAllCnt { get { return GetTextFieldValueLenth("quest_MaxLv"); } }

	public int GetQuestLevel(int quest)
	{
		return Slot("userData10", quest);
	}

	public long GetQuestCount(int quest)
	{
		return long.Parse(Db.DictionaryGetData("userData11", quest));
	}

	public void SetQuestCountAdd(int quest)
	{
		Db.DictionarySetData("userData11", quest, (GetQuestCount(quest) + 1).ToString());
	}

	/// <summary>Game starts, counted by quest 1.</summary>
	public int myInGameCount { get { return (int)GetQuestCount(1); } }

	public void SetOption()
	{
		Option_Sound = PlayerPrefs.GetInt("option_sound");
		Option_AutoSkill = PlayerPrefs.GetInt("option_autoskill");
		Option_AutoSkillChange = PlayerPrefs.GetInt("optuon_autoskill_change");
	}
#endregion
}
