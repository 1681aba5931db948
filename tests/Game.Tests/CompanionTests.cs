using System.Collections.Generic;
using System.Linq;
using Boomlagoon.JSON;
using ScottGarland;
using UnityEngine;
using Xunit;

// Job 16, companions: the equipment tab's companion page (EquipmentTap_aFamilyInit) over the
// server's family rows (FamilyClass.json_sv_data_family: f_idx, f_level bought with gold,
// f_p_level, f_count, f_use the field slot).
public class CompanionTests
{
	static string thrown;

	static void CompanionPage(Play play, bool owned)
	{
		Play.ClosePopups();
		if (owned)
		{
			Kept.Table(play, "family").Add(new Dictionary<string, string> { ["f_idx"] = "0", ["f_level"] = "1", ["f_p_level"] = "1", ["f_count"] = "1", ["f_use"] = "0" });
			NetworkManager.Instance.aFamilyListSender();
		}
		Play.Click(ButtonTag.EquipTapOpen);
		Host.Show("ScrollView-equip-Panel_afamily");
		thrown = null;
		Application.logMessageReceived += (m, s, t) => { if (t == LogType.Exception) thrown = s; };
	}

	static JSONObject Companion() { return FamilyClass.json_sv_data_family[0].Obj; }

	// A button of the companion's own row in the page's list, pressed.
	static void ClickRow(string button)
	{
		EquipmentTap_aFamilyInfo row = GameManager.equipInit_family.GetComponentsInChildren<EquipmentTap_aFamilyInfo>().First(r => r.f_pos == 0);
		Play.Click(Play.Field<ButtonMng>(row, button).gameObject);
	}

	// A paid draw needs 1000 potions, 100 stones and a diamond (else a notice); the companion drawn
	// is sent capped at the top power level, a hidden value, and the draw stops there unpaid.
	[Fact]
	public void ADrawNeedsItsPriceAndStopsAtTheHiddenTopPowerLevel()
	{
		using (Play play = Play.NewPlayer())
		{
			CompanionPage(play, false);
			GameInfoValue info = GameDatabase.GetInstance().gInfoValue;
			info.PSD_Save(999, 100, 1, 0, false);
			Play.Click(ButtonTag.Raffle1, etcString: "cash");
			Assert.True(GameManager.OBJ_Notic.activeSelf);
			Assert.Null(thrown);

			info.PSD_Save(1, 0, 0, 0, false);
			Play.Click(ButtonTag.Raffle1, etcString: "cash");
			Play.Wait(1f);
			Assert.Contains("NetworkManager.aFamilyInsertSender", thrown);
			Assert.Equal(new[] { 1000, 100, 1 }, new[] { info.PotionAll(), info.StonAll(), info.DiamondAll() });
			Assert.Empty(Kept.Rows(play, "family"));
		}
	}

	// A level costs mUpPrice of the level left; levelling all spends the gold level by level, and
	// the row's level-up then does nothing with less gold than its price; the detail shows the
	// level. Putting it on the field stops where it is sent: the top power level is a hidden value.
	[Fact]
	public void AnOwnedCompanionIsLevelledForGoldAndItsDeploymentStopsAtAHiddenValue()
	{
		using (Play play = Play.NewPlayer())
		{
			CompanionPage(play, true);
			GameDatabase.GetInstance().DictionarySetData("userData0", 5, "1000");
			ClickRow("b_levelup");
			Assert.Equal(new[] { "2", "900" }, new[] { Companion()["f_level"].Str, Play.Data("userData0", 5) });
			Assert.Equal(2, EncryptedPlayerPrefs.GetInt("aFamily_money_lv0"));

			Play.Click(ButtonTag.FamilyAllUp);
			BigInteger left = new BigInteger(900);
			int level = 2;
			for (; left >= FamilyClass.mUpPrice(level); level++)
				left -= FamilyClass.mUpPrice(level);
			Assert.Equal(new[] { level.ToString(), left.ToString() }, new[] { Companion()["f_level"].Str, Play.Data("userData0", 5) });
			ClickRow("b_levelup");
			Assert.Equal(new[] { level.ToString(), left.ToString() }, new[] { Companion()["f_level"].Str, Play.Data("userData0", 5) });

			ClickRow("b_detail");
			Assert.Contains("Lv" + level, GameManager.popupLIST.Last().GetComponentsInChildren<UILabel>().Select(l => l.text));

			ClickRow("b_field");
			Assert.Equal("1", Companion()["f_use"].Str);
			Assert.Contains("NetworkManager.aFamilyUpdateSender", thrown);
			Assert.Equal("0", Kept.Row(play, "family", "f_idx", "0")["f_use"]);
		}
	}
}
