using System.Linq;
using UnityEngine;
using Xunit;

// Job 13, everlasting stats: the equipment tab's everlasting page raises a stat (userData16) one
// level at a time for decoration points (userData0 28; everlasting_up_point by level).
public class EverlastingTests
{
	static EquipmentInfoButton Row(int stat)
	{
		// Takes the button of the first row whose etcNumber matches the stat; First throws when no
		// row shows it.
		return GameManager.equipInit_everl.GetComponentsInChildren<EverlastingStatsInfo>()
			.Select(r => r.GetComponentInChildren<EquipmentInfoButton>()).First(b => b.etcNumber == stat);
	}

	[Fact]
	public void AStatIsRaisedForDecorationPointsUntilTheyRunShort()
	{
		using (Play play = Play.NewPlayer())
		{
			GameDatabase db = GameDatabase.GetInstance();
			// With 35 points, two raises leave 5, so those two levels cost 30 together.
			db.DictionarySetData("userData0", 28, "35");
			Play.Click(ButtonTag.EquipTapOpen);
			EquipmentInfoButton up = Row(0);
			Assert.Equal(EquipButtonTag.InventoryEverlastingUp, up.equipB);
			Play.Click(up.gameObject);
			Play.Click(up.gameObject);
			Assert.Equal(new[] { "2", "5" }, new[] { Play.Data("userData16", 0), Play.Data("userData0", 28) });
			// Two levels give twice everlasting_step, compared to four decimal places.
			Assert.Equal(2 * float.Parse(db.gInfoValue.GetTxtFileData("everlasting_step")[0]), db.gInfoValue.mEverlastingStat[0], 4);
			Assert.Equal("2", Kept.Player(play).Obj("stat")["data0"]);

			// With 5 points left, the button carries no tag, so the third click leaves the level
			// at 2.
			Assert.Equal(EquipButtonTag.None, up.equipB);
			Play.Click(up.gameObject);
			Assert.Equal("2", Play.Data("userData16", 0));
		}
	}
}
