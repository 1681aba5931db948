/*
 * Rolls and shows the loot from monster and boss kills, reacts to the meter value the player
 * reaches, and closes a day dungeon run. MakingItemDrop takes the first inactive drop slot, picks
 * a design or a material through MakingItemRandomDrop, records it through making_InDt and fills
 * that slot's sprite and count. When bool_mobType is true it can award a dungeon key instead, and
 * it schedules three delayed orichalcone rolls that each search for a free slot of their own. The
 * pooled lists rndDrop, meter_mk_item and rndMakingItem and the builder sb are shared across these
 * methods, so each string is built right after StringBuilderRemove. DayDungeonEndPopUp fills the
 * result popup and stores DayResult, which DayDungeonEndAction reads later to grant rewards before
 * the DayDungeonEnd coroutine rebuilds the basic game.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ScottGarland;


public partial class GameManager : MonoBehaviour {




	/// <summary>
	/// Shows or hides ETC_GAMEOBJECT 25 and 27, pocketParent and every entry of obj_Optimization
	/// according to the saved "DamateTxt_Auto_On_Off" value; any selfType other than "start" or
	/// "fps20low", including the default empty string, does nothing.
	/// </summary>
	public void DamageText(string selfType = ""){

		if(selfType == "start")
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install counts as setting
			// 0 and the objects are shown; stored values other than 0, 1 and 2 leave the objects
			// as they are.
			int _dg_tax = PlayerPrefs.GetInt("DamateTxt_Auto_On_Off");

			if(_dg_tax == 0 || _dg_tax == 1)
			{
				NGUITools.SetActive(ETC_GAMEOBJECT[25], true);
				NGUITools.SetActive(ETC_GAMEOBJECT[27], true);
				NGUITools.SetActive(pocketParent.gameObject, true);

				for(int i = 0; i < obj_Optimization.Count; i++)
				{
					NGUITools.SetActive(obj_Optimization[i], true);
				}

			}else if(_dg_tax == 2)
			{
				NGUITools.SetActive(ETC_GAMEOBJECT[25], false);
				NGUITools.SetActive(ETC_GAMEOBJECT[27], false);
				NGUITools.SetActive(pocketParent.gameObject, false);

				for(int i = 0; i < obj_Optimization.Count; i++)
				{
					NGUITools.SetActive(obj_Optimization[i], false);

				}
			}

		}else if(selfType == "fps20low")
		{




			// Settings 0 and 2 hide the objects, call optionTap.DamageTextOnOff and turn off the
			// FPS display; setting 1 leaves everything untouched on a low frame rate.
			if(PlayerPrefs.GetInt("DamateTxt_Auto_On_Off") == 0 || PlayerPrefs.GetInt("DamateTxt_Auto_On_Off") == 2)
			{
				NGUITools.SetActive(ETC_GAMEOBJECT[25], false);
				NGUITools.SetActive(ETC_GAMEOBJECT[27], false);
				NGUITools.SetActive(pocketParent.gameObject, false);

				for(int i = 0; i < obj_Optimization.Count; i++)
				{
					NGUITools.SetActive(obj_Optimization[i], false);

				}

					optionTap.DamageTextOnOff();
					fpsDisplay.fpsEnable = false;
			

			}

		}
	}







	/// <summary>
	/// Returns the candidate indices for one drop in the shared rndDrop list, and the caller picks
	/// one of them at random; an empty list means no drop. random is 0..99, and the design branch
	/// runs only when mapNum is -1. When bool_mobType is false, 0..4 gives {0} if the meter is at
	/// least 120 and 5..8 gives {0,1} if it is at least 270. When it is true, 13..16 gives {2} and
	/// 17..18 gives {3}. Every other roll gives an empty list.
	/// </summary>
	private List<int> MakingItemRandomDrop(string type, bool bool_mobType, int mapNum){
		rndDrop.Clear();
		int _rndMeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
		int random = UnityEngine.Random.Range(0,100);
		if(type == "design" && mapNum == -1){
			if(random < 5 && !bool_mobType){
				if(_rndMeter >= 120){
					rndDrop.Add(0);
				}
			}else if(random>=5 && random < 9&& !bool_mobType){
				if(_rndMeter >= 270){
					rndDrop.Add(0);
					rndDrop.Add(1);
				}
			}else if(random >= 13 && random < 17 && bool_mobType){
				rndDrop.Add(2);
			}else if(random >= 17 && random < 19 && bool_mobType){
				rndDrop.Add(3);
			}
		}else if(type == "item"){
			// Assigning the returned list makes rndDrop and meter_mk_item the same list object, so
			// clearing either one empties both.
			if(random < 25 && !bool_mobType){
				rndDrop = NormalMonsterMakingItemDrop(_rndMeter);
			}

			else if(random >= 25 && random < 50 && bool_mobType && mapNum != 4){
				switch(mapNum){
				case 0:
					rndDrop.Add(9);
					break;
				case 1:
					rndDrop.Add(10);
					break;
				case 2:
					rndDrop.Add(11);
					break;
				case 3:
					rndDrop.Add(12);
					break;
				}
			}

			else if(random >= 50 && random < 70 && bool_mobType){
				// A 17% lucky roll is compared with the per-map unlock level from ItemDrop.
				// Example for mapNum 2: index 14 is always added, and 19 is added too when lucky
				// and userData0 slot 0 is at least the unlock level. Map 1 needs only luck, map 0
				// needs both, and map 4 always adds 13 and 16.
				int v_maxHole = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
				int _rndLucky = UnityEngine.Random.Range(0,100);
				bool lucky = false;
				if(_rndLucky < 17){
					lucky = true;
				}
				int _unLockLv = ItemDrop.getInstance().BossKillItemDropLevel(mapNum);
				switch(mapNum){
				case 0:
					if(lucky && v_maxHole >= _unLockLv)
						rndDrop.Add(18);
					break;
				case 1:
					if(lucky)
						rndDrop.Add(17);
						break;
				case 2:
					rndDrop.Add(14);
					if(lucky && v_maxHole >= _unLockLv)
						rndDrop.Add(19);
						break;
				case 3:
					rndDrop.Add(15);
					if(lucky && v_maxHole >= _unLockLv)
						rndDrop.Add(20);
						break;
				case 4:
					if(lucky && v_maxHole >= _unLockLv)
						rndDrop.Add(21);
					rndDrop.Add(13);
					rndDrop.Add(16);
					break;
				}
			}
		}
		return rndDrop;
	}



	/// <summary>
	/// Turns the meter into the range start..end-1 in the shared meter_mk_item list. Example: meter
	/// 100 falls in the 90–119 band, so end is 5 and the list is {1,2,3,4}; meter 300 gives {1..8}.
	/// Below 30, negatives included, gives {1}. The 90–149 bands both stop at 5 and the 180–239
	/// bands both stop at 7.
	/// </summary>
	private List<int> NormalMonsterMakingItemDrop(int meter){
		meter_mk_item.Clear();
		int start = 1;
		int end = 2;
		if(meter < 30){
			start = 1;
			end = 2;
		}else if(meter >= 30 && meter < 60){
			start = 1;
			end = 3;
		}else if(meter >= 60 && meter < 90){
			start = 1;
			end = 4;
		}else if(meter >= 90 && meter < 120){
			start = 1;
			end = 5;
		}else if(meter >= 120 && meter < 150){
			start = 1;
			end = 5;
		}else if(meter >= 150 && meter < 180){
			start = 1;
			end = 6;
		}else if(meter >= 180 && meter < 210){
			start = 1;
			end = 7;
		}else if(meter >= 210 && meter < 240){
			start = 1;
			end = 7;
		}else if(meter >= 240 && meter < 270){
			start = 1;
			end = 8;
		}else if(meter >= 270){
			start = 1;
			end = 9;
		}

		for(int i = start; i < end; i++){
			meter_mk_item.Add(i);
		}
		return meter_mk_item;
	}


	/// <summary>
	/// Fills the boss reward panel: ETC_SPRITE[4] takes mk_num, label_SwordView[8] shows "x" plus
	/// the count, and ETC_GAMEOBJECT[9] follows dropBoo. With false, getCnt is ignored, the sprite
	/// becomes "No" and the panel is hidden.
	/// </summary>
	private void BossKillMakingItemDrop(string mk_num, int getCnt, bool dropBoo){

		if(dropBoo){

			ETC_SPRITE[4].spriteName = mk_num;
			ETC_SPRITE[4].MakePixelPerfect();
			StringBuilderRemove();
			label_SwordView[8].text = sb.Append("x").Append(getCnt).ToString();
		}else{
			ETC_SPRITE[4].spriteName = "No";
			label_SwordView[8].text = string.Empty;
		}
		NGUITools.SetActive(ETC_GAMEOBJECT[9],dropBoo);
	}


	/// <summary>
	/// Gives a key on a 10% roll, but only while the stored count in userData0 slot 45 is below 5
	/// and bKillDgKey20Min is not set. On success the flag blocks further keys until
	/// BossKillDgKeyDrop20Min clears it. The stored count and consumable item 0 both go up by one,
	/// and user info is sent.
	/// </summary>
	private bool BossKillDungeonKeyDrop(){
		bool _boo = false;
		int _value = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 45));
		int _max = 5;
		bool dropKey = _value < _max && UnityEngine.Random.Range(0,100) < 10 ? true : false;
		if(dropKey && !bKillDgKey20Min){
			_boo = true;
			bKillDgKey20Min = true;
			// The cast applies to Time.timeScale before the multiply, so the delay is the integer
			// part of the scale times 1200 seconds, for example 1200 at a scale of 1.
			Invoke("BossKillDgKeyDrop20Min", (int)Time.timeScale * 1200);
			_value++;
			GameDatabase.GetInstance().DictionarySetData("userData0", 45, _value.ToString());
			int orgValue = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(0);
			
			GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(0, 1);
			
			NetworkManager.Instance.UserInfoSender();
		}


		


		// The false branch resets the sprite and label but leaves the active state of
		// ETC_GAMEOBJECT[9] unchanged.
		if(_boo)
		{
			ETC_SPRITE[4].spriteName = "inapp_icon_expend_0_drop";
			label_SwordView[8].text = "x1";
			NGUITools.SetActive(ETC_GAMEOBJECT[9],true);
		}else
		{
			ETC_SPRITE[4].spriteName = "No";
			label_SwordView[8].text = string.Empty;
		}

		return _boo;
	}

	/// <summary>
	/// Clears the cooldown flag so the next boss kill can roll for a key again.
	/// </summary>
	void BossKillDgKeyDrop20Min()
	{
		bKillDgKey20Min = false;
	}








	/// <summary>
	/// Entry point for the loot from one kill. When bool_mobType is true, a successful key drop
	/// replaces all other loot, including the orichalcone rolls below.
	/// </summary>
	public void MakingItemDrop(bool bool_mobType, int mapNum){
		
		
		if(bool_mobType){
			

			bool _tb_keyDrop = BossKillDungeonKeyDrop();
			
			if(_tb_keyDrop)
			{
				return;
			}
		}

		if(bool_mobType){
			// The three rolls fire 0.2, 0.4 and 0.6 seconds after this call, scaled by timeScale,
			// so the slot taken below is already active when they look for free slots.
			Invoke("OrichalconeDrop_0",Time.timeScale * 0.2f);
			Invoke("OrichalconeDrop_1",Time.timeScale * 0.4f);
			Invoke("OrichalconeDrop_2",Time.timeScale * 0.6f);
		}
		
		GameObject goDropObj = null;
		int orderItem = -1;
		
		// orderItem indexes the parallel arrays uSpr_Making_DropItem1, label_Making_Drop_Cnt and
		// ase_Making_DropItem. If every slot is active, nothing is rolled or granted.
		for(int i = 0; i < gObj_Making_DropItem.Length; i++){
			
			
			if(!gObj_Making_DropItem[i].activeSelf){
				goDropObj = gObj_Making_DropItem[i];
				orderItem = i;
				break;
			}
		}
		
		if(goDropObj != null){
			rndMakingItem.Clear();
			string mk_num = string.Empty;
			// A roll of 95..99 (5%) takes the design path and passes mapNum -1 so the design
			// branch is used. Example: with bool_mobType false and a meter of at least 120, design
			// 0 comes out 5% × 5% = 0.25% of the time.
			int tmpRnd = UnityEngine.Random.Range(0,100);
			int rnd = -1;
			int cnt = 1;
			if(tmpRnd >= 95){
				rndMakingItem = MakingItemRandomDrop("design", bool_mobType, -1);
				// An empty list hides the boss panel whatever bool_mobType is, then leaves without
				// using the slot.
				if(rndMakingItem.Count > 0){
					rnd = rndMakingItem[UnityEngine.Random.Range(0, rndMakingItem.Count)];
				}else{
					BossKillMakingItemDrop(string.Empty, -1, false);
					return;
				}



				if(rnd != -1){
					
					
					StringBuilderRemove();
					// Example: index 1 gives the sprite "design_1", and one copy of that design is
					// recorded.
					mk_num = sb.Append("design_").Append(rnd).ToString();
					
					making_InDt.MakingDesignDropIn(rnd,1);
					
					
					if(bool_mobType)
						BossKillMakingItemDrop(mk_num, 1, true);
				}else if(rnd == -1){
					if(bool_mobType)
						BossKillMakingItemDrop(string.Empty, -1, false);
					return;
				}
			}else
			{
				rndMakingItem = MakingItemRandomDrop("item", bool_mobType, mapNum);
				if(rndMakingItem.Count > 0){
					rnd = rndMakingItem[UnityEngine.Random.Range(0, rndMakingItem.Count)];
				}else{
					BossKillMakingItemDrop(string.Empty, -1, false);
					return;
				}



				
				if(rnd != -1){
					
					// The two numbers from MakingItemArrNumber form the sprite name, for example
					// {2,5} gives "ms_2_5".
					int[] _arr = GameDatabase.GetInstance().MakingItemArrNumber(rnd);
					
					StringBuilderRemove();
					mk_num = sb.Append("ms_").Append(_arr[0]).Append("_").Append(_arr[1]).ToString();
					
					
					
					// Only with bool_mobType false does the count come from the meter, plus one
					// for indices 1 to 4; otherwise cnt stays 1 before the bonus.
					if(!bool_mobType){
						cnt = MakingDropItemCnt();
						if(rnd >= 1 && rnd <= 4)
							cnt += 1;
					}
					
					float _meterReliceDrop = GameDatabase.GetInstance().gInfoValue.ReliceMakingDropCount();
					
					// Mathf.Round rounds halves to the even number. Example: cnt 3 and a rate of
					// 0.5 add Round(1.5)=2 for 5, while cnt 1 at 0.5 adds Round(0.5)=0 and stays
					// 1.
					cnt += (int)Mathf.Round(cnt * _meterReliceDrop);
					
					
					making_InDt.MakingItemDropIn(rnd,cnt,1);
					
					if(bool_mobType)
						BossKillMakingItemDrop(mk_num, cnt, true);
					
					
				}else if(rnd == -1){
					if(bool_mobType)
						BossKillMakingItemDrop(string.Empty, -1, false);
					return;
				}
				
			}
			// Activating the slot both shows the drop and marks the slot as taken for later
			// searches.
			uSpr_Making_DropItem1[orderItem].spriteName = mk_num;
			StringBuilderRemove();
			label_Making_Drop_Cnt[orderItem].text = sb.Append("x").Append(cnt).ToString();
			ase_Making_DropItem[orderItem].sprite_etc.spriteName = mk_num;
			NGUITools.SetActive(goDropObj,true);
		}	
	}
	
	
	/// <summary>
	/// Tier-0 orichalcone roll. It grants only when MeterDropOrihalcon returns 0 for this meter.
	/// The count is 2 below 3000, 3 from 3000 to 3999 and 5 from 4000, and it is recorded under
	/// OrichalconRatingDataNumber plus one. No relic bonus is applied.
	/// </summary>
	private void OrichalconeDrop_0(){
		
		GameObject goDropObj = null;
		int orderItem = -1;
		
		for(int i = 0; i < gObj_Making_DropItem.Length; i++){
			
			
			if(!gObj_Making_DropItem[i].activeSelf){
				goDropObj = gObj_Making_DropItem[i];
				orderItem = i;
				break;
			}
		}
		
		if(goDropObj != null){
			
			int _rndMeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
			int _orichalconeNumber = CostumeData.MeterDropOrihalcon(_rndMeter,0);
			if(_orichalconeNumber == 0){
				
				int cnt = 1;
				if(_rndMeter < 3000){
					cnt = 2;
				}else if(_rndMeter >=3000 && _rndMeter < 4000){
					cnt = 3;	
				}else if(_rndMeter >= 4000){
					cnt = 5;
				}
				int d_rating = CostumeData.OrichalconRatingDataNumber(_orichalconeNumber)+1;
				StringBuilderRemove();
				uSpr_Making_DropItem1[orderItem].spriteName = sb.Append("orichalcone_").Append(_orichalconeNumber).ToString();
				StringBuilderRemove();
				label_Making_Drop_Cnt[orderItem].text = sb.Append("x").Append(cnt).ToString();
				
				making_InDt.MakingItemDropIn(d_rating,cnt,1);
				
				NGUITools.SetActive(goDropObj,true);
			}
		}
	}
	
	/// <summary>
	/// Tier-1 roll with the same flow; it needs a result of 1. The count is 1 below 5000, 2 from
	/// 5000 to 5999 and 3 from 6000.
	/// </summary>
	private void OrichalconeDrop_1(){
		
		GameObject goDropObj = null;
		int orderItem = -1;
		
		for(int i = 0; i < gObj_Making_DropItem.Length; i++){
			
			
			if(!gObj_Making_DropItem[i].activeSelf){
				goDropObj = gObj_Making_DropItem[i];
				orderItem = i;
				break;
			}
		}
		
		if(goDropObj != null){
			
			int _rndMeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
			int _orichalconeNumber = CostumeData.MeterDropOrihalcon(_rndMeter,1);
			if(_orichalconeNumber == 1){
				
				int cnt = 1;
				if(_rndMeter < 5000){
					cnt = 1;
				}else if(_rndMeter >=5000 && _rndMeter < 6000){
					cnt = 2;	
				}else if(_rndMeter >= 6000){
					cnt = 3;
				}
				int d_rating = CostumeData.OrichalconRatingDataNumber(_orichalconeNumber)+1;
				StringBuilderRemove();
				uSpr_Making_DropItem1[orderItem].spriteName = sb.Append("orichalcone_").Append(_orichalconeNumber).ToString();
				StringBuilderRemove();
				label_Making_Drop_Cnt[orderItem].text = sb.Append("x").Append(cnt).ToString();
				
				making_InDt.MakingItemDropIn(d_rating,cnt,1);
				
				NGUITools.SetActive(goDropObj,true);
			}
		}
	}
	
	/// <summary>
	/// Tier-2 roll; it needs a result of 2. The count is 1 below 7000, 2 from 7000 to 7999 and 3
	/// from 8000.
	/// </summary>
	private void OrichalconeDrop_2(){
		
		GameObject goDropObj = null;
		int orderItem = -1;
		
		for(int i = 0; i < gObj_Making_DropItem.Length; i++){
			
			
			if(!gObj_Making_DropItem[i].activeSelf){
				goDropObj = gObj_Making_DropItem[i];
				orderItem = i;
				break;
			}
		}
		
		if(goDropObj != null){
			
			int _rndMeter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
			int _orichalconeNumber = CostumeData.MeterDropOrihalcon(_rndMeter,2);
			if(_orichalconeNumber == 2){
				int cnt = 1;
				if(_rndMeter < 7000){
					cnt = 1;
				}else if(_rndMeter >=7000 && _rndMeter < 8000){
					cnt = 2;	
				}else if(_rndMeter >= 8000){
					cnt = 3;
				}
				int d_rating = CostumeData.OrichalconRatingDataNumber(_orichalconeNumber)+1;
				StringBuilderRemove();
				uSpr_Making_DropItem1[orderItem].spriteName = sb.Append("orichalcone_").Append(_orichalconeNumber).ToString();
				StringBuilderRemove();
				label_Making_Drop_Cnt[orderItem].text = sb.Append("x").Append(cnt).ToString();
				
				making_InDt.MakingItemDropIn(d_rating,cnt,1);
				
				NGUITools.SetActive(goDropObj,true);
			}
		}
	}
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// The integer Random.Range excludes its maximum. A meter of 90 or less, zero and negatives
	/// included, gives 1; 91–180 gives 1–2; 181–270 gives 1–3; above 270 gives 1–4.
	/// </summary>
	private int MakingDropItemCnt(){
		int cnt = 0;
		int _meter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
		if(_meter <= 90){
			cnt = 1;
		}else if(_meter > 90 && _meter <= 180)	{
			cnt = UnityEngine.Random.Range(1,3);
		}else if(_meter > 180 && _meter <= 270)	{
			cnt = UnityEngine.Random.Range(1,4);
		}else if(_meter > 270){
			cnt = UnityEngine.Random.Range(1,5);
		}
		
		return cnt;
	}
	
	
	
	
	
	/// <summary>
	/// Enables the effect component of slot num, which must be a valid index into
	/// ase_Making_DropItem.
	/// </summary>
	public void ITweenEndEffect (int num){
		
		ase_Making_DropItem[num].enabled = true;
	}
	
	
	
	
	
	//#########  making########################
	
	private void HighStonMakingItemDropItem(string type){
		
		
		
		// Only one of these drops is shown at a time; while the display object is active, further
		// calls grant nothing.
		if(HighStonMakingItemDrop.gameObject.activeSelf){
			return;
		}
		
		
		int orgCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0",36));             // 엔틱코인 갯수
		int _cnt = 0;
		// Only "h1ston" produces a count, taken from the first element of
		// HighStonMakingDropItemCnt; other types, or a count of zero or less, return without any
		// change.
		switch(type){
			
		case "h1ston":
			_cnt = GameDatabase.GetInstance().gInfoValue.HighStonMakingDropItemCnt()[0];
			HighStonMakingItemDrop.etcSpr.spriteName = "ancient_big_size";
			break;
			
		default:

			_cnt = 0;
			break;
		}
		
		if(_cnt<=0){
			return;
		}
		
		HighStonMakingItemDrop.etcSpr.MakePixelPerfect();
		
		StringBuilderRemove();
		
		HighStonMakingItemDrop.etcLab.text = sb.Append("x").Append(_cnt).ToString();
		
		
		// The new total goes back into userData0 slot 36 as a string.
		int _totalValue = orgCount+_cnt;
		
		GameDatabase.GetInstance().DictionarySetData("userData0",36,_totalValue.ToString());
		
		
		NGUITools.SetActive(HighStonMakingItemDrop.gameObject, true);
		
		
	}
	
	/// <summary>
	/// Enables the first disabled effect with the given sprite, at most one. When the making list
	/// is open on panel 3, it also triggers the ancient effect and reloads the list, and
	/// MakingTapOpenHighTapRef then refreshes the same panel.
	/// </summary>
	public void ITweenEndEffectAncentCoin (string sprName){
		
		for(int i = 0 ; i < ase_Making_DropItem.Length; i++)
		{
			if(ase_Making_DropItem[i].enabled == false)
			{
				ase_Making_DropItem[i].enabled = true;
				ase_Making_DropItem[i].sprite_etc.spriteName = sprName;
				
				break;
			}
		}
		if(making_list.activeSelf && making_popup.panel_making[3].gameObject.activeSelf)
		{
			making_popup.mhs_init.ase_setEffect_ancient.enabled = true;
			
			making_popup.mhs_init.ListSetData();
		}
		
		MakingTapOpenHighTapRef();
		
	}
	
	
	
	/// <summary>
	/// Does nothing unless the making list is open and panel 3 is showing.
	/// </summary>
	private void MakingTapOpenHighTapRef(){
		
		if(!making_list.activeSelf){
			return;
		}
		
		if(making_popup.panel_making[3].gameObject.activeSelf){
			making_popup.mhs_init.AncientRef();
			making_popup.mhs_init.BasicStonRef();
		}
	}
	
	
	
	/// <summary>
	/// The first active panel wins: panel 0 rebuilds m_init, panel 2 rebuilds ms_init, and panel 1
	/// does nothing.
	/// </summary>
	public void MakingListTapRefresh(){
		
		if(!making_list.activeSelf){
			return;
		}
		
		if(making_popup.panel_making[0].gameObject.activeSelf){
			making_popup.m_init.MakingListStart();
			
		}else if(making_popup.panel_making[1].gameObject.activeSelf){
			
		}else if(making_popup.panel_making[2].gameObject.activeSelf){
			making_popup.ms_init.MakingListStart();			
		}
	}
	
	
	
	
	private void MeterCheck(){
		
		
		int _meter = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
		
		//최고미터갱신
		int _tb_meter = NetworkManager.Instance.mi_meter;
		// The high meter is written to both NetworkManager and the "myHighMeter" preference only
		// when it is exceeded.
		if(_tb_meter < _meter){
			NetworkManager.Instance.mi_meter = _meter;
			PlayerPrefs.SetInt("myHighMeter",_meter);
		}
		
		
		
		
		
		// TapUnLockButton runs once for each matching entry of unLockMeter, so a duplicated meter
		// value unlocks twice.
		if(!tapLockEndMeter && _meter <= 700){
			for(int i = 0; i < unLockMeter.Length; i++){
				if(_meter == unLockMeter[i]){
					TapUnLockButton(string.Empty);
				}
			}
		}
		
		
		GameDatabase.GetInstance().DictionarySetData("userData11",20,_meter.ToString());
		
	
		// Example: meter 500 sends the key "meter500" to IllustType.
		switch(_meter){
		case 100:
		case 200:
		case 500:
		case 1000:
		case 2000:
			StringBuilderRemove();
			string illustKey = sb.Append("meter").Append(_meter).ToString();	
			
			IllustType(illustKey, true);
			break;
		}
		
		// Zero is also a multiple of 300, so a meter of 0 runs the relic, pet damage and passive
		// slot refresh.
		if(_meter % 300 == 0){
			GameDatabase.GetInstance().gInfoValue.Relics293031Check();
			GameDatabase.GetInstance().pDataReturn.SettingPetDamage();
			aFmy_chrt_mng.PassiveSlot();
		}
		
		
		
		//미터스토리 체크
		
		MeterStoryOpen(_meter,false);
		

		// Meter 300 also passed the multiple-of-300 block above.
		if(_meter == 80 || _meter == 180 || _meter == 300)
		{
			ReviewMeterReward(_meter);
		}


		

	}

	/// <summary>
	/// A meter of -1, or a chapter lookup that returns -1, opens nothing. The story popup is
	/// created once and reused by MeterStoryOpen, and its flags are set before POPUP_OPEN and
	/// StoryChapterStart.
	/// </summary>
	public void OptionMeterStoryChoiceView(int _meter)
	{

		if(_meter == -1)
		{
			return;
		}

		int StoryTotalFileIndex = StoryToonData.GetInstance().OptionStoryOpenChapter(_meter);
		
		if(StoryTotalFileIndex == -1)
			return;
		
		if(meter_story == null)
		{
			meter_story = Instantiate(GameDatabase.LoadResourcesPrefab("popup_story_toon"))as GameObject;
			meter_story.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(meter_story);
			
		}
		
		m_storyToonMng = meter_story.GetComponent<StoryToonMng>();


		m_storyToonMng.OptionOpen = true;
		m_storyToonMng.CheckOpen = false;
		
		m_storyToonMng.OpeionOpenMeter = _meter;
		
		m_storyToonMng.CheckChapter = StoryTotalFileIndex;
		
		POPUP_OPEN(meter_story);
		
		m_storyToonMng.StoryChapterStart();


	}
	
	

	
	
	/// <summary>
	/// With b_OptionOpen true, a new choice popup is created on every call. Otherwise the label
	/// shows the meter and the next story meter, for example "120m/200m", or "120m" when the lookup
	/// returns -1.
	/// </summary>
	public void MeterStoryOpen(int meter, bool b_OptionOpen){



		if(b_OptionOpen)
		{
			GameObject obj  = Instantiate(GameDatabase.LoadResourcesPrefab("popup_story_choice_view"))as GameObject;

			obj.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(obj);

			POPUP_OPEN(obj);
	
		}else
		{

			StringBuilderRemove();
			int _nextMeterCheck = StoryToonData.GetInstance().StoryMeterInterval(meter);
			if(_nextMeterCheck != -1)
			{
				label_SwordView[9].text = sb.Append(meter).Append("m/").Append(_nextMeterCheck).Append("m").ToString();
			}else
			{
				
				label_SwordView[9].text = sb.Append(meter).Append("m").ToString();
			}
			
			
			bool _bCheck = false;
			
			// A jump target replaces meter for the chapter lookup and sets playOpenMeterJump, but
			// the label above already shows the original meter.
			int _jumpMeter = StoryToonData.GetInstance().StoryMeterJumpCheck(meter);
			
			
			if(_jumpMeter != -1)//점프 대상이다.
			{
				
				_bCheck = true;
				meter = _jumpMeter;
				
			}	
			
			int StoryTotalFileIndex = StoryToonData.GetInstance().StoryOpenChapter(meter);
			
			if(StoryTotalFileIndex != -1)
			{
				if(meter_story == null)
				{
					meter_story = Instantiate(GameDatabase.LoadResourcesPrefab("popup_story_toon"))as GameObject;
					meter_story.transform.parent = swordUIBoxPopUpParent.transform;
					PrefabCreatePRSDefalt(meter_story);

				}
				
				m_storyToonMng = meter_story.GetComponent<StoryToonMng>();
				m_storyToonMng.OptionOpen = false;
				m_storyToonMng.CheckOpen = true;
				m_storyToonMng.playOpenMeterJump = _bCheck;
				m_storyToonMng.CheckChapter = StoryTotalFileIndex;
				
				POPUP_OPEN(meter_story);
				
				m_storyToonMng.StoryChapterStart();
			}
			
		}
	

		
	}
	
	
	
	
	

	/// <summary>
	/// Float reduction, in percentage points, subtracted from the drop chance in
	/// MonsterKillPotionStonDrop; it is separate from the int count reduction mBossFailPsDropMinus,
	/// whose name differs only in letter case.
	/// </summary>
	private float mBossFailPSdropMinus;
	public float bossFailPSdropMinus
	{
		get { return mBossFailPSdropMinus;}
		set { mBossFailPSdropMinus = value;}
	}


	/// <summary>
	/// MonsterKillPotionStonDrop stops once this reaches 3; nothing in these methods raises it.
	/// </summary>
	public int mOneLineMaxDropPs
	{
		get { return oneLineMaxDropPs;}
		set { oneLineMaxDropPs = value;}
	}


	/// <summary>
	/// Amount subtracted from the rolled potion and stone count before the floor of 1 is applied.
	/// </summary>
	public int mBossFailPsDropMinus
	{
		get { return bossFailPsDropMinus;}
		set { bossFailPsDropMinus = value;}
	}
	private void MonsterKillPotionStonDrop(){

		if(mOneLineMaxDropPs >= 3)
			return;
		
		int _maxHole = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		
		// The chance comes from the "fild_ps_drop" table indexed by userData0 slot 0, minus the
		// boss-fail reduction and floored at mBossfail_psDrop_min. Example: 30 minus 10 gives
		// rolls of 0..19, a 20% chance.
		float _numindex = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("fild_ps_drop")[_maxHole]);
		
		
		_numindex = _numindex - bossFailPSdropMinus;
		
		if(_numindex < GameDatabase.GetInstance().gInfoValue.mBossfail_psDrop_min){
			_numindex = GameDatabase.GetInstance().gInfoValue.mBossfail_psDrop_min;
		}
		
		
		int _rnd = UnityEngine.Random.Range(0,100);
		
		if(_rnd < _numindex){
			
			
			// No new drop while the previous one is still shown.
			if(!obj_mkill_ps.gameObject.activeSelf){
				
				int[] _potion_stone_count = GameDatabase.GetInstance().gInfoValue.MonsterKillDropPotion();
				
				// The +1 makes the table maximum reachable, since the integer Random.Range
				// excludes its maximum.
				int _sPb_drop = UnityEngine.Random.Range(_potion_stone_count[0],_potion_stone_count[1]+1);



				
				// Example: a roll of 7 with a reduction of 2 gives 5 potions or Truncate(2.5)=2
				// stones; each count is raised to at least 1.
				int _potion_drop_cnt = _sPb_drop-mBossFailPsDropMinus;
				int _stone_drop_cnt = (int)System.Math.Truncate((_sPb_drop-mBossFailPsDropMinus) * (float)0.5); 
				
				if(_potion_drop_cnt < 1)
				{
					_potion_drop_cnt = 1;
				}
				
				if(_stone_drop_cnt < 1)
				{
					_stone_drop_cnt = 1;
				}
				
				

				
				
				int _rnd3 = UnityEngine.Random.Range(0,100);
				
				// 70% potion (type 0) and 30% stone (type 1). Only obj_mkill_ps is filled and
				// shown here; nothing is stored.
				if(_rnd3 < 70){
					obj_mkill_ps.drop_cnt = _potion_drop_cnt;
					obj_mkill_ps.drop_type = 0;
					obj_mkill_ps.drop_icon.spriteName = "main3_03";
				}else{
					obj_mkill_ps.drop_cnt = _stone_drop_cnt;
					obj_mkill_ps.drop_type = 1;
					obj_mkill_ps.drop_icon.spriteName = "main-copy_13";
				}
				
				obj_mkill_ps.drop_icon.MakePixelPerfect();
				
				
				
				NGUITools.SetActive(obj_mkill_ps.gameObject,true);
			}
		}
	}


	/// <summary>
	/// Stores DayResult for DayDungeonEndAction and fills the result popup from the same reward
	/// tables. Example: type 1 with jewel grade 2 gives the sprite "jewelry_1_2". rewardItem holds
	/// the item id and count as strings.
	/// </summary>
	private void DayDungeonEndPopUp(bool b){
		
		
		gType = GameType.GamePause;
		
		DayResult = b;
		
		
		uProg_bdInReward.value = 0; 

		int dungeonType = day_DglevelInit.DayDg_Type;	// 0돌 1기억 2요정
		int dungeonLv = day_DglevelInit.DayDg_LvNumber - 1;//시작 할때 0레벨을 만들어놓기때문에 -1
		
		int[] fairyReward	= GameDatabase.GetInstance().gInfoValue.DayDungeonRewardJewelryCount(dungeonLv);
		StringBuilderRemove();
		string jewelrySprite = sb.Append("jewelry_").Append(dungeonType).Append("_").Append(fairyReward[0]).ToString();
		spr_day_clear_rJry.spriteName = jewelrySprite;//보상 보석 스프라이트
		spr_day_clear_rJry.MakePixelPerfect();//보상 보석 보기좋게
		
		string[] rewardItem	= GameDatabase.GetInstance().gInfoValue.DayDungeonRewardItemCount(dungeonType,dungeonLv);//테이블에서
		StringBuilderRemove();
		spr_day_clear_rItem.spriteName		= sb.Append("day_dg_item_").Append(rewardItem[0]).ToString();
		spr_day_clear_rItem.MakePixelPerfect();
		
		// A failed run still shows the reward icons, greyed out and marked x0.
		if(!b){//실패 했다면 		
			
			lab_day_clear_title_txt.text			= GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[86];
			spr_day_clear_title_bg.spriteName		= "POP-up-copy_04";
			lab_day_clear_rJry.text		= "x0";
			lab_day_clear_rItem.text	= "x0";
			spr_day_clear_rJry.color	= Color.gray;
			spr_day_clear_rItem.color	= Color.gray;
		}else{//성공이라면
			
			lab_day_clear_title_txt.text			= GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[87];
			spr_day_clear_title_bg.spriteName		= "POP-up-copy_03";//진행
			
			StringBuilderRemove();
			// The level shown is one more than the grade, so grade 2 reads "Lv3" followed by the
			// jewel name.
			string jewelryLv		= sb.Append("Lv").Append(fairyReward[0]+1).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("jry_idx_name")[dungeonType]).ToString();
			StringBuilderRemove();
			lab_day_clear_rJry.text		= sb.Append(jewelryLv).Append("\nx").Append(fairyReward[1]).ToString();
			
			string disCriptItem	= GameDatabase.GetInstance().gInfoValue.GetTxtFileData("hole_add_item")[int.Parse(rewardItem[0])];//보여줄 이름 찾어서 보내기
			StringBuilderRemove();
			lab_day_clear_rItem.text	= sb.Append(disCriptItem).Append("\nx").Append(rewardItem[1]).ToString();
			
			spr_day_clear_rJry.color	= Color.white;
			spr_day_clear_rItem.color	= Color.white;
			
			// Set only on success, so a failed run keeps the previous value.
			tempDaySuccIdxLv			= fairyReward[0];//디비처리 넘버
			
		}
		// The reward button stays disabled until DayDgRewardBtnEnableTrue runs one
		// timeScale-scaled second later.
		bm_DayDgItemReward.enabled = false;
		
		// POPUP_OPEN runs while gType is DayDungeon, and the pause state is put back right after.
		gType = GameType.DayDungeon;
		POPUP_OPEN(pu_day_clear_reward);
		
		gType = GameType.GamePause;
		
		Invoke("DayDgRewardBtnEnableTrue", Time.timeScale * 1);
		
	}

	void DayDgRewardBtnEnableTrue()
	{
		bm_DayDgItemReward.enabled = true;
	}
	
	/// <summary>
	/// Always plays the rebirth animation and starts DayDungeonEnd; the rewards go out only when
	/// DayResult was stored as true.
	/// </summary>
	public void DayDungeonEndAction(){
		
		NGUITools.SetActive(ETC_ANIMATION[0].gameObject,true);
		ETC_ANIMATION[0].Play("rebirth_screen");
		int dungeonType = day_DglevelInit.DayDg_Type;	// 0돌 1기억 2요정
		int dungeonLv = day_DglevelInit.DayDg_LvNumber - 1;
		
		if(DayResult){
			
			int[] fairyReward	= GameDatabase.GetInstance().gInfoValue.DayDungeonRewardJewelryCount(dungeonLv);
			NewJewelryDataBase.DayDungeonGetJewelryAdd(dungeonType,fairyReward[0],fairyReward[1]);
			
			string[] rewardItem	= GameDatabase.GetInstance().gInfoValue.DayDungeonRewardItemCount(dungeonType, dungeonLv);
			GameDatabase.GetInstance().gInfoValue.DayDungeonItemDrop(int.Parse(rewardItem[0]),long.Parse(rewardItem[1]));
			
			StringBuilderRemove();
			string dgTableName = sb.Append("day").Append(dungeonType).ToString();
			var dayDgData= GameDatabase.GetInstance().gInfoValue.DayDungeonCurrent[dgTableName].Obj;
			
			int currentLv		= (int)dayDgData["clear_level"].Number;//몇단계까지 클리어 했는지 
			// Example: finishing level 3 with a clear_level of 3 gives 4, which is greater, so an
			// update is sent; finishing level 1 with a clear_level of 3 sends none. The type is
			// sent one-based.
			int nextLv			= day_DglevelInit.DayDg_LvNumber + 1;
			
			if (nextLv > currentLv) 	NetworkManager.Instance.DayDungeonUpdateSender(dungeonType + 1, nextLv, 10800L);				// 다음단계 업데이트
			
			NetworkManager.Instance.GetMemberData();
		}
		
		StartCoroutine(DayDungeonEnd());
	}

	public int m_FieldSaveTreasureBoxRating
	{
		get { return FieldSaveTreasureBoxRating;}
		set { FieldSaveTreasureBoxRating = value;}
	}
	
	
	/// <summary>
	/// Returns play to the basic game: waits 1.5 seconds of scaled time, reloads the "basicgame"
	/// map and monsters, resets the boss flags, resets the monster HP, swaps the open tabs and
	/// resumes BasicGame after one more second.
	/// </summary>
	private IEnumerator DayDungeonEnd(){
		
		yield return new WaitForSeconds(1.5f);
		
		gType = GameType.GameTypeChangeWait;
		animation_Player.Play("stay");
		animation_Player["stay"].wrapMode = WrapMode.PingPong;
		
		NGUITools.SetActive(ETC_GAMEOBJECT[21], false);
		NGUITools.SetActive(ETC_GAMEOBJECT[22], true);
		StageMapLoad("basicgame");
		
		tempNowFourMonster.Clear();
		temp_monCnt.Clear();
		// Destroy takes effect at the end of the frame, while the list is cleared at once, so
		// MonsterEnemyInit starts with an empty list.
		for(int i = 0; i < now_MonsterObjList.Count; i++)
		{
			Destroy(now_MonsterObjList[i].gameObject); 
		}
		now_MonsterObjList.Clear();
		MonsterEnemyInit("basicgame");
		if(GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1){
			MainKangtaGrigiButtonImage(0);
		}
		mBossUpdate = false;
		mBossAttackStart = false;
		
		NGUITools.SetActive(ETC_GAMEOBJECT[3],  false);
		
		gType = GameType.GameTypeChangeWait;
		
		int map_RotateCnt = GameDatabase.GetInstance().gInfoValue.MapRotateCount();
		int map_Num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
		int mon_Num = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 2));
		StringBuilderRemove();
		// Example: rotate count 2 and map 3 give the key "hp_monster_2_3", read at the monster
		// number from userData1 slot 2.
		string mHpName = sb.Append("hp_monster_").Append(map_RotateCnt).Append("_").Append(map_Num).ToString();
		BigInteger mHp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(mHpName, mon_Num);
		
		now_MonsterObjMng.enemy_hp = mHp;
		now_MonsterObjMng.defalt_hp = mHp;
		
		SetMonsterHp(now_MonsterObjMng.enemy_hp, now_MonsterObjMng.defalt_hp);
		
		// Every open tab is closed unless NoCloseTap exempts it by name.
		for(int i = 0;  i < popup_Tap_LIST.Count; i++){
			
			
			if(!NoCloseTap(popup_Tap_LIST[i].name)){
				POPUP_TapList_CLOSE(popup_Tap_LIST[i]);	
			}
			
		}
		
		POPUP_TapList_OPEN(tap_dg_list);
		
		yield return new WaitForSeconds(1f);
		gType = GameType.BasicGame;
		ViewInfoRefresh();
		SetMonsterName();
		
		animation_Player.Stop();
		animation_Player.Play("P_idle");
		
	}
	
	
	/// <summary>
	/// Reads and writes the field mDay_dg_nowType.
	/// </summary>
	public int day_dg_nowLv
	{
		get { return mDay_dg_nowType;}
		set { mDay_dg_nowType = value;}
	}
	public int day_dg_monster_num
	{
		get { return mDay_dg_monster_num;}
		set { mDay_dg_monster_num = value;}
	}
	public int day_dungeon_killCount
	{
		get { return mDay_dungeon_killCount;}
		set { mDay_dungeon_killCount = value;}
	}



	
	
}
