using System.Linq;
using UnityEngine;
using Xunit;

// Job 11, quests: the achievements (userData10 levels, userData11 counts, goals qu_na<n>, rewards
// qu_complete_reward<n>) and the daily quests (ToDayQuestClass, the server's quest/today rows).
public class QuestTests
{
	// Quest 0 (taps) at its first goal (qu_na0: 10); its reward at level 0 is 5 potions.
	[Fact]
	public void AnAchievementAtItsGoalIsClaimedFromTheQuestTabAndKeptByTheServer()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			GameDatabase.GetInstance().DictionarySetData("userData11", 0, "10");
			GameInfoValue info = GameDatabase.GetInstance().gInfoValue;
			int potions = info.PotionAll();

			Play.Click(ButtonTag.QuestListTapOpen);
			QuestInfo row = GameManager.popup_questInit.list_temp_QInfo[0];
			Assert.Equal("10 / 10", row.q_reward_text.text);
			Play.Click(row.b_mng.gameObject);
			Assert.Equal("1", Play.Data("userData10", 0));
			Assert.Equal(potions + 5, info.PotionAll());
			Assert.Equal(ButtonTag.None, row.b_mng.bt);

			Play.Click(ButtonTag.PopUpCloseNoAction);	// the reward, shown over the tab
			Play.Click(ButtonTag.TapCloseButton);
			Assert.Equal("1", Kept.Row(play, "quest", "q_idx", "0")["q_level"]);
		}
	}

	// Getting all claims each complete quest once, summing the rewards by kind: quest 0 at level 1
	// stones, quest 5 at level 0 potions, quest 20 diamonds (all 10 / 5 / 5 by the tables); a quest
	// at its last level (quest_MaxLv) is not claimed whatever its count.
	[Fact]
	public void GettingAllClaimsEachCompleteQuestOnceAndSkipsFinishedOnes()
	{
		using (Play play = Play.NewPlayer())
		{
			GameDatabase db = GameDatabase.GetInstance();
			foreach ((int quest, string level, string count) in new[] { (0, "1", "20"), (5, "0", "15"), (20, "0", "10"), (3, "10", "99999"), (7, "0", "9") })
			{
				db.DictionarySetData("userData10", quest, level);
				db.DictionarySetData("userData11", quest, count);
			}
			GameInfoValue info = db.gInfoValue;
			int[] before = { info.StonAll(), info.PotionAll(), info.DiamondAll() };
			Play.Click(ButtonTag.QuestListTapOpen);
			Play.Click(ButtonTag.QuestAllGet);
			Assert.Equal(new[] { before[0] + 10, before[1] + 5, before[2] + 5 }, new[] { info.StonAll(), info.PotionAll(), info.DiamondAll() });
			Assert.Equal(new[] { "2", "1", "1", "10", "0" }, new[] { 0, 5, 20, 3, 7 }.Select(q => Play.Data("userData10", q)));
		}
	}

	// Each game event raises its daily quests (SetValueQuest: 0-2 a rebirth, 3 a monster …) up to
	// the goal; on the tab's daily panel only a complete quest's row claims it, opening the daily
	// box (which stops at its hidden count). The progress and the claim reach the server.
	[Fact]
	public void DailyQuestsCountUpToTheirGoalAndAreClaimedFromTheirRowOnTheQuestTab()
	{
		using (Play play = Play.NewPlayer())
		{
			Play.ClosePopups();
			string thrown = null;
			Application.logMessageReceived += (m, s, t) => { if (t == LogType.Exception) thrown = s; };
			ToDayQuestClass.SetValueQuest("3");
			ToDayQuestClass.SetValueQuest("30");
			ToDayQuestClass.SetValueQuest("0");
			Assert.Equal(new[] { "1", "2" }, new[] { 0, 3 }.Select(q => ToDayQuestClass.MyDayQuestState()[q].Obj["q_value"].Str));

			Play.Click(ButtonTag.QuestListTapOpen);
			Play.Click(ButtonTag.DayQuestTap);
			ButtonMng claim = GameManager.popup_day_questInit.GetComponentsInChildren<ButtonMng>().Single(b => b.bt == ButtonTag.DayQuest_Complete);
			Play.Click(claim.gameObject);
			Assert.Contains("GameManager.DiaBoxOpen", thrown);
			Assert.Equal(ButtonTag.None, claim.bt);
			Play.Click(ButtonTag.TapCloseButton, getObject: GameManager.popup_quest);
			Assert.Equal("2", Kept.Row(play, "quest/today", "q_idx", "3")["q_value"]);
			Assert.Equal("1", Kept.Row(play, "quest/today", "q_idx", "0")["q_reward"]);
		}
	}
}
