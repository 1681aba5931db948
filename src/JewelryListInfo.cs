using UnityEngine;

/// <summary>
/// One row of the jewel lists (JewelryInit, JewelryCombinationInit, JewelryPurchaseInit): a jewel
/// kind and level with its count. A tap chooses it in its list.
/// </summary>
public class JewelryListInfo : cUIScrollListBase
{
	public enum ListType { List, Combination, Purchase }

	[SerializeField] UISprite spr_icon;
	[SerializeField] UILabel lab_name;
	[SerializeField] UILabel lab_cnt;

	ListType type;
	int idx;
	int lv;
	int cnt;

	public void SetData(ListType listType, int jIdx, int jLv, int jCnt)
	{
		type = listType;
		idx = jIdx;
		lv = jLv;
		cnt = jCnt;
		JewelryInit.JewelryView(spr_icon, lab_name, idx, lv);
		lab_cnt.text = "x" + cnt;
	}

	void OnClick()
	{
		switch (type)
		{
		case ListType.List:
			GameManager.gm.JewelrySelect(idx, lv, cnt);
			break;
		case ListType.Combination:
			GameManager.gm.JewelryCombSelect(idx, lv, cnt);
			break;
		case ListType.Purchase:
			GameManager.jryPurchaseInit.SelectIdx = idx;
			GameManager.jryPurchaseInit.SelectLv = lv;
			GameManager.jryPurchaseInit.SelectJewelryInfo();
			break;
		}
	}
}
