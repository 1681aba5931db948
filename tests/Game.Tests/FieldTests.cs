using ScottGarland;
using UnityEngine;
using Xunit;

// Jobs 2 and 3, the fight on the field: taps damage the front monster and pay their damage in
// gold, a kill moves the field on; the boss at the end of a map is fought against a countdown.
public class FieldTests
{
	// A new player who has closed the welcome popups as the player does (the first-login reward,
	// then the tutorials): the field is in play. The other fight tests start here too.
	internal static Play Field()
	{
		Play play = Play.NewPlayer();
		Play.Click(ButtonTag.FirstUserRewardClose);
		Play.ClosePopups();
		return play;
	}

	internal static void SwordLevel(int level)
	{
		GameDatabase.GetInstance().DictionarySetData("userData0", 0, level.ToString());
	}

	internal static long Long(BigInteger n)
	{
		return long.Parse(n.ToString());
	}

	[Fact]
	public void TapsHitTheFrontMonsterForTheirDamageInGoldAndItsKillMovesTheFieldOnAMetre()
	{
		using (Play play = Field())
		{
			GameManager gm = GameManager.gm;
			// Hits of 232 to 348: taps kill the first monster (1575); the next one's arrival, when the
			// four monsters each strike once, kills none.
			SwordLevel(33);
			MonsterObjectMng first = gm.now_MonsterObjMng;
			BigInteger hp = first.enemy_hp, gold = GameManager.GetAllMoney();

			Play.Click(ButtonTag.ScreenAttack);
			long hit = Long(hp - first.enemy_hp);
			Assert.InRange(hit, 232, 348);
			Assert.Equal(Long(gold) + hit, Long(GameManager.GetAllMoney()));
			Assert.Equal("1", Play.Data("userData11", 0));

			for (int i = 0; i < 10 && gm.now_MonsterObjMng == first; i++)
				Play.Click(ButtonTag.ScreenAttack);
			Assert.NotSame(first, gm.now_MonsterObjMng);
			Assert.Equal("1", Play.Data("userData0", 20));
			Assert.Equal("1", Play.Data("userData11", 20));
			Assert.Equal(1, NetworkManager.Instance.mi_meter);
			Assert.Equal(17, GameDatabase.GetInstance().UserDicCount("userData2"));
		}
	}

	// At 10 m the first tab unlocks (GameManager.unLockMeter): the notice, made then, shows that tab.
	[Fact]
	public void TheFirstTabUnlockNoticeShowsTheTabThatOpened()
	{
		using (Play play = Field())
		{
			SwordLevel(70);
			for (int i = 0; i < 30 && NetworkManager.Instance.mi_meter < 10; i++)
			{
				Play.Click(ButtonTag.ScreenAttack);
				Play.Wait(1f);
			}
			TapUnLockNotice notice = Play.Field<TapUnLockNotice>(GameManager.gm, "tapUnLockNoti");
			Assert.Contains(notice.gameObject, GameManager.popupLIST);
			Transform[] parts = notice.GetComponentsInChildren<Transform>();
			Assert.Contains(parts, t => t.name == "tap0");
			Assert.DoesNotContain(parts, t => t.name == "tap1");
		}
	}

	[Fact]
	public void TheAutoAttackStrikesTheFrontMonsterOnItsOwn()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.Click(ButtonTag.FirstUserRewardClose);
			Play.ClosePopups(holdAutoAttack: false);
			BigInteger hp = GameManager.gm.now_MonsterObjMng.enemy_hp;
			Play.Wait(2f * GameDatabase.GetInstance().gInfoValue.mAutoAttackSpd);
			Assert.True(GameManager.gm.now_MonsterObjMng.enemy_hp < hp);
		}
	}

	[Fact]
	public void ATapWhileAPopupIsOpenIsCountedButDealsNoDamage()
	{
		using (Play play = Field())
		{
			BigInteger hp = GameManager.gm.now_MonsterObjMng.enemy_hp;
			Play.Click(ButtonTag.HelpOpen);
			Play.Click(ButtonTag.ScreenAttack);
			Assert.Equal("1", Play.Data("userData11", 0));
			Assert.Equal(hp, GameManager.gm.now_MonsterObjMng.enemy_hp);
		}
	}

	// The boss comes at the end of the map's monsters, or at once through the direct-boss button.
	// BossKillSuccessPopUp counts the kill and pays the rebirth point; its popup's OK (BossSuccess,
	// by the popup's name) moves the field on to the next map.
	[Fact]
	public void TheFirstTapOnTheBossStartsA20SecondCountdownAndAKillInTimeCountsItAndMovesOnAMap()
	{
		using (Play play = Field())
		{
			GameManager gm = GameManager.gm;
			SwordLevel(70);		// hits of 7897 to 11846 on the boss's 22800
			Play.Click(ButtonTag.BossDirectStart);
			Play.Wait(1f);
			Assert.Equal(20, gm.now_MonsterObjMng.enemy_num);
			BigInteger hp = gm.now_MonsterObjMng.enemy_hp;

			Play.Click(ButtonTag.ScreenAttack);
			Assert.Equal(hp, gm.now_MonsterObjMng.enemy_hp);
			Assert.Equal(20f, gm.GetBossRemainderTime());
			Play.Wait(2f);		// the first boss's collection popup holds the countdown while it shows

			for (int i = 0; i < 4 && gm.now_MonsterObjMng.enemy_num == 20; i++)
				Play.Click(ButtonTag.ScreenAttack);
			Assert.Equal("1", Play.Data("userData0", (int)ENUM_DATA_USERDATA0.BossKill));
			Assert.Equal(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_boss_kill_Point")[0], Play.Data("userData0", (int)ENUM_DATA_USERDATA0.RebPoint));
			Assert.InRange(gm.GetBossRemainderTime(), 10f, 20f);
			Assert.Contains(gm.ETC_GAMEOBJECT[(int)ENUM_ETC_OBJ.BossKillRebPopGame], GameManager.popupLIST);

			Play.Click(ButtonTag.CloseOkOneButton);
			Assert.Equal("1", Play.Data("userData1", 1));
			Assert.Contains(GameManager.bosskill_reward.gameObject, GameManager.popupLIST);
		}
	}

	// The fail popup's OK (BossFail, by the popup's name) takes the field back to the map's start.
	[Fact]
	public void TheCountdownRunningOutOpensTheFailPopupWhoseOkTakesTheFieldBackToTheMap()
	{
		using (Play play = Field())
		{
			GameManager gm = GameManager.gm;
			Play.Click(ButtonTag.BossDirectStart);
			Play.Wait(1f);
			Play.Click(ButtonTag.ScreenAttack);
			Play.Wait(2f + 20f);

			Assert.Contains(gm.ETC_GAMEOBJECT[5], GameManager.popupLIST);
			Assert.Equal(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[110].Replace("\\n", "\n"), gm.label_SwordView[18].text);
			Assert.Equal(-1f, gm.GetBossRemainderTime());

			BigInteger hp = gm.now_MonsterObjMng.enemy_hp;
			Play.Click(ButtonTag.ScreenAttack);
			Assert.Equal(hp, gm.now_MonsterObjMng.enemy_hp);

			Play.Click(ButtonTag.CloseOkOneButton);
			Assert.NotEqual(20, gm.now_MonsterObjMng.enemy_num);
			hp = gm.now_MonsterObjMng.enemy_hp;
			Play.Click(ButtonTag.ScreenAttack);
			Assert.True(gm.now_MonsterObjMng.enemy_hp < hp);
		}
	}
}
