using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// The distance ranking tab (tap_rank1_list). RankTotalClass hands it the server's list
/// (SetRankList); it shows one line a player, best first, and the player's own place.
/// </summary>
public class Rank1_Init : MonoBehaviour
{
	[SerializeField] UILabel lab_rankList;
	[SerializeField] UILabel lab_myRank;

	public void SetRankList(JSONArray list)
	{
		GameManager.StringBuilderRemove();
		int myPlace = 0;
		for (int i = 0; i < list.Length; i++)
		{
			JSONObject row = list[i].Obj;
			GameManager.sb.Append(i + 1).Append(". ").Append(row["r_score"].Str).Append("m\n");
			if (int.Parse(row["m_idx"].Str) == NetworkManager.Instance.u_mIdx)
			{
				myPlace = i + 1;
			}
		}
		lab_rankList.text = GameManager.sb.ToString();
		GameManager.StringBuilderRemove();

		lab_myRank.text = (myPlace > 0) ? string.Format("{0}. {1}m", myPlace, RankTotalClass.MyRankMeter) : string.Format("- {0}m", RankTotalClass.MyRankMeter);
	}
}
