using UnityEngine;

/// <summary>
/// The time left of a speed ticket in the shop (ADSInit.WeekMountTicketTime): 0 the weekly
/// ticket, 1 the monthly video ticket. Whole days, and on the last day the time to midnight.
/// </summary>
public class WeekMountTicket : MonoBehaviour
{
	public int ticketType;
	[SerializeField] UILabel lab_time;

	public void TextAdd()
	{
		bool held = ticketType == 0 ? NetworkManager.Instance.m_week_Speed20Item : NetworkManager.Instance.m_mounth_VideoItem;
		int day = ticketType == 0 ? NetworkManager.Instance.m_weekSpeed20_LastDay : NetworkManager.Instance.m_mounthVideo_LastDay;
		long sec = ticketType == 0 ? NetworkManager.Instance.m_weekSpeed20_LastDayTime : NetworkManager.Instance.m_mounthVideo_LastDayTime;

		if (!held)
		{
			lab_time.text = string.Empty;
		}
		else if (day > 0)
		{
			lab_time.text = string.Format("D-{0}", day);
		}
		else
		{
			lab_time.text = string.Format("{0:00}:{1:00}:{2:00}", sec / 3600, sec % 3600 / 60, sec % 60);
		}
	}
}
