/*
 * Checks the time-based rewards by reading gold from slot 5 of userData0, the potion, stone and
 * diamond stock, and which popup clones are in popupLIST. StartAgainAfter stands for time spent
 * away. It quits, moves the stored quit time back, relaunches, and enters again with the same
 * server and user id, returning the new GameManager. SaveTests also use it. Distance rewards are
 * reached by setting userData1 and calling the private MeterCheck through reflection, as a kill
 * would.
 */
using System.Reflection;
using ScottGarland;
using UnityEngine;
using Xunit;

// Job 21, the time rewards: the first login's gift, the offline reward on the next start, the
// timed gift's countdown and the review reward at 80 m.
public class TimeRewardTests
{
	/// <summary>
	/// Gold is stored as text and parsed into a BigInteger, so it can be compared with sums built
	/// from RewardBonusGold.
	/// </summary>
	internal static BigInteger Gold() { return new BigInteger(Play.Data("userData0", 5)); }
	/// <summary>
	/// The order is potions, stones, diamonds, and every assert on Items relies on it.
	/// </summary>
	static int[] Items() { GameInfoValue i = GameDatabase.GetInstance().gInfoValue; return new[] { i.PotionAll(), i.StonAll(), i.DiamondAll() }; }
	/// <summary>
	/// Instantiated popups carry Unity's "(Clone)" suffix, so it is appended to the prefab name.
	/// </summary>
	static bool Open(string popup) { return GameManager.popupLIST.Exists(p => p.name == popup + "(Clone)"); }

	// The player quits (as the start quits), and the next start is `hours` later.
	internal static GameManager StartAgainAfter(Play first, double hours)
	{
		Host.Quit();
		long quit = long.Parse(PlayerPrefs.GetString("LongTimeReward"));
		// LongTimeReward holds the quit time in seconds. It is moved back by hours × 3600,
		// truncated, so 3.01 gives 10836.
		PlayerPrefs.SetString("LongTimeReward", (quit - (long)(hours * 3600)).ToString());
		Fresh.Relaunch();
		new Play(first.Server, first.UserId).Enter();
		return GameManager.gm;
	}

	[Fact]
	public void FirstLoginGiftIsShownThenGrantedOnCloseAndTheTutorialFollows()
	{
		using (Play play = Play.NewPlayer())
		{
			GameManager gm = GameManager.gm;
			Assert.True(Open("popup_FirstUserReward"));
			// The player starts with 10000 gold, and the gift's items arrive only when its reward
			// popup is closed.
			Assert.Equal(new BigInteger(10000), Gold());
			Play.Click(ButtonTag.FirstUserReward);
			Assert.True(Play.Field<GameObject>(gm, "popup_fur_reward").activeSelf);
			Assert.Equal(new[] { 0, 0, 0 }, Items());
			Play.Click(ButtonTag.FirstUserRewardClose);
			Assert.Equal(new[] { 300, 150, 300 }, Items());
			Assert.False(Open("popup_FirstUserReward"));
			Assert.True(Open("tutorial_first_in_game"));
		}
	}

	[Fact]
	public void OfflineRewardPaysThePriceForEachWholeHourAwayAtMostADay()
	{
		using (Play first = Play.NewPlayer())
		{
			// The extra 0.01 h keeps the whole-hour count at 3 even though the relaunch takes a
			// little time.
			GameManager gm = StartAgainAfter(first, 3.01);
			Assert.True(Open("popup_longtimereward"));
			BigInteger gold = Gold();
			Play.Click(ButtonTag.LongTimeReward);
			Assert.Equal(gold + gm.RewardBonusGold() * 3, Gold());
			// Claiming the reward clears the key, so a later start does not pay it again.
			Assert.Equal("", PlayerPrefs.GetString("LongTimeReward"));
			Assert.False(Open("popup_longtimereward"));

			gm = StartAgainAfter(first, 30);
			// 30 hours away is capped at 24. The offered sum is read from the name of the button's
			// getObject.
			Assert.Equal((gm.RewardBonusGold() * 24).ToString(), Play.Field<GameObject>(gm, "object_LongTimePop").GetComponent<ButtonMng>().getObject.name);

			// Under one whole hour there is no popup, and the key is still cleared.
			gm = StartAgainAfter(first, 0.9);
			Assert.False(Open("popup_longtimereward"));
			Assert.Equal("", PlayerPrefs.GetString("LongTimeReward"));
		}
	}

	[Fact]
	public void TimedGiftShowsAfterItsCountdownAndTheAngelFingerClaimsIt()
	{
		using (Play play = Play.NewPlayer())
		{
			GameManager gm = GameManager.gm;
			Play.ClosePopups();
			GameObject get = Play.Field<GameObject>(gm, "object_getButton");
			// The countdown starts just under five minutes, and the get button appears once it
			// runs out.
			Assert.StartsWith("04:5", Play.Field<UILabel>(gm, "label_timeReward").text);	// retime_300: five minutes
			Assert.False(get.activeSelf);
			Play.Wait(300f);
			Assert.True(get.activeSelf);

			// The sprite tells which reward is on offer: main-copy_06 pays a potion, anything else
			// a stone.
			bool potion = Play.Field<UISprite>(gm, "sprite_timeReward").spriteName == "main-copy_06";
			int[] before = Items();
			Singleton<GPGSMng>.GetInstance.uADMng.ShowAd("buff_angel");	// the angel finger, for an ad
			Play.Wait(1f);
			Assert.Equal(potion ? new[] { before[0] + 1, before[1], before[2] } : new[] { before[0], before[1] + 1, before[2] }, Items());
			Assert.False(get.activeSelf);
			Assert.StartsWith("04:5", Play.Field<UILabel>(gm, "label_timeReward").text);
		}
	}

	[Fact]
	public void ReviewRewardAt80MetersIsOfferedOnceAndPaysItsItems()
	{
		using (Play play = Play.NewPlayer())
		{
			GameManager gm = GameManager.gm;
			Play.ClosePopups();
			MethodInfo meterCheck = typeof(GameManager).GetMethod("MeterCheck", BindingFlags.Instance | BindingFlags.NonPublic);
			GameDatabase.GetInstance().DictionarySetData("userData1", 1, "4");	// the fifth map's first monster: 80 m
			meterCheck.Invoke(gm, null);	// as a kill checks the distance
			Assert.Equal("80", Play.Data("userData11", 20));
			Assert.True(Open("popup_review_gps_reward"));
			// Slot 14 of userData0 marks the review offer as made. This is why the second
			// MeterCheck below opens nothing.
			Assert.Equal("1", Play.Data("userData0", 14));

			BigInteger gold = Gold();
			int[] items = Items();
			int tickets = NetworkManager.Instance.mi_fmy_ticket_p;
			Play.Click(ButtonTag.ReviewForntReward, getObject: Play.Field<GameObject>(gm, "review_gps_rwd"));
			// The review pays 50 × the bonus gold, 300 potions, 150 stones, 50 diamonds and one
			// ticket.
			Assert.Equal(gold + gm.RewardBonusGold() * 50, Gold());
			Assert.Equal(new[] { items[0] + 300, items[1] + 150, items[2] + 50 }, Items());
			Assert.Equal(tickets + 1, NetworkManager.Instance.mi_fmy_ticket_p);
			Assert.False(Open("popup_review_gps_reward"));

			meterCheck.Invoke(gm, null);
			Assert.False(Open("popup_review_gps_reward"));
		}
	}
}
