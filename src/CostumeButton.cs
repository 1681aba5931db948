using UnityEngine;
using System.Collections.Generic;
using ScottGarland;

/// <summary>
/// A button of the costume tab (CostumeTapInfo): the type tabs (its costButton, by type), and by
/// costumTag buy, buy confirm, wear, release, hide, the page arrows and the option (cho) abilities
/// of the selected piece. etcNumber is the buy kind (1 gold and materials, 2 the piece's currency)
/// the buy confirm button (costumeOkBtn) is given. ButtonOff greys the button and makes it ignore
/// taps.
/// </summary>
public class CostumeButton : MonoBehaviour
{
	public CostumeTag costumTag;
	public int etcNumber;
	[SerializeField]
	private UISprite spr_button;
	[SerializeField]
	private UILabel lab_button;

	static readonly string[] wearPart = { "hat", "armor", "gloves", "shoes" };

	public void ButtonOn()
	{
		enabled = true;
		spr_button.color = Color.white;
		lab_button.color = Color.white;
	}

	public void ButtonOff()
	{
		enabled = false;
		spr_button.color = Color.gray;
		lab_button.color = Color.gray;
	}

	void OnClick()
	{
		// A disabled button ignores taps.
		if (!enabled)
			return;

		CostumeTapInfo cti = GameManager.gm.mCostumeTapInfo;
		int tap = cti.nowSelectTap;
		int num = cti.nowSelectNumber;
		string db = cti.constDataName[tap];

		// The type tabs are CostumeTapInfo.costButton, in type order.
		int tab = System.Array.IndexOf(cti.costButton, this);
		if (tab >= 0)
		{
			cti.nowSelectTap = tab;
			cti.OnStart();
			return;
		}

		switch (costumTag)
		{
		case CostumeTag.TapArrowAbility:
		case CostumeTag.TapArrowInfo:
			cti.cbt.CostumeButtonTapChange(costumTag);
			break;
		case CostumeTag.Buy1:
			// The same checks as the button's look: materials first, then gold.
			if (!cti.buy1Bool)
			{
				GameManager.gm.NotiTextPopUp(346);
			}
			else if (GameManager.GetAllMoney() < CostumeData.SRating_BuyGold(tap, num, cti.nowSelectRating))
			{
				GameManager.gm.NotiTextPopUp(347);
			}
			else
			{
				BuyNoti(cti, 1);
			}
			break;
		case CostumeTag.Buy2:
			{
				object[] cost = CostumeData.CostumeBuyTypeCnt(tap, cti.nowSelectRating, num - 1);
				string goods = (string)cost[0];
				if (GoodsCount(goods) >= (int)cost[1])
				{
					BuyNoti(cti, 2);
				}
				else if (goods == "costume_buy_diamond")
				{
					GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove);
				}
				else if (goods == "costume_buy_potion")
				{
					GameManager.gm.NotiTextPopUp(103, null, ButtonTag.PotionBuyTapMove);
				}
				else
				{
					GameManager.gm.NotiTextPopUp(104, null, ButtonTag.StonBuyTapMove);
				}
			}
			break;
		case CostumeTag.BuyOk:
			GameManager.gm.POPUP_CLOSE(cti.costumeBuyPopUp, 0);
			Buy(cti, etcNumber);
			break;
		case CostumeTag.Wear:
			{
				int now = int.Parse(GameDatabase.GetInstance().DictionaryGetData(db, 0));
				cti.CostumeWearUpdate(tap + 1, num, now);
				GameDatabase.GetInstance().DictionarySetData(db, 0, num.ToString());
				WearRefresh(tap);
				cti.SelectInfo();
			}
			break;
		case CostumeTag.Release:
			cti.CostumeReleaseInfoUpdate(tap + 1, num);
			GameDatabase.GetInstance().DictionarySetData(db, 0, "0");
			WearRefresh(tap);
			cti.SelectInfo();
			break;
		case CostumeTag.HideOn:
		case CostumeTag.HideOff:
			// userData0 keys 31..34 hold the hide flag of each type.
			GameDatabase.GetInstance().DictionarySetData("userData0", 31 + tap, costumTag == CostumeTag.HideOn ? "1" : "0");
			GameManager.gm.pEquipment.SetEquipmentWear(wearPart[tap]);
			cti.SelectInfo();
			NetworkManager.Instance.UserInfoSender();
			break;
		case CostumeTag.ChoAbilityUse:
			CostumeData.ChoCostumeAbilityUse(tap, num);
			break;
		case CostumeTag.ChoAbilityShake:
			{
				// Every option is rerolled (no lock) for the diamonds of the no-lock price.
				int price = CostumeData.ChoAbilityShakePrice(0);
				if (GameDatabase.GetInstance().gInfoValue.DiamondAll() < price)
				{
					GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove);
				}
				else
				{
					CostumeData.ChoCostumeAbilityRandom(tap + 1, num, new bool[CostumeData.choAbilityCount], price, cti.nowSelectRating);
				}
			}
			break;
		}
	}

	/// <summary>Stones, diamonds or potions held, by the name CostumeBuyTypeCnt gives the currency.</summary>
	long GoodsCount(string goods)
	{
		switch (goods)
		{
		case "costume_buy_ston":
			return long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
		case "costume_buy_diamond":
			return long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
		case "costume_buy_potion":
			return long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
		}
		return 0;
	}

	/// <summary>Asks to confirm the purchase of the selected piece; the confirm button keeps the kind.</summary>
	void BuyNoti(CostumeTapInfo cti, int kind)
	{
		cti.costumeOkBtn.etcNumber = kind;
		cti.costumeBuyText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(cti.costumeName_str[cti.nowSelectTap])[cti.nowSelectNumber - 1].Replace("\\n", "\n");
		GameManager.gm.POPUP_OPEN(cti.costumeBuyPopUp);
	}

	/// <summary>Pays for the selected piece, owns and wears it, and tells the server.</summary>
	void Buy(CostumeTapInfo cti, int kind)
	{
		int tap = cti.nowSelectTap;
		int num = cti.nowSelectNumber;
		if (kind == 1)
		{
			BigInteger gold = CostumeData.SRating_BuyGold(tap, num, cti.nowSelectRating);
			GameManager.gm.CalculationMoneySave(gold.ToString(), -1, false);
			// userData13 key i holds the stock of material i.
			Dictionary<int, Dictionary<int, long>> mk = CostumeData.CostumeBuyHeadMakingItem(tap, num - 1);
			if (mk != null && mk[num - 1] != null)
			{
				for (int i = 0; i < 24; i++)
				{
					long need = mk[num - 1][i];
					if (need != 0)
					{
						long left = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", i)) - need;
						GameDatabase.GetInstance().DictionarySetData("userData13", i, left.ToString());
						NetworkManager.Instance.FieldItemUpdateSender(i, left);
					}
				}
			}
		}
		else
		{
			object[] cost = CostumeData.CostumeBuyTypeCnt(tap, cti.nowSelectRating, num - 1);
			int price = (int)cost[1];
			switch ((string)cost[0])
			{
			case "costume_buy_ston":
				GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, price, 0, 0, true);
				break;
			case "costume_buy_diamond":
				GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, price, 0, true);
				break;
			case "costume_buy_potion":
				GameDatabase.GetInstance().gInfoValue.PSD_Counsume(price, 0, 0, 0, true);
				break;
			}
		}

		string db = cti.constDataName[tap];
		int nowWear = int.Parse(GameDatabase.GetInstance().DictionaryGetData(db, 0));
		GameDatabase.GetInstance().DictionarySetData(db, num, "1");
		GameDatabase.GetInstance().DictionarySetData(db, 0, num.ToString());
		cti.CostumeBuyInfoRef(nowWear, tap + 1, num);
		WearRefresh(tap);
		cti.OnStart();
	}

	void WearRefresh(int tap)
	{
		GameManager.gm.pEquipment.SetEquipmentWear(wearPart[tap]);
		GameManager.gm.ViewInfoRefresh();
	}
}
