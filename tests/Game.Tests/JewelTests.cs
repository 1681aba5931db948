using System.Linq;
using UnityEngine;
using Xunit;

// Job 17, jewels: the jewel tab over NewJewelryDataBase (the stacks held per kind and level, the
// sockets of each sword level, ss_slotN -1 while shut), with its shop, combination and inventory.
public class JewelTests
{
	// A jewel button, as the start's `button <JewelryButtonTag> [jb_idx]` clicks it (Host.Button).
	static void Jewel(JewelryButtonTag tag, int idx = 0)
	{
		JewelryButtonMng b = Host.Button(tag);
		b.jb_idx = idx;
		Play.Click(b.gameObject);
	}

	// The row of a list showing that kind and level (the list's rows are made by its scroll panel).
	static void Row(MonoBehaviour list, int kind, int level)
	{
		string name = "jewelry_" + kind + "_" + level;
		Play.Click(list.GetComponentsInChildren<JewelryListInfo>().First(r => r.GetComponentsInChildren<UISprite>().Any(s => s.spriteName == name)).gameObject);
	}

	static string Count(int kind, int level) { return NewJewelryDataBase.nJewelryData[kind].Obj["s_level" + (level + 1)].Str; }

	static void Socket1(int sword, string kind, string level)
	{
		Boomlagoon.JSON.JSONObject row = NewJewelryDataBase.NowSwordSlotInfo(sword);
		Assert.Equal(new[] { kind, level }, new[] { row["ss_slot1"].Str, row["ss_level1"].Str });
	}

	// An offer of the shop (jry_buy_price by level) is bought for diamonds after its notice; the
	// jewel goes to the inventory and the server, and the offer is back after the paid refresh. A
	// socket of the sword opens for diamonds (jry_slot_price), the jewel is set into it (the main
	// view shows its effect) and taken off again.
	[Fact]
	public void AJewelIsBoughtSetIntoAnOpenedSocketAndTakenOff()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			GameInfoValue info = GameDatabase.GetInstance().gInfoValue;
			info.PSD_Save(0, 150, 1000, 0, false);
			Play.Click(ButtonTag.JewelryTapOpen);
			Jewel(JewelryButtonTag.JewelryTapPurchase);
			Row(GameManager.jryPurchaseInit, 2, 0);
			Jewel(JewelryButtonTag.JewelryPurchaseNotic);
			Play.Click(GameManager.notic_ok_button.gameObject);
			int dia = 1000 - int.Parse(info.JewelryBuyCount(0));
			Assert.Equal(dia, info.DiamondAll());
			Assert.Equal("1", Count(2, 0));
			Boomlagoon.JSON.JSONObject offer = info.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj["jewelryBuyList2"].Obj;
			Assert.Equal(-1, offer["j_idx"].Number);
			Jewel(JewelryButtonTag.JewelryStonRefresh);	// a new list for 100 stones, after its notice
			Play.Click(GameManager.notic_ok_button.gameObject);
			Assert.Equal(50, info.StonAll());
			Assert.Equal(2, offer["j_idx"].Number);

			int sword = GameManager.Jry_Sword_Init.SelectSwordNumber;
			Jewel(JewelryButtonTag.JewelryAddHoleDia);
			Play.Click(GameManager.notic_ok_button.gameObject);
			dia -= int.Parse(info.GetTxtFileData("holeadd_dCnt_slot")[sword - 1]) * info.SlotAddDiamondPrice(1);
			Assert.Equal(dia, info.DiamondAll());
			Socket1(sword, "0", "0");

			Jewel(JewelryButtonTag.JewelryTapList);
			Row(GameManager.jryInit, 2, 0);
			Jewel(JewelryButtonTag.JewelrySelect);
			Jewel(JewelryButtonTag.SwordJewelryWearing);
			Socket1(sword, "2", "1");
			Assert.True(Play.Field<ParticleAnimator[]>(GameManager.gm, "main_eff_sword_jry_list")[0].gameObject.activeSelf);
			Assert.Equal("0", Count(2, 0));
			Assert.Equal("2", Kept.Row(play, "nsword", "ss_level", sword.ToString())["ss_slot1"]);

			Jewel(JewelryButtonTag.SwordJewelryVacateSelectSlot, 0);
			Jewel(JewelryButtonTag.SwordJewelryVacate);
			Socket1(sword, "0", "0");
			Assert.Equal("1", Count(2, 0));
		}
	}

	// Three jewels of a level combine into one of the next, once a tap; two are too few. The shop
	// asks for diamonds it is not given (notice 73); widening the inventory is priced by a hidden
	// value (inven_expend).
	[Fact]
	public void ThreeJewelsCombineIntoOneOfTheNextLevelAndTheInventoryPriceIsHidden()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			NewJewelryDataBase.nJewelryData[1].Obj["s_level1"] = "7";
			NewJewelryDataBase.nJewelryData[3].Obj["s_level2"] = "2";
			Play.Click(ButtonTag.JewelryTapOpen);
			Jewel(JewelryButtonTag.JewelryTapCombination);
			Row(GameManager.jryCombInit, 1, 0);
			Jewel(JewelryButtonTag.JewelryComniNotic);
			Assert.Equal(new[] { "4", "1" }, new[] { Count(1, 0), Count(1, 1) });
			Assert.Equal("1", Kept.Row(play, "nsword", "s_idx", "1")["s_level2"]);
			Row(GameManager.jryCombInit, 3, 1);
			Jewel(JewelryButtonTag.JewelryComniNotic);
			Assert.Equal(new[] { "2", "0" }, new[] { Count(3, 1), Count(3, 2) });

			Jewel(JewelryButtonTag.JewelryTapPurchase);
			Row(GameManager.jryPurchaseInit, 0, 0);
			Jewel(JewelryButtonTag.JewelryPurchaseNotic);
			Assert.True(GameManager.OBJ_Notic.activeSelf);
			Assert.Equal(ButtonTag.DiamondBuyTapMove, GameManager.notic_ok_button.bt);

			string thrown = null;
			Application.logMessageReceived += (m, s, t) => { if (t == LogType.Exception) thrown = s; };
			Jewel(JewelryButtonTag.JewelryTapInvenExpend);
			Assert.Contains("JewelryButtonMng.OnClick", thrown);
		}
	}
}
