using System.Linq;
using ScottGarland;
using Xunit;

// The rules the jobs rest on (gInfoValue, rDataReturn, pDataReturn), against their tables.
public class RulesTests
{
	static string[] Table(string name) { return DataTests.Table(name); }
	static float F(string name, int line) { return float.Parse(Table(name)[line]); }

	static GameDatabase Player(params (int slot, string value)[] data0)
	{
		Fresh.Launch();
		GameDatabase db = GameDatabase.GetInstance();
		foreach ((int slot, string value) in data0)
			db.DictionarySetData("userData0", slot, value);
		return db;
	}

	[Fact]
	public void ReinforcementCostsTheLinesOfItsLevel()
	{
		GameInfoValue info = Player((0, "150")).gInfoValue;
		Assert.Equal(long.Parse(Table("sword_price")[150]), info.SwordReinforcePrice(150));
		Assert.Equal(new[] { int.Parse(Table("sword_potion")[150]), int.Parse(Table("sword_ston")[150]), int.Parse(Table("sword_hston")[150]) },
			info.SwordReinforcePotionSton());
	}

	[Fact]
	public void ReinforcementChanceIsTheLevelsPlusTheStoneAndTheGatheredBonusAtMost100()
	{
		GameDatabase db = Player((0, "150"));
		GameInfoValue info = db.gInfoValue;
		Assert.Equal(F("sword_percent", 150), info.SwordReinforcePercent());

		GameManager.sDM.High1StonOff = true;
		EncryptedPlayerPrefs.SetFloat("userData21_expend_value2", 1.5f);
		Assert.Equal(F("sword_percent", 150) + F("sword_ston_percent", 1) + 1.5f, info.SwordReinforcePercent(), 3);

		GameManager.sDM.StoneOnOff = true;
		db.DictionarySetData("userData0", 0, "0");
		Assert.True(F("sword_percent", 0) + F("sword_ston_percent", 0) > 100f);
		Assert.Equal(100f, info.SwordReinforcePercent());
	}

	// The field's HP table is hp_monster_<rotation>_<map>, the rotation held within those the tables cover.
	[Fact]
	public void MonsterHpIsReadFromTheTableOfItsRotationAndMap()
	{
		GameDatabase db = Player();
		GameInfoValue info = db.gInfoValue;
		db.DictionarySetData("userData1", 0, "2");
		Assert.Equal(2, info.MapRotateCount());
		Assert.Equal(new BigInteger(Table("hp_monster_2_3")[7]), info.GetMonsterHp("hp_monster_2_3", 7));

		db.DictionarySetData("userData1", 0, "1000");
		int last = int.Parse(Table("game_rule")[0]) - 1;
		Assert.Equal(last, info.MapRotateCount());
		Assert.Equal(new BigInteger(Table("hp_monster_" + last + "_4")[20]), info.GetMonsterHp("hp_monster_" + last + "_4", 20));
	}

	// Potions, stones, diamonds, high stones: slots 3, 4, 44, 26 of userData0. A spend shows the
	// counts it lowered on the game's labels, so it is made in the game.
	[Fact]
	public void ItemsSavedAndSpentAreKeptAndSpendingMoreGoesBelowZero()
	{
		GameInfoValue info;
		using (Play.NewPlayer())
		{
			info = GameDatabase.GetInstance().gInfoValue;
			foreach (int slot in new[] { 3, 4, 44, 26 })
				GameDatabase.GetInstance().DictionarySetData("userData0", slot, "0");
			info.PSD_Save(10, 20, 30, 40, false);
			info.PSD_Counsume(1, 2, 3, 4);
			Assert.Equal(new[] { 9, 18, 27, 36 }, new[] { info.PotionAll(), info.StonAll(), info.DiamondAll(), info.HighStonAll() });
			info.PSD_Counsume(0, 0, 30, 0);
			Assert.Equal(-3, info.DiamondAll());
		}

		Fresh.Relaunch();
		info = GameDatabase.GetInstance().gInfoValue;
		Assert.Equal(new[] { 9, 18, -3, 36 }, new[] { info.PotionAll(), info.StonAll(), info.DiamondAll(), info.HighStonAll() });
	}

	// Expend items 1 and 2 also come free from the city (userData21 slots 4 and 5), used when none is bought.
	[Fact]
	public void ConsumablesUseTheBoughtOnesBeforeTheFreeOnes()
	{
		GameDatabase db = Player();
		GameInfoValue info = db.gInfoValue;
		info.CounsumeItemPlus(1, 1);
		db.DictionarySetData("userData21", 4, "2");
		info.CounsumeItemMinus(1);
		Assert.Equal(new[] { "0", "2" }, new[] { db.DictionaryGetData("userData21", 1), db.DictionaryGetData("userData21", 4) });
		info.CounsumeItemMinus(1);
		Assert.Equal(new[] { "0", "1" }, new[] { db.DictionaryGetData("userData21", 1), db.DictionaryGetData("userData21", 4) });
		info.CounsumeItemMinus(0);
		Assert.Equal(0, info.CounsumItemCount(0));
	}

	// Relic levels are userData3; a relic's value is its level times its line of relic_value.
	[Fact]
	public void RelicsOwnedAndTheirValuesFollowTheirLevels()
	{
		GameDatabase db = Player();
		db.DictionarySetData("userData3", 5, "3");
		db.DictionarySetData("userData3", 16, "2");
		RelicsDataReturn relics = db.rDataReturn;
		relics.RelicsIn();
		Assert.True(relics.GetRelicsBoolCheck(5));
		Assert.False(relics.GetRelicsBoolCheck(4));
		Assert.Equal(3, relics.mRelicsLevel[5]);
		Assert.Equal(2, relics.mRelicsProssAllCount);
		Assert.Equal(3 * F("relic_value", 5), relics.rebrithValue[5], 4);
		Assert.Equal(0f, relics.rebrithValue[4]);
		Assert.Equal(2 * F("relic_value", 16), relics.RebirthMakingPlusPercent(0), 4);
		Assert.Equal(0f, relics.RebirthMakingPlusPercent(1));
	}

	// Levels 10, 14 and 17 are bought with diamonds (Relice.ReliceLevelUpType): they give no points back.
	[Fact]
	public void SoldRelicGivesBackAShareOfThePointsItsLevelsCost()
	{
		RelicsDataReturn relics = Player().rDataReturn;
		long points = Table("rebirth_up_point").Take(15).Select(long.Parse).Sum() - long.Parse(Table("rebirth_up_point")[10]) - long.Parse(Table("rebirth_up_point")[14]);
		Assert.Equal((long)(points * F("game_rule", 15)), relics.RebirthRefound(15));
	}

	// A throw hits for pet_dmg percent (by pet level) of the sword's damage for each pet caught,
	// a boss pet's game_rule[14] times one pet's; throws a second: game_rule[12] + [13] a level.
	[Fact]
	public void PetDamageFollowsTheSwordThePetLevelAndThePetsCaught()
	{
		PetDataReturn pets = Player((0, "200"), (9, "50"), (7, "4"), (8, "2")).pDataReturn;
		pets.SettingPetDamage();
		long perPet = (long)(long.Parse(Table("sword_max_dmg")[200]) * F("pet_dmg", 50) / 100f);
		Assert.True(perPet > 0);
		Assert.Equal(perPet * 4, pets.mPetDefaltDmg);
		Assert.Equal((long)(perPet * F("game_rule", 14)) * 2, pets.mPetBossDmg);
		Assert.Equal(F("game_rule", 12) + F("game_rule", 13) * 50, pets.pocketAttackSpd, 4);
	}

	[Fact]
	public void PetsCaughtNeverExceedWhatTheLevelAllows()
	{
		GameDatabase db = Player((9, "5"), (10, "0"), (7, "8"), (8, "1"));
		db.gInfoValue.InitPocketBallCount();
		Assert.Equal(5, db.pDataReturn.mDefaltCnt);
		Assert.Equal(0, db.pDataReturn.mPetBossCnt);
	}
}
