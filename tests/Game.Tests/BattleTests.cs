using UnityEngine;
using Xunit;

// Jobs 6, 7 and 8: the pets (monsters caught in pocket balls, thrown at the front monster), the
// attack buffs bought with potions, and the two skills with their evolutions.
public class BattleTests
{
	static GameInfoValue Info { get { return GameDatabase.GetInstance().gInfoValue; } }

	static long Gold() { return FieldTests.Long(GameManager.GetAllMoney()); }

	static long FrontHp() { return FieldTests.Long(GameManager.gm.now_MonsterObjMng.enemy_hp); }

	static long Tap()
	{
		long hp = FrontHp();
		Play.Click(ButtonTag.ScreenAttack);
		return hp - FrontHp();
	}

	// Taps (hits of 232 to 348) until the kill counter reads kills.
	static void KillUpTo(int kills)
	{
		FieldTests.SwordLevel(33);
		for (int i = 0; i < 30 && Play.Data("userData0", 20) != kills.ToString(); i++)
			Play.Click(ButtonTag.ScreenAttack);
		Assert.Equal(kills.ToString(), Play.Data("userData0", 20));
	}

	[Fact]
	public void APetLevelIsBoughtForItsPriceAndTheMonstersCaughtAttackOnTheirOwn()
	{
		using (Play play = FieldTests.Field())
		{
			long gold = Gold(), price = Info.GetPetLevelUpPrice();
			Play.Click(ButtonTag.PetSizeUpgrade);
			Assert.Equal("2", Play.Data("userData0", 9));
			Assert.Equal(gold - price, Gold());

			KillUpTo(1);
			Assert.Equal(1, GameDatabase.GetInstance().pDataReturn.mDefaltCnt);
			Assert.Equal("0_1", Play.Data("userData8", 0));

			Play.Wait(1f);
			long hp = FrontHp();
			gold = Gold();
			Play.Wait(3f);
			long hits = hp - FrontHp();
			Assert.True(hits > 0);
			Assert.Equal(0, hits % GameDatabase.GetInstance().pDataReturn.mPetDefaltDmg);
			Assert.Equal(gold + hits, Gold());
		}
	}

	[Fact]
	public void PetsAreCaughtOnlyUpToThePetLevelAndALevelNeedsItsWholePrice()
	{
		using (Play play = FieldTests.Field())
		{
			long price = Info.GetPetLevelUpPrice();
			GameDatabase.GetInstance().DictionarySetData("userData0", 5, (price - 1).ToString());
			Play.Click(ButtonTag.PetSizeUpgrade);
			Assert.Equal("1", Play.Data("userData0", 9));
			Assert.Equal(price - 1, Gold());

			KillUpTo(2);
			Assert.Equal(1, GameDatabase.GetInstance().pDataReturn.mDefaltCnt);
		}
	}

	[Fact]
	public void TheX2BuffCostsTwoPotionsDoublesTapsForItsTimeAndASecondPressTurnsOnItsAutoUseWhilePotionsLast()
	{
		using (Play play = FieldTests.Field())
		{
			int potions = Info.PotionAll();
			long min = Info.GetSwordMinDmg(0), max = Info.GetSwordMaxDmg(0);
			Play.Click(ButtonTag.ItemAttackPowerX2);
			Assert.True(GameManager.sDM.ItemAttackPowerUpX2);
			Assert.Equal(potions - 2, Info.PotionAll());
			Assert.InRange(Tap(), 2 * min, 2 * max);

			Play.Click(ButtonTag.ItemAttackPowerX2);
			Assert.Equal(1, Info.AutoSkillAtPwrX2);
			Assert.Equal(potions - 2, Info.PotionAll());

			Play.Wait(Info.ItemAttackPowerTime);		// its bar ends: used again
			Assert.True(GameManager.sDM.ItemAttackPowerUpX2);
			Assert.Equal(potions - 4, Info.PotionAll());

			GameDatabase.GetInstance().DictionarySetData("userData0", 3, "1");
			Play.Wait(Info.ItemAttackPowerTime);
			Assert.False(GameManager.sDM.ItemAttackPowerUpX2);
			Assert.Equal(0, Info.AutoSkillAtPwrX2);
			Assert.InRange(Tap(), min, max);
		}
	}

	// A critical hit (mCritical, a percent chance) doubles the tap, then adds its damage share
	// (mCriticalDmg) once: 0.5 gives 2.5 to 3 times a plain tap.
	[Fact]
	public void ACriticalHitDoublesTheTapAndAddsItsDamageShareOnce()
	{
		using (Play play = FieldTests.Field())
		{
			long min = Info.GetSwordMinDmg(0), max = Info.GetSwordMaxDmg(0);
			Info.mCritical = 100f;
			Info.mCriticalDmg = 0.5f;
			Assert.InRange(Tap(), 2 * min, 3 * max);
		}
	}

	// X2 takes 2 potions, X5 5, the speed buff 1; X2 multiplies by 4 from power level 100.
	[Fact]
	public void ABuffNeedsItsPotionsAndTheX2MultipliesBy4FromPowerLevel100()
	{
		using (Play play = FieldTests.Field())
		{
			GameDatabase.GetInstance().DictionarySetData("userData0", 3, "4");
			Play.Click(ButtonTag.ItemAttackPowerX5);
			Assert.False(GameManager.sDM.ItemAttackPowerUpX5);
			Assert.Equal(4, Info.PotionAll());

			GameDatabase.GetInstance().DictionarySetData("userData4", 5, "150");
			Play.Click(ButtonTag.ItemAttackPowerX2);
			Assert.InRange(GameManager.gm.m_xInt, 4f, 5f);
			Play.Click(ButtonTag.ItemAttackSpdUp);
			Assert.True(GameManager.sDM.ItemAttackSpdUp);
			Assert.Equal(1, Info.PotionAll());
		}
	}

	// The skill's hits land from its clip's animation events (AnimationFramEvent), which the host's
	// blank animations do not have: the skill starts, its hits never come; at its cooldown's end
	// (ProgressBarKangTa, RelicsSkillActive) it is ready again.
	[Fact]
	public void TheFirstSkillOpensAtSwordLevel10AndIsReadyAgainAfterItsCooldownButItsHitsComeFromClipEvents()
	{
		using (Play play = FieldTests.Field())
		{
			GameManager gm = GameManager.gm;
			FieldTests.SwordLevel(9);
			Play.Click(ButtonTag.SkillOneClick);
			Assert.Equal(KANGTA_State.OFF, gm.K_s);

			Random.InitState(1);		// a roll of 24.9: the sword reaches level 10
			Play.Click(ButtonTag.Reinforce_InReinforce);
			while (GameManager.popupLIST.Count > 0)		// the result, and the collection's new page
				Play.Click(ButtonTag.PopUpCloseNoAction, getObject: GameManager.popupLIST[GameManager.popupLIST.Count - 1]);
			long hp = FrontHp();
			Play.Click(ButtonTag.SkillOneClick);
			Assert.Equal(KANGTA_State.ON, gm.K_s);
			Assert.Equal(float.Parse(Info.GetTxtFileData("equipSkill_delay")[int.Parse(Play.Data("userData4", 4))]), gm.timeSkillOne);
			Assert.NotEqual("", gm.label_skillOne.text);
			Assert.Equal(1, Info.GetQuestCount(15));

			Play.Wait(2f);
			Assert.Equal(hp, FrontHp());
			Play.Wait(gm.timeSkillOne);
			Assert.Equal(2, Info.GetQuestCount(15));	// used again by the auto skill (a new player's: on)
		}
	}

	// The button of an evolution panel of the equipment tab's skill page: Evolution_KangTa's slots
	// 8, 9 (evo_kangta[0], [1]), Evolution_Girgi's 10, 11 (evo_girgi[0], [1]).
	static void Evolve(string panel)
	{
		Play.Click(GameObject.Find(panel + "/upBtn"));
	}

	[Fact]
	public void ASkillEvolvesFirstFor100DiamondsThenForStonesDoubledForTheSecondSkill()
	{
		using (Play play = FieldTests.Field())
		{
			Info.PSD_Save(0, 500, 0, 0, false);
			int diamonds = Info.DiamondAll(), stones = Info.StonAll();
			Play.Click(ButtonTag.EquipTapOpen);
			Host.Show("ScrollView-equip-Panel_skill");
			Play.Wait(0.5f);
			Evolve("evo_kangta[0]");
			Evolve("evo_girgi[0]");
			Assert.Equal(new[] { "1", "1" }, new[] { Play.Data("userData4", 8), Play.Data("userData4", 10) });
			Assert.Equal(diamonds - 200, Info.DiamondAll());

			int price8 = int.Parse(Info.GetTxtFileData("equipSkill_price")[int.Parse(Play.Data("userData4", 4)) + 1]);
			int price10 = 2 * int.Parse(Info.GetTxtFileData("equipSkill_price")[int.Parse(Play.Data("userData4", 6)) + 1]);
			Evolve("evo_kangta[0]");
			Evolve("evo_girgi[0]");
			Assert.Equal(new[] { "2", "2" }, new[] { Play.Data("userData4", 8), Play.Data("userData4", 10) });
			Assert.Equal(stones - price8 - price10, Info.StonAll());

			GameDatabase.GetInstance().DictionarySetData("userData0", 4, "0");
			Evolve("evo_kangta[0]");
			Assert.Equal("2", Play.Data("userData4", 8));
		}
	}
}
