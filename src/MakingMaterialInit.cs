using UnityEngine;

/// <summary>
/// The materials panel of the crafting tab (MakingPopUp.mm_init): how many of each crafting
/// material (userData13, in order) and of each expendable the player holds, and which of them is
/// chosen (now_mMaterialNum, now_mMaterialStr "item", "expend" or "empty", the icon line around
/// it, the expendable's use buttons).
/// </summary>
public class MakingMaterialInit : MonoBehaviour
{
	public UISprite sprite_NowIconLine;
	public GameObject InAppExpendItemBtnParent;
	public int now_mMaterialNum;
	public string now_mMaterialStr = string.Empty;

	[SerializeField] UILabel[] lab_itemCnt;
	[SerializeField] UILabel[] lab_expendCnt;

	void OnEnable()
	{
		MakingListStart();
	}

	public void MakingListStart()
	{
		MMI_ListRef("item");
		MMI_ListRef("expend");
		if (now_mMaterialNum == 0)
		{
			NGUITools.SetActive(InAppExpendItemBtnParent, false);
		}
	}

	/// <summary>"item" redraws the materials' counts (a drop came in), "expend" the expendables'.</summary>
	public void MMI_ListRef(string type)
	{
		if (type == "item")
		{
			for (int i = 0; i < lab_itemCnt.Length; i++)
			{
				lab_itemCnt[i].text = "x" + GameDatabase.GetInstance().DictionaryGetData("userData13", i);
			}
		}
		else if (type == "expend")
		{
			for (int i = 0; i < lab_expendCnt.Length; i++)
			{
				InAppExpendInfo(i);
			}
		}
	}

	/// <summary>The count of expendable i_num, redrawn when it is bought or starts to work.</summary>
	public void InAppExpendInfo(int i_num)
	{
		lab_expendCnt[i_num].text = "x" + GameDatabase.GetInstance().gInfoValue.CounsumItemCount(i_num);
	}
}
