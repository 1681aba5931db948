using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// The detail popup of one owned companion (prefab popup_afamily_detail): name, money level, power
/// level, the copies drawn toward the next power level, damage, and whether it is on the field.
/// Its field button carries the companion's list position for SetFieldFamily.
/// </summary>
public class aFamilyDetail : MonoBehaviour
{
	[SerializeField]
	private UISprite f_icon;
	[SerializeField]
	private UILabel f_name;
	[SerializeField]
	private UILabel f_level;
	[SerializeField]
	private UILabel f_p_level;
	[SerializeField]
	private UILabel f_count;
	[SerializeField]
	private UILabel f_dmg;
	[SerializeField]
	private ButtonMng b_field;
	[SerializeField]
	private GameObject obj_field_on;

	/// <summary>idx is the companion's position in FamilyClass.json_sv_data_family.</summary>
	public void SetData(int idx)
	{
		JSONObject f_obj = FamilyClass.json_sv_data_family[idx].Obj;
		int f_idx = int.Parse(f_obj["f_idx"].Str);
		int level = int.Parse(f_obj["f_level"].Str);
		int p_level = int.Parse(f_obj["f_p_level"].Str);
		int count = int.Parse(f_obj["f_count"].Str);
		JSONObject f_info = FamilyClass.FamilyInfo(f_idx);
		int rating = int.Parse(f_info["f_rating"].Str);

		f_icon.spriteName = f_idx.ToString();
		f_icon.MakePixelPerfect();
		f_name.text = f_info["f_name"].Str;
		GameManager.StringBuilderRemove();
		f_level.text = GameManager.sb.Append("Lv").Append(level).ToString();
		string[] replace = { p_level.ToString() };
		f_p_level.text = GameDatabase.GetInstance().StringChangeInput(GameDatabase.EtcStringLoad("etc_string", 559), replace);

		// Copies needed for the next power level, counted as the draw does: the sum of
		// ever_up_count for this rating over every level already reached.
		if (p_level < 10)
		{
			int need = 0;
			for (int k = 0; k < p_level; k++)
			{
				need += FamilyClass.ever_up_count[rating, k];
			}
			GameManager.StringBuilderRemove();
			f_count.text = GameManager.sb.Append(count).Append("/").Append(need).ToString();
		}
		else
		{
			f_count.text = "MAX";
		}

		GameManager.StringBuilderRemove();
		f_dmg.text = GameManager.sb.Append(GameDatabase.EtcStringLoad("etc_string", 359))
			.Append(GameManager.ConvertMoneyToString(GameDatabase.GetInstance().gInfoValue.mFamilyDmg[f_idx].ToString())).ToString();

		b_field.etcNumber = idx;
		NGUITools.SetActive(obj_field_on, int.Parse(f_obj["f_use"].Str) > 0);
	}
}
