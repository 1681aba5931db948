using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The jewel tab's combination list (ScrollView-Panel-JewelryCombTap): the stacks held, and the
/// stack chosen to combine (GameManager.JewelryCombSelect) with the jewel of the next level it
/// makes; NewJewelryDataBase.JewelryCombinNotic combines it.
/// </summary>
public class JewelryCombinationInit : MonoBehaviour
{
	[SerializeField] UIDraggablePanel2 ud_panel2;

	public int SelectIdx = -1;
	public int SelectLv = -1;
	public int SelectCnt;

	[SerializeField] UISprite spr_select;
	[SerializeField] UILabel lab_selectName;
	[SerializeField] UILabel lab_selectCnt;
	[SerializeField] UISprite spr_result;
	[SerializeField] UILabel lab_resultName;

	void OnEnable()
	{
		SelectIdx = -1;
		SelectJewelryInfo();
	}

	/// <summary>Shows the choice, and the list again (a combination changes the counts).</summary>
	public void SelectJewelryInfo()
	{
		List<int[]> stacks = JewelryInit.JewelryStacks();
		ud_panel2.Init(stacks.Count, delegate(UIListItem item, int index)
		{
			int[] s = stacks[index];
			item.Target.GetComponent<JewelryListInfo>().SetData(JewelryListInfo.ListType.Combination, s[0], s[1], s[2]);
		});

		if (SelectIdx == -1)
		{
			spr_select.spriteName = "No";
			lab_selectName.text = string.Empty;
			lab_selectCnt.text = string.Empty;
			spr_result.spriteName = "No";
			lab_resultName.text = string.Empty;
			return;
		}
		JewelryInit.JewelryView(spr_select, lab_selectName, SelectIdx, SelectLv);
		lab_selectCnt.text = "x" + SelectCnt;
		// The highest level (9) makes nothing.
		if (SelectLv + 1 < 10)
		{
			JewelryInit.JewelryView(spr_result, lab_resultName, SelectIdx, SelectLv + 1);
		}
		else
		{
			spr_result.spriteName = "No";
			lab_resultName.text = string.Empty;
		}
	}
}
