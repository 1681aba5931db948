using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 15, costumes: the costume tab (CostumeTapInfo), the pieces of each type owned in userData17-20
// (key 0 the piece worn), the server's costume rows (c_type, c_idx, c_use). The prices of the
// pieces are hidden values (costume_buy_ston/diamond/potion, read through DecodeString).
public class CostumeTests
{
	// The tab's own list cell and buttons (CostumeTapInfo's, as the scene holds them).
	static void Select(int cell)
	{
		Play.Click(Play.Field<List<CostumeListInfo>>(GameManager.gm.mCostumeTapInfo, "cost_object_info")[cell].gameObject);
	}

	static CostumeButton Button(string field)
	{
		return Play.Field<CostumeButton>(GameManager.gm.mCostumeTapInfo, field);
	}

	static string Use(Play play, string piece)
	{
		return Kept.Rows(play, "costume").Single(r => r["c_type"] == "1" && r["c_idx"] == piece)["c_use"];
	}

	// The first visit gives hat 30, listed first; it is worn and released from the tab's buttons.
	// The hide button gets its tag once the piece's price is read (CostumeTapInfo.CostumeHide, after
	// CostumeData.CostumeBuyTypeCnt), a hidden value, so it hides nothing.
	[Fact]
	public void TheFirstVisitGivesAHatThatIsWornAndReleasedButNotHidden()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			Play.Click(ButtonTag.KHCRoomListTapOpen);
			Assert.Equal("1", Play.Data("userData17", 30));
			Select(0);
			Play.Click(Button("cost_wear_Button").gameObject);
			Assert.Equal("30", Play.Data("userData17", 0));
			Assert.Equal("1", Use(play, "30"));
			Assert.Equal(CostumeTag.None, Button("cost_hide_Button").costumTag);
			Play.Click(Button("cost_hide_Button").gameObject);
			Assert.Equal("0", Play.Data("userData0", 31));
			Play.Click(Button("cost_release_Button").gameObject);
			Assert.Equal("0", Play.Data("userData17", 0));
			Assert.Equal("0", Use(play, "30"));
		}
	}

	// Selecting a piece not owned (the armor tab's first cell) stops at its price
	// (CostumeData.CostumeBuyTypeCnt), a hidden value. The gold and materials purchase then finds
	// its check unset and buys nothing.
	[Fact]
	public void SelectingAPieceStopsAtItsPriceAndNothingIsBought()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			GameDatabase.GetInstance().DictionarySetData("userData0", 5, "100000000000");
			Play.Click(ButtonTag.KHCRoomListTapOpen);
			Play.Click(Play.Field<CostumeButton[]>(GameManager.gm.mCostumeTapInfo, "costButton")[1].gameObject);
			string thrown = null;
			Application.logMessageReceived += (m, s, t) => { if (t == LogType.Exception) thrown = s; };
			Select(0);
			Assert.Contains("CostumeData.CostumeBuyTypeCnt", thrown);
			int piece = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
			Play.Click(Button("cost_buy1_button").gameObject);
			Assert.True(GameManager.OBJ_Notic.activeSelf);
			Assert.Equal(new[] { "0", "100000000000" }, new[] { Play.Data("userData18", piece), Play.Data("userData0", 5) });
		}
	}
}
