using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// The distance ranking: the player's recorded rank score, the top-100 tab and the list the server
/// last sent (RankList entries: m_idx, r_score, …).
/// </summary>
public static class RankTotalClass
{
	public static int MyRankMeter = 0;
	public static GameObject RankTop100_gObj;
	public static Rank1_Init total_rank_init;
	public static JSONArray rankList = new JSONArray();

	/// <summary>Keeps the list and hands it to the tab's list (its SetRankList(JSONArray)).</summary>
	public static void GetRankListResult(JSONArray list)
	{
		rankList = list;
		if (total_rank_init != null)
		{
			total_rank_init.gameObject.SendMessage("SetRankList", list);
		}
	}
}
