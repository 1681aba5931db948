/*
 * Tracks two lists of open UI objects: popups in popupLIST and tab panels in popup_Tap_LIST. Both
 * are matched by GameObject name. Opening skips any name already listed and activates the object.
 * Closing finds the entry by name, can run a per-popup follow-up action, removes the entry, and
 * then hides or destroys the object. The crafting code pays the cost, rolls for success, writes
 * the new item and material counts, refreshes the crafting lists and shows a result popup that is
 * built on first use. The remaining methods cover skill sync, the tutorial, the relic sell notice
 * and the optimization effect toggle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;



public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Only the first listed entry whose name matches obj is handled, because of the break below.
    /// close_type 1 first runs that popup's confirm action. Several cases return early, such as no
    /// connection, a video box with etcNumber of 1 or less, or a dia box with clickCnt 0. An early
    /// return skips both removal and deactivation, so the popup stays open and listed.
    /// </summary>
    public void POPUP_CLOSE(GameObject obj, int close_type = 0)                                                          //팝업"Test",0은 클릭snd x, 1은 클릭snd o 확인버튼일경우
	{
		// When true, the object is destroyed instead of deactivated. Only the second switch sets
		// it, for the popup names it lists.
		bool resource_unload = false;
		if (popupLIST.Count > 0)
		{
			for (int i = 0; i < popupLIST.Count; i++)
			{
				if (popupLIST[i] != null)
				{
					// Matching is by name, not by reference, so any listed object with the same
					// clone name counts as this popup.
					if (popupLIST[i].gameObject.name == obj.name)
					{
						if (close_type == 1)
						{
							switch (popupLIST[i].name)
							{
							case "popup_ChoLvUp":
								gm.mCostumeTapInfo.cbt.ChoCostumeAddAbility();
								break;
							case "popup_day_dungeon_reward(Clone)":
								// With no connection the method returns, so the reward popup stays
								// open until a later close succeeds.
								if (!NetworkManager.Instance.InternetReachability())
								{
									return;
								}
								else
								{
									DayDungeonEndAction();
								}
								break;
							case "popup_treasure1(Clone)":
								BoxRewardFieldItween(0, ETC_GAMEOBJECT[7].transform.localPosition);
								break;
							case "popup_treasure2(Clone)":
								treasure_AllReward.AllReward(false);
								break;
							case "bossattacktime_success":
								BossSuccess();
								break;
							case "bossattacktime_fail":
								if (gType == GameType.Boss)
								{
									BossFail();
								}
								else if (gType == GameType.DayDungeon)
								{
									gType = GameType.GamePause;
									DayDungeonEndAction();
								}
								break;
							case "making_high_ston_result":
								making_popup.mhs_init.ase_setEffect_h1ston.enabled = true;
								making_popup.mhs_init.MakingHighResultStonRef();
								break;
							case "popup_BossDungeonReward(Clone)":
								gType = GameType.BossDungeon;
								NGUITools.SetActive(ETC_GAMEOBJECT[11], false);
								break;
							case "popup_BossDungeonEnd(Clone)":
								OutBossDungeonInBasicGameMapMonsterSetting();
								break;
							case "popup_BossDungeonRewardKey(Clone)":
								break;
							case "popup_BossKillReward(Clone)":
								BossKillReward(1, false);
								break;
							case "popup_BossKillVideoRandomBox(Clone)":

								// An etcNumber of 0 or 1 is reset to 0 and the popup stays open. A
								// higher value is passed to BossKillReward as the reward count
								// before being reset.
								if (bk_vRweardBtn.etcNumber <= 1)
								{
									bk_vRweardBtn.etcNumber = 0;
									return;
								}
								else
								{
									NGUITools.SetActive(Object_explosion, false);
									BossKillReward(bk_vRweardBtn.etcNumber, true);
									bk_vRweardBtn.etcNumber = 0;
								}
								break;

							case "popup_MiddleBuySuccess(Clone)":
								MiddlePackageBuySuccessClose();
								break;
							case "popup_notice(Clone)":
								if (!NetworkManager.Instance.InternetReachability())
								{
									// Offline, the notice can only be closed in the "Intro" scene.
									// In any other scene it stays open.
									if (SceneManager.GetActiveScene().name != "Intro")
									{
										return;
									}
								}
								break;
							case "popup_diabox_choice(Clone)":
								// The first confirm (clickCnt 0) only claims the reward and keeps
								// the popup open. Later confirms refresh the diamond display and
								// close it.
								if (video_level_diabox.clickCnt == 0)
								{
									video_level_diabox.RewardClick();
									return;
								}
								else
								{
									MoneyViewRefresh("diamond", true);
								}
								break;

							case "popup_ExpendStart(Clone)":
								MakingTapConsumeUse();
								break;
							}
						}



						if (popupLIST.Count > 0)
						{
							switch (popupLIST[i].name)
							{
							// Confirming this popup never closes it. Only close_type 0 gets past
							// this return.
							case "popup_material_box_result(Clone)":
								if (close_type == 1)
								{
									return;
								}
								break;
							case "popup_inapp_buy_diamond(Clone)":
							case "popup_inapp_buy_high1ston(Clone)":
							case "popup_inapp_buy_potion(Clone)":
							case "popup_inapp_buy_ston(Clone)":
							case "popup_inapp_buy_cristmas_pkg(Clone)":
							case "popup_inapp_buy_consume_0(Clone)":
							case "popup_inapp_buy_consume_1(Clone)":
							case "popup_inapp_buy_consume_2(Clone)":
							case "popup_inapp_buy_consume_3(Clone)":
							case "popup_ExpendBuySuccess(Clone)":
							case "popup_Recovery_notice(Clone)":
							case "popup_first_rebirth_inapp(Clone)":
							case "popup_Recovery_Reb_Point(Clone)":
							case "popup_emergency_dia250_inapp(Clone)":
							case "popup_IntroRoll(Clone)":
							case "popup_FirstUserReward(Clone)":
							case "popup_video_free_mindfinger(Clone)":
							case "popup_video_free_magicfinger(Clone)":
							case "popup_review_gps_reward(Clone)":
							case "popup_review(Clone)":
							case "popup_aFamily_help_notice(Clone)":
								// Every name in this group is destroyed on close instead of being
								// hidden.
								resource_unload = true;
								break;
							case "popup_first_inapp_reward_dia200(Clone)":
								FirstDiamond200();
								resource_unload = true;
								break;
							case "popup_story_toon(Clone)":
								// The chapter is saved only when the story was not opened from
								// options. It uses the current map meter value, adjusted by
								// StoryMeterJumpCheck when a meter jump opened the story.
								if (!m_storyToonMng.OptionOpen)
								{
									int nowNumber = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();

									if (m_storyToonMng.playOpenMeterJump)
									{
										nowNumber = StoryToonData.GetInstance().StoryMeterJumpCheck(nowNumber);
									}
									StoryToonData.GetInstance().StoryOpenChapterSave(nowNumber);
								}
								meter_story = null;
								resource_unload = true;
								break;
							case "popup_story_choice_view(Clone)":
								resource_unload = true;
								break;
							}
						}

						if (popupLIST.Count > 0)
						{
							switch (popupLIST[i].name)
							{
							case "tap_sword_upgrade_result(Clone)":


								// userData0 entry 0 is parsed as the user level. Only levels of 80
								// or more send user info to the server.
								int userlevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
								if (userlevel >= 80)
								{
									NetworkManager.Instance.UserInfoSender();
								}

								SwordJewelryMainIcon();
								EquipTapNotice();
								ViewInfoRefresh();

								// If music track 1 is still playing, it is stopped and NowFiver is
								// cleared.
								if (SoundMgr.GetInstance.music[1].isPlaying == true)
								{
									Debug.Log("ASDASDASDASD");
									GameDatabase.GetInstance().NowFiver = false;
									SoundMgr.GetInstance.music[1].Stop();
								}

								break;
							case "popup_jewelry_select_wearing(Clone)":
								JewelryTapMng(0, 0);
								gm.ViewInfoRefresh();
								break;
							case "popup_jewelry_sword_vacate(Clone)":
								if (!Sword_HoleAdd.gameObject.activeSelf)
								{
									JewelryTapMng(1, 0);
								}
								break;
							case "popup_jewelry_sword_zero_hole(Clone)":
								JewelryTapMng(1, 0);
								break;
							case "popup_jewelry_box_open(Clone)":
								MakingTapJewelryOpenClose();
								break;

							// This name is also in the destroy group above, so one close both
							// destroys the popup and calls FirstRebirthInApp.
							case "popup_Recovery_Reb_Point(Clone)":
								FirstRebirthInApp();
								break;
							}

							// Removing inside the for loop is only valid because the break right
							// after ends the loop.
							popupLIST.RemoveAt(i);
						}

						break;
					}
				}
			}
		}

		// This runs even when obj was never found in popupLIST, so an unlisted object is still
		// hidden.
		if (!resource_unload)
		{
			NGUITools.SetActive(obj, false);
		}
		else
		{
			Destroy(obj);
		}

		// nowPopup is cleared only once no listed popups remain.
		if (popupLIST.Count <= 0)
		{
			nowPopup = false;
		}
	}

	/// <summary>
	/// Returns true only for "tap_City(Clone)" and false for every other name.
	/// </summary>
	private bool NoCloseTap(string tapName)
	{
		switch (tapName)
		{
		case "tap_City(Clone)":
			return true;
		default:
			return false;
		}
	}


	/// <summary>
	/// A null argument closes every tab popup and returns to the home UI. The loop runs from the
	/// end so RemoveAt does not shift entries it has not yet visited. A non-null argument removes
	/// list entries with a matching name and sends server updates for the crafting and quest tabs.
	/// It then deactivates gObj whether or not it was listed.
	/// </summary>
	public void POPUP_TapList_CLOSE(GameObject gObj)                                                               //tap줄이있는팝업의 닫기
	{
		if (gObj == null)
		{
			for (int i = popup_Tap_LIST.Count - 1; i >= 0; i--)
			{
				NGUITools.SetActive(popup_Tap_LIST[i].gameObject, false);
				popup_Tap_LIST.RemoveAt(i);
			}

			UI_OriginalHome();
		}
		else
		{
			for (int a = 0; a < popup_Tap_LIST.Count; a++)
			{
				if (popup_Tap_LIST[a].name == gObj.name)
				{
					switch (gObj.name)
					{
					case "tap_making_list(Clone)":
						NetworkManager.Instance.FieldItemListSenderInsertUpdateDelete();
						break;
					case "tap_quest_list(Clone)":
						NetworkManager.Instance.QuestAllUpdate();
						NetworkManager.Instance.ToDayQuestAllUpdate();
						break;
					}
					popup_Tap_LIST.RemoveAt(a);
				}
			}
			NGUITools.SetActive(gObj, false);
		}
	}


	/// <summary>
	/// A tab whose name is already listed is neither re-added nor re-activated. Tabs do not touch
	/// nowPopup.
	/// </summary>
	public void POPUP_TapList_OPEN(GameObject g)                                                                     //tab팝업창 여는 중복팝업 방지 리스트.
	{
		bool open = false;
		//탭팝업은 중복불가능하게 팝업창아래있는 x표시이미지지우고 백키와 연동하여 백키처리하기.
		//팝업중 Poopup 팝업창 출력 리스트에 팝업창이 중복되는 팝업을 방지하도록 하기.
		for (int i = 0; i < popup_Tap_LIST.Count; i++)
		{
			if (popup_Tap_LIST[i].name == g.name)
			{
				open = true;
			}
		}
		if (open)
		{
			return;
		}
		popup_Tap_LIST.Add(g);                                                                                      //리스트받으면 Popup열기, 이미팝업상태면 열지않고 리스트체크// 해당팝업은 StartScene위에 필요할때켜주기, on/off가필수
		NGUITools.SetActive(g, true);
	}

	/// <summary>
	/// A duplicate name returns before anything changes. Otherwise the popup is listed, activated,
	/// and nowPopup is set.
	/// </summary>
	public void POPUP_OPEN(GameObject g)
	{
		bool open = false;
		//팝업은 StartScene에 먼저 위치해놓고 이미, 필요한 팝업일경우마다 켜주고  닫을때는 x표시된 팝업은 닫고 다른 팝업은 꺼라.
		for (int i = 0; i < popupLIST.Count; i++)
		{
			if (popupLIST[i].name == g.name)
			{
				open = true;
				break;
			}
		}
		if (open)                                                                                                 //팝업중 Poopup 팝업창 출력 리스트에 팝업창이 중복되는 팝업을 방지하도록 하기.
		{
			return;
		}
		
		popupLIST.Add(g);                                                                                            //리스트받으면 Popup열기, 이미팝업상태면 열지않고 리스트체크// 해당팝업은 StartScene위에 필요할때켜주기, on/off가필수
		NGUITools.SetActive(g, true);
		nowPopup = true;
	}



	#region MakingMainTap
#region 제작 최상위 탭

	public void MakingTap()
	{
		POPUP_TapList_OPEN(making_list);
	}


	/// <summary>
	/// The selected panel is shown with white button and label plus a black outline, and every
	/// other panel is hidden and drawn in black. A panel_num outside the array hides every panel.
	/// </summary>
	public void MakingListPanel(int panel_num)
	{
		for (int i = 0; i < making_popup.panel_making.Length; i++)
		{
			if (i == panel_num)
			{
				NGUITools.SetActive(making_popup.panel_making[i].gameObject, true);

				making_popup.panel_making_BtnSpr[i].color = Color.white;
				making_popup.panel_makinr_label[i].color = Color.white;
				making_popup.panel_makinr_label[i].effectColor = Color.black;
			}
			else
			{
				NGUITools.SetActive(making_popup.panel_making[i].gameObject, false);

				making_popup.panel_making_BtnSpr[i].color = Color.black;
				making_popup.panel_makinr_label[i].color = Color.black;
				making_popup.panel_makinr_label[i].effectColor = Color.white;
			}
		}
	}
#endregion

	/// <summary>
	/// Expects mk_num between 0 and 15. The materials row from LoadMakingDicData holds the crafted
	/// item count at index 0 and current material counts from index 1. The "mk_&lt;num&gt;" table
	/// holds recipe amounts at the same indexes.
	/// </summary>
	public void MakingResultStart(int mk_num)
	{
		//0소검, 1소방, 2소갑, 3소투, 4중검, 5중방, 6중갑, 7중투, 8대검, 9대방, 10대갑, 11대투, 12전검, 13전방, 14전갑, 15전투,
		string gold_ston = GameDatabase.GetInstance().LoadMakingDicData(mk_num);          //그제작품목+ 재료의 제작 제작제료
		string[] gold_stonArray = GameDatabase.GetInstance().MakingStringChangeArray(gold_ston);          //제작품목options stringToArray
		StringBuilderRemove();

		// mkCnt is entry 0 of the recipe table. It is compared below with the material left at
		// index 1.
		int mkCnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("mk_").Append(mk_num).ToString())[0]);

		// A zero count at index 1 aborts before any cost is paid.
		if (int.Parse(gold_stonArray[1]) <= 0) //총갯수 0개면 실행불가능.
		{
			return;
		}
		int re_national = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_rt")[mk_num]);                        //환생 국가수치
		float extra_percent = GameDatabase.GetInstance().rDataReturn.RebirthMakingPlusPercent(re_national);                                         //환생수치로 발생한 최종 수치
		#region 제작 비용 소모
		int price_ston = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_price_ston")[mk_num]);              //제작비용
		// Both costs are paid before the roll, so a failed attempt still pays them.
		GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, price_ston, 0, 0, false);
		//G소모제작비용 계산
		string reward_Price = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_price")[mk_num];
		CalculationMoneySave(reward_Price, -1, false);
		#endregion


		bool success = false;
		// Random.value is between 0 and 1, so per is between 0 and 100. Example: mk_percent 30
		// plus extra_percent 5 gives need_per 35, so a roll of 20 succeeds and a roll of 50 fails.
		float per = (UnityEngine.Random.value * 100);                             //현재 제작확률
		float need_per = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_percent")[mk_num]) + extra_percent;           //필요한 제작확률


		if (per < need_per)
		{
			success = true;
			// The illustration is scheduled 0.4 multiplied by Time.timeScale after a success.
			Invoke("MakingResultIllust", Time.timeScale *0.4f);
		}
		else
		{
			success = false;
		}

		string[] makingForStrGet = new string[gold_stonArray.Length];

		// Materials are subtracted on success and on failure alike. Example: row {3,5,2} with
		// recipe {x,2,1} gives 5-2=3 at index 1 and 2-1=1 at index 2.
		for (int i = 0; i < gold_stonArray.Length; i++)//가챠 1개만들때마다 재료 감소
		{
			if (i >= 1) //첫번째 idx 제작한 가챠 표시용 이므로 로스트!
			{
				StringBuilderRemove();
				int numMk = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb.Append("mk_").Append(mk_num).ToString())[i]);

				int result = int.Parse(gold_stonArray[i]) - numMk;
				makingForStrGet[i] = result.ToString();
				// Sword recipes (0, 4, 8, 12) pass every material from index 1 to
				// MinusMakingItemNumber. All other recipes pass only from index 2, though their
				// index 1 value in makingForStrGet is still reduced.
				switch (mk_num)
				{
				case 0:	//소검
				case 4:	//중검
				case 8:	//대검
				case 12:	//전설검
					making_InDt.MinusMakingItemNumber(mk_num, numMk, i);
					break;
				default:
					if (i > 1)
					{
						making_InDt.MinusMakingItemNumber(mk_num, numMk, i);
					}
					break;
				}
			}
			else if (i == 0)
			{
				if (success)
				{
					// On success, the crafted item count goes up by one and the lifetime craft
					// counter in userData0 entry 23 is incremented.
					makingForStrGet[0] = (int.Parse(gold_stonArray[0]) + 1).ToString();
					int maiking_count_plus = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 23));
					GameDatabase.GetInstance().DictionarySetData("userData0", 23, (maiking_count_plus + 1).ToString());
					making_popup.ms_init.now_mSelectNum = 0;
				}
				else
				{
					makingForStrGet[0] = gold_stonArray[0];
				}
			}
		}
		making_InDt.MakingSuccessItemIn(makingForStrGet, mk_num);
		// When the material left at index 1 falls below mkCnt, the list selection index is reset
		// to -1.
		if (int.Parse(makingForStrGet[1]) < mkCnt)
		{
			making_popup.m_init.making_sm.idx = -1;
		}
		making_popup.m_init.MakingListStart();
		making_InDt.MakingPastComplete();
		making_popup.m_init.making_sm.MakingImteList();
		making_popup.mm_init.now_mMaterialNum = 0;
		making_popup.mm_init.now_mMaterialStr = "empty";

		// The result popup must exist before POPUP_OPEN and ResultData use it.
		MakingResultCreate();

		POPUP_OPEN(popup_MakingResult);
		making_RsltInfo.ResultData(mk_num, success);
	}
	/// <summary>
	/// Instantiates the result popup only once and caches the object and its MakingResultInfo. Its
	/// "making_effect_explosion" children go into obj_Optimization so the Optimization toggle
	/// controls them.
	/// </summary>
	public void MakingResultCreate()
	{
		if (popup_MakingResult == null)
		{
			GameObject m_result = Instantiate(GameDatabase.LoadResourcesPrefab("popup_making_result")) as GameObject;
			m_result.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(m_result);


			making_RsltInfo = m_result.GetComponent<MakingResultInfo>();
			popup_MakingResult = m_result;

			Transform[] tssObj = m_result.GetComponentsInChildren<Transform>();

			foreach (Transform t in tssObj)
			{
				if (t.name == "making_effect_explosion")
				{
					obj_Optimization.Add(t.gameObject);
				}
			}
		}
	}
	void MakingResultIllust()
	{
		IllustType("making", true);
	}
#endregion
	/// <summary>
	/// Reads 13 skill levels from userData4, so the passed list must not have more than 13 entries.
	/// At the first differing level, skill and user info are sent once, then the loop stops.
	/// </summary>
	public void SKillDataUpdate(List<int> init_skill_level)
	{
		List<int> after_skill_level = new List<int>();
		for (int i = 0; i < 13; i++)
		{
			int addList = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", i));
			after_skill_level.Add(addList);
		}


		for (int i = 0; i < init_skill_level.Count; i++)
		{
			if (init_skill_level[i] != after_skill_level[i])
			{
				NetworkManager.Instance.SkillUpdateSender();
				NetworkManager.Instance.UserInfoSender();
				break;
			}
		}
	}

	/// <summary>
	/// The tutorial popup is created only on the first call. When sinopState is set, POPUP_OPEN
	/// runs twice, and the second call does nothing because of the duplicate-name check.
	/// </summary>
	public void Tutorial()
	{
		if (obj_Tutorial == null)
		{
			GameObject first_mk_01 = Instantiate(GameDatabase.LoadResourcesPrefab("popup_tutorial")) as GameObject;
			first_mk_01.transform.parent = swordUIBoxPopUpParent.transform;
			PrefabCreatePRSDefalt(first_mk_01);
			obj_Tutorial = first_mk_01;
			if (GameDatabase.GetInstance().gInfoValue.sinopState)
			{
				POPUP_OPEN(obj_Tutorial);
			}
		}

		POPUP_OPEN(obj_Tutorial);
	}
	public void ReliceNoticPopUp(int  rel_num , int rel_Level, int ston_Cnt , long re_Point)
	{
		if(re_Point <= 0)
        {
			// A non-positive point value is replaced with 403 before formatting.
			re_Point = 403;
        }

		// A new popup is instantiated on every call. The label and OK button are found by child
		// name, and the last child with each name wins.
		GameObject popupObj = Instantiate(GameDatabase.LoadResourcesPrefab("popup_Recovery_notice")) as GameObject;
		popupObj.transform.parent = swordUIBoxPopUpParent.transform;
		PrefabCreatePRSDefalt(popupObj);

		Transform[] t = popupObj.GetComponentsInChildren<Transform>();

		foreach(Transform a in t)
        {
            if (a.name == "label_ReliceSellNotice")
            {
				label_ReliceSellNotice = (a.GetComponent<UILabel>());
            }
            if (a.name == "Button-ok")
            {
				bmng_ok = a.GetComponent<ButtonMng>();
			}
		}

		obj_ReliceSell = popupObj;

		// The OK button carries rel_Level in its getObject name and rel_num in etcNumber.
		bmng_ok.getObject.name = rel_Level.ToString();
		bmng_ok.etcNumber = rel_num;

		// "{0:n0}" adds group separators with no decimals, so 1234567 is shown as "1,234,567"
		// under an English culture.
		string ston2 = string.Format("{0:n0}", ston_Cnt);
		string point = string.Format("{0:n0}", re_Point);

		// rebirth_name is indexed at rel_num+1, one past the relic number.
		string rel_name = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_name")[rel_num+1];

		string t_01 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[329].Replace(@"\n", "\n");
		string t_03 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[330].Replace(@"\n", "\n");
		string t_05 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[331].Replace(@"\n", "\n");
		string t_07 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[332].Replace(@"\n", "\n");
		string t_09 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[333].Replace(@"\n", "\n");

		StringBuilderRemove();
		string t_02 = sb.Append(t_03).Append(ston2).Append(t_05).Append(point).Append(t_07).ToString();
		StringBuilderRemove();


		// The relic name is wrapped in brackets and NGUI color markup. Then come t_01, the cost
		// sentence built from t_03, stones, t_05, points and t_07, and finally t_09.
		label_ReliceSellNotice.text = sb.Append("[").Append("[FFAE00FF]").Append(rel_name).Append("[-]" + "]").Append(t_01).Append(t_02).Append(t_09).ToString();

		POPUP_OPEN(obj_ReliceSell);

	}

	/// <summary>
	/// Shows loading, sends the relic delete to the server, then closes the notice. Its name is in
	/// POPUP_CLOSE's destroy group, so it is destroyed.
	/// </summary>
	public void ReliceSellSuccess(int rel_number ,int nowLevel ,int sell_ston_cnt , int all_ston)
    {
		LoadingOpen("null");

		NetworkManager.Instance.RelicDeleteSender(rel_number, nowLevel, sell_ston_cnt , all_ston);

		POPUP_CLOSE(obj_ReliceSell, 0);
	}

	public void Optimization()
	{
		
		// GetInt returns 0 when the key is unset.
		int opOnOff = UnityEngine.PlayerPrefs.GetInt("optimization");
		//초기값 0 != 1

		for (int i = 0; i < obj_Optimization.Count; i++)
		{
			// A stored 0 hides every effect and stores 1. Any other value shows them and stores 0.
			// The value is written only inside the loop, so with an empty list it does not flip.
			if (opOnOff == 0)
			{
				NGUITools.SetActive(obj_Optimization[i], false);
				UnityEngine.PlayerPrefs.SetInt("optimization", 1);
			}
			else
			{
				NGUITools.SetActive(obj_Optimization[i], true);
				UnityEngine.PlayerPrefs.SetInt("optimization", 0);
			}
		}
	}
}
