/*
 * Drives a set of game-screen popups and the checks that gate timed actions: relic-triggered skill
 * procs, mail rewards, jewelry boxes and inventory, loading and notice dialogs. Most popups are
 * built from a prefab the first time they are needed, cached in a field, and reopened through
 * POPUP_OPEN afterwards. Collecting a mail reward is a two-step flow: MailGetRewardSender checks
 * jewelry inventory room against the cached mail list and sends the request, and
 * MailGetRewardResult then applies every reward token it receives. ETC_GAMEOBJECT[2] acts as the
 * shared loading overlay: LoadingOpen shows it before network work and LoadingClose hides it. The
 * pause-check methods read the same shared flags and differ only in which conditions they count as
 * paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Boomlagoon.JSON;

public partial class GameManager : MonoBehaviour {
	/// <summary>
	/// Polls every 0.25 seconds by waiting and then starting a fresh copy of itself, so one running
	/// chain stays alive for the object's life. On each tick that ActionPauseCheck does not block,
	/// it sets a skill's state back to OFF once its progress-bar timer is used up. It then rolls
	/// for a free trigger when the matching relic (32 or 33) is owned, the state is OFF and the
	/// timer is at least 0.5. Random.Range(0,100) returns 0..99, so a rebrithValue of 15 fires on
	/// rolls 0–14, about 15% per tick.
	/// </summary>
	IEnumerator RelicsSkillActive(){
		if(!ActionPauseCheck()){
			if(updateProgBar[1].mTime <= 0 && K_s == KANGTA_State.ON){
				K_s = KANGTA_State.OFF;
			} 
			if(GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(32) && K_s == KANGTA_State.OFF && updateProgBar[1].mTime >= 0.5f){
				int rnd_sk32 = UnityEngine.Random.Range(0,100);
				float rel32 = GameDatabase.GetInstance().rDataReturn.rebrithValue[32];
				if(rnd_sk32 < rel32){
					timeSkillOne = 0;
					SkillOneAttack();
				}
			}
			if(updateProgBar[3].mTime <= 0 && G_s == GRIGI_State.ON){
				G_s = GRIGI_State.OFF;
			} 
			if(GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(33) && G_s == GRIGI_State.OFF && updateProgBar[3].mTime >= 0.5f){
				int rnd_sk33 = UnityEngine.Random.Range(0,100);
				float rel33 = GameDatabase.GetInstance().rDataReturn.rebrithValue[33];
				if(rnd_sk33 < rel33){
					timeSkillTwoo = 0;
					SkillTwooAttack();
				}
			}
		}
		yield return new WaitForSeconds(0.25f);
		// The current coroutine ends here and the new one continues the loop. Starting
		// RelicsSkillActive again from elsewhere would run a second, parallel loop.
		StartCoroutine(RelicsSkillActive());
	}

	/// <summary>
	/// Builds the recommender popup only once, under swordUIBoxPopUpParent with zero local position
	/// and rotation and unit scale, then reuses the cached object on later calls.
	/// </summary>
	public void RecommenderPopUp(){
		if(obj_Recommender == null){
			GameObject temp = (GameObject)Instantiate(GameDatabase.LoadPrefab("popup_recommender"));
			temp.transform.parent = swordUIBoxPopUpParent.transform;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.localScale = Vector3.one;
			temp.transform.localEulerAngles = Vector3.zero;
			obj_Recommender = temp;
		}
		POPUP_OPEN(obj_Recommender);
	}

	/// <summary>
	/// Hides the loading overlay before anything else. Code 1 shows notice 25, closes the
	/// recommender popup and requests the mail list again; -85 and -86 show notices 8 and 9. Any
	/// other code only hides the overlay.
	/// </summary>
	public void RecommenderResult(int errn){
		LoadingClose();
		switch(errn){
			case 1:
				NotiTextPopUp (25, null, ButtonTag.PopUpCloseNoAction, true);
				POPUP_CLOSE(obj_Recommender, 0);
				NetworkManager.Instance.MailBoxListSender();
				break;
			case -85:
				NotiTextPopUp (8, null, ButtonTag.PopUpCloseNoAction, false);
				break;
			case -86:
				NotiTextPopUp (9, null, ButtonTag.PopUpCloseNoAction, false);
				break;
		}
	}

	public MailInit MailInitObjece(){
		return mailInit;
	}
	public GameObject mailObject(){
		return mail_tap;
	}
	/// <summary>
	/// With no connection it returns before the loading overlay opens, so nothing is left on
	/// screen; otherwise it shows the "load" text and then requests the mail list.
	/// </summary>
	public void MailTapOpen(){		
		if(!NetworkManager.Instance.InternetReachability()){
			return;
		}
		LoadingOpen("load");
		NetworkManager.Instance.MailBoxListSender();
	}

	/// <summary>
	/// Unlike the other popups, this one is parented to swordUiBoxPnt. The MailReward component is
	/// cached, and SetData is called after the popup is opened.
	/// </summary>
	public void MailGetRewardPopUp(int m_idx, int m_number){
		if(mailReward == null){
			GameObject temp = (GameObject)Instantiate(GameDatabase.LoadPrefab("popup_mailgetreward"));
			temp.transform.parent = swordUiBoxPnt.transform;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.localScale = Vector3.one;
			temp.transform.localEulerAngles = Vector3.zero;
			mailReward = temp.GetComponent<MailReward>();
		}
		POPUP_OPEN(mailReward.gameObject);
		mailReward.SetData(m_idx, m_number);
	}

	/// <summary>
	/// Reads the cached mail list, where r_type and r_num are parallel comma lists. For example,
	/// r_type "s,jry_2_0" with r_num "100,3" yields the entry {0: [2, 1, 3]} for the jewelry item.
	/// The level is stored plus one and reduced again at the check, which therefore sees level 0.
	/// int.Parse throws if a token is not numeric.
	/// </summary>
	public void MailGetRewardSender(int r_idx){
		LoadingOpen("null");

		bool getJewelryCheck = false;
		int getJewelryCount = 0;
		Dictionary<int, int[]> getRewardJryCount = new Dictionary<int, int[]>();
		List<JSONObject> temp_mailRwdData = MailBoxList.getInstance().GetMailBoxList();
		for(int i=0; i<temp_mailRwdData.Count; i++){
			JSONObject temp_getMailRwdData = temp_mailRwdData[i];
			// The index is compared as text against the JSON string field.
			if(r_idx.ToString() == temp_getMailRwdData["r_idx"].Str){
				string[] temp_splitRwdType = temp_getMailRwdData["r_type"].Str.Split(',');
				string[] temp_splitRwdNum = temp_getMailRwdData["r_num"].Str.Split(',');
				for(int j=0; j<temp_splitRwdType.Length; j++){
					string[] temp_secondSplitRwdType = temp_splitRwdType[j].Split('_');
					if(temp_secondSplitRwdType[0] == "jry"){
						getJewelryCheck = true; 
						int[] temp_sortingRwd = new int[]{int.Parse(temp_secondSplitRwdType[1]), int.Parse(temp_secondSplitRwdType[2])+1, int.Parse(temp_splitRwdNum[j]) };
						// Keys come from a running counter starting at 0, so they are unique and
						// contiguous, and the loop below can read them by position.
						getRewardJryCount.Add(getJewelryCount, temp_sortingRwd);
						getJewelryCount++;
					}
				}
			}
		}

		if(getJewelryCheck){
			for(int k=0; k < getRewardJryCount.Count; k++){
				int temp_jryIdx = getRewardJryCount[k][0];
				int temp_jryLv = getRewardJryCount[k][1]-1;
				int temp_jryCnt = getRewardJryCount[k][2];
				// Each jewelry reward is checked on its own against the inventory. The first one
				// that fails shows notice 133, hides the overlay and returns before any request is
				// sent.
				bool temp_invenCheck = NewJewelryDataBase.InJewelryInventoryCount(temp_jryIdx, temp_jryLv, temp_jryCnt);
				if(!temp_invenCheck){
					gm.NotiTextPopUp(133, null, ButtonTag.PopUpCloseNoAction, false);
					LoadingClose();
					return;
				}
			}
		}
		// Reached only when there is no jewelry reward or every check passed. The loading overlay
		// is left open here.
		NetworkManager.Instance.GetMailBoxSender(r_idx);
	}

	public void MailGetAllRewardSender(){
		LoadingOpen("null");
	}

	/// <summary>
	/// Walks the parallel lists of reward types and counts. Exact tokens are handled first;
	/// anything else is split on '_' and dispatched on its prefix, and unknown prefixes are
	/// ignored. "s", "p" and "dia" add the count into the second, first and third PSD_Save slot
	/// respectively. For example, "cost_1_4" becomes costume type 2, index 5, and "mbox_3" with
	/// count 2 adds 2 to mi_mat_box_s.
	/// </summary>
	public void MailGetRewardResult(string rwdType, string rwdNum){
		string[] splitRwdType = rwdType.Split(',');
		string[] splitRwdNum = rwdNum.Split(',');
		List<int[]> getJewelryType = new List<int[]>();
		for(int i=0; i<splitRwdType.Length; i++){
			switch(splitRwdType[i]){
			case "s":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, int.Parse(splitRwdNum[i]), 0, 0, false, true);
				break;
			case "p":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(int.Parse(splitRwdNum[i]), 0, 0, 0, false, true);
				break;
			case "bdkey":
				GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(0, int.Parse(splitRwdNum[i]));
				break;
			case "bomb10":
				GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(1, int.Parse(splitRwdNum[i]));
				break;
			case "fruit":
				GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(2, int.Parse(splitRwdNum[i]));
				break;
			case "mechanic":
				GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(3, int.Parse(splitRwdNum[i]));
				break;
			case "dia":
				GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(splitRwdNum[i]), 0, false, true);
				break;
			case "jrybox":
				NetworkManager.Instance.mi_jry_box = NetworkManager.Instance.mi_jry_box + int.Parse(splitRwdNum[i]);
				break;
			case "fmytk_b":
				NetworkManager.Instance.mi_fmy_ticket_b = NetworkManager.Instance.mi_fmy_ticket_b + int.Parse(splitRwdNum[i]);
				break;
			case "fmytk_p":
				NetworkManager.Instance.mi_fmy_ticket_p = NetworkManager.Instance.mi_fmy_ticket_p + int.Parse(splitRwdNum[i]);
				break;
			default:
				string[] secondSplitRwdType = splitRwdType[i].Split('_');
				switch(secondSplitRwdType[0]){
				case "cost":
					int temp_new_cType = int.Parse(secondSplitRwdType[1])+1;
					int temp_new_cIdx = int.Parse(secondSplitRwdType[2])+1;
					// Element 1 of the costume-type info is the name of the dictionary that holds
					// that type's ownership slots. The new index is marked "1" there before the
					// server insert is sent and the costume is equipped.
					string temp_cost_dName = (string)GameDatabase.GetInstance().gInfoValue.GetCostumeTypeCount(temp_new_cType)[1];
					GameDatabase.GetInstance().DictionarySetData(temp_cost_dName, (temp_new_cIdx), "1");
					NetworkManager.Instance.CostumeInsertSender(temp_new_cType, temp_new_cIdx, 1);
					GetMailCostume(temp_cost_dName, temp_new_cType, temp_new_cIdx);
					break;
				case "jry":
					// Stored as [index, level+1, count], the same shape the jewelry pre-check and
					// the box-open display use. Gathered items are sent together after the loop.
					int[] temp_getMailJry = new int[]{int.Parse(secondSplitRwdType[1]), int.Parse(secondSplitRwdType[2])+1, int.Parse(splitRwdNum[i])};
					getJewelryType.Add(temp_getMailJry);
					break;
				case "mbox":
					int mboxType = int.Parse(secondSplitRwdType[1]);
					// Only box types 0–4 are handled; any other number adds nothing.
					switch(mboxType){
					case 0:
						NetworkManager.Instance.mi_mat_box_c = NetworkManager.Instance.mi_mat_box_c+int.Parse(splitRwdNum[i]);
						break;
					case 1:
						NetworkManager.Instance.mi_mat_box_b = NetworkManager.Instance.mi_mat_box_b+int.Parse(splitRwdNum[i]);
						break;
					case 2:
						NetworkManager.Instance.mi_mat_box_a = NetworkManager.Instance.mi_mat_box_a+int.Parse(splitRwdNum[i]);
						break;
					case 3:
						NetworkManager.Instance.mi_mat_box_s = NetworkManager.Instance.mi_mat_box_s+int.Parse(splitRwdNum[i]);
						break;
					case 4:
						NetworkManager.Instance.mi_mat_box_ss = NetworkManager.Instance.mi_mat_box_ss+int.Parse(splitRwdNum[i]);
						break;
					}
					break;
				case "dbox":
					int temp_diaBox = NetworkManager.Instance.mi_dia_box;
					NetworkManager.Instance.mi_dia_box = temp_diaBox+ int.Parse(splitRwdNum[i]);
					break;
				}
				break;
			}
		}
		if(getJewelryType.Count > 0){
			NewJewelryDataBase.MailGetSendJewelry(getJewelryType);
		}
		// User info is synced once, after every reward in the list has been applied.
		NetworkManager.Instance.UserInfoSender();
		// Invoke counts scaled time, so a delay of 0.2×timeScale is 0.2 real seconds at any
		// positive scale. At timeScale 2, for example, that is 0.4 scaled seconds.
		Invoke("LoadingClose", Time.timeScale*0.2f);
	}

	/// <summary>
	/// Slot 0 of the costume dictionary holds the index currently worn. If worn index 3 is replaced
	/// by 5, the server is first told to unwear 3 (value 0), and then slot 0 becomes "5". Types 1–4
	/// refresh the hat, armor, gloves or shoes visual; other types get no refresh.
	/// </summary>
	private void GetMailCostume(string cost_dName, int new_cType, int new_cIdx){
		int temp_old_cIdx = int.Parse(GameDatabase.GetInstance().DictionaryGetData(cost_dName, 0));
		if(temp_old_cIdx != 0){
			NetworkManager.Instance.CostumeUpdateSender(new_cType, temp_old_cIdx, 0);
		}
		GameDatabase.GetInstance().DictionarySetData(cost_dName, 0, new_cIdx.ToString());
		switch(new_cType){
		case 1:
			pEquipment.SetEquipmentWear ("hat");
			break;
		case 2:
			pEquipment.SetEquipmentWear ("armor");
			break;
		case 3:
			pEquipment.SetEquipmentWear ("gloves");
			break;
		case 4:
			pEquipment.SetEquipmentWear ("shoes");
			break;
		}
	}

	/// <summary>
	/// Uses up one jewelry box and syncs before showing the result. jOpen must use keys 0..Count-1
	/// with values shaped [index, level+1, count]. The display reads the shared NetworkManager
	/// dictionary rather than jOpen itself.
	/// </summary>
	public void JewelryBoxOpen(Dictionary<int, int[]> jOpen){
		NetworkManager.Instance.mi_jry_box--;
		NetworkManager.Instance.UserInfoSender();
		// Keys 0..Count-1 of the shared dictionary are overwritten in place. Keys past jOpen.Count
		// from an earlier, larger open are removed, so the display loop shows only this open.
		for(int n=0; n<jOpen.Count; n++){
			if(!NetworkManager.Instance.returnNewJewelry().ContainsKey(n)){
				NetworkManager.Instance.returnNewJewelry().Add(n, jOpen[n]);
			} else {
				NetworkManager.Instance.returnNewJewelry()[n] = jOpen[n];
			}
		}
		for(int m=jOpen.Count; NetworkManager.Instance.returnNewJewelry().ContainsKey(m); m++){
			NetworkManager.Instance.returnNewJewelry().Remove(m);
		}
		StartCoroutine(JryBoxOpenResult(NetworkManager.Instance.returnNewJewelry()));
	}
	/// <summary>
	/// On first use it builds the result popup and finds the explosion effect, the close button and
	/// five icon/label slots by child name. On every call it hides the close button and fills one
	/// slot per result entry by key. It then shows the effect and popup and re-enables the close
	/// button one second later, so the popup cannot be closed during that second.
	/// </summary>
	IEnumerator JryBoxOpenResult(Dictionary<int, int[]> jOpen){
		if(obj_JryBoxOpenResult == null){
			GameObject jbR = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_jewelry_box_open"));
			jbR.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(jbR);
			obj_JryBoxOpenResult = jbR;

			Transform[] jbR_tr = jbR.GetComponentsInChildren<Transform> ();
			foreach(Transform child in jbR_tr) {
				if(child.name == "effect_explosion"){
					jryBoxOpen_explo = child.gameObject;
				}
				if(child.name == "Button-close"){
					jryBoxResultCloseBtn = child.GetComponent<ButtonMng>();
				}
			}

			for(int i=0; i<5; i++){
				bool onCheck1 = false;
				bool onCheck2 = false;
				for(int k=0; k<jbR_tr.Length; k++){
					// sb is a StringBuilder field shared by many methods, so it is cleared before
					// each name is built.
					sb.Remove(0, sb.Length);
					string spName = sb.Append("Sprite_icon").Append(i).ToString();
					if(jbR_tr[k].name == spName){
						spr_jbox_result[i] = jbR_tr[k].GetComponent<UISprite>();
						onCheck1 = true;
					}
					sb.Remove(0, sb.Length);
					string laName = sb.Append("Label_cnt").Append(i).ToString();
					if(jbR_tr[k].name == laName){
						lab_jbox_result[i] = jbR_tr[k].GetComponent<UILabel>();
						onCheck2 = true;
					}
					// The inner scan stops as soon as both the sprite and the label for slot i
					// have been found.
					if(onCheck1 && onCheck2){
						break;
					}
				}
			}
		}
		NGUITools.SetActive(jryBoxResultCloseBtn.gameObject, false);

		yield return new WaitForSeconds(0.1f);

		int idx=0;
		while(idx<jOpen.Count){
			int jIdx = jOpen[idx][0];
			// The level is stored plus one, so an entry [2, 1, 3] shows sprite "jewelry_2_0" with
			// the label "x3".
			int jLv = jOpen[idx][1]-1;
			int jCnt = jOpen[idx][2];
			sb.Remove(0, sb.Length);
			string jName = sb.Append("jewelry_").Append(jIdx).Append("_").Append(jLv).ToString();
			spr_jbox_result[idx].spriteName = jName;
			spr_jbox_result[idx].MakePixelPerfect();
			sb.Remove(0, sb.Length);
			lab_jbox_result[idx].text = sb.Append("x").Append(jCnt).ToString();
			idx++;
		}

		NGUITools.SetActive(jryBoxOpen_explo, true);
		POPUP_OPEN(obj_JryBoxOpenResult);

		yield return new WaitForSeconds(1f);

		NGUITools.SetActive(jryBoxResultCloseBtn.gameObject, true);
	}

	/// <summary>
	/// Idx 0 moves the jewelry tab and Idx 1 moves the sword-wearing panel to the preset position
	/// at pos; any other Idx moves nothing.
	/// </summary>
	public void JewelryTapMng(int Idx, int pos){
		switch(Idx){
		case 0:
			JryTap.transform.localPosition = JewelryTapPos[pos];
			break;
		case 1:
			Jry_Sword_Wearing.transform.localPosition = JewelrySwordTapPos[pos];
			break;
		case 2:
			break;
		}
	}

	/// <summary>
	/// If the tab is already visible, its list is only refreshed; otherwise the tab is opened.
	/// </summary>
	public void JewelryTapOpen(){
		if(JryTap.activeSelf){
			jryInit.JewelryListRefresh();
		} else {
			POPUP_TapList_OPEN(JryTap);
		}
	}
	/// <summary>
	/// temp_getJry is [index, level, count], and the level is used as given in the sprite name. The
	/// price comes from row i_lv of the inven_expend table, decoded and then parsed.
	/// JewelryTapOpenExpendStart charges the row for jry_invenLv, so the shown price matches the
	/// charge only when the caller passes the current level.
	/// </summary>
	public void JewelryInventoryExtend(int[] temp_getJry, int i_lv){
		if(obj_Jewelry_Extend == null){
			GameObject temp = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_jewelry_inventory_extend"));
			temp.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(temp);
			obj_Jewelry_Extend = temp;

			Transform[] temp_tr = temp.GetComponentsInChildren<Transform> ();
			foreach(Transform child in temp_tr) {
				if(child.name == "Button_InvenExpend"){
					inven_expend_ok = child.GetComponent<JewelryButtonMng>();	
				}
				if(child.name == "lab_dai_price"){
					lab_inven_dia_price = child.GetComponent<UILabel>();	
				}
				if(child.name == "Label_bottom_text"){
					lab_inven_bottom = child.GetComponent<UILabel>();	
				}
				if(child.name == "Sprite_icon"){
					inven_jry_icon = child.GetComponent<UISprite>();	
				}
				if(child.name == "Label_inven_jry_cnt"){
					inven_jry_cnt = child.GetComponent<UILabel>();	
				}
				if(child.name == "ground20"){
					inven_jry_effect = child.GetComponent<ParticleAnimator>();
					obj_Optimization.Add(inven_jry_effect.gameObject);
				}
				if(child.name == "Button-JewelryTap"){
					inven_ButtonJewelryTap = child.gameObject;
					NGUITools.SetActive(inven_ButtonJewelryTap, false);
					
				}
				if(child.name == "Button_Close"){
					inven_close = child.gameObject;
				}
				if(child.name == "EFF_Inventory_expend"){
					obj_Optimization.Add(EFF_Inventory_expend);
				}
				if(child.name == "SwordReinforce_explosion0"){
					EFF_Inventory_expend = child.gameObject;
					NGUITools.SetActive(EFF_Inventory_expend, false);
				}
			}
		}

		// Color keys 0, 3 and 4 become transparent, and keys 1 and 2 take the color of the
		// jewelry's index. The edited array is assigned back so the animator uses it.
		Color[] temp_effectColor = inven_jry_effect.colorAnimation;
		temp_effectColor[0].a = 0;
		temp_effectColor[1] = main_eff_jry_color[temp_getJry[0]];
		temp_effectColor[2] = main_eff_jry_color[temp_getJry[0]];
		temp_effectColor[3].a = 0;
		temp_effectColor[4].a = 0;
		inven_jry_effect.colorAnimation = temp_effectColor;

		sb.Remove(0, sb.Length);
		inven_jry_icon.spriteName = sb.Append("jewelry_").Append(temp_getJry[0]).Append("_").Append(temp_getJry[1]).ToString();
		sb.Remove(0, sb.Length);
		inven_jry_cnt.text = sb.Append("x").Append(temp_getJry[2]).ToString();

		lab_inven_bottom.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[70].Replace("\\n", "\n");

		NGUITools.SetActive(inven_expend_ok.gameObject, true);
		NGUITools.SetActive(inven_ButtonJewelryTap, false);

		int temp_cAbilVal = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("inven_expend")[i_lv]));

		sb.Remove(0, sb.Length);
		// "{0:n0}" adds group separators, so 12000 shows as "x12,000" under an en-US culture.
		lab_inven_dia_price.text = sb.Append("x").Append(string.Format("{0:n0}",temp_cAbilVal)).ToString();

		POPUP_OPEN(obj_Jewelry_Extend);
	}

	public void JewelryTapOpenExpendStart(GameObject ClostObj){
		if(!NetworkManager.Instance.InternetReachability()){
			return;
		}
		int jry_invenLv = NetworkManager.Instance.jry_invenLv;
		int haveDia = int.Parse (GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
		// The diamond balance is slot 44 of userData0. The cost is the table row for the current
		// inventory level.
		int needDia = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("inven_expend")[jry_invenLv]));
		// With level 2 costing 500 and a balance of 800, the method charges 500 through the third
		// PSD_Counsume slot, raises the level to 3, syncs and refreshes the list. A short balance
		// opens shop list 3 instead.
		if(haveDia >= needDia){
			NGUITools.SetActive(jryInit.Eff_InvenExpend, true);
			POPUP_CLOSE(ClostObj, 0);
			jryInit.inOutState = true;
			GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, needDia, 0, true);

			int temp_jry_invenlv = NetworkManager.Instance.jry_invenLv;
			NetworkManager.Instance.jry_invenLv = temp_jry_invenlv+1;
			NetworkManager.Instance.UserInfoSender();
			jryInit.JewelryListRefresh();
		} else {
			InAppPotionStonPopUpList(3);
		}
	}

	public void JewelryTap(int onTap){
		// Exactly one tab is shown: the selected button gets a white sprite and label with a black
		// outline, and the rest get the inverse. The sprite and label arrays must be at least as
		// long as the list. An onTap outside the range hides every tab.
		for(int i=0; i<JewelryTap_In_List.Length; i++){
			if(i == onTap){
				NGUITools.SetActive(JewelryTap_In_List[i],true);
				JewelryTap_In_BtnSpr[i].color = Color.white;
				JewelryTap_In_BtnLab[i].effectColor = Color.black;
				JewelryTap_In_BtnLab[i].color = Color.white;
			} else {
				NGUITools.SetActive(JewelryTap_In_List[i],false);
				JewelryTap_In_BtnSpr[i].color = Color.black;
				JewelryTap_In_BtnLab[i].effectColor = Color.white;
				JewelryTap_In_BtnLab[i].color = Color.black;
			}
		}
	}

//보석선택
	public void JewelrySelect(int jryIdx, int jryLv, int jryCnt){
		// The selection must be stored before SelectJewelryInfo runs, because it reads these
		// fields. JewelrySelectWearing reads them later as well.
		jryInit.SelectIdx = jryIdx;
		jryInit.SelectLv = jryLv;
		jryInit.SelectCnt = jryCnt;
		jryInit.SelectJewelryInfo();
	}
//보석조합선택
	public void JewelryCombSelect(int jryIdx, int jryLv, int jryCnt){
		// Same order as JewelrySelect: store the selection first, then refresh the combination
		// view.
		jryCombInit.SelectIdx = jryIdx;
		jryCombInit.SelectLv = jryLv;
		jryCombInit.SelectCnt = jryCnt;
		jryCombInit.SelectJewelryInfo();
	}

	/// <summary>
	/// Shows the jewelry chosen through JewelrySelect on the wearing panel. The label has the form
	/// "Lv3(2)", from the stored level and count.
	/// </summary>
	public void JewelrySelectWearing(){
		int temp_jryIdx = jryInit.SelectIdx;
		int temp_jryLv = jryInit.SelectLv;
		sb.Remove(0, sb.Length);
		Jry_Sword_Init.SelectJewelry.spriteName = sb.Append("jewelry_").Append(temp_jryIdx).Append("_").Append(temp_jryLv).ToString();
		Jry_Sword_Init.SelectJewelry.MakePixelPerfect();

		NGUITools.SetActive(Jry_Sword_Init.SelectJewelry.gameObject, true);

		sb.Remove(0, sb.Length);
		Jry_Sword_Init.lab_jry_name.text = sb.Append("Lv").Append(jryInit.SelectLv).Append("(").Append(jryInit.SelectCnt).Append(")").ToString();

		POPUP_OPEN(Jry_Sword_Wearing);
	}
	public void SwordJewelryZeroHole(){
		POPUP_OPEN(Sword_HoleAdd.gameObject);
	}
	public void SwordJewelryHoleVacate(){
		POPUP_OPEN(Jry_Sword_Vacate.gameObject);
	}

	public void DungeonSwordUpgrade(){
		if(dungeon_SwordMng == null){
			GameObject temp = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_dungeon_sword_up"));
			temp.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(temp);
			dungeon_SwordMng = temp.GetComponent<DungeonSwordMng>();
		}
		POPUP_OPEN(dungeon_SwordMng.gameObject);
	}

	/// <summary>
	/// Does nothing if there is no city manager. Otherwise it moves ETC_GAMEOBJECT[23] to the
	/// second preset position and hides the center UI. UI_OriginalHome undoes both steps using the
	/// first preset.
	/// </summary>
	public void CityTapIn(){
		if(CityMng == null){
			return;
		}

		ETC_GAMEOBJECT[23].transform.localPosition = SkillButtonPos[1];

		NGUITools.SetActive(swordCenterUIAllPnt.gameObject, false);
		POPUP_TapList_OPEN(CityMng.gameObject);
	}

	public void UI_OriginalHome(){
		ETC_GAMEOBJECT[23].transform.localPosition = SkillButtonPos[0];

		NGUITools.SetActive(swordCenterUIAllPnt.gameObject, true);
	}

	/// <summary>
	/// Saves through OnlyPrefabSave(0) before showing notice 26. That notice's OK button carries
	/// the AppQuit tag.
	/// </summary>
	public void InternetNo(){
		GPGServiceDataManager.OnlyPrefabSave(0);
		NotiTextPopUp (26, null, ButtonTag.AppQuit, false);
	}

	public void LoadingClose(){
		POPUP_CLOSE (ETC_GAMEOBJECT [2], 0);
	}

	/// <summary>
	/// "save" and "load" set the overlay text from etc_string rows 63 and 64, turning literal "\n"
	/// into line breaks. "null" or any other value keeps whatever text was there before.
	/// </summary>
	public void LoadingOpen(string type){
		switch (type){
		case "save":
			label_etc [7].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[63].Replace("\\n", "\n");
			break;
		case "load":
			label_etc [7].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[64].Replace("\\n", "\n");
			break;
		case "null":
			break;
		}
		POPUP_OPEN (ETC_GAMEOBJECT [2]);
	}

	/// <summary>
	/// Built once; the BossCollectionInit found under it is cached in bClr_init.
	/// </summary>
	public void TapBossCollection(){
		if(popup_boss_collection == null){
			popup_boss_collection = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_boss_collection"));
			popup_boss_collection.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(popup_boss_collection);
			bClr_init = popup_boss_collection.GetComponentInChildren<BossCollectionInit>();
		}
		POPUP_OPEN(popup_boss_collection);
	}

//def manager fun
	public bool MechanicFingerTimePauseCheck(){
		// Returns false only when no popup is open, a monster manager exists, no rebirth is under
		// way and the game is neither paused nor waiting on a type change.
		if(nowPopup == false && !(now_MonsterObjMng == null) && !rebirthTime && gType != GameType.GamePause && gType != GameType.GameTypeChangeWait){
			return false;
		} else {
			return true;
		}
	}

	public bool BossDungeonTimePauseCheck(){
		// Narrower than the other checks: monster manager and rebirth state are not considered.
		if(nowPopup || gType == GameType.GamePause || gType == GameType.GameTypeChangeWait){
			return true;
		} else {
			return false;
		}
	}

	public bool ActionPauseCheck(){
		// The broadest check: map moves, the boss start pause, an active scroll move and
		// updateActionPause also count as paused. RelicsSkillActive skips its work whenever this
		// returns true.
		if(MapMove || bossStartPsuse || nowPopup || now_MonsterObjMng == null || sMapping.moveState == ScrollMoveState.Move || rebirthTime || updateActionPause || gType == GameType.GamePause  || gType == GameType.GameTypeChangeWait){	
			return true;
		} else {
			return false;
		}
	}
	
	public bool SkillProgressBarDelayCheck(){
		// Returns true under exactly the same conditions as MechanicFingerTimePauseCheck.
		if(nowPopup || now_MonsterObjMng == null){
			return true;
		} else if(rebirthTime || gType == GameType.GamePause  || gType == GameType.GameTypeChangeWait){
			return true;
		} else {
			return false;
		}
	}
	
	public bool FamilyAttackPause(){
		// Ignores the game type; only a popup, a missing monster manager or rebirth pause it.
		if(nowPopup || now_MonsterObjMng == null ||rebirthTime){
			return true;
		} else {
			return false;
		}
	}

	//첫유저 보상
	private void FirstUserRewardPop(){
		// Creates a new popup on every call rather than caching one. It starts with the box part
		// shown and the reward part hidden, and FirstUserReward swaps the two.
		GameObject temp = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_FirstUserReward"));
		temp.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt(temp);
		popup_fur = temp;
		Transform[] get_child = temp.GetComponentsInChildren<Transform>();
		foreach(Transform child in get_child) {
			if(child.name == "popup_fur_box"){
				popup_fur_box = child.gameObject;
				NGUITools.SetActive(popup_fur_box, true);
			}
			if(child.name == "popup_fur_reward"){
				popup_fur_reward = child.gameObject;
				NGUITools.SetActive(popup_fur_reward, false);
			}
		}
		POPUP_OPEN(popup_fur);
	}

	public void FirstUserReward(){
		NGUITools.SetActive(popup_fur_box, false);
		NGUITools.SetActive(popup_fur_reward, true);
	}

	public void FirstUserRewardClose(){
		// Grants the fixed amounts through PSD_Save, starts the tutorial, and then closes the
		// popup.
		GameDatabase.GetInstance().gInfoValue.PSD_Save(300, 150, 300, 0, true, true);
		FirstUserTuto();
		POPUP_CLOSE(popup_fur, 0);
	}

	private void FirstUserTuto(){
		// A new tutorial object is created and opened each time this runs.
		GameObject tuto = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("tutorial_first_in_game"));
		tuto.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt(tuto);
		gm.POPUP_OPEN(tuto);
	}

	/// <summary>
	/// Takes text from row etc_str_num of etc_string, turns literal "\n" into line breaks and fills
	/// placeholders from inputStr. bg chooses the _03 or _04 title background. The tags listed
	/// below get a single OK button centered at x 0; every other tag also shows a No button, with
	/// the two placed at x -65 and 65. The OK button keeps bTag, so the tag passed in decides what
	/// pressing OK does.
	/// </summary>
	public void NotiTextPopUp(int etc_str_num, string[] inputStr = null, ButtonTag bTag = ButtonTag.PopUpCloseNoAction, bool bg = true){
		StringBuilderRemove();
		string temp_notiText = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[etc_str_num].Replace("\\n", "\n");
		string temp_resultText = GameDatabase.GetInstance().StringChangeInput(temp_notiText, inputStr);
		string temp_titleBg = "POP-up-copy_03";
		if(bg){
			temp_titleBg = "POP-up-copy_03";
		} else {
			temp_titleBg = "POP-up-copy_04";
		}
		bool twoButton = false;
		switch(bTag){
		case ButtonTag.FiverTimeOver:
		case ButtonTag.ChoCostAbilityChangeErr:
		case ButtonTag.DgSwordMaxClose:
		case ButtonTag.DgSwordMateNo:
		case ButtonTag.CloseOkOneButton:
		case ButtonTag.CityMaxLevelNotiClose:
		case ButtonTag.InSwordFiverStart:
		case ButtonTag.PopUpCloseNoAction:
		case ButtonTag.AppQuit:
		case ButtonTag.PotionBuyTapMove:
		case ButtonTag.StonBuyTapMove:
			twoButton = false;
			break;
		default:
			twoButton = true;
			break;
		}
		NGUITools.SetActive(notic_no_button.gameObject, twoButton);
		if(twoButton){
			notic_no_button.transform.localPosition = new Vector3(-65f, 30f, -50f);
			notic_ok_button.transform.localPosition = new Vector3(65f, 30f, -50f);
		} else {
			notic_ok_button.transform.localPosition = new Vector3(0f, 30f, -50f);
		}
		notic_title_bg.spriteName = temp_titleBg;
		lab_conf_info.text = temp_resultText;
		notic_ok_button.bt = bTag;
		POPUP_OPEN(OBJ_Notic);
	}
}
