using UnityEngine.SceneManagement;
using Boomlagoon.JSON;

/// <summary>
/// The seven daily quests, from the server's quest/today list: q_idx 0-6, q_value progress,
/// q_reward 1 once claimed, q_level. The game's events raise them (SetValueQuest: each character
/// a quest number: 0-2 a rebirth, 3 a monster, 4 a boss, 5 an ad watched, 6 the day's item used);
/// a quest is complete at QuestGoal. Progress reaches the server when the quest tab closes
/// (NetworkManager.ToDayQuestAllUpdate).
/// </summary>
public static class ToDayQuestClass
{
	public const int QuestCount = 7;
	public static readonly int[] QuestGoal = { 1, 1, 1, 300, 5, 3, 1 };

	static JSONArray questState = NewState();

	static JSONArray NewState()
	{
		JSONArray state = new JSONArray();
		for (int i = 0; i < QuestCount; i++)
		{
			JSONObject q = new JSONObject();
			q.Add("q_idx", i.ToString());
			q.Add("q_value", "0");
			q.Add("q_reward", "0");
			q.Add("q_level", "0");
			state.Add(q);
		}
		return state;
	}

	public static JSONArray MyDayQuestState()
	{
		return questState;
	}

	/// <summary>
	/// "set": the server's list (a quest it lacks is inserted at zero); "refresh": a new day starts
	/// every quest again.
	/// </summary>
	public static void SetQuestData(JSONArray list, string type)
	{
		questState = NewState();
		if (type == "set")
		{
			bool[] found = new bool[QuestCount];
			for (int i = 0; i < list.Length; i++)
			{
				JSONObject sv = list[i].Obj;
				int idx = int.Parse(sv["q_idx"].Str);
				if (idx < 0 || idx >= QuestCount)
					continue;
				found[idx] = true;
				JSONObject q = questState[idx].Obj;
				q["q_value"] = sv["q_value"].Str;
				q["q_reward"] = sv["q_reward"].Str;
				q["q_level"] = sv["q_level"].Str;
			}
			for (int i = 0; i < QuestCount; i++)
			{
				if (!found[i])
					NetworkManager.Instance.ToDayQuestInsert(i, 0, 0, 0);
			}
		}
		else if (type == "refresh")
		{
			for (int i = 0; i < QuestCount; i++)
			{
				NetworkManager.Instance.ToDayQuestUpdate(i, 0, 0, 0);
			}
			if (SceneManager.GetActiveScene().name == "Game")
				CompleteRewardNotic();
		}
	}

	/// <summary>Raises each quest named by a character of quests that is neither claimed nor complete.</summary>
	public static void SetValueQuest(string quests)
	{
		bool completed = false;
		foreach (char c in quests)
		{
			int idx = c - '0';
			if (idx < 0 || idx >= QuestCount)
				continue;
			JSONObject q = questState[idx].Obj;
			int value = int.Parse(q["q_value"].Str);
			if (q["q_reward"].Str != "0" || value >= QuestGoal[idx])
				continue;
			value++;
			q["q_value"] = value.ToString();
			if (value >= QuestGoal[idx])
				completed = true;
		}
		if (completed)
			CompleteRewardNotic();
	}

	/// <summary>Shows the quests' state on the main view (a complete quest waiting for its reward).</summary>
	public static void CompleteRewardNotic()
	{
		GameManager.gm.DayDiaBoxQuestViewRefresh();
	}
}
