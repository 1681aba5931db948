using System.Reflection;
using ScottGarland;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// Job 20, the reward boxes: the boss-kill box (the default reward, or an ad's multiple of it) and
// the field's treasure box (the plain box, or the drawn grade through an ad).
public class RewardTests
{
	static BigInteger Gold() { return new BigInteger(Play.Data("userData0", 5)); }
	static int Potions() { return int.Parse(Play.Data("userData0", 3)); }
	static int Stones() { return int.Parse(Play.Data("userData0", 4)); }

	// As a field boss's kill opens it (BossSuccess → BossKillBox).
	static BossKillRewardBox OpenBossKillBox()
	{
		typeof(GameManager).GetMethod("BossKillBox", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(GameManager.gm, new object[] { "boss" });
		Play.Wait(0.2f);
		return GameManager.bosskill_reward;
	}

	[Fact]
	public void BossKillBoxWatchedAsAnAdPaysItsMultipleOfTheReward()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			BigInteger gold = Gold();
			int potions = Potions(), stones = Stones();
			BigInteger price = GameManager.gm.RewardBonusGold();	// the reinforcement price of the sword's level
			int shown = Advertisement.shownPlacements.Count;

			BossKillRewardButton video = Play.Field<BossKillRewardButton>(OpenBossKillBox(), "Reward_Video");
			Play.Wait(0.5f);
			// What the box's draw gives when it offers the video (at the rule's chance): the x2 … x5 box.
			NGUITools.SetActive(video.gameObject, true);
			video.bk_tag = BK_Tag.X3;
			Play.Click(video.gameObject);
			Assert.Equal(shown + 1, Advertisement.shownPlacements.Count);
			Assert.True(GameManager.bosskill_VidoeReward.activeSelf);
			Assert.Equal(3, Play.Field<ButtonMng>(GameManager.gm, "bk_vRweardBtn").etcNumber);

			Play.Click(ButtonTag.CloseOkOneButton, getObject: GameManager.bosskill_VidoeReward);
			Assert.Equal(gold + price * 3, Gold());
			Assert.Equal(potions + 3 * int.Parse(DataTests.Table("boss_kill_reward_potion")[0]), Potions());
			Assert.Equal(stones + 3 * int.Parse(DataTests.Table("boss_kill_reward_ston")[0]), Stones());
			Assert.False(GameManager.bosskill_VidoeReward.activeSelf);
		}
	}

	[Fact]
	public void BossKillBoxIgnoresEarlyClicksAndLeftAlonePaysTheDefaultOnce()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			BigInteger gold = Gold();
			BigInteger price = GameManager.gm.RewardBonusGold();	// the reinforcement price of the sword's level
			BossKillRewardBox box = OpenBossKillBox();
			BossKillRewardButton plain = Play.Field<BossKillRewardButton>(box, "Reward_Defalt");
			Play.Click(plain.gameObject);
			Assert.Equal(gold, Gold());
			Assert.True(box.gameObject.activeSelf);

			Play.Wait(5f);
			Assert.False(box.gameObject.activeSelf);
			Assert.Equal(gold + price, Gold());
		}
	}

	[Fact]
	public void FieldTreasureBoxPaysThePlainBoxOnCloseAndItsGradeThroughAnAd()
	{
		using (Play play = Play.NewPlayer())
		{
			GameManager gm = GameManager.gm;
			Play.ClosePopups();
			GameObject field = Play.Field<GameObject>(gm, "random_treasure");
			Play.Field<TreasureRandom>(gm, "random_treasure_sc").boxType = true;	// a video box
			BigInteger bonus = gm.RewardBonusGold();
			BigInteger gold = Gold();
			int potions = Potions();

			NGUITools.SetActive(field, true);
			Play.Click(field);
			Assert.True(gm.treasure_popup1[0].activeSelf);
			Play.Click(ButtonTag.CloseOkOneButton, getObject: gm.treasure_popup1[0]);
			Assert.Equal(gold + bonus * int.Parse(DataTests.Table("treasure_gold")[0]), Gold());
			Assert.Equal(potions + int.Parse(DataTests.Table("treasure_potion")[0]), Potions());

			gold = Gold();
			NGUITools.SetActive(field, true);
			Play.Click(field);
			int grade = System.Array.FindLastIndex(gm.treasure_popup1, p => p.activeSelf);
			Assert.True(grade > 0);
			// The popup's video button (wired in its prefab) shows the ad named for the grade.
			Singleton<GPGSMng>.GetInstance.uADMng.ShowAd("treasureReward" + grade);
			Play.Wait(0.5f);
			Assert.Equal(gold + bonus * int.Parse(DataTests.Table("treasure_gold")[grade]), Gold());
			Assert.False(gm.treasure_popup1[0].activeSelf);

			// A payout shows one of three drops, which its gold flight hides again (RewardPSG): boxes go on paying.
			for (int i = 0; i < 2; i++)
			{
				gold = Gold();
				NGUITools.SetActive(field, true);
				Play.Click(field);
				Play.Click(ButtonTag.CloseOkOneButton, getObject: gm.treasure_popup1[0]);
				Assert.Equal(gold + bonus * int.Parse(DataTests.Table("treasure_gold")[0]), Gold());
			}
		}
	}
}
