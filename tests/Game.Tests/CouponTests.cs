using UnityEngine;
using Xunit;

// Job 28: the coupon (the server stand-in holds none, so every code is refused), the referral
// code kept by the server once, and sharing with its rewards.
public class CouponTests
{
	static string Etc(int line) { return DataTests.Table("etc_string")[line]; }

	// The popup's text field, as typed.
	static GameObject Typed(string text)
	{
		GameObject field = new GameObject("lab_field");
		field.AddComponent<UILabel>().text = text;
		return field;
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
			Play.Click(ButtonTag.CouponCheckSender, getObject: Typed("ABCD-1234"));
			Play.Wait(1f);
			Assert.Equal(Etc(23), GameManager.lab_conf_info.text);	// not valid
			Assert.True(coupon.activeSelf);
			Assert.Equal(0, Potions());
		}
	}

	[Fact]
	public void ReferralCodeIsKeptByTheServerAndASecondOneIsRefused()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			Play.Click(ButtonTag.RecommenderPopUp);
			GameObject popup = Play.Field<GameObject>(GameManager.gm, "obj_Recommender");
			Assert.True(popup.activeSelf);
			Play.Click(ButtonTag.IntroducerSender, getObject: Typed("Friend"));
			Play.Wait(1f);
			Assert.Equal("Friend", play.Server.PlayerOf(play.UserId).Member["m_introducer"]);
			Assert.Equal(Etc(25), GameManager.lab_conf_info.text);
			Assert.False(popup.activeSelf);

			Play.Click(ButtonTag.RecommenderPopUp);
			Play.Click(ButtonTag.IntroducerSender, getObject: Typed("Other"));
			Play.Wait(1f);
			Assert.Equal(Etc(8), GameManager.lab_conf_info.text);
			Assert.Equal("Friend", play.Server.PlayerOf(play.UserId).Member["m_introducer"]);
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
