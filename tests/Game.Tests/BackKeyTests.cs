using UnityEngine;
using Xunit;

// Job 30, the back key (AppEscapeKeyDown): it closes the top popup, else the open tabs, else asks
// to quit, saving and sending the player's data as it asks.
public class BackKeyTests
{
	static void Back()
	{
		EngineLoop.PressKey(KeyCode.Escape);
		Play.Wait(0.5f);
	}

	static bool Open(string popup)
	{
		return GameManager.popupLIST.Exists(p => p.name == popup);
	}

	[Fact]
	public void TheBackKeyClosesTheTopPopupThenAsksToQuitSendingThePlayersData()
	{
		using (Play play = FieldTests.Field())
		{
			Play.Click(ButtonTag.HelpOpen);
			Back();
			Assert.Empty(GameManager.popupLIST);

			GameDatabase.GetInstance().DictionarySetData("userData0", 5, "123456");
			Back();
			Assert.True(Open("popup_appQuit(Clone)"));
			Assert.Equal("123456", play.Server.PlayerOf(NetworkManager.Instance.UserId()).Member["data5"]);

			Play.Click(ButtonTag.AppQuit);
			Assert.True(EngineLoop.QuitRequested);
		}
	}

	// A returning player's start leaves the loading screen (ETC_GAMEOBJECT[2]), which holds the key
	// while it shows, closed; another device (no save on it) shows the tutorial again, closed first.
	[Fact]
	public void TheBackKeyWorksForAReturningPlayerOnTheSameDeviceOrANewOne()
	{
		using (Play first = FieldTests.Field())
		{
			Fresh.Relaunch();
			new Play(first.Server, first.UserId).Enter();
			Play.Click(ButtonTag.HelpOpen);
			Back();
			Assert.Empty(GameManager.popupLIST);

			Fresh.Launch();
			new Play(first.Server, first.UserId).Enter();
			Assert.True(Open("popup_tutorial(Clone)"));
			Back();
			Assert.Empty(GameManager.popupLIST);
			Back();
			Assert.True(Open("popup_appQuit(Clone)"));
		}
	}

	[Fact]
	public void TheBackKeyWaitsWhileANoticeShowsAndClosesAnOpenTabBeforeAskingToQuit()
	{
		using (Play play = FieldTests.Field())
		{
			Play.Click(ButtonTag.QuestListTapOpen);
			Assert.NotEmpty(GameManager.popup_Tap_LIST);
			Back();
			Assert.Empty(GameManager.popup_Tap_LIST);
			Assert.False(Open("popup_appQuit(Clone)"));

			FieldTests.SwordLevel(80);		// reinforcing without a potion: the warning notice
			GameDatabase.GetInstance().DictionarySetData("userData0", 5, "10000000");
			Play.Click(ButtonTag.Reinforce_InReinforce);
			int open = GameManager.popupLIST.Count;
			Back();
			Assert.True(GameManager.OBJ_Notic.activeSelf);
			Assert.Equal(open, GameManager.popupLIST.Count);
			Assert.False(Open("popup_appQuit(Clone)"));
		}
	}
}
