using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// One daily quest on the main screen (its number questNum, 0-6): its progress against its goal,
/// and whether it is done (ToDayQuestClass).
/// </summary>
public class DayDiaBoxQuestState : MonoBehaviour
{
	public int questNum;
	[SerializeField] UILabel lab_value;
	[SerializeField] GameObject obj_complete;

	public void MainViewQuestName()
	{
		JSONObject q = ToDayQuestClass.MyDayQuestState()[questNum].Obj;
		int value = int.Parse(q["q_value"].Str);
		int goal = ToDayQuestClass.QuestGoal[questNum];
		lab_value.text = string.Format("{0}/{1}", Mathf.Min(value, goal), goal);
		NGUITools.SetActive(obj_complete, value >= goal);
	}
}
