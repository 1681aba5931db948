using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// The result popup of a companion draw (prefab popup_afamily_raffle_result). Each result is
/// {f_idx, "New"/"Old", "ever_up_ok"/"ever_up_no", new power level}; a result with no f_idx (the
/// draw found nothing) and the cells past the results are hidden.
/// </summary>
public class aFamilyRaffleResult : MonoBehaviour
{
	[SerializeField]
	private GameObject[] rst_obj;
	[SerializeField]
	private UISprite[] rst_icon;
	[SerializeField]
	private UILabel[] rst_name;
	/// <summary>Marks a companion drawn for the first time.</summary>
	[SerializeField]
	private GameObject[] rst_new;
	/// <summary>The power level a duplicate raised the companion to, empty otherwise.</summary>
	[SerializeField]
	private UILabel[] rst_ever;

	public void SetData(List<object[]> raf_result)
	{
		for (int i = 0; i < rst_obj.Length; i++)
		{
			if (i >= raf_result.Count || raf_result[i][0] == null)
			{
				NGUITools.SetActive(rst_obj[i], false);
				continue;
			}
			NGUITools.SetActive(rst_obj[i], true);
			int f_idx = (int)raf_result[i][0];
			JSONObject f_info = FamilyClass.FamilyInfo(f_idx);
			rst_icon[i].spriteName = f_idx.ToString();
			rst_icon[i].MakePixelPerfect();
			rst_name[i].text = f_info["f_name"].Str;
			NGUITools.SetActive(rst_new[i], (string)raf_result[i][1] == "New");
			if ((string)raf_result[i][2] == "ever_up_ok")
			{
				string[] replace = { raf_result[i][3].ToString() };
				rst_ever[i].text = GameDatabase.GetInstance().StringChangeInput(GameDatabase.EtcStringLoad("etc_string", 559), replace);
			}
			else
			{
				rst_ever[i].text = string.Empty;
			}
		}
	}
}
