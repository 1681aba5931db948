using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The jewel tab's list (ScrollView-Panel-JewelryTap): every stack the player holds (kind, level,
/// count, from NewJewelryDataBase.nJewelryData), how full the inventory is (jry_invenLv * 7
/// stacks), and the jewel chosen to set into the sword (GameManager.JewelrySelect). inOutState is
/// set when the inventory was just extended: the next refresh lets Eff_InvenExpend play, then
/// hides it.
/// </summary>
public class JewelryInit : MonoBehaviour
{
	[SerializeField] UIDraggablePanel2 ud_panel2;

	public GameObject Eff_InvenExpend;
	public bool inOutState;

	public int SelectIdx = -1;
	public int SelectLv = -1;
	public int SelectCnt;

	[SerializeField] UISprite spr_select;
	[SerializeField] UILabel lab_selectName;
	[SerializeField] UILabel lab_selectCnt;
	[SerializeField] UILabel lab_invenCnt;

	void OnEnable()
	{
		JewelryListRefresh();
	}

	public void JewelryListRefresh()
	{
		List<int[]> stacks = JewelryStacks();
		lab_invenCnt.text = string.Format("{0}/{1}", stacks.Count, NetworkManager.Instance.jry_invenLv * 7);

		bool selectHeld = false;
		ud_panel2.Init(stacks.Count, delegate(UIListItem item, int index)
		{
			int[] s = stacks[index];
			item.Target.GetComponent<JewelryListInfo>().SetData(JewelryListInfo.ListType.List, s[0], s[1], s[2]);
			if (s[0] == SelectIdx && s[1] == SelectLv)
			{
				SelectCnt = s[2];
				selectHeld = true;
			}
		});
		if (!selectHeld)
		{
			SelectIdx = -1;
		}
		SelectJewelryInfo();

		if (inOutState)
		{
			inOutState = false;
			Invoke("InvenExpendEffectOff", 1f);
		}
	}

	void InvenExpendEffectOff()
	{
		NGUITools.SetActive(Eff_InvenExpend, false);
	}

	public void SelectJewelryInfo()
	{
		if (SelectIdx == -1)
		{
			spr_select.spriteName = "No";
			lab_selectName.text = string.Empty;
			lab_selectCnt.text = string.Empty;
			return;
		}
		JewelryView(spr_select, lab_selectName, SelectIdx, SelectLv);
		lab_selectCnt.text = "x" + SelectCnt;
	}

	/// <summary>The stacks held, {kind, level (0-based), count}, by kind then level.</summary>
	public static List<int[]> JewelryStacks()
	{
		List<int[]> stacks = new List<int[]>();
		for (int i = 0; i < NewJewelryDataBase.nJewelryData.Length; i++)
		{
			Boomlagoon.JSON.JSONObject row = NewJewelryDataBase.nJewelryData[i].Obj;
			int idx = int.Parse(row["s_idx"].Str);
			for (int l = 1; l <= 10; l++)
			{
				int cnt = int.Parse(row["s_level" + l].Str);
				if (cnt > 0)
				{
					stacks.Add(new int[] { idx, l - 1, cnt });
				}
			}
		}
		return stacks;
	}

	/// <summary>A jewel's icon ("jewelry_kind_level") and its name (text table "jewelry_kind").</summary>
	public static void JewelryView(UISprite icon, UILabel name, int idx, int lv)
	{
		GameManager.StringBuilderRemove();
		icon.spriteName = GameManager.sb.Append("jewelry_").Append(idx).Append("_").Append(lv).ToString();
		icon.MakePixelPerfect();
		GameManager.StringBuilderRemove();
		name.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(GameManager.sb.Append("jewelry_").Append(idx).ToString())[lv];
	}
}
