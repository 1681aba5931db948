/*
 * Drives the boss and day dungeons through button clicks and timed waits, then checks the game
 * type, the userData0 counters, the server's member row and the reward tables at each step.
 * Exceptions collects the exceptions the engine logs from the moment it is called, so tests call
 * it before the step they expect to throw. KillFrontMonster ends the front monster's fight in one
 * attack. Each test starts from a new player with its first popups closed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Jobs 18 and 19, the dungeons: the boss dungeon entered with a key against the clock, and the day
// dungeon entered through the server, fought and rewarded. The helpers serve the other job files too.
public class DungeonTests
{
	// A new player's first popups (the tutorial, the first-login gift) closed by their close buttons, granting nothing.
	// The exceptions the engine logs from here on (Unity logs those thrown in its callbacks), with their stacks.
	internal static List<string> Exceptions()
	{
		List<string> seen = new List<string>();
		// Message and stack are kept together so a test can match both the value in the message
		// and the method in the stack; the handler stays attached, so later exceptions keep
		// arriving in the same list.
		Application.logMessageReceived += (message, stack, type) => { if (type == LogType.Exception) seen.Add(message + "\n" + stack); };
		return seen;
	}

	static GameObject Popup(string field) { return Play.Field<GameObject>(GameManager.gm, field); }

	static void KillFrontMonster()
	{
		// With one hit point left, the single screen attack kills it; the two-second wait lets the
		// game act on the death before the test checks it.
		GameManager.gm.now_MonsterObjMng.enemy_hp = 1;
		Play.Click(ButtonTag.ScreenAttack);
		Play.Wait(2f);
	}

	[Fact]
	public void BossDungeonSpendsAKeyKeepsTheRoundsRewardAndEndsWhenTheTimeIsUp()
	{
		using (Play play = Play.NewPlayer())
		{
			GameManager gm = GameManager.gm;
			Play.ClosePopups();
			List<string> exceptions = Exceptions();
			GameDatabase.GetInstance().DictionarySetData("userData0", 41, "4");	// the round's fifth monster is next

			Play.Click(ButtonTag.DungeonInKeyCheckPopUp);
			Assert.True(Popup("bd_inKeyCheckpopup").activeSelf);
			// The label reads (bought keys/event keys): here (0/3), and (1/0) after one bought key
			// when no event key is left.
			Assert.Equal("(0/3)", Play.Field<UILabel>(gm, "bd_inKeyCnt").text);	// a new player's three event keys
			ButtonMng ok = Play.Field<ButtonMng[]>(gm, "bd_inKey_btn")[0];
			Assert.Equal(ButtonTag.BossDungeonIn, ok.bt);
			Play.Click(ok.gameObject);
			// Entering spends one event key, taking the count from 3 to 2.
			Assert.Equal("2", Play.Data("userData0", 37));
			Play.Wait(3f);
			Assert.Equal(GameType.BossDungeon, gm.gType);

			KillFrontMonster();
			// With userData0 key 41 at 4, this kill ends the round, so keys 38 and 39 then hold
			// the first line of each reward table.
			Assert.Equal(DataTests.Table("bd_deco_reward")[0], Play.Data("userData0", 38));
			Assert.Equal(DataTests.Table("bd_reli_reward")[0], Play.Data("userData0", 39));
			Assert.Contains(Popup("bd_reward_popup"), GameManager.popupLIST);
			Play.Click(ButtonTag.BossDungeonPlayReward);
			Assert.Equal(GameType.BossDungeon, gm.gType);

			// Waiting out bd_time plus two seconds runs the clock out, which pauses the game and
			// shows the final reward popup.
			Play.Wait(Play.Field<int>(gm, "bd_time") + 2f);
			Assert.Equal(GameType.GamePause, gm.gType);
			Assert.True(Popup("bd_End_AllReward_popup").activeSelf);
			// The end's diamond box draws its count between hidden bounds: it stops there.
			Assert.Contains(exceptions, e => e.Contains("'MQ=='") && e.Contains("GameManager.DiaBoxOpen"));

			Play.Click(ButtonTag.CloseOkOneButton, getObject: Popup("bd_End_AllReward_popup"));
			Play.Wait(2f);
			Assert.Equal(GameType.BasicGame, gm.gType);
		}
	}

	[Fact]
	public void BossDungeonWithNoKeyCannotBeEnteredAndABoughtKeyIsSpentWhenNoEventKeyIsLeft()
	{
		using (Play play = Play.NewPlayer())
		{
			GameManager gm = GameManager.gm;
			Play.ClosePopups();
			GameDatabase.GetInstance().DictionarySetData("userData0", 37, "0");

			Play.Click(ButtonTag.DungeonInKeyCheckPopUp);
			ButtonMng ok = Play.Field<ButtonMng[]>(gm, "bd_inKey_btn")[0];
			// With no key the OK button has no tag, so the click does nothing and the game stays
			// in BasicGame.
			Assert.Equal(ButtonTag.None, ok.bt);
			Assert.Equal(DataTests.Table("etc_string")[336], Play.Field<UILabel>(gm, "bd_inKeyNotic").text);
			Play.Click(ok.gameObject);
			Assert.Equal(GameType.BasicGame, gm.gType);

			// Consumable item 0 is a bought key; with no event key left, entering spends it,
			// leaves key 37 at 0 and pauses the game as the entry begins.
			GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(0, 1);
			Play.Click(ButtonTag.DungeonInKeyCheckPopUp);
			Assert.Equal("(1/0)", Play.Field<UILabel>(gm, "bd_inKeyCnt").text);
			Play.Click(ok.gameObject);
			Assert.Equal(0, GameDatabase.GetInstance().gInfoValue.CounsumItemCount(0));
			Assert.Equal("0", Play.Data("userData0", 37));
			Assert.Equal(GameType.GamePause, gm.gType);
		}
	}

	[Fact]
	public void DayDungeonEnteredThroughTheServerPaysItsRewardAndRaisesTheClearedLevel()
	{
		using (Play play = Play.NewPlayer())
		{
			GameManager gm = GameManager.gm;
			Play.ClosePopups();
			List<string> exceptions = Exceptions();
			GameInfoValue info = GameDatabase.GetInstance().gInfoValue;

			Play.Click(ButtonTag.DungeonTapOpen);
			Assert.True(GameManager.tap_dg_choice.activeSelf);
			Play.Click(ButtonTag.DayDungeonListTap, 4);	// the fifth, whose jewel kind is the last
			Assert.False(GameManager.tap_dg_choice.activeSelf);
			Assert.True(GameManager.tap_dg_list.activeSelf);
			Assert.Equal(1, GameManager.day_DglevelInit.DayDg_LvNumber);
			Play.Click(ButtonTag.DayDungeonIn);
			Play.Wait(3f);
			// The entry goes through the server: afterwards the member's mi_heart_num and the day
			// dungeon's in_cnt are both 0.
			Assert.Equal("0", play.Server.PlayerOf(play.UserId).Member["mi_heart_num"]);
			Assert.Equal(0, (int)info.DayDungeonCurrent["in_cnt"].Number);
			Assert.Equal(GameType.DayDungeon, gm.gType);
			// The fight's time limit is a hidden value: the dungeon goes on without its countdown.
			Assert.Contains(exceptions, e => e.Contains("'=AjN'") && e.Contains("GameManager.GameTypeDayDungeon"));

			// Six kills clear the dungeon at level 1 and show its reward popup, whose label starts
			// with the level and the name of jewel kind 4.
			for (int i = 0; i < 6; i++)
				KillFrontMonster();
			Assert.Contains(Popup("pu_day_clear_reward"), GameManager.popupLIST);
			Assert.Equal(DataTests.Table("etc_string")[87], Play.Field<UILabel>(gm, "lab_day_clear_title_txt").text);
			Assert.StartsWith("Lv1" + DataTests.Table("jry_idx_name")[4] + "\n", Play.Field<UILabel>(gm, "lab_day_clear_rJry").text);
			Play.Click(Play.Field<ButtonMng>(gm, "bm_DayDgItemReward").gameObject);
			Play.Wait(3f);
			Assert.Equal(GameType.BasicGame, gm.gType);
			// Taking the reward returns to BasicGame, sets item 4's count to the first line of
			// dayDg_rwd_item_cnt and raises day4's clear_level to 1.
			Assert.Equal(DataTests.Table("dayDg_rwd_item_cnt")[0], info.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[4].Obj["i_cnt"].Str);
			Assert.Equal(1, (int)info.DayDungeonCurrent["day4"].Obj["clear_level"].Number);
		}
	}

	[Fact]
	public void DayDungeonQuitPaysNothingAndAnEntryWithNoneLeftIsRefused()
	{
		using (Play play = Play.NewPlayer())
		{
			GameManager gm = GameManager.gm;
			Play.ClosePopups();
			GameInfoValue info = GameDatabase.GetInstance().gInfoValue;
			Play.Click(ButtonTag.DungeonTapOpen);
			Play.Click(ButtonTag.DayDungeonListTap, 0);
			Play.Click(ButtonTag.DayDungeonIn);
			Play.Wait(3f);

			// The fail notice's OK quits the dungeon; closing the result returns to BasicGame with
			// no item paid and clear_level still 0.
			Play.Click(ButtonTag.DayDungeonFailNoti);
			Assert.Equal(ButtonTag.DayDungeonQuit, GameManager.notic_ok_button.bt);
			Play.Click(GameManager.notic_ok_button.gameObject);
			Assert.True(gm.ETC_GAMEOBJECT[5].activeSelf);
			Play.Click(ButtonTag.CloseOkOneButton);
			Play.Wait(3f);
			Assert.Equal(GameType.BasicGame, gm.gType);
			Assert.Equal("0", info.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[0].Obj["i_cnt"].Str);
			Assert.Equal(0, (int)info.DayDungeonCurrent["day0"].Obj["clear_level"].Number);

			Play.Click(ButtonTag.DayDungeonIn);
			Play.Wait(2f);
			Assert.Equal(DataTests.Table("etc_string")[105], GameManager.lab_conf_info.text);
			Assert.False(GameManager.tap_dg_list.activeSelf);
			Assert.Equal(GameType.BasicGame, gm.gType);
		}
	}
}
