using System.Linq;
using UnityEngine;
using Xunit;

// Job 12, rebirth: the rebirth (RecoveryConfirmPopUp, then Juvenescence through the rank and the
// server), its roulette, and the relics (userData3 levels) drawn, levelled and sold for the relic
// points (userData0 1).
public class RebirthTests
{
	static string[] Table(string name) { return GameDatabase.GetInstance().gInfoValue.GetTxtFileData(name); }

	// The first rebirth needs sword level 30 - 10 (JuvenInfo); it pays JuvenAllRewardRelics and the
	// grade's diamonds (juven_dia), counts one more rebirth, and the sword starts again at 1.
	[Fact]
	public void ARebirthPaysRelicPointsAndDiamondsAndStartsTheSwordAgain()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			GameDatabase db = GameDatabase.GetInstance();
			db.DictionarySetData("userData0", 0, "15");
			Play.Click(ButtonTag.RecoveryConfirmPopUp);
			Assert.Empty(GameManager.popupLIST);

			db.DictionarySetData("userData0", 0, "40");
			long relics = db.gInfoValue.JuvenAllRewardRelics();
			int diamonds = db.gInfoValue.DiamondAll();
			Play.Click(ButtonTag.RecoveryConfirmPopUp);
			Assert.Equal("popup_Recovery_confirm(Clone)", Assert.Single(GameManager.popupLIST).name);
			Play.Click(ButtonTag.Juvenescence);
			Play.Wait(3f);
			Assert.Equal(new[] { relics.ToString(), "1", "1" }, new[] { Play.Data("userData0", 1), Play.Data("userData0", 22), Play.Data("userData0", 0) });
			Assert.Equal(diamonds + int.Parse(Table("juven_dia")[1]), db.gInfoValue.DiamondAll());
			Assert.Equal("1", ToDayQuestClass.MyDayQuestState()[0].Obj["q_value"].Str);
			Assert.Equal("1", Kept.Player(play).Member["data22"]);
		}
	}

	// A relic is drawn for rebirth_all_cnt[relics owned] points, levelled from its row for
	// rebirth_up_point[level], and sold: the points its levels cost come back (RebirthRefound) for
	// the stones the row shows. Too few points draw nothing.
	[Fact]
	public void RelicsAreDrawnForPointsLevelledAndSoldForStones()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			GameDatabase db = GameDatabase.GetInstance();
			db.DictionarySetData("userData0", 1, "99");
			db.gInfoValue.PSD_Save(0, 1000, 0, 0, false);
			Play.Click(ButtonTag.EquipTapOpen);
			Host.Show("ScrollView-equip-Panel_relic");
			Play.Click(ButtonTag.RebirthRandomExtract);
			Assert.Equal("99", Play.Data("userData0", 1));
			Assert.All(Enumerable.Range(0, 40), i => Assert.Equal("0", Play.Data("userData3", i)));

			db.DictionarySetData("userData0", 1, "1000");
			Play.Click(ButtonTag.RebirthRandomExtract);
			int relic = Enumerable.Range(0, 40).Single(i => Play.Data("userData3", i) != "0");
			Assert.Equal("1", Play.Data("userData3", relic));
			long points = 1000 - long.Parse(Table("rebirth_all_cnt")[0]);
			Assert.Equal(points.ToString(), Play.Data("userData0", 1));

			Play.Click(Button(relic, RebirthButtonTag.RebirthLevelUp));
			points -= long.Parse(Table("rebirth_up_point")[1]);
			Assert.Equal(new[] { "2", points.ToString() }, new[] { Play.Data("userData3", relic), Play.Data("userData0", 1) });
			Assert.Equal("2", Kept.Row(play, "relic", "r_idx", relic.ToString())["r_level"]);

			Play.Click(Button(relic, RebirthButtonTag.RebirthSell));
			Play.Click(ButtonTag.ReliceSellSuccess);
			Assert.Equal(new[] { "0", (points + db.rDataReturn.RebirthRefound(2)).ToString() }, new[] { Play.Data("userData3", relic), Play.Data("userData0", 1) });
			Assert.Equal(1000 - int.Parse(Table("rebirth_sell_ston")[1]) - int.Parse(Table("rebirth_cnt_sell_ston")[1]), db.gInfoValue.StonAll());
			Assert.Equal("0", Kept.Row(play, "relic", "r_idx", relic.ToString())["r_level"]);
		}
	}

	static GameObject Button(int relic, RebirthButtonTag tag)
	{
		return GameManager.equipInit_relic.GetComponentsInChildren<RebirthInfoButton>().First(b => b.idxxx == relic && b.rebirthB == tag).gameObject;
	}

	// The roulette's price is a hidden value (roulette_price, read through DecodeString, not shipped):
	// the roulette opens and stops where it reads it; a spin takes nothing.
	[Fact]
	public void TheRouletteStopsAtItsHiddenPrice()
	{
		using (Play play = Play.NewPlayer())
		{
			string thrown = null;
			Application.logMessageReceived += (m, s, t) => { if (t == LogType.Exception) thrown = m + s; };
			Play.Click(ButtonTag.JuvenRoulette);
			Assert.True(GameManager.Tap_Roulette.activeSelf);
			Assert.Contains("Roulette.RouletteInfo", thrown);
			int diamonds = GameDatabase.GetInstance().gInfoValue.DiamondAll();
			thrown = null;
			Play.Click(ButtonTag.JuvenRouletteStartNoti);
			Assert.Contains("IndexOutOfRange", thrown);
			Assert.Equal(diamonds, GameDatabase.GetInstance().gInfoValue.DiamondAll());
		}
	}
}
