using UnityEngine;
using Xunit;

// Job 22: the fingers that strike for the player (magic, mind) and the game-speed buffs (a video's
// 1.1x, the diamond buff's 1.2x; TiemScaleStart, TimeScaleEnd, TimeScaleBuff).
public class FingerTests
{
	static GameInfoValue Info { get { return GameDatabase.GetInstance().gInfoValue; } }

	// A finger from the shop's row (ButtonInAppBuy), for potions or diamonds, confirmed on its
	// notice when the notice asks (ok).
	static void Buy(PurchaseTypeTag type, string product, ButtonTag ok)
	{
		Play.Click(type, product);
		Assert.Equal(ok, GameManager.notic_ok_button.bt);
		Play.Click(GameManager.notic_ok_button.gameObject);
		Play.Wait(1f);
	}

	static void BuyWithPotions(string product)
	{
		Buy(PurchaseTypeTag.G_Cash_Potion, product, ButtonTag.FingerPotionBuy);
	}

	static long FrontHp() { return FieldTests.Long(GameManager.gm.now_MonsterObjMng.enemy_hp); }

	[Fact]
	public void AMindFingerBoughtWithPotionsStrikesTheFrontMonsterOnItsOwn()
	{
		using (Play play = FieldTests.Field())
		{
			Info.PSD_Save(7000, 0, 0, 0, false);
			int potions = Info.PotionAll();
			BuyWithPotions("com.mobs.sword_mindfinger");
			Assert.Equal("1", Play.Data("userData0", 16));
			Assert.True(Info.MindFinger);
			Assert.Equal(potions - 6999, Info.PotionAll());

			long hp = FrontHp();
			Play.Wait(1f);
			Assert.True(FrontHp() < hp);
		}
	}

	// An hour of the mind finger for 30 diamonds: the server keeps the period's end and sends it
	// back with the member data (FingerPeriod); the finger strikes, and while the period runs the
	// shop sells no second one (notice 472).
	[Fact]
	public void AMindFingerHourBoughtWithDiamondsStrikesAndNoSecondIsSoldWhileItRuns()
	{
		using (Play play = FieldTests.Field())
		{
			Info.PSD_Save(0, 0, 100, 0, false);
			int diamonds = Info.DiamondAll();
			Buy(PurchaseTypeTag.G_Cash_Dia, "mind1hour", ButtonTag.MindFingerDiaBuy);
			Assert.Equal(diamonds - 30, Info.DiamondAll());
			Assert.Equal("x" + (diamonds - 30).ToString("n0"), GameManager.gm.label_SwordView[16].text);
			Assert.True(NetworkManager.Instance.m_period_mindfinger);
			Assert.InRange(NetworkManager.Instance.m_period_mindTotalSecond, 3500, 3600);

			long hp = FrontHp();
			Play.Wait(1f);
			Assert.True(FrontHp() < hp);

			Buy(PurchaseTypeTag.G_Cash_Dia, "mind1hour", ButtonTag.TapCloseButton);
			Assert.Equal(diamonds - 30, Info.DiamondAll());
		}
	}

	// MagicFingerAutoStart strikes only while the screen is held (Input.GetMouseButton).
	[Fact]
	public void AMagicFingerBoughtStrikesOnlyWhileTheScreenIsHeld()
	{
		using (Play play = FieldTests.Field())
		{
			Info.PSD_Save(5000, 0, 0, 0, false);
			BuyWithPotions("com.mobs.sword_magicfinger1");
			Assert.Equal("1", Play.Data("userData0", 15));
			Assert.True(Info.MagicFinger);

			long hp = FrontHp();
			Play.Wait(1f);
			Assert.Equal(hp, FrontHp());
			EngineLoop.ScreenHeld = true;	// as the start's `hold`
			Play.Wait(1f);
			Assert.True(FrontHp() < hp);
		}
	}

	[Fact]
	public void AWatchedVideoRunsTheGameAt1_1UntilItsSecondsRunOut()
	{
		using (Play play = FieldTests.Field())
		{
			Singleton<GPGSMng>.GetInstance.uADMng.ShowAd("TIME_SCALE_VIDEO");
			Play.Wait(1f);
			Assert.Equal(1.1f, Time.timeScale);
			Assert.InRange(EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO"), 890, 899);

			EncryptedPlayerPrefs.SetInt("TIME_SCALE_VIDEO", 3);		// its last seconds
			Play.Wait(5f);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO"));
		}
	}

	// The diamond buff's seconds left at the game's start run it at 1.2x and end a video buff.
	[Fact]
	public void TheDiamondBuffLeftAtTheStartRunsAt1_2AndEndsTheVideoBuff()
	{
		using (Play play = FieldTests.Field())
		{
			Singleton<GPGSMng>.GetInstance.uADMng.ShowAd("TIME_SCALE_VIDEO");
			EncryptedPlayerPrefs.SetInt("TIME_SCALE_DIA", 600);
			Fresh.Relaunch();
			new Play(play.Server, play.UserId).Enter();
			Assert.Equal(1.2f, Time.timeScale);
			Assert.Equal(0, EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO"));
			Assert.InRange(EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA"), 590, 599);
		}
	}
}
