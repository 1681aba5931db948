/*
 * Tests the sword's reinforcement and the touch-damage purchase by clicking the game's buttons and
 * reading back the saved slots and gold. Each test starts from FieldTests.Field(), and the helpers
 * below seed, click and inspect the upgrade result popup. Reinforce seeds Random and then clicks,
 * so the seed picks whether the roll succeeds or fails. The gold checks then show which price was
 * paid, or that nothing was paid.
 */
using UnityEngine;
using Xunit;

// Jobs 4 and 5: reinforcing the sword (its price in gold, its chance, the potion that keeps a
// failure from costing a level) and buying touch damage. A roll is made certain by seeding the
// engine's Random just before the click: the next roll is 72.6 of 100 after InitState(0), 24.9
// after InitState(1).
public class ReinforceTests
{
	static GameInfoValue Info { get { return GameDatabase.GetInstance().gInfoValue; } }

	/// <summary>
	/// Gold as the game reports it, converted to long so it can be compared and subtracted.
	/// </summary>
	static long Gold() { return FieldTests.Long(GameManager.GetAllMoney()); }

	/// <summary>
	/// Gold is kept in userData0 slot 5, so writing it there sets exactly what a later click can
	/// spend.
	/// </summary>
	static void SetGold(long gold) { GameDatabase.GetInstance().DictionarySetData("userData0", 5, gold.ToString()); }

	/// <summary>
	/// Any Random call between the seed and the click would change the roll, so nothing else runs
	/// in between.
	/// </summary>
	static void Reinforce(int seed)
	{
		Random.InitState(seed);
		Play.Click(ButtonTag.Reinforce_InReinforce);
	}

	static bool ResultShown()
	{
		// Unity names an instantiated prefab with a "(Clone)" suffix, so the name finds the result
		// popup among the others in popupLIST.
		return GameManager.popupLIST.Exists(p => p.name == "tap_sword_upgrade_result(Clone)");
	}

	static void CloseResult()
	{
		// Closes this popup by name, not the topmost one, so later popups are left as they are.
		Play.Click(ButtonTag.PopUpCloseNoAction, getObject: GameManager.popupLIST.Find(p => p.name == "tap_sword_upgrade_result(Clone)"));
	}

	[Fact]
	public void AReinforcementPaysItsPriceAndASuccessRaisesTheSword()
	{
		using (Play play = FieldTests.Field())
		{
			long gold = Gold(), price = Info.SwordReinforcePrice(1);
			Reinforce(1);		// 24.9 under level 1's 93.58
			Assert.Equal("2", Play.Data("userData0", 0));
			Assert.Equal(gold - price, Gold());
			Assert.True(ResultShown());
		}
	}

	[Fact]
	public void AFailureCostsALevelUnlessAPotionIsUsedAStoneIsSpentTooAndNoRollStartsWithoutMoreGoldThanThePrice()
	{
		using (Play play = FieldTests.Field())
		{
			FieldTests.SwordLevel(40);		// a chance of 51.9
			long gold = Gold();
			// Seed 0 rolls 72.6, which is above 51.9, so the roll fails: without a potion the
			// sword drops from 40 to 39 and level 40's price is paid.
			Reinforce(0);
			Assert.Equal("39", Play.Data("userData0", 0));
			Assert.Equal(gold - Info.SwordReinforcePrice(40), Gold());
			CloseResult();

			Play.Click(ButtonTag.SwordPotionPlusPercentCheck);
			Play.Click(ButtonTag.SwordStonePlusPercentCheck);
			Assert.True(GameManager.sDM.PotionOnOff);
			Assert.True(GameManager.sDM.StoneOnOff);
			int potions = Info.PotionAll(), used = Info.SwordReinforcePotionSton()[0];
			int stones = Info.StonAll(), spent = Info.SwordReinforcePotionSton()[1];
			// One gold more than the price lets the roll start, and exactly 1 gold should be left
			// afterwards.
			SetGold(Info.SwordReinforcePrice(39) + 1);
			// Seed 0 fails again, but the potion keeps the level at 39 while the potion and the
			// stone are spent.
			Reinforce(0);
			Assert.Equal("39", Play.Data("userData0", 0));
			Assert.Equal(potions - used, Info.PotionAll());
			Assert.Equal(stones - spent, Info.StonAll());
			Assert.Equal(1, Gold());
			CloseResult();

			// Gold equal to the price is not enough, so seed 1's success never happens: no roll,
			// no charge and no result popup.
			SetGold(Info.SwordReinforcePrice(39));
			Reinforce(1);
			Assert.Equal("39", Play.Data("userData0", 0));
			Assert.Equal(Info.SwordReinforcePrice(39), Gold());
			Assert.False(ResultShown());
		}
	}

	[Fact]
	public void FromLevel80WithoutAPotionTheGameWarnsAndRollsOnlyWhenTheWarningIsConfirmed()
	{
		using (Play play = FieldTests.Field())
		{
			FieldTests.SwordLevel(80);
			long price = Info.SwordReinforcePrice(80);
			SetGold(price * 2);
			// The warning holds the roll back, so the gold is still twice the price.
			Reinforce(1);
			Assert.True(GameManager.OBJ_Notic.activeSelf);
			Assert.Equal(ButtonTag.MainReinforceWaringGoGo, GameManager.notic_ok_button.bt);
			Assert.Equal(price * 2, Gold());

			// The roll happens on the confirm click. Seed 0 fails there, so 80 drops to 79 and one
			// price is taken from twice the price.
			Random.InitState(0);
			Play.Click(GameManager.notic_ok_button.gameObject);
			Assert.Equal("79", Play.Data("userData0", 0));
			Assert.Equal(price, Gold());
		}
	}

	[Fact]
	public void TouchDamageIsBoughtForItsPriceAndAddsToEveryTap()
	{
		using (Play play = FieldTests.Field())
		{
			long gold = Gold();
			Play.Click(ButtonTag.DamagePlusUpgrade);
			Assert.Equal("1", Play.Data("userData0", 2));
			Assert.Equal(gold - long.Parse(Info.GetTxtFileData("damage_plus_price")[0]), Gold());
			long plus = long.Parse(Info.GetTxtFileData("damage_plus")[1]);
			Assert.Equal(plus, Info.mDamagePoint);

			MonsterObjectMng front = GameManager.gm.now_MonsterObjMng;
			long hp = FieldTests.Long(front.enemy_hp);
			Play.Click(ButtonTag.ScreenAttack);
			Assert.InRange(hp - FieldTests.Long(front.enemy_hp), Info.GetSwordMinDmg(0) + plus, Info.GetSwordMaxDmg(0) + plus);
		}
	}

	// The touch-damage level goes no higher than the sword's level, and needs its whole price.
	[Fact]
	public void TouchDamageStopsAtTheSwordLevelAndNeedsItsWholePrice()
	{
		using (Play play = FieldTests.Field())
		{
			Play.Click(ButtonTag.DamagePlusUpgrade);
			long gold = Gold();
			// The second purchase is refused at the sword's current level, and no gold is taken.
			Play.Click(ButtonTag.DamagePlusUpgrade);
			Assert.Equal("1", Play.Data("userData0", 2));
			Assert.Equal(gold, Gold());

			FieldTests.SwordLevel(5);
			long price = long.Parse(Info.GetTxtFileData("damage_plus_price")[1]);
			SetGold(price - 1);
			Play.Click(ButtonTag.DamagePlusUpgrade);
			Assert.Equal("1", Play.Data("userData0", 2));
			// The exact price is enough and leaves 0 gold.
			SetGold(price);
			Play.Click(ButtonTag.DamagePlusUpgrade);
			Assert.Equal("2", Play.Data("userData0", 2));
			Assert.Equal(0, Gold());
		}
	}
}
