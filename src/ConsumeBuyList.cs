using UnityEngine;

/// <summary>
/// The buy popup of an expendable (popup_inapp_buy_consume_0 … _3, the digit naming the item):
/// how many of it the player holds, shown when it opens and after a purchase.
/// </summary>
public class ConsumeBuyList : MonoBehaviour
{
	public int consumeNum;
	[SerializeField] UILabel lab_haveCnt;

	void Awake()
	{
		int at = name.IndexOf("consume_");
		if (at >= 0)
		{
			consumeNum = name[at + "consume_".Length] - '0';
		}
	}

	void OnEnable()
	{
		SetData();
	}

	public void SetData()
	{
		lab_haveCnt.text = "x" + GameDatabase.GetInstance().gInfoValue.CounsumItemCount(consumeNum);
	}
}
