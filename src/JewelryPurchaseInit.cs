using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// The jewel tab's shop (ScrollView-Panel-JewelryFree): the five jewels on offer
/// (gInfoValue.JewelryBuyData, a bought one marked -1), the one chosen to buy with its diamond
/// price, and the time until the server changes the offer (NetworkManager.m_JryRefreshTime).
/// </summary>
public class JewelryPurchaseInit : MonoBehaviour
{
	[SerializeField] UIDraggablePanel2 ud_panel2;

	public int SelectIdx = -1;
	public int SelectLv = -1;

	[SerializeField] UISprite spr_select;
	[SerializeField] UILabel lab_selectName;
	[SerializeField] UILabel lab_price;
	[SerializeField] UILabel lab_time;

	// A new offer has been asked for and has not come yet.
	bool waitList;

	void OnEnable()
	{
		Refresh();
	}

	void Update()
	{
		long sec = NetworkManager.Instance.m_JryRefreshTime;
		lab_time.text = (sec > 0) ? string.Format("{0:00}:{1:00}", sec / 60, sec % 60) : string.Empty;
	}

	/// <summary>The offer came from the server: the list again.</summary>
	public void Refresh()
	{
		waitList = false;
		JSONObject buyList = GameDatabase.GetInstance().gInfoValue.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj;
		List<int[]> offers = new List<int[]>();
		for (int i = 0; i < 5; i++)
		{
			JSONObject offer = buyList["jewelryBuyList" + i].Obj;
			int idx = (int)offer["j_idx"].Number;
			if (idx != -1)
			{
				offers.Add(new int[] { idx, (int)offer["j_lv"].Number, (int)offer["j_cnt"].Number });
			}
		}

		bool selectHeld = false;
		ud_panel2.Init(offers.Count, delegate(UIListItem item, int index)
		{
			int[] o = offers[index];
			item.Target.GetComponent<JewelryListInfo>().SetData(JewelryListInfo.ListType.Purchase, o[0], o[1], o[2]);
			if (o[0] == SelectIdx && o[1] == SelectLv)
			{
				selectHeld = true;
			}
		});
		if (!selectHeld)
		{
			SelectIdx = -1;
			SelectLv = -1;
		}
		SelectJewelryInfo();
	}

	/// <summary>
	/// Called each second once the offer's time has run out: a new offer is asked for once.
	/// </summary>
	public void JewelryListRefresh()
	{
		if (NetworkManager.Instance.m_JryRefreshTime <= 0 && !waitList)
		{
			waitList = true;
			NetworkManager.Instance.JewelryBuyListSender(1);
		}
	}

	/// <summary>A new offer before its time (type 1 the free change); it comes back in Refresh.</summary>
	public void JewelryListShake(int type)
	{
		SelectIdx = -1;
		SelectLv = -1;
		SelectJewelryInfo();
		waitList = true;
		NetworkManager.Instance.JewelryBuyListSender(type);
	}

	public void SelectJewelryInfo()
	{
		if (SelectIdx == -1)
		{
			spr_select.spriteName = "No";
			lab_selectName.text = string.Empty;
			lab_price.text = string.Empty;
			return;
		}
		JewelryInit.JewelryView(spr_select, lab_selectName, SelectIdx, SelectLv);
		lab_price.text = "x" + GameDatabase.GetInstance().gInfoValue.JewelryBuyCount(SelectLv);
	}
}
