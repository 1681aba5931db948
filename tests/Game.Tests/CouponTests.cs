using UnityEngine;
using Xunit;

// Job 28: the coupon (the server stand-in holds none, so every code is refused), the referral
// code kept by the server once, and sharing with its rewards.
public class CouponTests
{
	static string Etc(int line) { return DataTests.Table("etc_string")[line]; }

	// The code typed into the field the sending button reads (its getObject), as the start's
	// `type <ButtonTag> <code>` does, then that button pressed.
	static void Send(ButtonTag sender, string code)
	{
		Host.Button(sender).getObject.GetComponent<UILabel>().text = code;
		Play.Click(sender);
		Play.Wait(1f);
	}

	static int Potions() { return GameDatabase.GetInstance().gInfoValue.PotionAll(); }

	[Fact]
	public void CouponTheServerDoesNotKnowIsRefusedWithItsNotice()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			Play.Click(ButtonTag.CuponTapOpen);
			GameObject coupon = Play.Field<GameObject>(GameManager.gm, "obj_Cupon");
			Assert.True(coupon.activeSelf);
			Send(ButtonTag.CouponCheckSender, "ABCD-1234");
			Assert.Equal(Etc(23), GameManager.lab_conf_info.text);	// not valid
			Assert.True(coupon.activeSelf);
			Assert.Equal(0, Potions());
		}
	}

	// The server keeps a code once, and only another player's nickname: after a restart (which
	// forgets the game's own "entered" flag) the server refuses a second code (notice 8).
	[Fact]
	public void ReferralCodeIsAnotherPlayersNicknameKeptOnceEvenAfterARestart()
	{
		using (Play first = Play.NewPlayer("Friend"))
		{
			Fresh.Launch();
			Play play = new Play(first.Server, "second");
			play.Enter("Second");
			Play.ClosePopups();
			Play.Click(ButtonTag.RecommenderPopUp);
			GameObject popup = Play.Field<GameObject>(GameManager.gm, "obj_Recommender");
			Assert.True(popup.activeSelf);
			Send(ButtonTag.IntroducerSender, "Friend");
			Assert.Equal("Friend", play.Server.PlayerOf(play.UserId).Member["m_introducer"]);
			Assert.Equal(Etc(25), GameManager.lab_conf_info.text);
			Assert.False(popup.activeSelf);

			Fresh.Relaunch();
			new Play(first.Server, "second").Enter();
			Play.ClosePopups();
			Play.Click(ButtonTag.RecommenderPopUp);
			Send(ButtonTag.IntroducerSender, "Friend");
			Assert.Equal(Etc(8), GameManager.lab_conf_info.text);
			Assert.Equal("Friend", play.Server.PlayerOf(play.UserId).Member["m_introducer"]);
		}
	}

	// A code that is no other player's nickname is refused (notice 9): an empty one, the player's own.
	[Fact]
	public void ReferralCodeThatIsNoOtherPlayersNicknameIsRefused()
	{
		using (Play play = Play.NewPlayer("Tester"))
		{
			Play.ClosePopups();
			Play.Click(ButtonTag.RecommenderPopUp);
			Send(ButtonTag.IntroducerSender, "");
			Assert.Equal(Etc(9), GameManager.lab_conf_info.text);
			Play.Click(ButtonTag.PopUpCloseNoAction);	// the notice's OK
			Send(ButtonTag.IntroducerSender, "Tester");
			Assert.Equal(Etc(9), GameManager.lab_conf_info.text);
			Assert.Equal("", play.Server.PlayerOf(play.UserId).Member["m_introducer"]);
			Assert.True(Play.Field<GameObject>(GameManager.gm, "obj_Recommender").activeSelf);
		}
	}

	[Fact]
	public void SharingOpensTheStoreLinkAndPaysOnlyOnceItsWaitIsOver()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			int opened = Application.openedUrls.Count;
			PlayerPrefs.SetString("share", "1");	// the last share's wait is over
			Play.Click(ButtonTag.FriendLink);
			Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.openedUrls[opened]);
			Assert.Equal(5, Potions());
			long next = long.Parse(PlayerPrefs.GetString("share"));
			Assert.True(next > System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 17000);	// five hours on

			Play.Click(ButtonTag.FriendLink);
			Assert.Equal(5, Potions());

			Play.Click(ButtonTag.GPGSShareMessage);
			Assert.StartsWith("sms:?body=", Application.openedUrls[Application.openedUrls.Count - 1]);
			Play.Click(ButtonTag.FBLike);
			Play.Click(ButtonTag.CafeLink);
			Assert.Equal(405, Potions());
			Assert.Equal(new[] { "1", "1" }, new[] { Play.Data("userData0", 19), Play.Data("userData0", 24) });
		}
	}
}
