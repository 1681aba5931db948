using UnityEngine;

/// <summary>
/// The game-speed buffs on the main screen: the video buff (1.1x, TIME_SCALE_VIDEO seconds left),
/// the diamond buff (1.2x, TIME_SCALE_DIA seconds left) and the weekly speed ticket (1.2x while
/// NetworkManager holds it). GameManager sets the speed of the video and diamond buffs
/// (TiemScaleStart, TimeScaleEnd) and counts their seconds down; this shows them, clears a buff
/// that ends, and sets the speed of the ticket.
/// </summary>
public class TimeScaleBuff : MonoBehaviour
{
	[SerializeField] GameObject obj_videoBuff;
	[SerializeField] UILabel lab_videoTime;
	[SerializeField] GameObject obj_diaBuff;
	[SerializeField] UILabel lab_diaTime;
	[SerializeField] GameObject obj_weekBuff;
	[SerializeField] UILabel lab_weekTime;
	// Shown once when a buff starts: TIME_SCALE_VIDEO_OF / TIME_SCALE_DIA_OF are set to 1 when
	// the game starts and when a video buff is watched, and cleared here once shown.
	[SerializeField] GameObject obj_buffOnEffect;

	/// <summary>
	/// Shows the buffs that have time left; the diamond buff replaces the video buff, as
	/// TiemScaleStart ends the one when the other runs.
	/// </summary>
	public void BuffOnMng()
	{
		int video = EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO");
		int dia = EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA");

		NGUITools.SetActive(obj_weekBuff, false);
		NGUITools.SetActive(obj_diaBuff, dia > 0);
		NGUITools.SetActive(obj_videoBuff, dia <= 0 && video > 0);
		if (dia > 0)
		{
			lab_diaTime.text = TimeText(dia);
		}
		else if (video > 0)
		{
			lab_videoTime.text = TimeText(video);
		}

		if ((dia > 0 && EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA_OF") == 1) || (video > 0 && EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO_OF") == 1))
		{
			NGUITools.SetActive(obj_buffOnEffect, false);
			NGUITools.SetActive(obj_buffOnEffect, true);
		}
		if (dia > 0)
		{
			EncryptedPlayerPrefs.SetInt("TIME_SCALE_DIA_OF", 0);
		}
		if (video > 0)
		{
			EncryptedPlayerPrefs.SetInt("TIME_SCALE_VIDEO_OF", 0);
		}
	}

	/// <summary>The video buff's seconds left, counted down by GameManager each second.</summary>
	public void BuffTimeScaleVideoState(int sec)
	{
		lab_videoTime.text = TimeText(sec);
	}

	public void BuffTimeScaleDiaState(int sec)
	{
		lab_diaTime.text = TimeText(sec);
	}

	/// <summary>
	/// The video buff is over (or gives way to the diamond buff): its time is cleared and its icon
	/// hidden. The speed is GameManager's to set back.
	/// </summary>
	public void BuffTimeScaleVideoEnd()
	{
		EncryptedPlayerPrefs.SetInt("TIME_SCALE_VIDEO", 0);
		lab_videoTime.text = string.Empty;
		NGUITools.SetActive(obj_videoBuff, false);
	}

	public void BuffTimeScaleDiaEnd()
	{
		EncryptedPlayerPrefs.SetInt("TIME_SCALE_DIA", 0);
		lab_diaTime.text = string.Empty;
		NGUITools.SetActive(obj_diaBuff, false);
	}

	/// <summary>The weekly ticket runs the game at 1.2x and stands in for the other buffs.</summary>
	public void WeekTicketGameSpeed20_ON()
	{
		Time.timeScale = 1.2f;
		NGUITools.SetActive(obj_videoBuff, false);
		NGUITools.SetActive(obj_diaBuff, false);
		NGUITools.SetActive(obj_weekBuff, true);
		WeekGameSpeed20TimeState();
	}

	/// <summary>No ticket and no buff time left: normal speed, no buff shown.</summary>
	public void WeekTicketGameSpeed20_OFF()
	{
		Time.timeScale = 1f;
		NGUITools.SetActive(obj_weekBuff, false);
		NGUITools.SetActive(obj_videoBuff, false);
		NGUITools.SetActive(obj_diaBuff, false);
		lab_weekTime.text = string.Empty;
	}

	/// <summary>
	/// The ticket's time left: whole days, and on its last day the seconds to midnight
	/// (m_weekSpeed20_LastDayTime, counted down by GameManager).
	/// </summary>
	public void WeekGameSpeed20TimeState()
	{
		int day = NetworkManager.Instance.m_weekSpeed20_LastDay;
		if (day > 0)
		{
			lab_weekTime.text = string.Format("D-{0}", day);
		}
		else
		{
			lab_weekTime.text = TimeText(NetworkManager.Instance.m_weekSpeed20_LastDayTime);
		}
	}

	// 754 seconds show as "12:34", 3754 as "1:02:34".
	static string TimeText(long sec)
	{
		if (sec < 0)
		{
			sec = 0;
		}
		if (sec >= 3600)
		{
			return string.Format("{0}:{1:00}:{2:00}", sec / 3600, sec % 3600 / 60, sec % 60);
		}
		return string.Format("{0:00}:{1:00}", sec / 60, sec % 60);
	}
}
