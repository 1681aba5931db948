using UnityEngine;
using Xunit;

// Job 1, the start: the Intro signs a player in (a new one agrees and signs up), loads the
// player's data from the server and enters the Game scene.
public class StartTests
{
	[Fact]
	public void NewPlayerSignsUpAndEntersTheGame()
	{
		using (Play play = Play.NewPlayer("Tester"))
		{
			Assert.NotNull(GameManager.gm);
			Assert.Equal("Tester", LoginData.getInstance().mNickname);
			Assert.Equal("Tester", play.Server.PlayerOf(NetworkManager.Instance.UserId()).Member["mi_name"]);
			Assert.Equal("1", Play.Data("userData0", 0));
			Assert.Null(GameObject.Find("mailReward"));	// popups the code opens start closed
			Assert.Null(GameObject.Find("illsu_tap"));
			Assert.Null(Object.FindObjectOfType<IllustrationInit>());	// the collection's rows come with its tab
		}
	}

	// A new player's old jewel list (NetworkManager.JewelryListSender) answered with an error goes
	// on with the loading as an empty one does.
	[Fact]
	public void NewPlayerEntersTheGameWhenTheOldJewelListFails()
	{
		Fresh.Launch();
		using (Play play = new Play())
		{
			play.Server.FailForTest("sword:ItemList");
			play.Enter();
			Assert.Equal(130, NewJewelryDataBase.nJewelryData_Sword.Length);	// the sword sockets, the next step
		}
	}

	[Fact]
	public void ReturningPlayerOnANewDeviceGetsBackWhatTheServerKept()
	{
		using (Play first = Play.NewPlayer("Tester"))
		{
			NetworkManager.Instance.DayItemInsert(2, "7");
			Play.Wait(1f);

			Fresh.Launch();
			Play again = new Play(first.Server, first.UserId);
			Scenes.Hook();
			EngineLoop.StartScene("Intro");
			Assert.Null(GameObject.Find("pop_signUp"));	// not asked to sign up again
			again.Enter();
			Assert.Equal("Tester", LoginData.getInstance().mNickname);
			Assert.Equal("7", GameDatabase.GetInstance().gInfoValue.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[2].Obj["i_cnt"].Str);
		}
	}
}
