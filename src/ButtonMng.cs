using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using Boomlagoon.JSON;
using ScottGarland;

/*
 * 버튼 매니져
 * */
/// <summary>
/// The game's general button: bt picks what a click (NGUI's OnClick) does, and etcNumber,
/// etcNumber2, etcString and getObject carry what the code that set the tag put on the button. The
/// notice popup's OK button (GameManager.notic_ok_button) is one of these: NotiTextPopUp gives it
/// the tag, so its click carries on with what the notice asked.
/// </summary>
public class ButtonMng : MonoBehaviour {
	public ButtonTag bt;
	public int etcNumber;
	public int etcNumber2;
	public string etcString = string.Empty;
	public string etcString2 = string.Empty;
	/// <summary>The popup a close button shuts, or an object whose name carries a value (relic level, offline reward).</summary>
	public GameObject getObject;

	void OnClick()
	{
		// A disabled button (e.g. the day dungeon reward's close until the reward shows) ignores clicks.
		if (!enabled)
		{
			return;
		}

		// Read before anything closes the notice: its OnDisable clears the OK button's values.
		int n = etcNumber;
		int n2 = etcNumber2;
		string s = etcString;
		GameManager gm = GameManager.gm;
		GameInfoValue info = GameDatabase.GetInstance().gInfoValue;

		switch (bt)
		{
		case ButtonTag.None:
		case ButtonTag.JuvenRouletteNone:
		case ButtonTag.Reinforce_InNone:
			break;

		// 팝업 닫기
		case ButtonTag.PopUpCloseNoAction:
		case ButtonTag.TapCloseButton:
		case ButtonTag.CityMaxLevelNotiClose:
		case ButtonTag.ChoCostAbilityChangeErr:
		case ButtonTag.DgSwordMateNo:
		case ButtonTag.DgSwordMaxClose:
		case ButtonTag.FiverTimeOver:
		case ButtonTag.InSwordFiverStart:
			Close(0);
			break;
		// The OK of a result popup: POPUP_CLOSE's confirm actions run (rewards, leaving the dungeon).
		case ButtonTag.CloseOkOneButton:
			Close(1);
			break;

		case ButtonTag.AppQuit:
			Application.Quit();
			break;
		case ButtonTag.IntroNetworkError:
			// Try again: the Intro starts over with its sign-in.
			SceneManager.LoadScene("Intro");
			break;

		// 상점 이동
		case ButtonTag.DiamondBuyTapMove:
			Close(0);
			gm.EmergencyDiaPurch();
			break;
		case ButtonTag.PotionBuyTapMove:
			Close(0);
			gm.InAppPotionStonPopUpList(0);
			break;
		case ButtonTag.StonBuyTapMove:
			Close(0);
			gm.InAppPotionStonPopUpList(1);
			break;

		// 구매
		case ButtonTag.BuyMakingDesign:
			if (this == GameManager.notic_ok_button)
			{
				Close(0);
				info.PSD_Counsume(n2, 0, 0, 0, true);
				gm.MakingMetarialBuy("design", n, n2);
			}
			else
			{
				// A shop row (MakingShopInfo: design, potion price): the notice asks first.
				gm.BuyConfirmPurchaseInfoReset();
				GameManager.notic_ok_button.etcNumber = n;
				GameManager.notic_ok_button.etcNumber2 = n2;
				gm.ConsumeBuyDesignConfirm(n2);
			}
			break;
		case ButtonTag.ConsumeBuyMecanicConfirm:
			gm.BuyConfirmPurchaseInfoReset();
			GameManager.notic_ok_button.etcString = s;
			gm.ConsumeBuyMecanicConfirm(s);
			break;
		case ButtonTag.InAppExpendablesBuy:
			// The product (etcString) bought for the diamonds ConsumeBuyMecanicConfirm put in etcNumber2.
			if (info.DiamondAll() < n2)
			{
				gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false);
				return;
			}
			Close(0);
			info.PSD_Counsume(0, 0, n2, 0, true);
			gm.purchaseSucceededSetData(s);
			break;
		case ButtonTag.FingerPotionBuy:
		{
			// PotionItemBuy: 0 magic, 1 mind, 2 angel finger, for the potions its notice shows.
			string[] product = { "com.mobs.sword_magicfinger1", "com.mobs.sword_mindfinger", "com.mobs.sword_angelfinger" };
			int[] price = { 4999, 6999, 6999 };
			Close(0);
			info.PSD_Counsume(price[n], 0, 0, 0, true);
			gm.purchaseSucceededSetData(product[n]);
			break;
		}
		case ButtonTag.MagicFingerDiaBuy:
		case ButtonTag.MindFingerDiaBuy:
		{
			// DiamondUseItemBuy: etcString the period ("magic1day" …), {hours, diamonds}.
			bool magic = bt == ButtonTag.MagicFingerDiaBuy;
			int[] period = magic ? GameDatabase.GetInstance().MagicFingerBuyDia(s) : GameDatabase.GetInstance().MindFingerBuyDia(s);
			if (info.DiamondAll() < period[1])
			{
				gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false);
				return;
			}
			Close(0);
			info.PSD_Counsume(0, 0, period[1], 0, true);
			NetworkManager.Instance.FingerPeriodBuySender(magic ? "magic" : "mind", period[0]);
			break;
		}
		case ButtonTag.InAppExpendPopUpList:
			gm.InAppExpendPopUpList(n);
			break;

		// 검 강화
		case ButtonTag.Reinforce_InReinforce:
			gm.SwordReinforce();
			break;
		case ButtonTag.SwordPotionPlusPercentCheck:
			gm.SwordPotionPlusPercentCheck("Button-potion-reinforce-lvpercent");
			break;
		case ButtonTag.SwordStonePlusPercentCheck:
			gm.SwordStonePlusPercentCheck("Button-stone-reinforce-lvnodown");
			break;
		case ButtonTag.MainReinforceWaringGoGo:
			Close(0);
			gm.SowrdReinforceStart(true, false);
			break;
		case ButtonTag.InChoSword:
			// Lv130 needs the transcend sword: taken up, and the server told.
			Close(0);
			NetworkManager.Instance.mi_cho_sword = 1;
			NetworkManager.Instance.UserInfoSender();
			break;
		case ButtonTag.DamagePlusUpgrade:
			gm.DamagePlusUpgrade();
			break;
		case ButtonTag.PetSizeUpgrade:
			gm.PetSizeUpgrade(string.IsNullOrEmpty(s) ? "one" : s);
			break;

		// 전투
		case ButtonTag.ScreenAttack:
			gm.ScreenAttack();
			break;
		case ButtonTag.SkillOneClick:
			gm.SkillOneClick();
			break;
		case ButtonTag.SkillTwooClick:
			gm.SkillTwooClick();
			break;
		case ButtonTag.ItemAttackSpdUp:
			gm.ItemAttackSpdUp();
			break;
		case ButtonTag.ItemAttackPowerX2:
			gm.ItemAttackPowerX2();
			break;
		case ButtonTag.ItemAttackPowerX5:
			gm.ItemAttackPowerX5();
			break;
		case ButtonTag.BossDirectStart:
			gm.BossDirectStart();
			break;
		case ButtonTag.AngelCancel:
			gm.AngelCancel();
			break;

		// 보스 던전
		case ButtonTag.DungeonInKeyCheckPopUp:
			gm.DungeonInKeyCheckPopUp();
			break;
		case ButtonTag.BossDungeonIn:
			gm.OutBasicGameInBossDungeonMapMonsterSetting();
			break;
		case ButtonTag.BossDungeonPlayReward:
			gm.BossDungeonPlayReward();
			break;
		case ButtonTag.GetKeyCompleate:
			gm.GetKeyCompleate();
			break;

		// 요일 던전
		case ButtonTag.DungeonTapOpen:
			gm.DungeonTapOpen();
			break;
		case ButtonTag.DayDungeonListTap:
			// The choice popup gives way to the dungeon's list (DayDungeonStart closes only the list).
			gm.POPUP_CLOSE(GameManager.tap_dg_choice, 0);
			gm.DayDungeonListTap(n);
			break;
		case ButtonTag.DayDungeonInNotic:
			gm.DayDungeonInNotic();
			break;
		case ButtonTag.DayDungeonIn:
			NetworkManager.Instance.DayDungeonIn(GameManager.day_DglevelInit.DayDg_Type);
			break;
		case ButtonTag.DayDungeonFailNoti:
			gm.DayDungeonFailNoti();
			break;
		case ButtonTag.DayDungeonQuit:
			// Leaving counts as a failure; closing the fail popup ends the dungeon.
			Close(0);
			gm.DayDungeonFail(111);
			break;

		// 환생
		case ButtonTag.RecoveryConfirmPopUp:
			gm.RecoveryConfirmPopUp();
			break;
		case ButtonTag.Juvenescence:
			// The rank is closed with the meter reached, then RankStart leads on to the rebirth.
			gm.LoadingOpen("null");
			NetworkManager.Instance.RankTop100_Rebirth1();
			NetworkManager.Instance.RankTop100StartSender_Reb();
			break;
		case ButtonTag.JuvenRoulette:
			gm.RouletteTap();
			break;
		case ButtonTag.JuvenRouletteStartNoti:
		{
			int price = int.Parse(GameDatabase.DecodeString(info.GetTxtFileData("roulette_price")[NetworkManager.Instance.DecoRouletteX < 2 ? 0 : 1]));
			if (info.DiamondAll() < price)
			{
				gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove, false);
				return;
			}
			GameManager._roulette.SetRoulette();
			break;
		}
		case ButtonTag.JuvenRewardClose:
			// The rebirth's rating reward popup: what it gave (etcString) shows on the main view.
			Close(0);
			gm.MoneyViewRefresh(s, true);
			break;
		case ButtonTag.RebirthRandomExtract:
			gm.RebirthRandomExtract();
			break;
		case ButtonTag.JuvenSuccessClose:
			gm.JuvenSuccessClose();
			break;
		case ButtonTag.ReliceSellSuccess:
		{
			// ReliceNoticPopUp: the relic in etcNumber, its level in getObject's name; the stones
			// it costs as its row showed them.
			int level = int.Parse(getObject.name);
			int ston = int.Parse(info.GetTxtFileData("rebirth_sell_ston")[level - 1])
				+ int.Parse(info.GetTxtFileData("rebirth_cnt_sell_ston")[GameDatabase.GetInstance().rDataReturn.mRelicsProssAllCount]);
			gm.ReliceSellSuccess(n, level, ston, info.StonAll());
			break;
		}

		// 제작
		case ButtonTag.MakingTap:
			gm.MakingTap();
			break;
		case ButtonTag.MakingListPanel:
			gm.MakingListPanel(n);
			gm.MakingListTapRefresh();
			break;
		case ButtonTag.MakingInfo_Choice:
		{
			MakingInit init = GameManager.making_popup.m_init;
			init.making_sm.idx = n;
			init.making_sm.MakingImteList();
			init.MakingSelectBg();
			break;
		}
		case ButtonTag.Making_Start:
			gm.MakingResultStart(n);
			break;
		case ButtonTag.MakingHighSton:
			GameManager.making_popup.mhs_init.MakingHighStonResult(n);
			break;
		case ButtonTag.AncientNotiInfo:
			GameManager.making_popup.mhs_init.AncientNotiInfo();
			break;
		case ButtonTag.Oora_Select:
		{
			// Into the first empty slot; with none empty the slot change popup picks one.
			int[] slots = gm.making_InDt.OoraSelect();
			for (int i = 0; i < info.MaxOoraSelect; i++)
			{
				if (slots[i] == 0)
				{
					gm.making_InDt.OoraSlotSelect(i);
					return;
				}
			}
			GameManager.making_popup.ms_init.OoraMaxSlotChange();
			break;
		}
		case ButtonTag.Oora_Release:
		{
			MakingSelectInit ms = GameManager.making_popup.ms_init;
			int sel = ms.now_mSelectNum;
			int[] slots = gm.making_InDt.OoraSelect();
			for (int i = 0; i < info.MaxOoraSelect; i++)
			{
				if (slots[i] == sel)
				{
					// As OoraCountZeroCheck empties a slot: its aura stops, the choice clears.
					gm.making_InDt.op.oora_ppty_apply[sel - 1].mAtnCnt = 10;
					ms.now_mSelectNum = 0;
					gm.making_InDt.OoraSlotSelect(i);
					break;
				}
			}
			break;
		}
		case ButtonTag.Oora_SlotChange0:
			gm.making_InDt.OoraSlotMaxChange(0);
			break;
		case ButtonTag.Oora_SlotChange1:
			gm.making_InDt.OoraSlotMaxChange(1);
			break;
		case ButtonTag.Oora_SlotChange2:
			gm.making_InDt.OoraSlotMaxChange(2);
			break;
		case ButtonTag.Oora_SlotChange3:
			gm.making_InDt.OoraSlotMaxChange(3);
			break;

		// 퀘스트
		case ButtonTag.QuestListTapOpen:
			gm.QuestListTapOpen();
			break;
		case ButtonTag.Quest_Complete:
		{
			int[] reward = new int[3];
			QuestComplete(n, reward);
			QuestRewardShow(reward);
			break;
		}
		case ButtonTag.QuestAllGet:
		{
			int[] reward = new int[3];
			for (int i = 0; i < info.QuestAllCnt; i++)
			{
				int level = info.GetQuestLevel(i);
				if (level < int.Parse(info.GetTxtFileData("quest_MaxLv")[i])
					&& info.GetQuestCount(i) >= long.Parse(info.GetTxtFileData("qu_na" + i)[level]))
				{
					QuestComplete(i, reward);
				}
			}
			QuestRewardShow(reward);
			break;
		}
		// 일일 퀘스트: the tab shows the daily panel or the achievements
		case ButtonTag.DayQuestTap:
		case ButtonTag.AllQuestTap:
			NGUITools.SetActive(GameManager.popup_questInit.gameObject, bt == ButtonTag.AllQuestTap);
			NGUITools.SetActive(GameManager.popup_day_questInit.gameObject, bt == ButtonTag.DayQuestTap);
			break;
		case ButtonTag.DayQuest_Complete:
			GameManager.popup_day_questInit.DayQuestComplete(n);
			break;

		// 보석
		case ButtonTag.JewelryTapOpen:
			gm.JewelryTapOpen();
			break;
		case ButtonTag.JewelryListTapMove:
			Close(0);
			gm.JewelryTap(JewelryNumber.List);
			break;
		case ButtonTag.JewelryTapOpenInvenExpend:
			gm.JewelryTapOpenExpendStart(GameManager.OBJ_Notic);
			break;
		case ButtonTag.JewelryAddHoleDia:
		{
			// JewelryButtonMng put the diamonds asked in etcNumber.
			Close(0);
			int sword = GameManager.Jry_Sword_Init.SelectSwordNumber;
			int slot = NewJewelryDataBase.SwordSlotOpenNumber(sword);
			if (slot == -1)
			{
				return;
			}
			info.PSD_Counsume(0, 0, n, 0, true);
			SwordHoleOpen(sword, slot);
			break;
		}
		case ButtonTag.JewelryAddHole:
		{
			// The item way: one "hole_add_item" of the socket's number (the day dungeons drop 0-4).
			Close(0);
			int sword = GameManager.Jry_Sword_Init.SelectSwordNumber;
			int slot = NewJewelryDataBase.SwordSlotOpenNumber(sword);
			if (slot == -1)
			{
				return;
			}
			int item = slot - 1;
			long have = long.Parse(info.DayDungeonItem["DayDungeonItem"].Obj["Item"].Array[item].Obj["i_cnt"].Str);
			if (have < 1)
			{
				gm.NotiTextPopUp(142, null, ButtonTag.TapCloseButton, false);
				return;
			}
			info.DayDungeonItemDrop(item, -1);
			NetworkManager.Instance.DayItemUpdateSender(item, (have - 1).ToString());
			SwordHoleOpen(sword, slot);
			break;
		}
		case ButtonTag.JewelryPurchase:
		{
			int idx = GameManager.jryPurchaseInit.SelectIdx;
			int lv = GameManager.jryPurchaseInit.SelectLv;
			Close(0);
			if (idx == -1)
			{
				return;
			}
			info.PSD_Counsume(0, 0, int.Parse(info.JewelryBuyCount(lv)), 0, true);
			NewJewelryDataBase.MailGetSendJewelry(new List<int[]> { new int[] { idx, lv + 1, 1 } });
			// The offer is sold: marked as JewelryBuyListRecv marks a bought slot.
			JSONObject buyList = info.JewelryBuyData["Jewelry_Data"].Obj["JewelryBuy"].Obj;
			for (int i = 0; i < 5; i++)
			{
				JSONObject offer = buyList["jewelryBuyList" + i].Obj;
				if ((int)offer["j_idx"].Number == idx && (int)offer["j_lv"].Number == lv)
				{
					EncryptedPlayerPrefs.SetInt("jelewry_buy_slot" + i, 1);
					offer["j_idx"] = -1.0f;
					offer["j_lv"] = -1.0f;
					offer["j_cnt"] = -1.0f;
					break;
				}
			}
			GameManager.jryPurchaseInit.Refresh();
			GameManager.jryInit.JewelryListRefresh();
			break;
		}
		case ButtonTag.JewelryStonRefresh:
			// The 100 stones JewelryButtonMng's notice asked; type 1 is the free change.
			Close(0);
			info.PSD_Counsume(0, 100, 0, 0, true);
			GameManager.jryPurchaseInit.JewelryListShake(2);
			break;

		// 동료
		case ButtonTag.FamilyAllUp:
			GameManager.equipInit_family.FamilyAll();
			break;
		case ButtonTag.FamilyDeployedAllUp:
			GameManager.equipInit_family.FamilyDeployedAll();
			break;
		case ButtonTag.MoneyLevelUp:
			// A list row (EquipmentTap_aFamilyInfo): its place in the list and the companion.
			GameManager.equipInit_family.MoneyLevelUp(n, n2);
			GameManager.equipInit_family.RefreshInit(n);
			GameManager.equipInit_family.FamilyAllLevelUpCheck();
			FamilyClass.MoneyLevelCla_SaveAll();
			break;
		case ButtonTag.Raffle1:
			GameManager.equipInit_family.Raffle1(s);
			break;
		case ButtonTag.Raffle2:
			GameManager.equipInit_family.Raffle2(s);
			break;
		case ButtonTag.SortRatingInit:
			GameManager.equipInit_family.SortRatingInit();
			break;
		case ButtonTag.SortWearInit:
			GameManager.equipInit_family.SortWearInit();
			break;
		case ButtonTag.DetailInfoView:
			GameManager.equipInit_family.DetailInfoView(n, s);
			break;
		case ButtonTag.DetailChangeInfo:
			GameManager.equipInit_family.DetailChangeInfo(n);
			break;
		case ButtonTag.SetFieldFamily:
		{
			// From the list row or from the detail popup, which is then shown again.
			aFamilyDetail detail = InParent<aFamilyDetail>();
			GameManager.equipInit_family.SetFieldFamily(n, detail != null ? detail.gameObject : null);
			break;
		}
		case ButtonTag.FamilyHelpNotic:
			gm.FamilyHelpNotic();
			break;

		// 도시
		case ButtonTag.CityTapIn:
			gm.CityTapIn();
			break;
		case ButtonTag.CityInstantCreate:
			Close(0);
			GameManager.CityMng.CityInstantCreate();
			break;
		case ButtonTag.CityNoFloorBuildingList:
			GameManager.CityMng.CityNoFloorBuildingList();
			break;

		// 코스튬
		case ButtonTag.KHCRoomListTapOpen:
			gm.KHCRoomListTapOpen();
			break;
		case ButtonTag.ChoCostumeUpStateLockBoxOn:
			gm.mCostumeTapInfo.ChoCostumeUpStateLockBoxOn();
			break;
		case ButtonTag.ChoCostumeUpStateLockBoxOff:
			gm.mCostumeTapInfo.ChoCostumeUpStateLockBoxOff();
			break;

		// 우편
		case ButtonTag.MailTapOpen:
			gm.MailTapOpen();
			break;
		case ButtonTag.MailGetRewardPopUp:
			// A mail row (MailInfo): its place in the list and its r_idx.
			gm.MailGetRewardPopUp(n, n2);
			break;
		case ButtonTag.MailGetRewardSender:
			Close(0);
			gm.MailGetRewardSender(n);
			break;
		case ButtonTag.MailGetAllRewardSender:
			gm.MailGetAllRewardSender();
			break;

		// 탭, 팝업
		case ButtonTag.EquipTapOpen:
			gm.EquipTapOpen();
			break;
		case ButtonTag.EquipTapClose:
			gm.EquipTapClose();
			break;
		case ButtonTag.PlayerDetailPopUpOpen:
			gm.PlayerDetailPopUpOpen();
			break;
		case ButtonTag.IllustrationTapOpen:
			gm.IllustrationTapOpen();
			break;
		case ButtonTag.IllustTapOpen:
			gm.IllustTapOpen(n, false);
			break;
		case ButtonTag.ADSVideoTapOpen:
			gm.ADSVideoTapOpen();
			break;
		case ButtonTag.RankDataList:
			gm.RankDataList();
			break;
		case ButtonTag.TapBossCollection:
			gm.TapBossCollection();
			break;
		case ButtonTag.WordMapOpen:
			gm.WordMapOpen();
			break;
		case ButtonTag.ShowAd:
			GPGSMng.GetInstance.uADMng.ShowAd(s);
			break;
		case ButtonTag.GooglaLeaderBoardSend:
			gm.GooglaLeaderBoardSend(true);
			break;
		case ButtonTag.HelpOpen:
			gm.HelpOpen();
			break;
		case ButtonTag.HelpClose:
			gm.HelpClose();
			break;
		case ButtonTag.LongTimeReward:
			// The offline reward popup: the amount is its getObject's name.
			gm.LongTimeReward(new BigInteger(getObject.name));
			break;
		case ButtonTag.FirstUserReward:
			gm.FirstUserReward();
			break;
		case ButtonTag.FirstUserRewardClose:
			gm.FirstUserRewardClose();
			break;
		case ButtonTag.ReviewForntReward:
			gm.ReviewForntReward();
			Close(0);
			break;

		// 옵션
		case ButtonTag.OptionTapOpen:
			gm.OptionTapOpen();
			break;
		case ButtonTag.OptionSound:
			gm.OptionSound();
			break;
		case ButtonTag.OptionAutoSkill:
			gm.OptionAutoSkill();
			break;
		case ButtonTag.OptionAutoSkillChange:
			gm.OptionAutoSkillChange();
			break;
		case ButtonTag.OptionPush:
			gm.OptionPush();
			break;
		case ButtonTag.Optimization:
			gm.Optimization();
			break;
		case ButtonTag.OptionMeterStoryChoiceViewOpen:
			gm.MeterStoryOpen(0, true);
			break;
		case ButtonTag.OptionMeterStoryChoiceView:
			gm.OptionMeterStoryChoiceView(n);
			break;
		case ButtonTag.Story_Back:
			InParent<StoryToonMng>().B_Back();
			break;
		case ButtonTag.Story_Next:
			InParent<StoryToonMng>().B_Next();
			break;
		case ButtonTag.Story_Skip:
			InParent<StoryToonMng>().B_Skip();
			break;

		// 쿠폰, 추천인, 공유
		case ButtonTag.CuponTapOpen:
			gm.CuponTapOpen();
			break;
		case ButtonTag.CouponCheckSender:
			// getObject is the label the code was typed into.
			NetworkManager.Instance.CouponCheckSender(getObject.GetComponent<UILabel>().text);
			break;
		case ButtonTag.RecommenderPopUp:
			gm.RecommenderPopUp();
			break;
		case ButtonTag.IntroducerSender:
			NetworkManager.Instance.IntroducerSender(getObject.GetComponent<UILabel>().text);
			break;
		case ButtonTag.FBLike:
			gm.FBLike();
			break;
		case ButtonTag.CafeLink:
			gm.CafeLink();
			break;
		case ButtonTag.FriendLink:
			gm.FriendLink();
			break;
		case ButtonTag.GPGSShareMessage:
			gm.GPGSShareMessage();
			break;
		}
	}

	/// <summary>
	/// The popup this button is on: the notice for its buttons, else the nearest open popup or tab
	/// above it, else getObject.
	/// </summary>
	GameObject PopUp()
	{
		if (this == GameManager.notic_ok_button || this == GameManager.notic_no_button)
		{
			return GameManager.OBJ_Notic;
		}
		for (Transform t = transform; t != null; t = t.parent)
		{
			if (GameManager.popupLIST.Contains(t.gameObject) || GameManager.popup_Tap_LIST.Contains(t.gameObject))
			{
				return t.gameObject;
			}
		}
		return getObject;
	}

	/// <summary>Closes the popup the button is on; close_type 1 is its OK (POPUP_CLOSE's confirm actions).</summary>
	void Close(int close_type)
	{
		// The Intro's notices (GameDatabase.IntroNotic) stand alone, with no GameManager.
		if (SceneManager.GetActiveScene().name == "Intro")
		{
			Destroy(transform.root.gameObject);
			return;
		}
		GameObject popup = PopUp();
		if (popup == GameManager.OBJ_Notic)
		{
			// As the notice's own countdown does: the popups tied to it close first.
			foreach (GameObject obj in new List<GameObject>(GameManager._notic.closeObj))
			{
				GameManager.gm.POPUP_CLOSE(obj, 0);
			}
		}
		if (GameManager.popup_Tap_LIST.Contains(popup))
		{
			GameManager.gm.POPUP_TapList_CLOSE(popup);
		}
		else
		{
			GameManager.gm.POPUP_CLOSE(popup, close_type);
		}
	}

	T InParent<T>() where T : Component
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null)
			{
				return c;
			}
		}
		return null;
	}

	/// <summary>
	/// Quest idx goes up a level; its reward (qu_complete_reward, shown by QuestInfo: quest 20
	/// diamonds, else potions on even levels and stones on odd) is added to reward by QuestReward type.
	/// </summary>
	void QuestComplete(int idx, int[] reward)
	{
		GameInfoValue info = GameDatabase.GetInstance().gInfoValue;
		int level = info.GetQuestLevel(idx);
		int count = int.Parse(info.GetTxtFileData("qu_complete_reward" + idx)[level]);
		GameDatabase.GetInstance().DictionarySetData("userData10", idx, (level + 1).ToString());
		reward[idx == 20 ? 2 : (level % 2 == 0 ? 1 : 0)] += count;
	}

	void QuestRewardShow(int[] reward)
	{
		for (int type = 0; type < reward.Length; type++)
		{
			if (reward[type] > 0)
			{
				GameManager.gm.QuestReward(type, reward[type]);
			}
		}
		GameManager.popup_questInit.OnEnableStart();
		GameManager.popup_questInit.OnEnableStateRefresh();
	}

	/// <summary>The sword's shut socket opens, empty; the socket popup closes.</summary>
	void SwordHoleOpen(int sword, int slot)
	{
		JSONObject row = NewJewelryDataBase.NowSwordSlotInfo(sword);
		row["ss_slot" + slot] = "0";
		row["ss_level" + slot] = "0";
		NetworkManager.Instance.NewJewelrySwordUpdateSender(sword);
		GameManager.gm.POPUP_CLOSE(GameManager.Sword_HoleAdd.gameObject, 0);
		GameManager.gm.ViewInfoRefresh();
	}
}
