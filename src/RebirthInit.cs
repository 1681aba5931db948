using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The equipment tab's relic page: the list of the relics (one RebirthInfo row each, bound through
/// the scroll list) and the draw button (rbt_Bmng, GameManager.RebirthRandomExtract), which keeps its
/// tag only while a relic is left to draw and the relic points (userData0 key 1) cover the next
/// draw's price (rebirth_all_cnt by the relics owned).
/// </summary>
public class RebirthInit : MonoBehaviour
{
	[SerializeField]
	private UIDraggablePanel2 ud_panel2;
	public ButtonMng rbt_Bmng;
	[SerializeField]
	private UISprite rbt_bg;
	[SerializeField]
	private UILabel rbt_price;
	[SerializeField]
	private UILabel reb_point;

	private List<RebirthInfo> temp = new List<RebirthInfo>();
	private ButtonTag rbt_tag = ButtonTag.None;
	bool init;

	/// <summary>The first enable (when the tab is made) only marks the page; later ones rebuild it.</summary>
	void OnEnable()
	{
		if (init)
		{
			Init();
		}
		else
		{
			init = true;
		}
	}

	public void Init()
	{
		int total = GameDatabase.GetInstance().rDataReturn.mRelicsLevel.Length;
		temp.Clear();
		for (int i = 0; i < total; i++)
			temp.Add(null);

		ud_panel2.Init(total, delegate(UIListItem item, int index)
		{
			RebirthInfo ri = item.Target.GetComponent<RebirthInfo>();
			ri.SetData(index);
			temp[index] = ri;
		});
		RebirthSellCheck();
		Invoke("ResetPosi", 0.1f);
	}

	void ResetPosi()
	{
		ud_panel2.ResetPosition();
	}

	/// <summary>Every row again, after a relic changed or the points did.</summary>
	public void RebirthPopOnRefresh()
	{
		for (int i = 0; i < temp.Count; i++)
		{
			if (temp[i] != null)
			{
				temp[i].RefreshData();
			}
		}
		RebirthSellCheck();
	}

	/// <summary>The relic points held, the next draw's price and whether the draw button acts.</summary>
	public void RebirthSellCheck()
	{
		if (rbt_tag == ButtonTag.None)
		{
			rbt_tag = rbt_Bmng.bt;
		}
		long point = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));
		int total = GameDatabase.GetInstance().rDataReturn.mRelicsLevel.Length;
		int owned = 0;
		for (int i = 0; i < total; i++)
		{
			if (GameDatabase.GetInstance().DictionaryGetData("userData3", i) != "0")
			{
				owned++;
			}
		}
		reb_point.text = string.Format("{0:n0}", point);
		bool ok = false;
		if (owned < total)
		{
			long price = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_all_cnt")[owned]);
			rbt_price.text = string.Format("{0:n0}", price);
			ok = point >= price;
		}
		else
		{
			rbt_price.text = string.Empty;
		}
		rbt_Bmng.bt = ok ? rbt_tag : ButtonTag.None;
		rbt_bg.spriteName = ok ? "main3_07" : "main-copy_61";
	}
}
