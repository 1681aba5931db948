using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Job 9, crafting: the aura recipes (userData12 records "owned,designs,materials…"), the design
// shop, the high-grade stones, the auras equipped in the slots and triggered on the field.
public class CraftingTests
{
	static GameDatabase Stocked(int designs, int materials)
	{
		GameDatabase db = GameDatabase.GetInstance();
		db.DictionarySetData("userData12", 0, "0," + designs + ",0,0,0,0,");
		for (int m = 0; m < 4; m++)
			db.DictionarySetData("userData13", m, materials.ToString());
		db.MakingCountRefresh();
		db.gInfoValue.PSD_Save(0, 1000, 0, 0, false);
		db.DictionarySetData("userData0", 5, "10000000");
		return db;
	}

	// mk_0: one design and 5 of each material; mk_price_ston 10 stones, mk_price 100000 gold; mk_percent 60.
	[Fact]
	public void CraftingSpendsTheCostsWinOrLoseAndKeepsTheAurasMade()
	{
		using (Play play = Play.NewPlayer())
		{
			GameDatabase db = Stocked(20, 100);
			Play.Click(ButtonTag.MakingTap);
			Play.Click(ButtonTag.MakingInfo_Choice, 0);	// the recipe: its materials checked, its button armed
			HashSet<bool> outcomes = new HashSet<bool>();
			int crafts = 0, made = 0;
			while (outcomes.Count < 2 && crafts < 20)
			{
				int count = int.Parse(Play.Data("userData0", 23));
				Play.Click(Play.Field<ButtonMng>(GameManager.making_popup.m_init.making_sm, "MakingButton").gameObject);
				crafts++;
				bool won = int.Parse(Play.Data("userData0", 23)) == count + 1;
				made += won ? 1 : 0;
				outcomes.Add(won);
			}
			Assert.Equal(2, outcomes.Count);
			string left = (100 - 5 * crafts).ToString();
			Assert.Equal(made + "," + (20 - crafts) + "," + left + "," + left + "," + left + "," + left + ",", Play.Data("userData12", 0));
			Assert.Equal(left, Play.Data("userData13", 3));
			Assert.Equal(1000 - 10 * crafts, db.gInfoValue.StonAll());
			Assert.Equal((10000000 - 100000 * crafts).ToString(), Play.Data("userData0", 5));
			Assert.True(GameManager.popup_MakingResult.activeSelf);
			Assert.Equal(Play.Data("userData12", 0), Kept.Row(play, "aurora", "a_idx", "0")["a_value"]);
			Assert.Equal(left, Kept.Row(play, "item", "i_idx", "3")["i_num"]);
		}
	}

	// A craft with no design is refused before any cost, and a recipe short of a material is not
	// armed; a high-grade stone row (mk_ston_mate2: 1500 stones give 100, mk_ston_mate1: one
	// ancient coin) arms its button only with the stones and the coins.
	[Fact]
	public void CraftsAreRefusedWithoutADesignOrMaterialsAndHighStonesWithoutTheCoins()
	{
		using (Play play = Play.NewPlayer())
		{
			GameDatabase db = Stocked(0, 100);
			string record = Play.Data("userData12", 0);
			Play.Click(ButtonTag.MakingTap);
			Play.Click(ButtonTag.Making_Start, 0);
			Assert.Equal(record, Play.Data("userData12", 0));
			Assert.Equal(1000, db.gInfoValue.StonAll());
			db.DictionarySetData("userData12", 0, "0,1,4,4,4,4,");	// a design, materials short by one
			Play.Click(ButtonTag.MakingInfo_Choice, 0);
			Assert.Equal(ButtonTag.None, Play.Field<ButtonMng>(GameManager.making_popup.m_init.making_sm, "MakingButton").bt);

			db.gInfoValue.PSD_Save(0, 500, 0, 0, false);
			Play.Click(ButtonTag.MakingListPanel, 3);
			ButtonMng make = Play.Field<ButtonMng>(Play.Field<List<MakingHihgStonInfo>>(GameManager.making_popup.mhs_init, "mk_pref")[0], "b_Mng");
			Assert.Equal(ButtonTag.None, make.bt);
			Play.Click(make.gameObject);
			Assert.Equal(new[] { "1500", "0", "0" }, new[] { Play.Data("userData0", 4), Play.Data("userData0", 26), Play.Data("userData0", 36) });
			db.DictionarySetData("userData0", 36, "1");
			Play.ClosePopups();
			Play.Click(ButtonTag.TapCloseButton, getObject: GameManager.making_list);
			Play.Click(ButtonTag.MakingTap);	// the rows drawn again for the coin
			Play.Click(make.gameObject);
			Assert.Equal(new[] { "0", "100", "0" }, new[] { Play.Data("userData0", 4), Play.Data("userData0", 26), Play.Data("userData0", 36) });
			Assert.Equal("x100", Play.Field<UILabel>(GameManager.making_popup.mhs_init, "HighSton_AllCnt").text);
		}
	}

	// The shop tab's design list (GameManager.mkshopInit): a row asks first; its OK pays the
	// potions, adds the design (mk_design_getcnt), plays the row's buy animation and redraws the
	// rows for the potions left (mk_design_buycnt: 50, 100, ...).
	[Fact]
	public void BuyingADesignPaysPotionsAddsTheDesignAndRefreshesTheShop()
	{
		using (Play play = Play.NewPlayer())
		{
			GameDatabase db = Stocked(0, 0);
			db.gInfoValue.PSD_Save(100, 0, 0, 0, false);
			Play.Click(ButtonTag.ADSVideoTapOpen);
			MakingShopInfo row = GameManager.mkshopInit.tempMkDesignMsi[0];
			Play.Click(Play.Field<ButtonMng>(row, "bm").gameObject);
			Assert.True(GameManager.OBJ_Notic.activeSelf);
			Play.Click(GameManager.notic_ok_button.gameObject);
			Assert.Equal(50, db.gInfoValue.PotionAll());
			Assert.Equal("0,1,0,0,0,0,", Play.Data("userData12", 0));
			Assert.True(row.ani_buy.IsPlaying("lvup_eff_list"));
			Assert.Equal(ButtonTag.None, Play.Field<ButtonMng>(GameManager.mkshopInit.tempMkDesignMsi[1], "bm").bt);
		}
	}

	// An owned aura, chosen from its cell, goes in the first empty slot; on the field the slot's
	// chance (mk_atvPerc, rolled each second) starts it: ten poison hits on the front monster,
	// then it ends.
	[Fact]
	public void AnEquippedAuraTriggersOnTheFieldPoisonsTenTimesAndEnds()
	{
		using (Play play = Play.NewPlayer())
		{
			GameDatabase.GetInstance().DictionarySetData("userData12", 0, "1,0,0,0,0,0,");
			Play.Click(ButtonTag.MakingTap);
			Play.Click(ButtonTag.MakingListPanel, 2);
			MakingSelectInit panel = GameManager.making_popup.ms_init;
			Play.Click(Play.Field<List<GameObject>>(panel, "ms_obj")[0]);
			Play.Click(Play.Field<ButtonMng>(panel, "btn_Select").gameObject);
			Assert.Equal(1, EncryptedPlayerPrefs.GetInt("OoraSlot0"));
			Play.Click(ButtonTag.TapCloseButton, getObject: GameManager.making_list);
			Play.ClosePopups();

			MakingInData auras = GameManager.gm.making_InDt;
			for (int t = 0; t < 120 && auras.op.oora_on.Count == 0; t++)
				Play.Wait(1f);
			OoraPropertyApply aura = Assert.Single(auras.op.oora_on);
			Assert.Same(auras.op.oora_ppty_apply[0], aura);
			MonsterObjectMng monster = GameManager.gm.now_MonsterObjMng;
			ScottGarland.BigInteger hp = monster.enemy_hp;
			for (int t = 0; t < 24 && auras.op.oora_on.Count > 0; t++)
				Play.Wait(0.5f);
			Assert.Empty(auras.op.oora_on);
			Assert.False(aura.gameObject.activeSelf);
			Assert.Equal(hp - AttackDps.DpsAuroraDamage() * 10, monster.enemy_hp);
		}
	}

	// When one of several auras showing ends, the rest are laid out again in order of their number.
	[Fact]
	public void AurasLeftShowingAreLaidOutInOrderOfTheirNumber()
	{
		using (Play play = Play.NewPlayer())
		{
			OoraPercent op = GameManager.gm.making_InDt.op;
			foreach (int n in new[] { 3, 2, 0 })
			{
				op.oora_ppty_apply[n].onNum = n;
				op.oora_on.Add(op.oora_ppty_apply[n]);
			}
			GameManager.gm.making_InDt.OoraOffActive(3);
			Assert.Equal(new[] { op.oora_ppty_apply[0], op.oora_ppty_apply[2] }, op.oora_on);
			Assert.Equal(op.oora_on_position[1], op.oora_ppty_apply[2].transform.localPosition);
		}
	}
}
