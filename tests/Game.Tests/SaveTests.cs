using System.Collections.Generic;
using Boomlagoon.JSON;
using ScottGarland;
using UnityEngine;
using Xunit;

// Job 29, saving and syncing: the autosave every 30 s, the data sent to the server on pause,
// the save on quit, the reload on the next start, and the server's failure path.
public class SaveTests
{
	static int Potions() { return GameDatabase.GetInstance().gInfoValue.PotionAll(); }

	// A slot of userData0 as the device's save keeps it.
	static string Saved(int slot)
	{
		return JSONObject.Parse(PlayerPrefs.GetString(GameDatabase.SaveKey)).GetObject("userData0").GetObject("value")["data" + slot].Str;
	}

	[Fact]
	public void AutosaveKeepsTheDataEvery30SecondsUnlessAPopupIsOpen()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			Play.Wait(31f);
			Play.Click(ButtonTag.OptionTapOpen);
			GameDatabase.GetInstance().DictionarySetData("userData0", 3, "43");
			Play.Wait(31f);
			Assert.NotEqual("43", Saved(3));
			Play.Click(ButtonTag.TapCloseButton);	// the option popup's own close
			Play.Wait(31f);
			Assert.Equal("43", Saved(3));
		}
	}

	[Fact]
	public void PauseSendsTheDataQuitSavesItAndTheNextStartReloadsIt()
	{
		using (Play first = Play.NewPlayer())
		{
			Play.ClosePopups();
			GameDatabase.GetInstance().gInfoValue.PSD_Save(7, 0, 0, 0, false);
			GameManager gm = GameManager.gm;
			EngineLoop.Pause(true);	// the player leaves the app
			Play.Wait(1f);
			Assert.Equal("7", first.Server.PlayerOf(first.UserId).Member["data3"]);
			EngineLoop.Pause(false);	// and comes back
			Play.Wait(1f);
			Assert.Equal("7", Saved(3));
			Assert.DoesNotContain(gm.ETC_GAMEOBJECT[2], GameManager.popupLIST);	// the loading screen closed after the sync

			TimeRewardTests.StartAgainAfter(first, 2.01);
			Play.Click(ButtonTag.LongTimeReward);	// the offline gold, claimed just before the quit
			BigInteger gold = TimeRewardTests.Gold();
			Host.Quit();	// in the background first, as the start quits: the data goes to the server
			Assert.Equal(gold.ToString(), Saved(5));
			Assert.Equal(gold.ToString(), first.Server.PlayerOf(first.UserId).Member["data5"]);
			Assert.NotEqual("", PlayerPrefs.GetString("LongTimeReward"));

			Fresh.Relaunch();
			new Play(first.Server, first.UserId).Enter();
			Assert.True(TimeRewardTests.Gold() >= gold);	// what was claimed before the quit, and the kills since

			Fresh.Launch();	// another device: what the server kept
			new Play(first.Server, first.UserId).Enter();
			Assert.True(TimeRewardTests.Gold() >= gold);
			Assert.Equal(7, Potions());
		}
	}

	[Fact]
	public void ServerFailingThreeTimesTellsThePlayerTheConnectionIsLost()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			List<string> log = new List<string>();
			Application.logMessageReceived += (message, stack, type) => log.Add(message);
			play.Server.Stop();
			GameDatabase.GetInstance().DictionarySetData("userData0", 3, "9");
			EngineLoop.Pause(true);	// sends the data
			Play.Wait(5f);
			Assert.Equal(2, log.FindAll(m => m.StartsWith("Fail retry {\"CMDG\":\"member\",\"CMD\":\"ProfileChange\"")).Count);	// tried three times
			Assert.Contains("DoFail !!", log);
			Assert.Equal(DataTests.Table("etc_string")[26], GameManager.lab_conf_info.text);
			Assert.Equal(ButtonTag.AppQuit, GameManager.notic_ok_button.bt);
			Assert.Equal("9", Saved(3));	// kept on the device instead
		}
	}
}
