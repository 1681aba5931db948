/*
 * Routes a shop button click by purchase type. Cash products go to the network in-app payment
 * request, after a check that stops a weekly or monthly item from being bought while it is already
 * active. Diamond and potion types are handed to GameManager's own purchase methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonInAppBuy : MonoBehaviour
{
	public PurchaseTypeTag purcTypeTag;

	public string productName = string.Empty;

	public PurchaseInAppTag purcTag;

	private static Dictionary<string, int> mw;

	void OnClick()
	{
		// A disabled component ignores clicks, so no purchase or popup starts from an inactive
		// button.
		if(!enabled)
		{
			return;
		}

		switch (purcTypeTag) 
		{
		case PurchaseTypeTag.Cash:

			switch (productName) 
			{
			case "com.mobs.sword_weekblessing":
				if(NetworkManager.Instance.m_week_Speed20Item)
				{
					GameManager.gm.NotiTextPopUp(437, null, ButtonTag.PopUpCloseNoAction);
					return;
				}
				break;

			case "com.mobs.sword_mountblessing":
				if(NetworkManager.Instance.m_mounth_VideoItem)
				{
					GameManager.gm.NotiTextPopUp(438, null, ButtonTag.PopUpCloseNoAction);
					return;
				}
				break;
			}

			NetworkManager.Instance.InappPaySender1(GameManager.ONE, GameManager.ONE, productName);


			break;
			
		case PurchaseTypeTag.G_Cash_Ston:
			break;
		case PurchaseTypeTag.G_Cash_Dia:
			GameManager.gm.DiamondUseItemBuy(productName);
			break;
		case PurchaseTypeTag.G_Cash_Potion:
			GameManager.gm.PotionItemBuy(productName);
			break;
		}
	}
}
