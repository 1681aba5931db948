using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// The quest tab's daily quest panel (ScrollView-Panel_day_quest), switched on and off by GameManager:
/// one row a daily quest (ToDayQuestClass) with its progress, claimable once complete.
/// </summary>
public class DayQuestInit : MonoBehaviour
{
	[SerializeField]
	private UIDraggablePanel2 ud_panel2;

	[SerializeField]
	private UISprite dayQ_ButtonBg;
	[SerializeField]
	private UISprite allQ_ButtonBg;

	private void OnEnable()
	{
		DayQuestListSet();

		dayQ_ButtonBg.spriteName = "main3_07"; //버튼 ON/OFF
		allQ_ButtonBg.spriteName = "main-copy_61"; //버튼 ON/OFF
	}

	public void DayQuestListSet()
	{
		ud_panel2.Init(ToDayQuestClass.QuestCount, delegate(UIListItem item, int index)
		{
			DayDiaBoxQuestState state = item.Target.GetComponent<DayDiaBoxQuestState>();
			state.questNum = index;
			state.MainViewQuestName();

			// Only a complete quest not yet claimed (q_reward 0) carries the claim.
			JSONObject q = ToDayQuestClass.MyDayQuestState()[index].Obj;
			ButtonMng bm = item.Target.GetComponent<ButtonMng>();
			bm.etcNumber = index;
			if (q["q_reward"].Str == "0" && int.Parse(q["q_value"].Str) >= ToDayQuestClass.QuestGoal[index])
				bm.bt = ButtonTag.DayQuest_Complete;
			else
				bm.bt = ButtonTag.None;
		});
	}

	/// <summary>
	/// Quest idx is claimed (q_reward 1, kept by the server, so ToDayQuestAllUpdate no longer sends
	/// it) and its reward, the daily quest box, opens.
	/// </summary>
	public void DayQuestComplete(int idx)
	{
		JSONObject q = ToDayQuestClass.MyDayQuestState()[idx].Obj;
		q["q_reward"] = "1";
		NetworkManager.Instance.ToDayQuestUpdate(idx, int.Parse(q["q_value"].Str), 1, int.Parse(q["q_level"].Str));
		DayQuestListSet();
		GameManager.gm.QuestReward(3, 1);
	}
}
