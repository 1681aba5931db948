/*
 * Handles the jewelry screen's NGUI buttons. OnClick switches on the inspector-set jb_tag and
 * passes the action to GameManager, NewJewelryDataBase or GameDatabase. Most paid actions only
 * check the diamond balance against a table price: when it is enough they open a confirm popup,
 * and the ButtonTag given to that popup does the real work; when it is short they open popup 73.
 * Sword-slot buttons share state through GameManager.Jry_Sword_Init: the slot-select case stores
 * VacateSlotNumber, and the vacate case needs it to be set first.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

/*
 * 버튼 매니져
 * */
public class JewelryButtonMng : MonoBehaviour {	
	public JewelryButtonTag jb_tag;
	/// <summary>
	/// Zero-based slot position for slot buttons; key names use jb_idx+1, so idx 0 reads "ss_slot1"
	/// and "ss_level1".
	/// </summary>
	public int jb_idx = 0;
	[SerializeField]
	private int JryCombType=1;

	/// <summary>
	/// NGUI sends OnClick to the clicked collider's object, so one handler serves every button that
	/// carries this component.
	/// </summary>
	void OnClick(){
		switch (jb_tag){
		// 장비	
		case JewelryButtonTag.JewelrySelect:
			GameManager.gm.JewelrySelectWearing();
			GameManager.gm.JewelryTapMng(TapMngTag.on,1);
		break;
		case JewelryButtonTag.SwordJewelryWearing:
			NewJewelryDataBase.SwordJewelryAdd(0);
		break;
		case JewelryButtonTag.SwordJewelryVacate:
			// -1 means no slot has been picked yet; the SwordJewelryVacateSelectSlot case below
			// stores the pick.
			if(GameManager.Jry_Sword_Init.VacateSlotNumber == -1)
			{
				// 장착 해체할 슬롯을 설정하시오.
				GameManager.gm.POPUP_OPEN(GameManager.Jry_Sword_Vacate.slot_no_select);
			}else
			{
				// Vacating is skipped when InternetReachability returns false.
				if(!NetworkManager.Instance.InternetReachability())
				{
					return;
				}
				
				NewJewelryDataBase.SwordJewelryVacate();
			}
		break;
		case JewelryButtonTag.SwordJewelryVacateSelectSlot:
			int i = GameManager.Jry_Sword_Init.SelectSwordNumber;
			JSONObject aV = NewJewelryDataBase.NowSwordSlotInfo(i);
			int ii = int.Parse(aV["ss_level"].Str);

			// The click proceeds only when the record's ss_level field equals the selected sword
			// number; otherwise nothing happens.
			if(ii == i)
			{
				// 장비칸 넘버 붙이기
				GameManager.StringBuilderRemove();
				string aSlot = GameManager.sb.Append("ss_slot").Append(jb_idx+1).ToString();
				int aJewelryIndex = int.Parse( aV[aSlot].Str );
				
				// A slot value of -1 marks a locked slot, so instead of vacating it adds a hole
				// and closes both popups.
				if(aJewelryIndex == -1)
				{
					//장비 팝업끄기 ("장비칸 잠금오픈 보석해체" 팝업)
					GameManager.Jry_Sword_Vacate.LockSlotButtonPopUpClose();
					//검 등급 보석칸 추가 
					GameManager.gm.SwordJewelryZeroHole();
					GameManager.gm.POPUP_CLOSE(GameManager.Jry_Sword_Vacate.gameObject,0);
					return;
				}
				// 장비칸 넘버 붙이기
				GameManager.StringBuilderRemove();
				string aLv = GameManager.sb.Append("ss_level").Append(jb_idx+1).ToString();
				int aLvNumber = int.Parse( aV[aLv].Str );
				// Level 0 means the slot holds nothing to remove.
				if(aLvNumber == 0)
				{
					return;
				}
				// 장착 해체할 슬롯넘버 보관하기
				GameManager.Jry_Sword_Init.VacateSlotNumber = jb_idx;
				GameManager.Jry_Sword_Vacate.SelectVacate(jb_idx+1,aJewelryIndex,aLvNumber);
				
			}
		break;
		
		
		case JewelryButtonTag.JewelryInvenExpend:
			int aInvenLv = NetworkManager.Instance.jry_invenLv;
			
			// Entry 44 of userData0 is parsed and compared against the price as the current
			// diamond balance.
			int aNowDia = int.Parse( GameDatabase.GetInstance().DictionaryGetData("userData0",44));
			// The price row is picked by the current inventory level, then decoded and parsed.
			int aNeedDia = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("inven_expend")[aInvenLv]));
			if(aNowDia >= aNeedDia)
			{
				GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0,0,aNeedDia,0,true);
				NGUITools.SetActive(gameObject,false);
			}
			else
			{
				GameManager.gm.NotiTextPopUp(73,null,ButtonTag.DiamondBuyTapMove,false);
			}
		break;
		
		
		case JewelryButtonTag.JewelryTapInvenExpend:
			int aInvenLv2 = NetworkManager.Instance.jry_invenLv;
			
			int aNowDia2 = int.Parse( GameDatabase.GetInstance().DictionaryGetData("userData0",44));
			int aInvenDia = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("inven_expend")[aInvenLv2]));
			
			if(aNowDia2 < aInvenDia)
			{
				GameManager.gm.NotiTextPopUp(73,null,ButtonTag.DiamondBuyTapMove,false);
				return;
			}

			// Popup arguments are price, level, level*7, level+1 and (level+1)*7; at level 2 they
			// are price, "2", "14", "3", "21".
			string[] aGoldText = {aInvenDia.ToString(),aInvenLv2.ToString(),(aInvenLv2 * 7).ToString(),
											((aInvenLv2+1)).ToString(),((aInvenLv2+1) *7).ToString()};
			   //보석 인벤토리 (10개당 100다이아 추가) 
				         //한정된 보석 메모리를 효과적으로 사용 할 수 있도록 10개당 100다이아 지불로 추가 가능!
			GameManager.gm.NotiTextPopUp(72,aGoldText,ButtonTag.JewelryTapOpenInvenExpend,true);// 배열 (식, 현재 레벨,현제 최대, 확장 레벨,확장후 레벨) 
		break;

		case JewelryButtonTag.JewelryTapList:
				GameManager.gm.JewelryTap(JewelryNumber.List);
		break;
		
		case JewelryButtonTag.JewelryTapCombination:
				GameManager.gm.JewelryTap(JewelryNumber.Combination);
		break;
		
		case JewelryButtonTag.JewelryTapPurchase:
				GameManager.gm.JewelryTap(JewelryNumber.Purchase);	
		break;
			
		case JewelryButtonTag.JewelryAddHoleDia:
		if(!NetworkManager.Instance.InternetReachability())
		{
			return;
		}
			// 검에 있는 보석홀 개수를 확인하시오. 
			int aSelectSword = GameManager.Jry_Sword_Init.SelectSwordNumber;
			int aOpenSlot = NewJewelryDataBase.SwordSlotOpenNumber(aSelectSword);
			// 보석홀이 모두 오픈된 상태면 더 이상 진행하지 마시오.
			if(aOpenSlot == -1)
			{
				return;
			}
			
			int aHoleNowDia = GameDatabase.GetInstance().gInfoValue.DiamondAll();
			// Price = per-sword multiplier (row indexed by sword number minus 1, so sword numbers
			// start at 1) times SlotAddDiamondPrice of the next slot; the balance here comes from
			// DiamondAll, not userData0.
			int ajryBuyCount = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("holeadd_dCnt_slot")[aSelectSword-1]);
			int aHoleNeedDia = ajryBuyCount * GameDatabase.GetInstance().gInfoValue.SlotAddDiamondPrice(aOpenSlot);
			
			if(aHoleNeedDia > aHoleNowDia)
			{
				GameManager.gm.NotiTextPopUp(73,null,ButtonTag.DiamondBuyTapMove,false);
				return;
			}else
			{
				// 일회 영구 보석홀 을 {0} 에서 오픈하시겠습니까?
				string[] aHoleText = {aHoleNeedDia.ToString(),aOpenSlot.ToString()};
				// The price is put on the shared OK button before the popup opens, so the confirm
				// handler knows the amount.
				GameManager.notic_ok_button.etcNumber = aHoleNeedDia;
				GameManager.gm.NotiTextPopUp(141,aHoleText,ButtonTag.JewelryAddHoleDia,true);
			}
		break;
		
		
			case JewelryButtonTag.JewelryAddHoleMkNo:
					GameManager.gm.NotiTextPopUp(142,null,ButtonTag.TapCloseButton,false);
			break;
			
			
			
		case JewelryButtonTag.JewelryAddHole:
			if(!NetworkManager.Instance.InternetReachability())
			{
				return;
			}
			// The selection popup is hidden before the checks, so it closes even when no slot is
			// left to open.
			NGUITools.SetActive(GameManager.Sword_HoleAdd.obj_selectpopupl,false);
			// 검에 있는 보석홀 개수를 확인하시오.
			int aSelectJewelry = GameManager.Jry_Sword_Init.SelectSwordNumber;
			int aAddSlot = NewJewelryDataBase.SwordSlotOpenNumber(aSelectJewelry);
			
			if(aAddSlot == -1)
			{
				return;
			}
			//<x color=ffde33>{0} 슬롯</x>을 영구적으로 오픈하시겠습니까? <bf>보석홀 추가 슬롯은 지속적으로 늘어납니다.</bf></ro>
			string[] aAddSlotText = {aAddSlot.ToString()};
			GameManager.gm.NotiTextPopUp(78,aAddSlotText,ButtonTag.JewelryAddHole,true);
		break;
		
		
		
		case JewelryButtonTag.JewelryVacateNoSlot:
			// Gives the lock popup's OK button this slot index, so it acts on the same slot.
			GameManager.Jry_Sword_Vacate.lockSlot_BtnOk.jb_idx = jb_idx;
			GameManager.Jry_Sword_Vacate.LockSlotButtonPopUpOpen();
		break;
		
		
		case JewelryButtonTag.JewelryComniNotic:
			NewJewelryDataBase.JewelryCombinNotic(JryCombType);
		break;
		
		case JewelryButtonTag.JewelryPurchaseNotic:
			
			// -1 means no shop item is selected, and the click does nothing.
			if(GameManager.jryPurchaseInit.SelectIdx != -1)
			{
				GameManager.StringBuilderRemove();
				// The display name comes from table "jewelry_<SelectIdx>", indexed by SelectLv.
				string aJSON = GameManager.sb.Append("jewelry_").Append(GameManager.jryPurchaseInit.SelectIdx).ToString();
				
				string aJryName=GameDatabase.GetInstance().gInfoValue.GetTxtFileData(aJSON)[GameManager.jryPurchaseInit.SelectLv];
				int aIdx= GameManager.jryPurchaseInit.SelectIdx;
				int aLv = GameManager.jryPurchaseInit.SelectLv;
				
				bool aTmp = NewJewelryDataBase.InJewelryInventoryCount(aIdx,aLv,1);
				
				// When InJewelryInventoryCount returns false for one more item, popup 96 names the
				// jewel and leads to the list tab.
				if(!aTmp)
				{
					string[] aNotyText = { aJryName.ToString() };
					GameManager.gm.NotiTextPopUp(96,aNotyText,ButtonTag.JewelryListTapMove,false);
					return;
				}

				int aBuyNowDia = int.Parse( GameDatabase.GetInstance().DictionaryGetData("userData0",44));
				int aBuyNeedDia = int.Parse(GameDatabase.GetInstance().gInfoValue.JewelryBuyCount(aLv));
				// 다이아가 있으면
				if(aBuyNowDia >= aBuyNeedDia && aBuyNeedDia != -1)
				{
					if(!NetworkManager.Instance.InternetReachability())
					{
						return;
					}
					string[] aText = {aBuyNeedDia.ToString(),aJryName.ToString()};
					GameManager.gm.NotiTextPopUp(94,aText,ButtonTag.JewelryPurchase,true);
				}else
				{
					GameManager.gm.NotiTextPopUp(73,null,ButtonTag.DiamondBuyTapMove,false);
					return;
				}
			}
			
		break;
		
					
		case JewelryButtonTag.JewelryFreeRefresh:
			GameManager.jryPurchaseInit.JewelryListShake(1);
		break;
		
		case JewelryButtonTag.JewelryStonRefresh:
			if(!NetworkManager.Instance.InternetReachability())
			{
				return;
			}
			// This refresh reads entry 4 of userData0 and charges a fixed 100; the "100" text on
			// the popup must match this threshold.
			int ajryStonRefreshNowDia = int.Parse( GameDatabase.GetInstance().DictionaryGetData("userData0",4));
			if(ajryStonRefreshNowDia < 100)
			{
				GameManager.gm.NotiTextPopUp(104,null,ButtonTag.StonBuyTapMove,false);
				return;
			}
			string[] aSloRefshText = {"100"};
			GameManager.gm.NotiTextPopUp(93,aSloRefshText,ButtonTag.JewelryStonRefresh,true);
		break;
		
			case JewelryButtonTag.JewelryAllSelect:
			break;
			
			
			case JewelryButtonTag.SlotAllOpen:
					GameManager.gm.NotiTextPopUp(143,null,ButtonTag.PopUpCloseNoAction,false);
			break;
			
			
					
					
				
		}
	}

}
