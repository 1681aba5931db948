using UnityEngine;
using Xunit;

// Job 26, the collection: entries earned by the game's events (IllustType), each counted in
// userData5 up to illust_get_cnt, marked opened in userData6, kept by the server (illustrator
// rows) and shown in the entry's popup; the collection tab lists them, a row opens its entry's popup.
public class CollectionTests
{
	// The first speed buff earns entry 1 ("spdup"), once: the event again finds it opened.
	[Fact]
	public void AGameEventEarnsItsEntryOnceAndTheServerKeepsIt()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			GameDatabase.GetInstance().gInfoValue.PSD_Save(10, 0, 0, 0, false);
			Play.Click(ButtonTag.ItemAttackSpdUp);
			Assert.Equal(new[] { "1", "1" }, new[] { Play.Data("userData5", 1), Play.Data("userData6", 1) });
			Assert.Equal("1", Kept.Row(play, "illustrator", "i_idx", "1")["i_num"]);
			Assert.Equal(1, GameManager.gm.illsu_tap.ill_number);
			Assert.True(GameManager.gm.illsu_tap.gameObject.activeSelf);
			Assert.Equal("1/" + GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_get_cnt")[2], GameManager.gm.illsu_tap.GetComponentInChildren<UILabel>().text);

			GameManager.gm.IllustType("spdup");
			Assert.Equal("1", Play.Data("userData5", 1));

			Play.Wait(2f);
			Play.Click(ButtonTag.IllustrationTapOpen);
			ButtonMng[] rows = GameManager.gm.illust_init.GetComponentsInChildren<ButtonMng>();
			Assert.Equal(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_get_cnt").Length - 1, rows.Length);
			Assert.Equal("1/10", rows[1].GetComponent<UILabel>().text);
			Play.Click(rows[3].gameObject);
			Assert.Equal(3, GameManager.gm.illsu_tap.ill_number);
			Assert.True(GameManager.gm.illsu_tap.gameObject.activeSelf);
		}
	}

	// The server keeps the entry as opened (i_receive), which the next sign-in loads into userData6:
	// after it the speed buff does not earn the entry again.
	[Fact]
	public void AnEntryEarnedIsNotEarnedAgainAfterSigningInAgain()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			GameDatabase.GetInstance().gInfoValue.PSD_Save(10, 0, 0, 0, false);
			Play.Click(ButtonTag.ItemAttackSpdUp);
			Fresh.Relaunch();
			new Play(play.Server, play.UserId).Enter();
			Play.ClosePopups();
			Play.Click(ButtonTag.ItemAttackSpdUp);
			Assert.Equal(new[] { "1", "1" }, new[] { Play.Data("userData5", 1), Play.Data("userData6", 1) });
			Assert.Equal("1", Kept.Row(play, "illustrator", "i_idx", "1")["i_num"]);
		}
	}
}
