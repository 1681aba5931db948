using UnityEngine;

/// <summary>
/// A relic row's button (RebirthInfo): its level-up button (rIb) or its sell button (rIb_Sell).
/// The row sets rebirthB, and RebirthState gives the relic, its level and its level-up price.
/// </summary>
public class RebirthInfoButton : MonoBehaviour
{
	public RebirthButtonTag rebirthB;
	public RebirthInfo rInfo;
	public int idxxx;
	public int nowLevel;
	long price;

	public void RebirthState(int level, int idx, long upPrice)
	{
		nowLevel = level;
		idxxx = idx;
		price = upPrice;
	}

	void OnClick()
	{
		switch (rebirthB)
		{
		case RebirthButtonTag.RebirthLevelUp:
			LevelUp();
			break;
		case RebirthButtonTag.EvolutionLevelUpNoti:
			// Past level 10 the row offers the evolution whether or not it is affordable.
			if (CanPay())
			{
				LevelUp();
			}
			else if (Relice.getInstance().ReliceLevelUpType(nowLevel))
			{
				GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove);
			}
			break;
		case RebirthButtonTag.MaxLevel:
			GameManager.gm.NotiTextPopUp(513);
			break;
		case RebirthButtonTag.RebirthSell:
			Sell();
			break;
		}
	}

	/// <summary>The levels ReliceLevelUpType names cost diamonds, the others relic points (userData0 key 1).</summary>
	bool CanPay()
	{
		if (Relice.getInstance().ReliceLevelUpType(nowLevel))
		{
			return GameDatabase.GetInstance().gInfoValue.DiamondAll() >= price;
		}
		return long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1)) >= price;
	}

	void LevelUp()
	{
		if (!CanPay())
			return;

		if (Relice.getInstance().ReliceLevelUpType(nowLevel))
		{
			GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, (int)price, 0, true);
		}
		else
		{
			long point = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));
			GameDatabase.GetInstance().DictionarySetData("userData0", 1, (point - price).ToString());
		}
		nowLevel++;
		GameDatabase.GetInstance().DictionarySetData("userData3", idxxx, nowLevel.ToString());
		GameDatabase.GetInstance().rDataReturn.RelicsIn();
		NetworkManager.Instance.RelicUpdateSender(idxxx, nowLevel);
		NetworkManager.Instance.UserInfoSender();
		GameManager.gm.ViewInfoRefresh();
		GameManager.equipInit_relic.RebirthPopOnRefresh();
	}

	/// <summary>
	/// Selling costs the stones the row shows (rebirth_sell_ston of the level plus
	/// rebirth_cnt_sell_ston of the relics owned) and gives back RebirthRefound of the level;
	/// the notice popup asks to confirm.
	/// </summary>
	void Sell()
	{
		int ston = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_sell_ston")[nowLevel - 1])
			+ int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_cnt_sell_ston")[GameDatabase.GetInstance().rDataReturn.mRelicsProssAllCount]);
		GameManager.gm.ReliceNoticPopUp(idxxx, nowLevel, ston, GameDatabase.GetInstance().rDataReturn.RebirthRefound(nowLevel));
	}
}
