using System.Linq;
using UnityEngine;
using Xunit;

// Job 15, costumes: the costume tab (CostumeTapInfo), the pieces of each type owned in userData17-20
// (key 0 the piece worn), the server's costume rows (c_type, c_idx, c_use). The prices of the
// pieces are hidden values (costume_buy_ston/diamond/potion, read through DecodeString).
public class CostumeTests
{
	// What the tab's buttons do, for the piece the list's cell selected.
	static void Select(int piece)
	{
		CostumeListInfo cell = new GameObject("cell").AddComponent<CostumeListInfo>();
		cell.number = piece;
		Play.Click(cell.gameObject);
	}

	static void Costume(CostumeTag tag)
	{
		CostumeButton b = new GameObject("costume " + tag).AddComponent<CostumeButton>();
		b.costumTag = tag;
		Play.Click(b.gameObject);
	}

	static string Use(Play play, string piece)
	{
		return Kept.Rows(play, "costume").Single(r => r["c_type"] == "1" && r["c_idx"] == piece)["c_use"];
	}

	// The first visit gives hat 30; it is worn, hidden and released from its buttons.
	[Fact]
	public void TheFirstVisitGivesAHatThatIsWornHiddenAndReleased()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			Play.Click(ButtonTag.KHCRoomListTapOpen);
			Assert.Equal("1", Play.Data("userData17", 30));
			Select(30);
			Costume(CostumeTag.Wear);
			Assert.Equal("30", Play.Data("userData17", 0));
			Assert.Equal("1", Use(play, "30"));
			Costume(CostumeTag.HideOn);
			Assert.Equal("1", Play.Data("userData0", 31));
			Costume(CostumeTag.Release);
			Assert.Equal("0", Play.Data("userData17", 0));
			Assert.Equal("0", Use(play, "30"));
		}
	}

	// Selecting a piece stops where its icon is placed (c_head_pos, positions set in the editor);
	// past it the piece's price is read (CostumeData.CostumeBuyTypeCnt), a hidden value. The gold
	// and materials purchase then finds its check unset and buys nothing.
	[Fact]
	public void SelectingAPieceStopsBeforeItsPriceAndNothingIsBought()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			GameDatabase.GetInstance().DictionarySetData("userData0", 5, "100000000000");
			Play.Click(ButtonTag.KHCRoomListTapOpen);
			string thrown = null;
			Application.logMessageReceived += (m, s, t) => { if (t == LogType.Exception) thrown = s; };
			Select(1);
			Assert.Contains("CostumeTapInfo.SelectInfo", thrown);
			Costume(CostumeTag.Buy1);
			Assert.True(GameManager.OBJ_Notic.activeSelf);
			Assert.Equal(new[] { "0", "100000000000" }, new[] { Play.Data("userData17", 1), Play.Data("userData0", 5) });
		}
	}
}
