using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// The day dungeon's tab (tap_day_dungeon_list): the dungeon of the day chosen (DayDg_Type, set
/// by GameManager.DayDungeonListTap), the level to enter (DayDg_LvNumber: the one after the
/// highest cleared, as the server last told), the entries left and the time until the next
/// entry comes back.
/// </summary>
public class DayDungeonLevelInit : MonoBehaviour
{
	public int DayDg_Type;
	public int DayDg_LvNumber = 1;

	[SerializeField] UILabel lab_name;
	[SerializeField] UILabel lab_level;
	[SerializeField] UILabel lab_inCount;
	[SerializeField] UILabel lab_time;

	void OnEnable()
	{
		TapLabel();
	}

	public void TapLabel()
	{
		JSONObject current = GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent;
		int cleared = (int)current["day" + DayDg_Type].Obj["clear_level"].Number;
		int maxLevel = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("dayDg_hp").Length;
		DayDg_LvNumber = Mathf.Min(cleared + 1, maxLevel);

		lab_name.text = GameDatabase.GetInstance().gInfoValue.DayDg_DataText(DayDg_Type, "name");
		lab_level.text = "Lv" + DayDg_LvNumber;
		lab_inCount.text = string.Format("{0}/{1}", current["in_cnt"].Number, current["in_max_cnt"].Number);
		TimeLabel(NetworkManager.Instance.dayDungeonInTime);
	}

	/// <summary>Seconds until an entry comes back; -100 (or none left) shows nothing.</summary>
	public void TimeLabel(long sec)
	{
		if (sec <= 0)
		{
			lab_time.text = string.Empty;
			return;
		}
		lab_time.text = string.Format("{0:00}:{1:00}", sec / 60, sec % 60);
	}
}
