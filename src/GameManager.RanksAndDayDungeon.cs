/*
 * Extends the GameManager partial class with several game services: local notifications for timed
 * boosts, leaderboard and achievement reporting through Unity's Social API, and self-restarting
 * coroutines for passive income, random treasure boxes and periodic saves. It also holds the
 * day-dungeon entry and failure flow, and the conversion of large money amounts into East Asian
 * unit strings. Money is kept as a decimal string in userData0 slot 5: GetAllMoney parses it,
 * CalculationMoneySave adds or subtracts and writes it back, and the converters turn amounts into
 * labels. Entering a day dungeon runs DayDungeonStart, then DayDungeonMapChange and
 * GameTypeDayDungeon through Invoke, each moving gType one step toward GameType.DayDungeon. While
 * gType is DayDungeon, ordinary money changes are dropped unless the caller forces them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using ScottGarland;

public partial class GameManager : MonoBehaviour{
#region == 마법의 손가락
	/// <summary>
	/// Switches the angel finger off in two places, the stored userData0 slot 35 and the in-memory
	/// AngelFinger flag, so both agree. It then reinitialises the cash view and hides button index
	/// 2 when those objects exist.
	/// </summary>
	public void AngelCancel(){
		GameDatabase.GetInstance().DictionarySetData("userData0", 35, "0");
		GameDatabase.GetInstance().gInfoValue.AngelFinger = false;

		if (aInit_cash != null) {
			aInit_cash.InitData();
		}

		if(object_mFinger_btn[2] != null) {
			NGUITools.SetActive(object_mFinger_btn[2].gameObject, false);
		}
	}
#endregion

#region == 로컬 푸시
	/// <summary>
	/// Schedules notification id 1 for pTime seconds from now, but only while userData0 slot 15 is
	/// "0"; a value that is not an integer makes int.Parse throw.
	/// </summary>
	public void MagicFingerLocalPush(long pTime){
		int checkMf = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 15));
		if (checkMf == 0) {
			// The absolute due time is stored, while reTime reads the clock again and subtracts,
			// so it comes out at pTime or one second off if the second changes between the two
			// reads.
			long _unixTime = Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now) + pTime;
			long reTime = _unixTime - Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now);
			EncryptedPlayerPrefs.SetString("LocalPushMagicFinger", _unixTime.ToString());
			string tit = Application.productName;
			string msg = GameDatabase.EtcStringLoad("etc_string", 536);
			LocalNotification.SendNotification(1, reTime, tit, msg , new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);

			// With push disabled the notification is scheduled and then cancelled at once, but the
			// due time has already been saved under LocalPushMagicFinger.
			if (PlayerPrefs.GetInt("option_push") == 0) {
				LocalNotification.CancelNotification(1);
			}
		}
	}

	/// <summary>
	/// Same steps as MagicFingerLocalPush, gated on userData0 slot 16, saved under
	/// LocalPushMindFinger and sent as notification id 2 with text 537, so the two reminders can be
	/// cancelled separately.
	/// </summary>
	public void MindFingerLocalPush(long pTime){
		int checkMf = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 16));
		if (checkMf == 0) {
			long _unixTime = Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now) + pTime;
			long reTime = _unixTime - Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now);
			EncryptedPlayerPrefs.SetString("LocalPushMindFinger", _unixTime.ToString());
			string tit = Application.productName;
			string msg = GameDatabase.EtcStringLoad("etc_string", 537);
			LocalNotification.SendNotification(2, reTime, tit, msg , new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);
			
			if (PlayerPrefs.GetInt("option_push") == 0) {
				LocalNotification.CancelNotification(2);
			}
		}
	}

	/// <summary>
	/// Schedules notification id 3 for 3900 seconds (65 minutes) ahead. Unlike the finger pushes,
	/// it has no slot gate and no option_push check.
	/// </summary>
	public void LongTimeMoneyPush(){
		long _unixTime = Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now) + 3900;
		long reTime = _unixTime - Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now);
		string tit = Application.productName;
		string msg = GameDatabase.EtcStringLoad("etc_string", 538);
		LocalNotification.SendNotification(3, reTime, tit, msg , new Color32(0xff, 0x44, 0x44, 255), true, true, true, string.Empty, LocalNotification.NotificationExecuteMode.Inexact);
	}
#endregion

#region == 던전 로딩
	/// <summary>
	/// Builds the costume tab from its prefab the first time only and caches both the object and
	/// its CostumeTapInfo. Later calls reuse them, and OnStart runs on every open.
	/// </summary>
	public void KHCRoomListTapOpen(){ // 방어구 상점
		if (object_khc_room == null) {
			GameObject showObj = Instantiate(GameDatabase.LoadResourcesPrefab("tap_costume")) as GameObject;
			showObj.transform.parent = swordUiBoxPnt.transform;
			PrefabCreatePRSDefalt(showObj);
			object_khc_room = showObj;
			mCostumeTapInfo = showObj.GetComponent<CostumeTapInfo>();
		}
		POPUP_TapList_OPEN(object_khc_room);
		mCostumeTapInfo.OnStart();
	}

	/// <summary>
	/// Opens the dungeon choice popup only from an allowed state. It gives text 138 if already in a
	/// day dungeon, 137 during a boss dungeon or pause, and 136 in normal play while a boss is
	/// updating or being attacked.
	/// </summary>
	public void DungeonTapOpen(){
		if (gm.gType == GameType.DayDungeon) {
			// 이미 들어와있습니다.
			NotiTextPopUp(138, null, ButtonTag.PopUpCloseNoAction, false);
		}else{
			if (gm.gType == GameType.BossDungeon || gm.gType == GameType.GamePause) {
				NotiTextPopUp(137, null, ButtonTag.PopUpCloseNoAction, false);
			}else{		
				if (gm.gType == GameType.Normal) {
					if (gm.mBossUpdate || gm.mBossAttackStart) {
						NotiTextPopUp(136, null, ButtonTag.PopUpCloseNoAction, false);
						return;
					}
				}
				// Any state not refused above, such as GameTypeChangeWait, also reaches the choice
				// popup.
				gm.DayDungeonChoice();
			}
		}
	}
#endregion

#region == 리더보드
	/// <summary>
	/// Sends the meter, touch and reinforce scores in sequence; pass true to open the leaderboard
	/// UI once they are sent.
	/// </summary>
	public void GooglaLeaderBoardSend(bool bbbb){
		StartCoroutine(RankAllSender(bbbb));
	}

	/// <summary>
	/// Spaces the three reports 0.1 seconds apart, then waits one more second before showing the
	/// leaderboard.
	/// </summary>
	IEnumerator RankAllSender(bool bbbb){
		Meter_google_Rank();
		yield return new WaitForSeconds(0.1f);
		Touch_google_Rank();
		yield return new WaitForSeconds(0.1f);
		SwordReinforce_google_Rank();
		yield return new WaitForSeconds(1f);
		if (bbbb) {
			Singleton<GPGSMng>.GetInstance.ClickShowLeaderBoard();	
		}
	}

	/// <summary>
	/// Returns true for a fixed set of user ids. Every rank and achievement sender in this file
	/// returns early for those ids, so they never report to Social.
	/// </summary>
	bool AchMyTest(){
		switch(NetworkManager.Instance.UserId()) {
			case "g00000000000000000001":
			case "100000000000000000002":
			case "100000000000000000003":
			case "g00000000000000000004":
			case "100000000000000000005":
			return true;
			default:
			return false;
		}
	}

	/// <summary>
	/// Reports distance only when it beats the mi_meter value held by NetworkManager.
	/// </summary>
	public void Meter_google_Rank(){
		int myMeters = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
		if (myMeters > NetworkManager.Instance.mi_meter) {
			GoogleRanKSender(0, myMeters);
		}
	}

	public void Touch_google_Rank(){
		GoogleRanKSender(1, GameDatabase.GetInstance().gInfoValue.myTouchCount);
	}

	public void SwordReinforce_google_Rank(){
		GoogleRanKSender(2, GameDatabase.GetInstance().gInfoValue.mySwordReinforce);
	}

	/// <summary>
	/// Reads the rebirth count from userData0 slot 22 and reports it on leaderboard index 3.
	/// </summary>
	public void Rebirth_google_Rank(){
		int myRebirth = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));
		GoogleRanKSender(3, myRebirth);
	}

	/// <summary>
	/// rSen indexes the g_leader_id list: 0 is meters, 1 is touches, 2 is sword reinforcement and 3
	/// is rebirths.
	/// </summary>
	void GoogleRanKSender(int rSen, long value){
		if (AchMyTest()) {
			return;
		}else{			
			string node = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("g_leader_id")[rSen];
			// The success flag is ignored, so a failed report is neither retried nor logged.
			Social.ReportScore(value, node, success => {
			});	
		}
	}
#endregion


#region == 업적
	/// <summary>
	/// Matches only exact reinforce counts. A count of 25 maps to achievement index 1, while 26
	/// maps to nothing, so this must run at the moment the count reaches a threshold.
	/// </summary>
	public void SwordReinforce_google_Achievement(){
		if (AchMyTest()) {
			return;
		}else{
			int myGetSwordLevel = -1;
			switch(GameDatabase.GetInstance().gInfoValue.mySwordReinforce) {
				case 10: // value = 0
				myGetSwordLevel = 0;
				break;
				case 25: // value = 1
				myGetSwordLevel = 1;
				break;
				case 50: // value = 2
				myGetSwordLevel = 2;
				break;
				case 75: // value = 3
				myGetSwordLevel = 3;
				break;
				case 100: // value = 4
				myGetSwordLevel = 4;
				break;
				case 250: // value = 5
				myGetSwordLevel = 5;
				break;
				case 500: // value = 6
				myGetSwordLevel = 6;
				break;
				case 750: // value = 7
				myGetSwordLevel = 7;
				break;
				case 1000: // value = 8
				myGetSwordLevel = 8;
				break;
				case 2000: // value = 9
				myGetSwordLevel = 9;
				break;
				default:
				break;
			}
			// The reinforce score is resent only when a milestone is reached.
			if (myGetSwordLevel != -1) {
				string aaa = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("g_ach_id_0")[myGetSwordLevel];
				AchievementSender(aaa);
				SwordReinforce_google_Rank();
			}
		}
	}

	/// <summary>
	/// Same exact-match scheme for the touch count, from 1,000 up to 100,000,000, against the
	/// g_ach_id_1 list.
	/// </summary>
	public void TouchCount_google_Achievement(){
		if (AchMyTest()) {
			return;
		}else{
			int myGetSwordLevel = -1;
			switch(GameDatabase.GetInstance().gInfoValue.myTouchCount) {
				case 1000: // value = 0
				myGetSwordLevel = 0;
				break;
				case 10000: // value = 1
				myGetSwordLevel = 1;
				break;
				case 100000: // value = 2
				myGetSwordLevel = 2;
				break;
				case 1000000: // value = 3
				myGetSwordLevel = 3;
				break;
				case 5000000: // value = 4
				myGetSwordLevel = 4;
				break;
				case 10000000: // value = 5
				myGetSwordLevel = 5;
				break;
				case 25000000: // value = 6
				myGetSwordLevel = 6;
				break;
				case 50000000: // value = 7
				myGetSwordLevel = 7;
				break;
				case 80000000: // value = 8
				myGetSwordLevel = 8;
				break;
				case 100000000: // value = 9
				myGetSwordLevel = 9;
				break;
				default:
				break;
			}
			if (myGetSwordLevel != -1) {
				string aaa = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("g_ach_id_1")[myGetSwordLevel];
				AchievementSender(aaa);
			}
		}
	}

	/// <summary>
	/// Same exact-match scheme for rebirths in userData0 slot 22. The rebirth leaderboard score is
	/// sent whether or not a milestone matched.
	/// </summary>
	public void Rebirth_google_Achievement(){
		if (AchMyTest()) {
			return;
		}else{
			int myGetSwordLevel = -1;
			switch(int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22))) { // rebirth
				case 1: // value = 0
				myGetSwordLevel = 0;
				break;
				case 3: // value = 1
				myGetSwordLevel = 1;
				break;
				case 5: // value = 2
				myGetSwordLevel = 2;
				break;
				case 7: // value = 3
				myGetSwordLevel = 3;
				break;
				case 9: // value = 4
				myGetSwordLevel = 4;
				break;
				case 12: // value = 5
				myGetSwordLevel = 5;
				break;
				case 15: // value = 6
				myGetSwordLevel = 6;
				break;
				case 30: // value = 7
				myGetSwordLevel = 7;
				break;
				case 50: // value = 8
				myGetSwordLevel = 8;
				break;
				case 100: // value = 9
				myGetSwordLevel = 9;
				break;
				default:
				break;
			}
			if (myGetSwordLevel != -1) {
				string aaa = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("g_ach_id_2")[myGetSwordLevel];
				AchievementSender(aaa);
			}
			Rebirth_google_Rank();
		}
	}

	/// <summary>
	/// Maps a star total to an index in g_ach_id_3. Exact thresholds hit their case, and other
	/// values from 2 to 250 fall into the default range checks.
	/// </summary>
	public void Star_google_Achievement(int s_point){
		if (AchMyTest()) {
			return;
		}else{
			int myGetSwordLevel = -1;
			switch(s_point) { // sword star
				case 1: // value = 0
				myGetSwordLevel = 0;
				break;
				case 10: // value = 1
				myGetSwordLevel = 1;
				break;
				case 25: // value = 2
				myGetSwordLevel = 2;
				break;
				case 50: // value = 3
				myGetSwordLevel = 3;
				break;
				case 75: // value = 4
				myGetSwordLevel = 4;
				break;
				case 100: // value = 5
				myGetSwordLevel = 5;
				break;
				case 125: // value = 6
				myGetSwordLevel = 6;
				break;
				case 150: // value = 7
				myGetSwordLevel = 7;
				break;
				case 200: // value = 8
				myGetSwordLevel = 8;
				break;
				case 250: // value = 9
				myGetSwordLevel = 9;
				break;
				// Each range picks the smallest threshold at or above the value, so 30 falls in
				// the 25 to 50 range and gives index 3. Values below 1 or above 250 leave -1, and
				// nothing is sent.
				default:
				if (s_point == 1) {
					myGetSwordLevel = 0;
				}else if(s_point > 1 && s_point <= 10) {
					myGetSwordLevel = 1;
				}else if(s_point > 10 && s_point <= 25) {
					myGetSwordLevel = 2;
				}else if(s_point > 25 && s_point <= 50) {
					myGetSwordLevel = 3;
				}else if(s_point > 50 && s_point <= 75) {
					myGetSwordLevel = 4;
				}else if(s_point > 75 && s_point <= 100) {
					myGetSwordLevel = 5;
				}else if(s_point > 100 && s_point <= 125) {
					myGetSwordLevel = 6;
				}else if(s_point > 125 && s_point <= 150) {
					myGetSwordLevel = 7;
				}else if(s_point > 150 && s_point <= 200) {
					myGetSwordLevel = 8;
				}else if(s_point > 200 && s_point <= 250) {
					myGetSwordLevel = 9;
				}
				break;
			}
			if (myGetSwordLevel != -1) {
				string aaa = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("g_ach_id_3")[myGetSwordLevel];
				AchievementSender(aaa);
			}
		}
	}

	/// <summary>
	/// Exact-match milestones on myInGameCount, from 1 to 100, against the g_ach_id_4 list.
	/// </summary>
	public void InGame_google_Achievement(){
		if (AchMyTest()) {
			return;
		}else{
			int myLoginCount = -1;

			switch(GameDatabase.GetInstance().gInfoValue.myInGameCount) {
				case 1: // value = 0
				myLoginCount = 0;
				break;
				case 2: // value = 1
				myLoginCount = 1;
				break;
				case 4: // value = 2
				myLoginCount = 2;
				break;
				case 7: // value = 3
				myLoginCount = 3;
				break;
				case 10: // value = 4
				myLoginCount = 4;
				break;
				case 15: // value = 5
				myLoginCount = 5;
				break;
				case 30: // value = 6
				myLoginCount = 6;
				break;
				case 50: // value = 7
				myLoginCount = 7;
				break;
				case 80: // value = 8
				myLoginCount = 8;
				break;
				case 100: // value = 9
				myLoginCount = 9;
				break;
				default:
				break;
			}

			if (myLoginCount != -1) {
				string aaa = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("g_ach_id_4")[myLoginCount];
				AchievementSender(aaa);
			}
		}
	}

	/// <summary>
	/// Unlocks an achievement by reporting 100 percent progress, skipped when the local user is not
	/// signed in.
	/// </summary>
	void AchievementSender(string gAchID){
		if (Social.localUser.authenticated) {
			// UserInfoSender runs in the callback whatever the success value is.
			Social.ReportProgress(gAchID, 100.0, success => { NetworkManager.Instance.UserInfoSender(); });
		}
	}
#endregion

#region == 마법의 손가락
	/// <summary>
	/// Fires a magic-finger TouchAttack with 3f on each call while the flag is set and the left
	/// mouse button or a touch is held.
	/// </summary>
	void MagicFingerAutoStart(){
		if (GameDatabase.GetInstance().gInfoValue.MagicFinger) {
			if (Input.GetMouseButton(0)) {
				TouchAttack(3f, (int)SkillDB.magicFinger);
			}
		}
	}

	/// <summary>
	/// Unlike the magic finger, the mind finger attacks with no input check whenever its flag is
	/// set.
	/// </summary>
	void MindFingerAutoStart(){
		if (GameDatabase.GetInstance().gInfoValue.MindFinger) {
			TouchAttack(3f, (int)SkillDB.mindFinger);
		}
	}
#endregion

#region == 검레벨 획득
	public int mGetSwordLevel{
		get{ return GetSwordLevel; }
		set{ GetSwordLevel = value;	}
	}
#endregion

#region ==
	/// <summary>
	/// Gold added per tick by OneScondCoin.
	/// </summary>
	public long mOneScondGold{
		get{ return OneScondGold; }
		set{ OneScondGold = value; }
	}

	/// <summary>
	/// Despite its name, this ticks every 0.2 seconds and adds mOneScondGold each time, then
	/// restarts itself with a fresh coroutine.
	/// </summary>
	IEnumerator OneScondCoin(){
		yield return new WaitForSeconds(0.2f);
		// Hides the magic-finger touch sprite whenever the finger is active but nothing is
		// pressed.
		if(GameDatabase.GetInstance().gInfoValue.MagicFinger && !Input.GetMouseButton(0)) {
			mg_finger_tchSpr.alpha = 0;
		}
		// CalculationMoneySave drops this while in a day dungeon, so passive income pauses there.
		CalculationMoneySave(mOneScondGold.ToString(), 1);
		StartCoroutine(OneScondCoin());
	}

	/// <summary>
	/// Loops forever. Each cycle waits a time taken from videobox_time, indexed by the level in
	/// userData16 slot 4, and then may show a treasure box.
	/// </summary>
	IEnumerator RandomTreasureBoxFild(){
		int evr_4_lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 4));
		float boxTime = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("videobox_time")[evr_4_lv]);
		yield return new WaitForSeconds(boxTime);
		// Only the Normal check decides here; the two other comparisons follow from it.
		if (gType == GameType.Normal && gType != GameType.GamePause && gType != GameType.GameTypeChangeWait) {
			if (nowPopup == false) {
				if (!mBossAttackStart) {
					int r = UnityEngine.Random.Range(0, 100);
					// The first roll decides whether a box appears. When video ads are available,
					// a second roll against t_vbox decides whether it is the video kind (boxType
					// true).
					if (r < bossFailFildTreasurePercent) {
						if(Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck()) {
							int videoRnd = UnityEngine.Random.Range(0, 100);
							if (videoRnd < GameDatabase.GetInstance().gInfoValue.t_vbox) {
								random_treasure_sc.boxType = true;
								NGUITools.SetActive(random_treasure, true);
							}else{
								random_treasure_sc.boxType = false;
								NGUITools.SetActive(random_treasure, true);
							}
						}else{
							random_treasure_sc.boxType = false;
							NGUITools.SetActive(random_treasure, true);
						}
					}
				}
			}
		}
		StartCoroutine(RandomTreasureBoxFild());
	}
#endregion

#region == 일일던전
	/// <summary>
	/// Subtracts damage from the day-dungeon HP. Reaching zero or below fails the run with text
	/// 111; otherwise the label and bar are updated.
	/// </summary>
	public void DayDungeonKhcHp(long Dmg){
		day_dg_khcHp = day_dg_khcHp - Dmg;
		if (day_dg_khcHp <= 0) {
			animation_Player.Play("bossfailed");
			label_khc_hp.text = "0원";
			uProg_khc_hp.value = 0;
			DayResult = false;
			uProg_bdInReward.value = 0;
			DayDungeonFail(111);
		}else{
			label_khc_hp.text = ConvertMoneyToString(day_dg_khcHp.ToString());
			// The 0.1 factors cancel, so the bar is current HP over starting HP; 250 of 1000 gives
			// 0.25.
			double dTemp = day_dg_khcHp * 0.1f;
			double dMon = day_dg_DefaltKhcHp * 0.1f;
			uProg_khc_hp.value = (float)(dTemp / dMon);
		}
	}

	/// <summary>
	/// Shows the quit prompt, text 114, filled with the level number and the monster name; it does
	/// nothing outside a day dungeon.
	/// </summary>
	public void DayDungeonFailNoti(){
		if (gType == GameType.DayDungeon) {
			int dgLv = day_DglevelInit.DayDg_LvNumber;
			int dayType = day_DglevelInit.DayDg_Type;
			string dayMonName = GameDatabase.GetInstance().gInfoValue.DayDg_DataText(dayType, "name");
			string[] str = {dgLv.ToString(), dayMonName};
			NotiTextPopUp(114, str, ButtonTag.DayDungeonQuit, false);
		}
	}

	/// <summary>
	/// Zeroes the HP UI, marks the run lost, and shows popup ETC_GAMEOBJECT[5] with
	/// etc_string[txt_Num] filled with level and monster name.
	/// </summary>
	public void DayDungeonFail(int txt_Num){
		animation_Player.Play("bossfailed");
		label_khc_hp.text = "0원";
		uProg_khc_hp.value = 0;
		DayResult = false;
		uProg_bdInReward.value = 0;
		StringBuilderRemove();

		int dgLv = day_DglevelInit.DayDg_LvNumber;
		int dayType = day_DglevelInit.DayDg_Type;
		string dayMonName = GameDatabase.GetInstance().gInfoValue.DayDg_DataText(dayType, "name");
		string str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[txt_Num];
		string[] argValue = {dgLv.ToString(), dayMonName};
		// Stored texts hold a literal backslash-n, which is turned into a real line break here.
		label_SwordView[18].text = GameDatabase.GetInstance().StringChangeInput(str, argValue).Replace("\\n", "\n");
		POPUP_OPEN(ETC_GAMEOBJECT[5]);	
	}

	public void DayDungeonChoice(){
		POPUP_OPEN(tap_dg_choice);
	}

	public void DayDungeonInNotic(){
		gm.NotiTextPopUp(130, null, ButtonTag.TapCloseButton, false);
	}

	/// <summary>
	/// First step of entering a day dungeon. It builds the monster HP table, pauses play, plays the
	/// transition animation and schedules the map change.
	/// </summary>
	public void DayDungeonStart(string type){
		float temp_a = UnityEngine.Time.timeScale * 1.2f;
		DayMonsterHp.Clear();
		// Levels are numbered from 1, while the dayDg_hp table is indexed from 0.
		int nowdg_Lv_num = day_DglevelInit.DayDg_LvNumber - 1;

		// Only "free" runs InDayDungeonDeduction; "potion" and other values skip it.
		if (type == "free") {
			GameDatabase.GetInstance().gInfoValue.InDayDungeonDeduction();
		}else if(type == "potion") {
		}

		day_dg_nowLv = day_DglevelInit.DayDg_LvNumber;
		day_dungeon_killCount = 0;
		day_dg_monster_num = 1;
		string gDayHp = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("dayDg_hp")[nowdg_Lv_num];
		BigInteger Dhp = new BigInteger(gDayHp);
		// Keys 0 to 4 get the base HP divided by 6, 5, 4, 3 and 2, and key 5 gets the full value.
		// A base of 600 gives 100, 120, 150, 200, 300 and 600.
		for(int i=0; i<6; i++){
			if (i < 5) {
				int So = 10;
				switch(i) {
					case 0:
					So = 6;
					break;
					case 1:
					So = 5;
					break;
					case 2:
					So = 4;
					break;
					case 3:
					So = 3;
					break;
					case 4:
					So = 2;
					break;
				}
				DayMonsterHp.Add(i, Dhp / So);
			}else{
				DayMonsterHp.Add(i, Dhp);
			}
		}
		// Pausing here keeps DungeonTapOpen and the treasure loop from acting during the
		// transition.
		gType = GameType.GamePause;
		POPUP_TapList_CLOSE(tap_dg_list);
		POPUP_CLOSE(OBJ_Notic, 0);
		LoadingClose();
		NGUITools.SetActive(ETC_ANIMATION[0].gameObject, true);
		NGUITools.SetActive(object_boss_direct, false);
		ETC_ANIMATION[0].Play("rebirth_screen");
		// temp_a was taken from timeScale at entry. Invoke counts scaled time, so the delay is
		// about 1.2 real seconds.
		Invoke("DayDungeonMapChange", temp_a);
	}

	/// <summary>
	/// Second step: it enters the change-wait state, resets the HP of the target to its full value,
	/// loads the day-dungeon map and monsters, and schedules GameTypeDayDungeon.
	/// </summary>
	void DayDungeonMapChange(){
		gType = GameType.GameTypeChangeWait;
		NGUITools.SetActive(ETC_GAMEOBJECT[21], true); // close
		NGUITools.SetActive(ETC_GAMEOBJECT[22], false); // open
		uProg_khc_hp.value = 1f;
		// The starting HP is stored separately because DayDungeonKhcHp divides by it for the bar.
		day_dg_DefaltKhcHp = GameDatabase.GetInstance().gInfoValue.GetKhcHp();
		day_dg_khcHp = day_dg_DefaltKhcHp;
		label_khc_hp.text = ConvertMoneyToString(day_dg_DefaltKhcHp.ToString());
		StageMapLoad("daydungeon");
		tempNowFourMonster.Clear();
		temp_monCnt.Clear();
		MonsterEnemyInit("daydungeon");
		now_MonsterObjMng.bHeadCostume.alpha = 0;
		mBossUpdate = false;
		NGUITools.SetActive(ETC_GAMEOBJECT[3], false);
		Invoke("GameTypeDayDungeon", UnityEngine.Time.timeScale * 1f);
	}

	/// <summary>
	/// Last step: it sets GameType.DayDungeon, applies the monster stats for the chosen type and
	/// level, sets the boss timer and shows the run UI.
	/// </summary>
	void GameTypeDayDungeon(){
		if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1) {
			MainKangtaGrigiButtonImage(0);
		}
		gType = GameType.DayDungeon;
		GameDatabase.GetInstance().gInfoValue.DayDungeonMonsterAbility(day_DglevelInit.DayDg_Type, day_DglevelInit.DayDg_LvNumber);
		ViewInfoRefresh();
		SetMonsterName();
		prog_MonsterHp.value = 1;
		tempBossRebTimeStr = string.Empty;
		// The base time is decoded from a stored string, and the CityActive12 bonus is added to
		// it.
		int tbt = int.Parse(GameDatabase.DecodeShakeString("=AjN")) + CityAbility.getInstance().CityActive12();
		tempBossTime = tbt;
		bossAttackTime = tbt;
		label_etc[8].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[128];
		NGUITools.SetActive(ETC_GAMEOBJECT[3], true);
		int _minute = bd_time;
		// bd_time is split into minutes and seconds, so 125 shows as 02:05.
		int minute = _minute % 3600 / 60;
		int second = _minute % 60;		
		label_BossTreasureTime.text = string.Format("{0:00}:{1:00}", minute, second);
		prog_BossTreasureHp.value = 1f;
		mBossAttackStart = true;

		int userEventRank = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
		// A rank under 25 passes both checks and turns on both the x2 and the x5 boost; a rank
		// from 25 to 79 gets only x5.
		if (userEventRank < 25) {
			ItemAttackX2(true);
		}
		if (userEventRank < 80) {
			ItemAttackX5(true);
		}
		NGUITools.SetActive(ETC_GAMEOBJECT[23], true);
	}

	/// <summary>
	/// Error -501 shows text 105 and -502 shows text 112; other codes show nothing. The list tab is
	/// closed in every case.
	/// </summary>
	public void DayDungeonInError(int errNum){ // 10회제한, 방 목록 닫기
		if (errNum == -501) {
			gm.NotiTextPopUp(105, null, ButtonTag.PopUpCloseNoAction, false);
		}else if (errNum == -502) {
			gm.NotiTextPopUp(112, null, ButtonTag.PopUpCloseNoAction, false);
		}
		if (tap_dg_list.activeSelf){
			NGUITools.SetActive(tap_dg_list, false);
		}
	}

	/// <summary>
	/// Stores the chosen day type on day_DglevelInit, where the start, failure and stat code later
	/// read it.
	/// </summary>
	public void DayDungeonListTap(int dg_dayNum){
		day_DglevelInit.DayDg_Type = dg_dayNum;
		POPUP_TapList_OPEN(tap_dg_list);
	}

	/// <summary>
	/// Runs every 30 seconds. It saves unless a popup is open, stamps the current Unix time under
	/// LongTimeReward, checks mail and restarts itself.
	/// </summary>
	IEnumerator AutoPrefabSave(){
		// The counter climbs from 1 to 21 and then resets to 0, and this method does not read it
		// further.
		if (gpgs_save_count > 20) { // 10min save
			gpgs_save_count = 0;
		}else {
			gpgs_save_count ++;
		}
		yield return new WaitForSeconds(30f);
		if (!nowPopup) {
			GPGServiceDataManager.OnlyPrefabSave(0); // continue game save start
		}
		EncryptedPlayerPrefs.SetString("LongTimeReward", Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(System.DateTime.Now).ToString());
		MailNotic();
		StartCoroutine(AutoPrefabSave());
	}
#endregion

#region == 큰숫자 변환기
	/// <summary>
	/// Reads the stored money string from userData0 slot 5 as a BigInteger.
	/// </summary>
	public static BigInteger GetAllMoney(){
		string iiii = GameDatabase.GetInstance().DictionaryGetData("userData0", 5);
		return ConvertBigIntegerMoney(iiii);
	}

	/// <summary>
	/// Splits the value by 125 into quotient and remainder and rebuilds it. Because quotient times
	/// 125 plus remainder equals the dividend, both branches return the parsed input.
	/// </summary>
	public static BigInteger ConvertBigIntegerMoney(string Money){
		BigInteger PreConvertValue = new BigInteger(25);
		PreConvertValue += 100;
		BigInteger aTempMnoeyeeeee = new BigInteger(Money);
		BigInteger getSerum = aTempMnoeyeeeee / PreConvertValue;
		BigInteger gmaulSerum = aTempMnoeyeeeee % PreConvertValue;
		BigInteger cTempMoneyCaseLastPurse = (getSerum * PreConvertValue) + gmaulSerum;
		if (cTempMoneyCaseLastPurse != aTempMnoeyeeeee) {
			return cTempMoneyCaseLastPurse;
		}else{
			return cTempMoneyCaseLastPurse;
		}
	}

	/// <summary>
	/// Formats an amount with Japanese units: 垓 (10^20), 京 (10^16), 兆 (10^12), 億 (10^8) and 万
	/// (10^4).
	/// </summary>
	public static string ConvertMoneyToString(string strMoney){
		BigInteger tempMoney = new BigInteger(strMoney);
		// At 10^20 or more, only 垓 is split off, and the remainder is printed whole.
		if (tempMoney >= ConvertBigIntegerMoney("100000000000000000000")) { // $HCO		
			BigInteger convertHCO = tempMoney / ConvertBigIntegerMoney("100000000000000000000");
			BigInteger convertMod = tempMoney % ConvertBigIntegerMoney("100000000000000000000");
			return string.Format("{0}垓 {1:N0}円", convertHCO, convertMod);
		}
		if (tempMoney >= ConvertBigIntegerMoney("10000000000000000")) { // $JO
			BigInteger convertJO = tempMoney / ConvertBigIntegerMoney("10000000000000000");
			BigInteger convertMod = tempMoney % ConvertBigIntegerMoney("10000000000000000");
			// Once a remainder exists, every lower unit is printed, zeros included. For example,
			// 10^16 + 3×10^12 + 5 becomes "1京 3兆 0億 0万 5円".
			if (convertMod == 0) {
				return string.Format("{0}京円", convertJO);
			}else{
				BigInteger convertJO2 = convertMod / ConvertBigIntegerMoney("1000000000000");
				BigInteger convertMod2 = convertMod % ConvertBigIntegerMoney("1000000000000");
				BigInteger convertMod3 = convertMod2 / ConvertBigIntegerMoney("100000000");
				BigInteger convertMod4 = convertMod2 % ConvertBigIntegerMoney("100000000");
				BigInteger convertMod5 = convertMod4 / ConvertBigIntegerMoney("10000");
				BigInteger convertMod6 = convertMod4 % ConvertBigIntegerMoney("10000");
				return string.Format("{0}京 {1}兆 {2}億 {3}万 {4:N0}円", convertJO, 
					convertJO2, convertMod3, convertMod5, convertMod6);
			}
		}else if (tempMoney >= ConvertBigIntegerMoney("1000000000000")) { // $SS
			BigInteger convertSS = tempMoney / ConvertBigIntegerMoney("1000000000000");
			BigInteger convertMod = tempMoney % ConvertBigIntegerMoney("1000000000000");
			if (convertMod == 0) { // 정수 조단위
				return string.Format("{0}兆円", convertSS);
			}else {
				BigInteger convertMod2 = convertMod / ConvertBigIntegerMoney("100000000");
				BigInteger convertMod3 = convertMod % ConvertBigIntegerMoney("100000000");
				BigInteger convertMod4 = convertMod3 / ConvertBigIntegerMoney("10000");
				BigInteger convertMod5 = convertMod3 % ConvertBigIntegerMoney("10000");
				return string.Format("{0}兆 {1}億 {2}万 {3:N0}円", convertSS, 
					convertMod2, convertMod4, convertMod5);
			}
		}else if (tempMoney >= ConvertBigIntegerMoney("100000000")) { // $SP
			// Zero parts are left out here: 100020005 splits into 1 億, 2 万 and 5, giving "1億 2万
			// 5円".
			BigInteger convertSP = tempMoney / ConvertBigIntegerMoney("100000000");
			BigInteger convertMod = tempMoney % ConvertBigIntegerMoney("100000000");
			BigInteger convertMod2 = convertMod / ConvertBigIntegerMoney("10000");
			BigInteger convertMod3 = convertMod % ConvertBigIntegerMoney("10000");
			if (convertMod2 > 0) {
				if (convertMod3 == 0) {
					return string.Format("{0}億 {1}万円", convertSP, convertMod2);
				}else {
					return string.Format("{0}億 {1}万 {2:N0}円", convertSP, convertMod2, convertMod3);
				}
			}else {
				if (convertMod3 == 0) {
					return string.Format("{0}億円", convertSP);
				}else {
					return string.Format("{0}億 {1:N0}円", convertSP, convertMod3);
				}
			}
		}else {
			// Below 10^8, zero 万 or zero remainder parts are dropped, and amounts under 10000
			// print alone.
			BigInteger convertMan = tempMoney / ConvertBigIntegerMoney("10000");
			BigInteger convertMod = tempMoney % ConvertBigIntegerMoney("10000");
			if (convertMan > 0) {
				if (convertMod == 0) {
					return string.Format("{0}万円", convertMan);
				}else {
					return string.Format("{0}万 {1:N0}円", convertMan, convertMod);
				}
			}else {
				return string.Format("{0:N0}円", convertMod);
			}
		}
	}

	/// <summary>
	/// Same thresholds and branch logic as ConvertMoneyToString, with Korean units 해, 경, 조, 억, 만
	/// and 원; exactly 10^12 gives "1조원".
	/// </summary>
	public static string ConvertMoneyKorJpToString(string strMoney){
		BigInteger tempMoney = new BigInteger(strMoney);
		if (tempMoney >= ConvertBigIntegerMoney("100000000000000000000")) { // $HCO		
			BigInteger convertHCO = tempMoney / ConvertBigIntegerMoney("100000000000000000000");
			BigInteger convertMod = tempMoney % ConvertBigIntegerMoney("100000000000000000000");
			return string.Format("{0}해 {1:N0}원", convertHCO, convertMod);
		}
		if (tempMoney >= ConvertBigIntegerMoney("10000000000000000")) { // $JO
			BigInteger convertJO = tempMoney / ConvertBigIntegerMoney("10000000000000000");
			BigInteger convertMod = tempMoney % ConvertBigIntegerMoney("10000000000000000");
			if (convertMod == 0) {
				return string.Format("{0}경원", convertJO);
			}else{
				BigInteger convertJO2 = convertMod / ConvertBigIntegerMoney("1000000000000");
				BigInteger convertMod2 = convertMod % ConvertBigIntegerMoney("1000000000000");
				BigInteger convertMod3 = convertMod2 / ConvertBigIntegerMoney("100000000");
				BigInteger convertMod4 = convertMod2 % ConvertBigIntegerMoney("100000000");
				BigInteger convertMod5 = convertMod4 / ConvertBigIntegerMoney("10000");
				BigInteger convertMod6 = convertMod4 % ConvertBigIntegerMoney("10000");
				return string.Format("{0}경 {1}조 {2}억 {3}만 {4:N0}원", convertJO, 
					convertJO2, convertMod3, convertMod5, convertMod6);
			}
		}else if (tempMoney >= ConvertBigIntegerMoney("1000000000000")) { // $SS
			BigInteger convertSS = tempMoney / ConvertBigIntegerMoney("1000000000000");
			BigInteger convertMod = tempMoney % ConvertBigIntegerMoney("1000000000000");
			if (convertMod == 0) { // 정수 조단위
				return string.Format("{0}조원", convertSS);
			}else {
				BigInteger convertMod2 = convertMod / ConvertBigIntegerMoney("100000000");
				BigInteger convertMod3 = convertMod % ConvertBigIntegerMoney("100000000");
				BigInteger convertMod4 = convertMod3 / ConvertBigIntegerMoney("10000");
				BigInteger convertMod5 = convertMod3 % ConvertBigIntegerMoney("10000");
				return string.Format("{0}조 {1}억 {2}만 {3:N0}원", convertSS, 
					convertMod2, convertMod4, convertMod5);
			}
		}else if (tempMoney >= ConvertBigIntegerMoney("100000000")) { // $SP
			BigInteger convertSP = tempMoney / ConvertBigIntegerMoney("100000000");
			BigInteger convertMod = tempMoney % ConvertBigIntegerMoney("100000000");
			BigInteger convertMod2 = convertMod / ConvertBigIntegerMoney("10000");
			BigInteger convertMod3 = convertMod % ConvertBigIntegerMoney("10000");
			if (convertMod2 > 0) {
				if (convertMod3 == 0) {
					return string.Format("{0}억 {1}만원", convertSP, convertMod2);
				}else {
					return string.Format("{0}억 {1}만 {2:N0}원", convertSP, convertMod2, convertMod3);
				}
			}else {
				if (convertMod3 == 0) {
					return string.Format("{0}억원", convertSP);
				}else {
					return string.Format("{0}억 {1:N0}원", convertSP, convertMod3);
				}
			}
		}else {
			BigInteger convertMan = tempMoney / ConvertBigIntegerMoney("10000");
			BigInteger convertMod = tempMoney % ConvertBigIntegerMoney("10000");
			if (convertMan > 0) {
				if (convertMod == 0) {
					return string.Format("{0}만원", convertMan);
				}else {
					return string.Format("{0}만 {1:N0}원", convertMan, convertMod);
				}
			}else {
				return string.Format("{0:N0}원", convertMod);
			}
		}
	}
#endregion

#region == 돈 계산기 (구)
	/// <summary>
	/// Adds (sm 1) or subtracts (sm -1) value from the stored money and saves it; any other sm
	/// saves the balance unchanged.
	/// </summary>
	public void CalculationMoneySave(string value, int sm , bool fmy_up = false){
		// In a day dungeon, changes are dropped unless fmy_up forces them through.
		if (gType == GameType.DayDungeon && !fmy_up) {
			return;
		}else{
			string str = GetAllMoney().ToString();
			BigInteger PreConvertValue = new BigInteger(25);
			PreConvertValue += 100;
			BigInteger aTempMnoeyeeeee = new BigInteger(str);
			BigInteger bValueChangeKeyHand = new BigInteger(value);
			switch(sm) {
				case 1:
				aTempMnoeyeeeee = aTempMnoeyeeeee + bValueChangeKeyHand;
				break;
				case -1:
				aTempMnoeyeeeee = aTempMnoeyeeeee - bValueChangeKeyHand;
				break;
			}
			BigInteger getSerum = aTempMnoeyeeeee / PreConvertValue;
			BigInteger gmaulSerum = aTempMnoeyeeeee % PreConvertValue;
			BigInteger cTempMoneyCaseLastPurse = (getSerum * PreConvertValue) + gmaulSerum;
			// By the same division identity as ConvertBigIntegerMoney, the rebuilt value equals
			// the sum, so the save branch is the one that runs.
			if (cTempMoneyCaseLastPurse != aTempMnoeyeeeee) {
			}else{
				// A negative result is stored as 0. A balance of 100 minus 250 saves 0.
				if (cTempMoneyCaseLastPurse <= 0) {
					cTempMoneyCaseLastPurse = 0;
				}
				GameDatabase.GetInstance().DictionarySetData("userData0", 5, cTempMoneyCaseLastPurse.ToString());
				MoneyLabelRefresh();
			}
		}
	}
#endregion
}
