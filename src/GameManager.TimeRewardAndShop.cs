/*
 * Handles the offline-time reward, saving on quit or back key, the back-key popup stack, auto
 * skills, the quest badge and the shop and in-app popups for GameManager. On Android,
 * OnApplicationQuit writes the current Unix time under "LongTimeReward". LongTimeRewardCheck reads
 * that key, turns the elapsed time into whole hours and opens a reward popup that holds the amount
 * in its button object's name. LongTimeReward credits the amount, clears the key and closes the
 * popup. Popups opened with POPUP_OPEN are tracked in popupLIST, and AppEscapeKeyDown closes its
 * last entry before it offers the exit popup.
 */
using UnityEngine;
using System;
using System.Collections;
using ScottGarland;

public partial class GameManager : MonoBehaviour
{
	#region longtime
	private void LongTimeRewardCheck()
	{
		if(PlayerPrefs.GetString("LongTimeReward")!=string.Empty)
		{
			long longT = long.Parse(PlayerPrefs.GetString("LongTimeReward"));
			long nowT = Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now);
			// Elapsed seconds since the stored timestamp are truncated to whole hours, so 9000
			// seconds gives 2 hours.
			long use_Limit_t = (nowT-longT);
			int longT_iH = (int)((use_Limit_t/60)/60);
			// Caps the payout at 24 hours, so an absence of 30 hours pays for 24.
			if(longT_iH>24)
			{
				longT_iH = 24;
			}
			// With less than one full hour, no popup opens and the key is cleared.
			if(longT_iH>=1)
			{
				GameObject longtimeObj = (GameObject)Instantiate(
					GameDatabase.LoadResourcesPrefab("popup_longtimereward"));
				longtimeObj.transform.parent = swordUIBoxPopUpParent.transform;
				PrefabCreatePRSDefalt(longtimeObj);
				
				// Finds the two labels by child name; if a name is missing, the matching field
				// keeps its old value.
				Transform[] trans = longtimeObj.GetComponentsInChildren<Transform>();
				foreach(Transform tans in trans)
				{
					if(tans.name == "Label_long_time_reward1"){
						lab_longtime_result = tans.GetComponent<UILabel>();
					}
					if(tans.name == "Label_long_time_reward2"){
						lab_longtime_alltext = tans.GetComponent<UILabel>();
					}
				}
				object_LongTimePop = longtimeObj;
				
				int saveRei = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
				// The reward is the reinforce price for the saved level times the hours, so a
				// price of 500 over 3 hours gives 1500.
				BigInteger speed = GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(saveRei);
				BigInteger f_value = speed*longT_iH;
	
				lab_longtime_result.text = ConvertMoneyToString(f_value.ToString());
				
				int hLv = (GameDatabase.GetInstance().gInfoValue.HeadSpriteCnt());
				// Levels above 13 share the text row for 13.
				if(hLv>=13)
				{
					hLv = 13;
				}
				StringBuilderRemove();
				// Builds the text key "intr" plus the level, for example "intr13", and uses the
				// second line of that data.
				string[] hero_intr_lv = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("intr").Append(hLv).ToString());
				string rewardTxt1 = hero_intr_lv[1];
				string rewardTxt2 = string.Empty;
				bool bools = false;
				StringBuilderRemove();
				// Copies every character after the first colon, either ASCII ":" or full-width
				// "：", so "A:B" gives "B". With no colon, the result is empty.
				for (int i=0;i<rewardTxt1.ToCharArray().Length;i++){
					if(bools){
						sb.Append(rewardTxt1[i].ToString());
					}
					if(rewardTxt1[i].ToString()==":" || rewardTxt1[i].ToString()=="："){
						bools = true;
					}
				}
				rewardTxt2 = sb.ToString();
	
				string f_text = GameDatabase.EtcStringLoad("etc_string", 515);
				StringBuilderRemove();
				lab_longtime_alltext.text = sb.Append(rewardTxt2)
					.Append(ConvertMoneyToString(f_value.ToString())).Append(f_text).ToString();
				// The amount travels as text in the name of the button's object, so whatever
				// handles the press can read it back.
				object_LongTimePop.GetComponent<ButtonMng>().getObject.name = f_value.ToString();
				POPUP_OPEN(object_LongTimePop);
			}else{
				EncryptedPlayerPrefs.SetString("LongTimeReward", string.Empty);
			}
		}else{
			EncryptedPlayerPrefs.SetString("LongTimeReward", string.Empty);
		}
	}
	/// <summary>
	/// Adds the reward to money, refreshes the display, clears the timestamp, then closes the popup
	/// and schedules its removal.
	/// </summary>
	public void LongTimeReward(BigInteger result)
	{
		CalculationMoneySave(result.ToString(), 1, false);
		MoneyViewRefresh("money",true);
		etc_sprEffect[0].enabled=true;
		EncryptedPlayerPrefs.SetString("LongTimeReward", string.Empty);
		POPUP_CLOSE(object_LongTimePop,0);
		// Destruction is deferred by Invoke so that POPUP_CLOSE starts before the object
		// disappears. The delay is 0.5 times Time.timeScale.
		Invoke("DestroyLongTimeObj", Time.timeScale*0.5f);	
	}
	void DestroyLongTimeObj()
	{
		Destroy(object_LongTimePop);
	}
	#endregion
	#region OnApplicationQuit
	/// <summary>
	/// Acts only on Android. It saves local data unless a logout has happened, then stamps the quit
	/// time that LongTimeRewardCheck measures from.
	/// </summary>
	public void OnApplicationQuit()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(gLogOutTrue==false){
				GPGServiceDataManager.OnlyPrefabSave(0);
			}
			EncryptedPlayerPrefs.SetString("LongTimeReward",
			                               Singleton<GPGSMng>.GetInstance.uADMng
			                               .DateTimeToUnixTimestamp(System.DateTime.Now).ToString());
		}
	}
	#endregion
	#region KeycodeAskAppEscape
	/// <summary>
	/// Each guard returns with no action while a blocking state is active, so the back key does
	/// nothing during the tutorial, options, notices, the roulette spin, costume making, fever or
	/// while offline.
	/// </summary>
	private void AppEscapeKeyDown()
	{
		if(TutorialBool)
		{
			return;
		}
		if(optionTap.gameObject.activeSelf)
		{
			return;
		}
		if(OBJ_Notic.activeSelf)
		{
			return;
		}
		if(ETC_GAMEOBJECT[2].activeSelf || popup_fur)
		{
			return;
		}
		if(_roulette!=null && _roulette.spinning){
			return;
		}
		if(CostumeData.CostumeMakingState)
		{
			return;
		}
		if(GameDatabase.GetInstance().NowFiver)
		{
			return;
		}
		if(NetworkManager.Instance.InternetReachability() == false)
		{
			return;
		}
		if(popupLIST.Count==0)
		{
			bool b = false;
			// Deactivates tab popups and removes them from popup_Tap_LIST. If any were removed,
			// the view is refreshed and handling stops there.
			for(int i =0;i<popup_Tap_LIST.Count;i++){
				NGUITools.SetActive(popup_Tap_LIST[i], false);
				switch(popup_Tap_LIST[i].name){
				// Closing the city tab also restores the home UI.
				case "tap_City(Clone)":
					UI_OriginalHome();
					break;
				}
				popup_Tap_LIST.RemoveAt(i);
				b = true;
			}
			if(b){
				ViewInfoRefresh();
				return;
			}
		}else if(popupLIST.Count>0){
			// The loop leaves first at Count - 1, so with 3 open popups index 2, the last added,
			// is closed.
			int first = 0;
			for(int i =0 ;i<popupLIST.Count ;i++){
				first = i;
			}
			ViewInfoRefresh();
			POPUP_CLOSE(popupLIST[first],1);
			return;
		}
		// The exit popup opens and data is saved only when nothing else was closed and the popup
		// isn't already showing.
		if(!popupAppEscap.activeSelf){
			POPUP_OPEN(popupAppEscap);
			BackKeyAllDataSave();
		}
		// Runs even when the exit popup was already open. Push option 1 schedules the
		// offline-money notification; any other value cancels notification 3.
		if(PlayerPrefs.GetInt("option_push")==1){
			LongTimeMoneyPush();
		}else{
			LocalNotification.CancelNotification(3);
		}
	}
	/// <summary>
	/// Saves the local prefab data, then sends user info and map info to the server.
	/// </summary>
	void BackKeyAllDataSave()
	{
		GPGServiceDataManager.OnlyPrefabSave(0);
		NetworkManager.Instance.UserInfoSender();
		NetworkManager.Instance.MapInfoUpdateSender();
	}
	#endregion
	#region Active Skill
	/// <summary>
	/// Fires skill one only when the auto-skill option equals 1.
	/// </summary>
	public void SkillOneAutoAction()
	{
		if(GameDatabase.GetInstance().gInfoValue.Option_AutoSkill == 1){
			SkillOneAttack();
		}
	}
	/// <summary>
	/// Same as above for skill two.
	/// </summary>
	public void SkillTwooAutoAction()
	{
		if(GameDatabase.GetInstance().gInfoValue.Option_AutoSkill == 1){
			SkillTwooAttack();
		}
	}
	#endregion
	/// <summary>
	/// Refreshes the open quest popup in place. Otherwise ETC_GAMEOBJECT[33], the quest badge, is
	/// shown when any quest is completable, and SetActive is called only when the state actually
	/// changes.
	/// </summary>
	private void QuestCheck()
	{
		making_InDt.OoraActive();
		if(popup_quest !=null)
		{
			if(popup_quest.activeSelf){
				popup_questInit.OnEnableStateRefresh();
			}else{
				if(QuestCompleateCheck() > 0){
					if(ETC_GAMEOBJECT[33].activeSelf==false){
						NGUITools.SetActive(ETC_GAMEOBJECT[33], true);
					}
				}else{
					if(ETC_GAMEOBJECT[33].activeSelf){
						NGUITools.SetActive(ETC_GAMEOBJECT[33], false);
					}
				}
			}
		}
		// With no popup left in the list, nowPopup is reset.
		if(popupLIST.Count==0){
			nowPopup = false;
		}
	}
	/// <summary>
	/// Returns 0 or 1, not a count, because the loop stops at the first completable quest.
	/// </summary>
	public int QuestCompleateCheck()
	{
		int reValue = 0;
		for(int i =0 ;i<GameDatabase.GetInstance().gInfoValue.QuestAllCnt ; i++){
			int level = GameDatabase.GetInstance().gInfoValue.GetQuestLevel(i);
			int max_level = int.Parse(GameDatabase.GetInstance().gInfoValue
					.GetTxtFileData("quest_MaxLv")[i]);
			long _count = GameDatabase.GetInstance().gInfoValue.GetQuestCount(i);
			// Quests at their max level are skipped. For quest 2 at level 3, the target is row 3
			// of "qu_na2", and a count at or above it returns 1.
			if(level<max_level)
			{
				StringBuilderRemove();
				string st = sb.Append("qu_na").Append(i).ToString();
				
				long dUse= long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData
				                      (st.ToString())[level]);
				if(_count>=dUse)
				{
					reValue++;
					break;
				}
			}
		}
		return reValue;
	}
	/// <summary>
	/// buyCnt is not read. For "design", the drop amount comes from "mk_design_getcnt" at b_num,
	/// and the list entry plays its buy animation before the shop data refreshes. "item" does
	/// nothing.
	/// </summary>
	public void MakingMetarialBuy(string type, int b_num, int buyCnt)
	{
		switch(type)
		{
		case "design":
			int dropCnt = int.Parse(GameDatabase.GetInstance().gInfoValue
				.GetTxtFileData("mk_design_getcnt")[b_num]);
			making_InDt.MakingDesignDropIn(b_num, dropCnt);
			mkshopInit.tempMkDesignMsi[b_num].ani_buy.Play("lvup_eff_list");
			mkshopInit.SetDataRef();
			break;
		case "item":
			break;
		}
	}
	#region GPGSShareMessage
	public void GPGSShareMessage()
	{
		Singleton<GPGSMng>.GetInstance.ShareMessage();
	}
	#endregion
	#region NEW InApp
	/// <summary>
	/// Numbers 0 to 4 pick the prefab. Any other number returns without opening anything and leaves
	/// InAppBuyOneDestroy null.
	/// </summary>
	public void InAppPotionStonPopUpList(int number)
	{
		InAppBuyOneDestroy = null;
		switch (number) {
		case 0:
			InAppBuyOneDestroy = (GameObject)Instantiate(
				GameDatabase.LoadResourcesPrefab("popup_inapp_buy_potion"));
			InAppBuyOneDestroy.transform.parent = swordUIBoxPopUpParent.transform;
			break;
		case 1:
			InAppBuyOneDestroy = (GameObject)Instantiate(
				GameDatabase.LoadResourcesPrefab("popup_inapp_buy_ston"));
			InAppBuyOneDestroy.transform.parent = swordUIBoxPopUpParent.transform;
			break;
		case 2:
			InAppBuyOneDestroy = (GameObject)Instantiate(
				GameDatabase.LoadResourcesPrefab("popup_inapp_buy_high1ston"));
			InAppBuyOneDestroy.transform.parent = swordUIBoxPopUpParent.transform;
			break;
		case 3:
			InAppBuyOneDestroy = (GameObject)Instantiate(
				GameDatabase.LoadResourcesPrefab("popup_inapp_buy_diamond"));
			InAppBuyOneDestroy.transform.parent = swordUIBoxPopUpParent.transform;
			break;
		case 4:
			InAppBuyOneDestroy = (GameObject)Instantiate(
				GameDatabase.LoadResourcesPrefab("popup_inapp_buy_cristmas_pkg"));
			InAppBuyOneDestroy.transform.parent = swordUIBoxPopUpParent.transform;
			break;
		default:
			return;
		}
		PrefabCreatePRSDefalt(InAppBuyOneDestroy);
		POPUP_OPEN(InAppBuyOneDestroy);
	}
	/// <summary>
	/// Each number 0 to 3 stores its ConsumeBuyList in its own field. Other numbers do nothing.
	/// </summary>
	public void InAppExpendPopUpList(int number)
	{
		switch (number) {
		case 0:
			GameObject consumePopup0 = (GameObject)Instantiate(
				GameDatabase.LoadResourcesPrefab("popup_inapp_buy_consume_0"));
			consumePopup0.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(consumePopup0);
			InAppPopUp_expend0 = consumePopup0.GetComponent<ConsumeBuyList>();
			POPUP_OPEN(InAppPopUp_expend0.gameObject);
			break;
		case 1:
			GameObject consumePopup1 = (GameObject)Instantiate(
				GameDatabase.LoadResourcesPrefab("popup_inapp_buy_consume_1"));
			consumePopup1.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(consumePopup1);
			InAppPopUp_expend1 = consumePopup1.GetComponent<ConsumeBuyList>();
			POPUP_OPEN(InAppPopUp_expend1.gameObject);
			break;
		case 2:
			GameObject consumePopup2 = (GameObject)Instantiate(
				GameDatabase.LoadResourcesPrefab("popup_inapp_buy_consume_2"));
			consumePopup2.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(consumePopup2);
			InAppPopUp_expend2 = consumePopup2.GetComponent<ConsumeBuyList>();
			POPUP_OPEN(InAppPopUp_expend2.gameObject);
			break;
		case 3:
			GameObject consumePopup3 = (GameObject)Instantiate(
				GameDatabase.LoadResourcesPrefab("popup_inapp_buy_consume_3"));
			consumePopup3.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(consumePopup3);
			InAppPopUp_expend3 = consumePopup3.GetComponent<ConsumeBuyList>();
			POPUP_OPEN(InAppPopUp_expend3.gameObject);
			break;
		}
	}
	/// <summary>
	/// Passes 200 in the third PSD_Save slot, which DiamondUseItemBuy always leaves at 0.
	/// </summary>
	public void FirstDiamond200()
	{
		GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 200, 0, true,true);
	}
	/// <summary>
	/// The first call opens the emergency popup and blocks it for 60 seconds. A call inside that
	/// window opens the diamond shop popup (number 3) instead.
	/// </summary>
	public void EmergencyDiaPurch()
	{
		if(EmerBool==false){
			GameObject emergencyPopup = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_emergency_dia250_inapp"));
			emergencyPopup.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(emergencyPopup);
			POPUP_OPEN(emergencyPopup);
			EmergencyDiaPack = emergencyPopup;
			EmerBool = true;
			StartCoroutine(EmergencyDiaPackBool());
		}else{
			gm.InAppPotionStonPopUpList(3);
		}
	}
	IEnumerator EmergencyDiaPackBool()
	{
		yield return new WaitForSeconds(60.0f);
		EmerBool = false;
	}
	/// <summary>
	/// Runs only when the cash screen exists, reinitialising it and calling Finger on its entries 0
	/// and 1.
	/// </summary>
	public void FingerDiaBuySuccess()
	{
		if(aInit_cash!=null){
			aInit_cash.InitData();
			aInit_cash.aInfo[0].Finger();
			aInit_cash.aInfo[1].Finger();
		}
	}
	/// <summary>
	/// Writes "2" to userData0 slot 6, where the high-stone rebirth purchase writes "1", then
	/// refreshes the high-stone view and its effect.
	/// </summary>
	public void RebirthBuyHstonMaivViewChange()
	{
		GameDatabase.GetInstance().DictionarySetData("userData0",
		                                             6,
		                                             "2");
		gm.MoneyViewRefresh("h1ston",true);
		making_popup.mhs_init.ase_setEffect_h1ston.enabled = true;
		making_popup.mhs_init.MakingHighResultStonRef();
	}
	/// <summary>
	/// Compares the value in userData0 slot 3 with the price, 4999 or 6999, so 5000 passes for
	/// magicfinger. A low balance shows notice 103. Otherwise etcNumber 0, 1 or 2 tells the confirm
	/// button which potion to buy. Unknown ids do nothing.
	/// </summary>
	public void PotionItemBuy(string purId){
		switch (purId)
		{
		case "com.mobs.sword_magicfinger1":
			int d = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
			if(d<4999){
				gm.NotiTextPopUp(103,null,ButtonTag.PopUpCloseNoAction, false);
			}else{
				notic_ok_button.etcNumber = 0;
				string[] text0 = new string[]{"4999", GameDatabase.GetInstance().gInfoValue
				             .GetTxtFileData("tap_text")[84]};
				gm.NotiTextPopUp(443,text0,ButtonTag.FingerPotionBuy,true);
			}
			break;
		case "com.mobs.sword_mindfinger":
			int s = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
			if(s<6999){
				gm.NotiTextPopUp(103,null,ButtonTag.PopUpCloseNoAction, false);
			}else{
				notic_ok_button.etcNumber = 1;
				string[] text1 = new string[]{"6999", GameDatabase.GetInstance().gInfoValue
				             .GetTxtFileData("tap_text")[87]};
				gm.NotiTextPopUp(443,text1,ButtonTag.FingerPotionBuy,true);
			}
			break;
		case "com.mobs.sword_angelfinger":
			int a = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
			if(a<6999){
				gm.NotiTextPopUp(103,null,ButtonTag.PopUpCloseNoAction, false);
			}else{
				notic_ok_button.etcNumber = 2;
				string[] text2 = new string[]{"6999", GameDatabase.GetInstance().gInfoValue
				             .GetTxtFileData("tap_text")[89]};
				gm.NotiTextPopUp(443,text2,ButtonTag.FingerPotionBuy,true);
			}
			break;
		}
	}
	/// <summary>
	/// With the default rebRt of -1, the rebirth cases do nothing.
	/// </summary>
	public void DiamondUseItemBuy(string type, int rebRt = -1 )
	{
		switch(type){
		case "rebirth_rt_buy_potion":
			if(rebRt!=-1){
				GameDatabase.GetInstance().gInfoValue.PSD_Save
					(InAppData.GetInstance().RebirthRatingPotionCount(rebRt), 0, 0, 0, true,true);
			}
			break;
		case "rebirth_rt_buy_ston":
			if(rebRt!=-1){
				SwordStonePlusPercentCheck("Button-stone-reinforce-lvnodown");
				GameDatabase.GetInstance().gInfoValue.PSD_Save
					(0, InAppData.GetInstance().RebirthRatingStonCount(rebRt), 0, 0, true,true);
			}
			break;
		case "rebirth_rt_buy_h_ston":
			if(rebRt!=-1){
				GameDatabase.GetInstance().DictionarySetData("userData0",
				                                             6,
				                                             "1");
				SwordStonePlusPercentCheck("High1Ston");
				GameDatabase.GetInstance().gInfoValue.PSD_Save
					(0, 0, 0, InAppData.GetInstance().RebirthRatingHStonCount(rebRt), true,true);
			}
			break;
		case "magic1hour":
		case "magic1day":
		case "magic3day":
		case "magic7day":
		case "magic14day":
		case "magic30day":
			// If the timed item is already active, notice 472 is shown instead. Otherwise the two
			// price values go into notice 471, and the type is kept in etcString for the confirm
			// handler.
			if(NetworkManager.Instance.m_period_magicfinger)
			{
				NotiTextPopUp(472, null,ButtonTag.TapCloseButton,true);
				return;
			}
			int[] temp0 = GameDatabase.GetInstance().MagicFingerBuyDia(type);
			notic_ok_button.etcString = type;
			string[] text0 = new string[]{temp0[0].ToString(),temp0[1].ToString(),
				GameDatabase.EtcStringLoad("tap_text",84)};
			NotiTextPopUp(471,text0,ButtonTag.MagicFingerDiaBuy,true);
			break;
		case "mind1hour":
		case "mind1day":
		case "mind3day":
		case "mind7day":
		case "mind14day":
		case "mind30day":
			if(NetworkManager.Instance.m_period_mindfinger)
			{
				NotiTextPopUp(472, null,ButtonTag.TapCloseButton,true);
				return;
			}
			int[] temp1 = GameDatabase.GetInstance().MindFingerBuyDia(type);
			notic_ok_button.etcString = type;
			string[] text1 = new string[]{temp1[0].ToString(),temp1[1].ToString(),
				GameDatabase.EtcStringLoad("tap_text",87)};
			NotiTextPopUp(471,text1,ButtonTag.MindFingerDiaBuy,true);
			break;
		}
	}
	/// <summary>
	/// Shows the loading screen before the success coroutine runs.
	/// </summary>
	public void purchaseSucceededSetData(string purId, string type = ""){
		LoadingOpen("null");
		StartCoroutine(SuccessInApp(purId, type));
	}
	#endregion
}
