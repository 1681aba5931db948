using UnityEngine;
using Boomlagoon.JSON;
using ScottGarland;

/// <summary>
/// One row of the family page's list (EquipmentTap_aFamilyInit): the companion at position f_pos
/// of FamilyClass.json_sv_data_family, or for f_pos -1 the list's first row, which holds no
/// companion. Its buttons carry f_pos (etcNumber) and f_idx (etcNumber2), and their tags: the
/// level-up button MoneyLevelUp only while the next money level can be bought, the field button
/// SetFieldFamily, the detail button DetailInfoView.
/// </summary>
public class EquipmentTap_aFamilyInfo : cUIScrollListBase
{
	[SerializeField]
	private GameObject obj_info;
	[SerializeField]
	private UISprite f_icon;
	[SerializeField]
	private UILabel f_name;
	[SerializeField]
	private UILabel f_level;
	[SerializeField]
	private UILabel f_dmg;
	[SerializeField]
	private UILabel f_price;
	[SerializeField]
	private GameObject obj_field_on;
	[SerializeField]
	private ButtonMng b_levelup;
	[SerializeField]
	private UISprite b_levelup_bg;
	[SerializeField]
	private ButtonMng b_field;
	[SerializeField]
	private ButtonMng b_detail;

	public int f_pos = -1;

	public void SetData(int f_pos)
	{
		this.f_pos = f_pos;
		NGUITools.SetActive(obj_info, f_pos >= 0);
		if (f_pos < 0)
			return;

		JSONObject f_obj = FamilyClass.json_sv_data_family[f_pos].Obj;
		int f_idx = int.Parse(f_obj["f_idx"].Str);
		f_icon.spriteName = f_idx.ToString();
		f_icon.MakePixelPerfect();
		f_name.text = FamilyClass.FamilyInfo(f_idx)["f_name"].Str;
		b_levelup.etcNumber = f_pos;
		b_levelup.etcNumber2 = f_idx;
		b_field.etcNumber = f_pos;
		b_field.etcNumber2 = f_idx;
		b_detail.etcNumber = f_pos;
		b_detail.etcNumber2 = f_idx;
		b_field.bt = ButtonTag.SetFieldFamily;
		b_detail.bt = ButtonTag.DetailInfoView;
		SetDataRefresh();
	}

	/// <summary>Level, damage, field mark, and the price of the next money level and whether it can be bought.</summary>
	public void SetDataRefresh()
	{
		if (f_pos < 0)
			return;

		JSONObject f_obj = FamilyClass.json_sv_data_family[f_pos].Obj;
		int f_idx = int.Parse(f_obj["f_idx"].Str);
		int level = int.Parse(f_obj["f_level"].Str);
		GameManager.StringBuilderRemove();
		f_level.text = GameManager.sb.Append("Lv").Append(level).ToString();
		GameManager.StringBuilderRemove();
		f_dmg.text = GameManager.sb.Append(GameDatabase.EtcStringLoad("etc_string", 359))
			.Append(GameManager.ConvertMoneyToString(GameDatabase.GetInstance().gInfoValue.mFamilyDmg[f_idx].ToString())).ToString();
		NGUITools.SetActive(obj_field_on, int.Parse(f_obj["f_use"].Str) > 0);

		bool ok = false;
		if (level < 200)
		{
			BigInteger price = FamilyClass.mUpPrice(level);
			f_price.text = GameManager.ConvertMoneyToString(price.ToString());
			ok = GameManager.GetAllMoney() >= price;
		}
		else
		{
			f_price.text = "MAX";
		}
		// MoneyLevelUp charges without checking, so the button only acts while the price is held.
		b_levelup.bt = ok ? ButtonTag.MoneyLevelUp : ButtonTag.None;
		b_levelup_bg.spriteName = ok ? "cost_ability1" : "cost_ability_gray";
	}
}
