/*
 * Runs the game manager's per-frame loop and the shop, coupon, options, boss-dungeon and
 * equipment-notice screens that hang off it. Update ticks shared counters about once per real
 * second, handles Escape, and drains three "dirty" timers that batch equipment, stat and other
 * changes into single server sends. Self-restarting coroutines poll once per second for the
 * boss-dungeon countdown and equipment badges, and others run the timed reward and character chat
 * bubble. Popups are instantiated lazily the first time they are needed, cached in fields and
 * reused. Option toggles write PlayerPrefs, then call SetOption, then update labels and background
 * sprites.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System;
using Boomlagoon.JSON;
using ScottGarland;

public partial class GameManager : MonoBehaviour
{
    //-----------------------------------------------
    /// 구매 인앱제품 리셋
    public void BuyConfirmPurchaseInfoReset()
    {
        // Clears everything a previous purchase confirmation stored on the shared OK button and
        // info label, so the next popup does not act on stale numbers, strings or tags.
        notic_ok_button.etcNumber = 0;
        notic_ok_button.etcNumber2 = 0;
        notic_ok_button.etcString = string.Empty;
        notic_ok_button.bt = ButtonTag.None;
        lab_conf_info.text = string.Empty;
    }
    //-----------------------------------------------
    /// 메카닉 조각 소모품 구매 확인창
    public void ConsumeBuyMecanicConfirm(string pkName)
    {
        // intTxt stays 0 and etcNumber2 keeps its old value if pkName matches no case, so the
        // popup is still requested with text index 0.
        int intTxt = 0;
        StringBuilderRemove();

        // Each product id picks a popup text index and stores an amount in etcNumber2; the OK
        // button's later handler reads that amount. For example, "..._bossdungeonkey_5" gives text
        // 49 and 100. Paired ids with and without the "a" suffix share the same values.
        switch (pkName)
        {
            // 에픽 조각
            case "com.mobs.sword_bossdungeonkey_1":
            intTxt = 48;
            notic_ok_button.etcNumber2 = 20;
            break;

            // 에픽 조각
            case "com.mobs.sword_bossdungeonkey_5":
            intTxt = 49;
            notic_ok_button.etcNumber2 = 100;
            break;

            // 에픽 조각
            case "com.mobs.sword_bossdungeonkey_10":
            intTxt = 50;
            notic_ok_button.etcNumber2 = 200;
            break;

            // 신화 조각
            case "com.mobs.sword_10bombs_5":
            case "com.mobs.sword_10bombs_5a":
            intTxt = 51;
            notic_ok_button.etcNumber2 = 40;
            break;

            // 신화 조각
            case "com.mobs.sword_10bombs_11":
            case "com.mobs.sword_10bombs_11a":
            intTxt = 52;
            notic_ok_button.etcNumber2 = 100;
            break;

            case "com.mobs.sword_10bombs_22":
            case "com.mobs.sword_10bombs_22a":
            intTxt = 53;
            notic_ok_button.etcNumber2 = 200;
            break;

            // 영원 조각
            case "com.mobs.sword_commitmentfruit_5":
            intTxt = 54;
            notic_ok_button.etcNumber2 = 40;
            break;

            case "com.mobs.sword_commitmentfruit_11":
            intTxt = 55;
            notic_ok_button.etcNumber2 = 100;
            break;
  
            case "com.mobs.sword_commitmentfruit_22":
            intTxt = 56;
            notic_ok_button.etcNumber2 = 200;
            break;

            // 일반 메카닉
            case "com.mobs.sword_mechanicfinger_1":
            intTxt = 36;
            notic_ok_button.etcNumber2 = 20;
            break;

            // 고급 메카닉
            case "com.mobs.sword_mechanicfinger_6":
            intTxt = 37;
            notic_ok_button.etcNumber2 = 100;
            break;

            // 전설 메카닉
            case "com.mobs.sword_mechanicfinger_12":
            intTxt = 38;
            notic_ok_button.etcNumber2 = 200;
            break;
        }
        // The popup is requested through gm with the InAppExpendablesBuy tag, so confirming it
        // runs that tag's purchase handling using the values stored on notic_ok_button above.
        gm.NotiTextPopUp(intTxt, null, ButtonTag.InAppExpendablesBuy, true);
    }
    //-----------------------------------------------
    /// 제작서 구매 확인창
    public void ConsumeBuyDesignConfirm(int pCnt)
    {
        StringBuilderRemove();
        // Only the counts 50, 100, 250 and 500 open a popup; any other pCnt does nothing after the
        // string builder is cleared.
        switch (pCnt)
        {
            // 50 제작서
            case 50:
            gm.NotiTextPopUp(39, null, ButtonTag.BuyMakingDesign, true);
            break;

            // 100 제작서
            case 100:
            gm.NotiTextPopUp(40, null, ButtonTag.BuyMakingDesign, true);
            break;

            // 250 제작서
            case 250:
            gm.NotiTextPopUp(41, null, ButtonTag.BuyMakingDesign, true);
            break;

            // 500 제작서
            case 500:
            gm.NotiTextPopUp(42, null, ButtonTag.BuyMakingDesign, true);
            break;
        }
    }
    //-----------------------------------------------
    /// 쿠폰 입력창 호출
    public void CuponTapOpen()
    {
        // The coupon popup is built once, parented under the popup root and cached in obj_Cupon;
        // later calls just reopen the cached object.
        if (obj_Cupon == null)
        {
            GameObject cOB = Instantiate(GameDatabase.LoadPrefab("popup_coupon")) as GameObject;
            cOB.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(cOB);
            obj_Cupon = cOB;
        }
        POPUP_OPEN(obj_Cupon);
    }
    //-----------------------------------------------
    /// 쿠폰번호 보내고 결과 받아보기
    public void CouponResultRecv(Boomlagoon.JSON.JSONObject jObj)
    {
        LoadingClose();
        // The server result code picks the outcome: 1 is success, -201 and -202 have their own
        // messages, and -200 or any other code falls through to the generic error text.
        switch ((int)jObj["result"].Number)
        {
            // 쿠폰시 우편도착
            case 1:
            NotiTextPopUp(22, null, ButtonTag.PopUpCloseNoAction, true);
            // On success the coupon popup is closed and the mailbox list is requested again, so
            // the reward mail shows up without a manual refresh.
            POPUP_CLOSE(obj_Cupon, 0);
            NetworkManager.Instance.MailBoxListSender();
            break;

            // 쿠폰 전재 사용됨
            case -201:
            NotiTextPopUp(24, null, ButtonTag.PopUpCloseNoAction, false);
            break;

            // 쿠폰이 등록번호가 다름
            case -202:
            NotiTextPopUp(486, null, ButtonTag.PopUpCloseNoAction, false);
            break;

            // 쿠폰 번호에 차질적 오류가 있을 겨우
            case -200:
            default:
            NotiTextPopUp(23, null, ButtonTag.PopUpCloseNoAction, false);
            break;
        }
    }
    /// 첫 매직 핑거 이벤트
    public void StartMagicFingerFree()
    {
        // Index 0 of the object_mFinger arrays is the magic finger slot; the flag is set first,
        // then the sprite is swapped, resized and its effect and button shown.
        GameDatabase.GetInstance().gInfoValue.MagicFinger = true;

        object_mFinger_spr[0].spriteName = "small_magic_finger";
        object_mFinger_spr[0].MakePixelPerfect();
        NGUITools.SetActive(object_mFinger_eff[0], true);
        NGUITools.SetActive(object_mFinger_btn[0], true);
    }
    /// 첫 목적 핑거 이벤트
    public void StartMindFingerFree()
    {
        // Same sequence as the magic finger, but on slot 1 of the object_mFinger arrays and the
        // MindFinger flag.
        GameDatabase.GetInstance().gInfoValue.MindFinger = true;

        object_mFinger_spr[1].spriteName = "small_mind_finger";
        object_mFinger_spr[1].MakePixelPerfect();
        NGUITools.SetActive(object_mFinger_eff[1], true);
        NGUITools.SetActive(object_mFinger_btn[1], true);
    }
    /// 첫 목적 핑거2 이벤트
    public void StartMagicMindFinger(string str)
    {

        switch (str)
        {
            case "magic":
            // The stored value must parse as an int or int.Parse throws. Only a stored 1 unlocks;
            // the second flag is then written as "1" and the finger is activated exactly as in
            // StartMagicFingerFree.
            int temp = int.Parse(GameDatabase.GetInstance().DictionaryGetData(GameDatabase.GI, (int)GameInt.FreeMagicFinger));
            if (temp == 1)
            {
                GameDatabase.GetInstance().DictionarySetData(GameDatabase.GI, (int)GameInt.FreeMagicFinger2, "1");
                GameDatabase.GetInstance().gInfoValue.MagicFinger = true;

                object_mFinger_spr[0].spriteName = "small_magic_finger";
                object_mFinger_spr[0].MakePixelPerfect();
                NGUITools.SetActive(object_mFinger_eff[0], true);
                NGUITools.SetActive(object_mFinger_btn[0], true);
            }
            break;

            case "mind":
            // Mirror of the "magic" case for the mind finger, reading FreeMindFinger and writing
            // FreeMindFinger2. Any str other than "magic" or "mind" does nothing.
            int temp2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData(GameDatabase.GI, (int)GameInt.FreeMindFinger));
            if (temp2 == 1)
            {
                GameDatabase.GetInstance().DictionarySetData(GameDatabase.GI, (int)GameInt.FreeMindFinger2, "1");
                GameDatabase.GetInstance().gInfoValue.MindFinger = true;

                object_mFinger_spr[1].spriteName = "small_mind_finger";
                object_mFinger_spr[1].MakePixelPerfect();
                NGUITools.SetActive(object_mFinger_eff[1], true);
                NGUITools.SetActive(object_mFinger_btn[1], true);
            }
            break;
        }
    }
    //-----------------------------------------------
    private void TouchPositionEffect()
    {
        if (Input.touchCount > 0)
        {
            // Only the most recent touch is used; its screen position is converted into UI
            // coordinates before an effect is placed.
            Touch tch = Input.GetTouch(Input.touchCount - 1);
            Vector2 take;
            take = calcurateTargetPos(tch.position);

            if (tch.phase == TouchPhase.Ended)
            {
                // A slot whose animation is still enabled is skipped rather than restarted, so a
                // running hit effect is never cut short.
                if (!ani_screenAttack[cntTouch].enabled)
                {
                    trn_screenAttack[cntTouch].transform.localPosition = take;
                    ani_screenAttack[cntTouch].enabled = true;
                }
            }

            // cntTouch walks a ring of 20 effect slots and advances on every frame that has a
            // touch, not only when a touch ends; 19 wraps back to 0.
            ++cntTouch;
            if (cntTouch >= 20)
            {
                cntTouch = 0;
            }
        }
    }
    //-----------------------------------------------
    // 세션 타임 동안 유저 정보 갱신 10분 타임
    private IEnumerator SessionSenderData()
    {
        // WaitForSeconds runs on scaled time, so multiplying by timeScale keeps the wait near 600
        // real seconds. At timeScale 2 it waits 1200 scaled seconds, which is still about ten real
        // minutes; the cast truncates fractional results.
        yield return new WaitForSeconds((int)(600 * Time.timeScale));

        // 저장된 정보가 없기 때문에 추가해줌
        GPGServiceDataManager.OnlyPrefabSave(0);
        // 서버 전송
        NetworkManager.Instance.UserInfoSender();
        // 다시시작
        StartCoroutine(SessionSenderData());
    }
    //-----------------------------------------------
    // Update
    private void Update()
    {
        // Time.time is scaled time, so the block below is gated to about one run per real second
        // whatever the speed.
        float lastTime = Time.time;

        // 초간격 보스 몬스터 시간
        if (lastTime - m_lastTime >= 1f)
        {
            // The stored appear counter counts down once per tick and is clamped so it never goes
            // below 0.
            if (EncryptedPlayerPrefs.GetInt("FiverMonsterAppear") > 0)
            {
                int tempAppear = EncryptedPlayerPrefs.GetInt("FiverMonsterAppear");
                tempAppear--;
                if (tempAppear <= 0) tempAppear = 0;
                EncryptedPlayerPrefs.SetInt("FiverMonsterAppear", tempAppear);
            }
            NetworkManager.Instance.mSvTime++;
            gPlayTime++;
            ServerRefreshTime();
            // The countdown runs only while this block fires, so it loses time whenever Update
            // does not run.
            NetworkManager.Instance.Hour24Second--; // 오전 12시 갱신 , 지우지마세요.
            // Moving m_lastTime forward by timeScale - 1 makes the next tick need timeScale scaled
            // seconds. At timeScale 2 the next tick needs 2 scaled seconds, which is 1 real
            // second; at 1 the offset is 0.
            m_lastTime = lastTime + ((Time.timeScale - 1f) * 1.0f);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // keyDownUp makes each Escape press act once until the key is released. The early
            // return skips the rest of Update on the frame Escape goes down.
            if (keyDownUp)
            {
                AppEscapeKeyDown();
                keyDownUp = false;
            }
            return;
        }
        else if (Input.GetKeyUp(KeyCode.Escape))
        {
            keyDownUp = true;
        }

        // 보스몬스터 시간 제한
        if (mBossAttackStart)
        {
            // The boss time limit is enforced only in BasicGame and DayDungeon; other game types
            // ignore mBossAttackStart here.
            switch (gType)
            {
                case GameType.BasicGame:
                case GameType.DayDungeon:
                    BossTime();
                    break;
            }
        }

        if (GameDatabase.GetInstance().gInfoValue.MagicFinger)
        {
            // With the magic finger active, a single touch drags the touch effect to the finger.
            // The sprite is hidden while the touch lies outside the UI band from y -110 to 320.
            if (Input.touchCount == 1)
            {
                Touch touch = Input.touches[0];
                tch_ScrPos = calcurateTargetPos(touch.position);
                mg_finger_tchEffect.localPosition = tch_ScrPos;
                if (tch_ScrPos.y < -110f || tch_ScrPos.y > 320f)
                    mg_finger_tchSpr.alpha = 0;
                else
                    mg_finger_tchSpr.alpha = 1f;
            }
        }

        // 장비 갱신
        if (EquipSender)
        {
            // The pending equipment send waits until its countdown drops below zero, then
            // refreshes the view and sends skills and user info once and clears the flag. Changes
            // made inside the window are covered by that single send.
            EquipSenderTime -= (Time.deltaTime * Time.timeScale);
            if (EquipSenderTime < 0)
            {
                ViewInfoRefresh();
                EquipSender = false;
                NetworkManager.Instance.SkillUpdateSender();
                NetworkManager.Instance.UserInfoSender();
            }
        }
        // 스텟 갱신
        if (StatSender)
        {
            // Same batching as the equipment timer, but sends stat updates before user info.
            StatSenderTime -= (Time.deltaTime * Time.timeScale);
            if (StatSenderTime < 0)
            {
                ViewInfoRefresh();
                StatSender = false;
                NetworkManager.Instance.StatUpdateSender();
                NetworkManager.Instance.UserInfoSender();
            }
        }

        if (PdPSender)
        {
            // Third batched timer; it only refreshes the view and sends user info.
            PdPSenderTime -= (Time.deltaTime * Time.timeScale);
            if (PdPSenderTime < 0)
            {
                Debug.Log("PdPSender");
                ViewInfoRefresh();
                PdPSender = false;
                NetworkManager.Instance.UserInfoSender();
            }
        }
    }
    //-----------------------------------------------
    /// 보스 던젼 적절 보상 화면 닫기
    public void BossDungeonPlayReward()
    {
        // Setting gType back to BossDungeon is what lets BossDungeonTimeAttack resume decrementing
        // the timer on its next tick.
        gType = GameType.BossDungeon;
        uProg_bdInReward.value = 0f;
        NGUITools.SetActive(ETC_GAMEOBJECT[(int)EtcObject.BossdungeonPauseBtn], false);
        POPUP_CLOSE(bd_reward_popup, 0);
    }
    //-----------------------------------------------
    /// 보스 던젼 시간 체크
    private IEnumerator BossDungeonTimeAttack()
    {
        // Each run waits one scaled second, updates the clock, then starts a fresh copy of itself,
        // so the countdown continues until time runs out.
        yield return new WaitForSeconds(1f);

        if (gType == GameType.BossDungeon)
        {
            // While another window is open the clock is frozen; the coroutine keeps polling but
            // does not decrement.
            if (BossDungeonTimePauseCheck()) // 다른창이 열려있으면 true 가 반환
                bdTimePause = true;
            else
                bdTimePause = false;

            // The timer only counts down from values at or above zero, so from 0 it steps to -1
            // and the check below then ends the dungeon.
            if (bdTimeState >= 0f && gType == GameType.BossDungeon && bdTimePause == false)
            {
                bdTimeState -= 1f;
                // Progress is remaining over total, so with bd_time 60 and 45 seconds left the bar
                // shows 0.75.
                prog_BossTreasureHp.value = bdTimeState / bd_time;

                // Remaining seconds are split into minutes and seconds for display. For example
                // 125 gives 2 and 5, shown as "02:05".
                int rwd_minute = (int)((bdTimeState % (60 * 60)) / 60);
                int rwd_second = (int)(bdTimeState % 60);

                label_BossTreasureTime.text = string.Format("{0:00}:{1:00}", rwd_minute, rwd_second);
            }
        }
        // This check also runs when gType is not BossDungeon, so a negative bdTimeState ends the
        // loop whatever the game type.
        if (bdTimeState < 0)
        {
            BossDungeonEndTime();
            yield break;
        }
        StartCoroutine(BossDungeonTimeAttack());
    }

    private void BossDungeonEndTime()
    {

        // Ends the dungeon by hiding the entry button and pausing the game before the result popup
        // is shown.
        NGUITools.SetActive(ETC_GAMEOBJECT[(int)EtcObject.BossdungeonEntryBtn], false);

        gType = GameType.GamePause;
        // The result popup is built once; its labels and close button are found by child object
        // name, so renaming those children in the prefab leaves the fields unset.
        if (bd_End_AllReward_popup == null)
        {
            GameObject tmpPop6 = Instantiate(GameDatabase.LoadResourcesPrefab("popup_BossDungeonEnd")) as GameObject;
            tmpPop6.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(tmpPop6);
            bd_End_AllReward_popup = tmpPop6;

            Transform[] tTrans = tmpPop6.GetComponentsInChildren<Transform>();
            foreach (Transform tf in tTrans)
            {
                if (tf.name == "Label_end_deco_getCnt")
                {
                    bd_end_reward_deco[0] = tf.GetComponent<UILabel>();
                }
                if (tf.name == "Label_end_deco_kipCnt")
                {
                    bd_end_reward_deco[1] = tf.GetComponent<UILabel>();
                }
                if (tf.name == "Label_end_rel_getCnt")
                {
                    bd_end_reward_rel[0] = tf.GetComponent<UILabel>();
                }
                if (tf.name == "Label_end_rel_kipCnt")
                {
                    bd_end_reward_rel[1] = tf.GetComponent<UILabel>();
                }
                if (tf.name == "Button-close")
                {
                    bd_end_close = tf.gameObject;
                }

            }
        }
        // The close button stays hidden until BossDungeonEndClose runs, so the result cannot be
        // dismissed straight away.
        NGUITools.SetActive(bd_end_close, false);
        bd_end_reward_deco[0].text = string.Format("{0:n0}", bd_nowPointKip[0]);
        bd_end_reward_rel[0].text = string.Format("{0:n0}", bd_nowPointKip[1]);
        // Index 0 of each pair shows points earned this run and index 1 shows the kept reward from
        // BossDungeonRewardKipValue; the deco labels use element 0 of the point arrays and the
        // relic labels use element 1.
        bd_GetKipReward = GameDatabase.GetInstance().gInfoValue.BossDungeonRewardKipValue();
        bd_end_reward_deco[1].text = string.Format("{0:n0}", bd_GetKipReward[0]);
        bd_end_reward_rel[1].text = string.Format("{0:n0}", bd_GetKipReward[1]);


        // 보스몹 스테이지인 하이어 스테이지와 보유 특성을 저장한다.
        int getNowRCnt = now_MonsterObjMng.map_rotateCnt;
        // The current monster manager's rotation count, map number and enemy HP are written to
        // user data as strings.
        int getNowMapNum = now_MonsterObjMng.mapNum;
        BigInteger getNowHighMaxHp = now_MonsterObjMng.enemy_hp;

        GameDatabase.GetInstance().DictionarySetData(GameDatabase.UD, (int)UserDataIntValue.StageRotationCount, getNowRCnt.ToString());
        GameDatabase.GetInstance().DictionarySetData(GameDatabase.UD, (int)UserDataIntValue.CurrentMonsterInfo, getNowMapNum.ToString());
        GameDatabase.GetInstance().DictionarySetData(GameDatabase.UD, (int)UserDataIntValue.HighMonsterMaxHp, getNowHighMaxHp.ToString());

        POPUP_OPEN(bd_End_AllReward_popup);
        DiaBoxOpen("boss_reward");
        // Invoke also uses scaled time, so multiplying by timeScale delays the close button by
        // about one real second.
        Invoke("BossDungeonEndClose", 1f * Time.timeScale);
    }

    private void BossDungeonEndClose()
    {
        NGUITools.SetActive(bd_end_close, true);
    }

    //-----------------------------------------------
    /// 장비창 펫 , 대장검 , 하이어 처리 상태창 새로 고침
    private IEnumerator EquipmentCompleateCheck()
    {
        // Polls once per scaled second and restarts itself at the end, so it runs for as long as
        // the component stays active.
        yield return new WaitForSeconds(1f);

        // These notices only ever switch the effects on; turning them off is not done here.
        if (city_Time_Notice)
        {
            etc_sprEffect[(int)EquipmentEffect.CityTime].enabled = true;
        }
        if (city_bTime_Notice)
        {
            etc_sprEffect[(int)EquipmentEffect.CityBTime].enabled = true;
        }
        // 장비창 대장검 , 펫 , 에버 실시간 갱신
        if (equipTapObject.activeSelf)
        {
            // While the equipment tab is open its panels are refreshed directly; the money-based
            // arrow logic below only runs when it is closed.
            EquipmentTapOpenRefresh();
        }
        else
        {
            // 대장검 강화가 가능 할때 화살표 활성화
            BigInteger getTotal = GetAllMoney();

            // 대검 강화
            if (EquipNoticeMoney != 0)
            {
                // The sword notice price takes priority. The pet price is only checked when
                // EquipNoticeMoney is 0, and both light the same LongSword effect.
                if (getTotal >= EquipNoticeMoney)
                {
                    etc_sprEffect[(int)EquipmentEffect.LongSword].enabled = true;
                }
            }
            // 펫 강화
            else if (getTotal >= PocketNoticeMoney && PocketNoticeMoney != 0)
            {
                etc_sprEffect[(int)EquipmentEffect.LongSword].enabled = true;
            }

            // 제작창 새로고침
            if (making_list.activeSelf)
            {
                // At most one of these screens is refreshed per tick: the making list is checked
                // before the relic sell screen.
                making_popup.m_init.making_sm.MakingImteList();
            }
            // 유물 판매창 갱신
            else if (equipInit_relic.gameObject.activeSelf)
            {
                equipInit_relic.RebirthSellCheck();
            }
        }
        StartCoroutine(EquipmentCompleateCheck());
    }

    //-----------------------------------------------
    /// 장비창 갱신
    private void EquipmentTapOpenRefresh()
    {
        // Only the first active sub-panel, in the order equipment, skill, family, everlasting, is
        // refreshed; the else-if chain stops there.
        if (uipanel_equipTap_equip.gameObject.activeSelf)
        {
            equipInit_equip.EquipTapEquipRefresh();
            equipInit_equip.EquipmentAllLevelUpCheck();
        }

        else if (uipanel_equipTap_skill.gameObject.activeSelf)
        {
            equipInit_skill.EquipTapSkillRefresh();
        }
        else if (uipanel_equipTap_family.gameObject.activeSelf)
        {
            equipInit_family.FamilyAllLevelUpCheck();
        }
        else if (uipanel_equipTap_everlasting.gameObject.activeSelf)
        {
            equipInit_everl.EquipTapEverlastingRefresh();
        }
    }

    // 하단 레벨업 뱃지
    private void EquipTapNotice()
    {
        // Both notice prices are reset first, so a branch that adds nothing leaves its notice at
        // 0, meaning no arrow.
        EquipNoticeMoney = 0;
        PocketNoticeMoney = 0;

        // eCnt is the level cap for the first four equipment entries; an entry qualifies only
        // while its level is below both this cap and the current sword level.
        int eCnt = 100;
        // equ , 손가락 펫

        for (int i = 0; i < (GameDatabase.GetInstance().gInfoValue.EquipmentCount + 2); ++i)
        {
            // Loop indices do not map one to one onto equipment ids: 0 to 3 read equipment levels,
            // 4 reads the pet and 5 the damage-plus level. Indices from 6 up, when EquipmentCount
            // is larger, match no branch.
            if (i < 4)
            { //   장비[ 4 : 대장검 | 5 : 모자 | 6 : 갑옷 | 7 : 장갑 | 8 : 신발 ] 값과 0 1 2 3 인덱스의 갯수가 맞지 않음 (임시방편)
                if (int.Parse(GameDatabase.GetInstance().DictionaryGetData(GameDatabase.EI, i)) < eCnt && int.Parse(GameDatabase.GetInstance().DictionaryGetData(GameDatabase.EI, i)) < mGetSwordLevel)
                {
                    long t = GameDatabase.GetInstance().gInfoValue.EquipmentLevelUpPrice(i);
                    eqPlusDmgPrice.Add(t);
                }
            }
            else if (i == 4) // Pet(2)
            {
                int tmp = int.Parse(GameDatabase.GetInstance().DictionaryGetData(GameDatabase.UD, (int)UserDataIntValue.Pocket));
                // The pet notice price is its level-up price below the max level from pDataReturn,
                // and 0 at the max.
                if (tmp < GameDatabase.GetInstance().pDataReturn.pocketMaxLv) // 맥스값
                {
                    long k = GameDatabase.GetInstance().gInfoValue.GetPetLevelUpPrice();
                    PocketNoticeMoney = k;
                }
                else
                {
                    PocketNoticeMoney = 0;
                }
            }
            else if (i == 5) // finger(3)
            {
                int test = int.Parse(GameDatabase.GetInstance().DictionaryGetData(GameDatabase.UD, (int)UserDataIntValue.DamagePlus));
                long f = GameDatabase.GetInstance().gInfoValue.GetDamagePlusLevelUpPrice();

                // Damage-plus is capped at level 130 as well as by sword level. Its price is
                // computed even when it does not qualify, but it is only added below both caps.
                if (test < mGetSwordLevel && test < 130) // 맥스값
                {
                    eqPlusDmgPrice.Add(f);
                }
            }
        }

        if (eqPlusDmgPrice.Count > 0)
        {
            // The notice uses the first qualifying price in loop order, not the cheapest one, so
            // equipment index 0 wins over later entries.
            EquipNoticeMoney = eqPlusDmgPrice[0];
        }
        else
        {
            EquipNoticeMoney = 0;
        }

        // "main-copy2_05" is the sprite SwordReinfoceBgCheck sets when the sword upgrade is
        // unaffordable or a boss fight is on; any other sprite makes this hide the arrow effect
        // and notice.
        if (ETC_SPRITE[(int)EtcSprite.SwordReinforceBg].spriteName != "main-copy2_05")
        {
            etc_sprEffect[(int)EquipmentEffect.LongSword].enabled = false;
            ETC_SPRITE[(int)EtcSprite.LongSwordNotice].alpha = 0f;
        }
        // eqPlusDmgPrice is only scratch space for this method and is emptied here so the next
        // call starts from an empty list.
        eqPlusDmgPrice.Clear();
    }
    //-----------------------------------------------
    /// 장비 스킬 정보 갱신
    public void EquipmentSkillUpdateSender()
    {


    }
    //-----------------------------------------------
    /// 도움말창 열기 ,, 닫기
    public void HelpOpen()
    {
        // Built once under swordUiBoxPnt, unlike the coupon popup, then moved to local (0, 0, 0)
        // after the default placement.
        if (object_Help == null)
        {
            GameObject nickOB = Instantiate(GameDatabase.LoadResourcesPrefab("popup_help")) as GameObject;
            nickOB.transform.parent = swordUiBoxPnt.transform;
            PrefabCreatePRSDefalt(nickOB);
            nickOB.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            object_Help = nickOB;
        }
        POPUP_OPEN(object_Help);
    }
    //-----------------------------------------------
    public void HelpClose()
    {
        POPUP_CLOSE(object_Help, 0);
    }
    // 자동 스킬 사용을 체크
    public void AutoSkillBottomOnOffText()
    {
        // The three auto-skill flags are copied in the order Power2x, Power5x, Speed; this order
        // must match the AutoSkill values used in the switch below.
        bottom_skOnOff[0] = GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX2;
        bottom_skOnOff[1] = GameDatabase.GetInstance().gInfoValue.AutoSkillAtPwrX5;
        bottom_skOnOff[2] = GameDatabase.GetInstance().gInfoValue.AutoSkillAtSpdUp;

        bool tOk = false;
        for (int ks = 0; ks < bottom_skOnOff.Length; ++ks)
        {
            // Power2x unlocks at sword level 25 and Power5x at 80; Speed is always available. A
            // locked skill gets an empty label and an unlocked one shows OFF for 0, otherwise ON.
            int getSwordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData(GameDatabase.UD, (int)UserDataIntValue.SwordLevel));
            switch (ks)
            {
                case (int)AutoSkill.Power2x:
                if (getSwordLv >= 25)
                {
                    tOk = true;
                }
                else
                {
                    tOk = false;
                }
                break;
                case (int)AutoSkill.Power5x:
                if (getSwordLv >= 80)
                {
                    tOk = true;
                }
                else
                {
                    tOk = false;
                }
                break;
                case (int)AutoSkill.Speed:
                tOk = true;
                break;
            }
            if (tOk)
            {
                if (bottom_skOnOff[ks] == 0)
                {
                    label_skill_bottom_onoff[ks].text = "OFF";
                }
                else
                {
                    label_skill_bottom_onoff[ks].text = "ON";
                }
            }
            else
            {
                label_skill_bottom_onoff[ks].text = string.Empty;
            }
        }
    }
    // 사운드 옵션
    public void OptionSound()
    {
        // The toggle is decided by the current Option_Sound: 0 writes Muted and mutes, any other
        // value writes All and unmutes.
        if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0) // on
        {
            PlayerPrefs.SetInt("option_sound", (int)SoundOption.Muted);
            SoundMgr.GetInstance.SoundAllMute(true);
            uspr_optionSound_bg.spriteName = "main-copy_61";
        }
        else // off
        {
            PlayerPrefs.SetInt("option_sound", (int)SoundOption.All);
            SoundMgr.GetInstance.SoundAllMute(false);
            uspr_optionSound_bg.spriteName = "main3_07";
        }

        // SetOption runs after the PlayerPrefs write, and the label below is chosen from
        // Option_Sound as it stands after that call.
        GameDatabase.GetInstance().gInfoValue.SetOption();

        StringBuilderRemove();
        if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
        {
            text_optionSound.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[271];
        }
        else if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 1)
            text_optionSound.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[272];
    }
    /// <summary>
    /// Toggles auto skill between 0 and 1. A value other than 0 or 1 changes nothing except the
    /// SetOption call and the bottom label refresh.
    /// </summary>
    public void OptionAutoSkill()
    {
        int tOuti = GameDatabase.GetInstance().gInfoValue.Option_AutoSkill;
        if (tOuti == 0)
        {
            PlayerPrefs.SetInt("option_autoskill", (int)AutoSkillOption.On);
            tOuti = 1;
            text_optionAutoSkill.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[282];
            uspr_optionAutoSkill_bg.spriteName = "main3_07";
        }
        else if (tOuti == 1)
        {
            PlayerPrefs.SetInt("option_autoskill", (int)AutoSkillOption.Off);
            tOuti = 0;
            text_optionAutoSkill.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[283];
            uspr_optionAutoSkill_bg.spriteName = "main-copy_61";
        }
        GameDatabase.GetInstance().gInfoValue.SetOption();
        // The bottom skill labels are refreshed too so they stay in step with the new setting.
        AutoSkillBottomOnOffText();
    }
    // 오토스킬 공속 시 변경
    public void OptionAutoSkillChange()
    {
        int tOuti = GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange;
        if (tOuti == 0)
        {
            // The key "optuon_autoskill_change" is spelled the same in OptionTapOpen; both places
            // must change together or the saved value stops being read.
            PlayerPrefs.SetInt("optuon_autoskill_change", (int)AutoSkillChangeOption.On);
            tOuti = 1;
            uspr_optionAutoSkillChange_bg.spriteName = "main3_07";
            text_optionAutoSkillChange.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[284];
        }
        else if (tOuti == 1)
        {
            PlayerPrefs.SetInt("optuon_autoskill_change", (int)AutoSkillChangeOption.Off);
            tOuti = 0;
            uspr_optionAutoSkillChange_bg.spriteName = "main-copy_61";
            text_optionAutoSkillChange.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[285];
        }
        GameDatabase.GetInstance().gInfoValue.SetOption();
    }
    // 푸쉬 알림 설정
    public void OptionPush()
    {
        // Enabling push reschedules the finger local pushes from their stored target times;
        // disabling cancels them together with all cloud messages.
        if (PlayerPrefs.GetInt("option_push") == 0)
        {
            PlayerPrefs.SetInt("option_push", (int)PushOption.Push);
            uspr_optionPush_bg.spriteName = "main3_07";
            text_optionPush.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[273];
            // 로컬 푸쉬를 추가 한다.
            long tUnixTime = Singleton<GPGSMng>.GetInstance.uADMng.DateTimeToUnixTimestamp(DateTime.Now);

            long tBMagicF = 0;
            long tBMindF = 0;
            if(EncryptedPlayerPrefs.GetString("LocalPushMagicFinger") != string.Empty)
                tBMagicF = long.Parse(EncryptedPlayerPrefs.GetString("LocalPushMagicFinger"));
            if(EncryptedPlayerPrefs.GetString("LocalPushMindFinger") != string.Empty)
                tBMindF = long.Parse(EncryptedPlayerPrefs.GetString("LocalPushMindFinger"));

            // Only positive stored times are rescheduled; this code does not check that the
            // resulting delay is positive.
            if (tBMagicF > 0)
            {
                MagicFingerLocalPush((tBMagicF - tUnixTime));
            }
            if(tBMindF > 0)
            {
                MindFingerLocalPush((tBMindF - tUnixTime));
            }
            Singleton<GPGSMng>.GetInstance.GCMPush();
        }
        else
        {
            PlayerPrefs.SetInt("option_push", (int)PushOption.UnPush);
            uspr_optionPush_bg.spriteName = "main-copy_61";
            text_optionPush.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[274];
            LocalNotification.CancelNotification((int)PopUpTimerType.MagicFinger);
            LocalNotification.CancelNotification((int)PopUpTimerType.MindFinger);
            LocalNotification.CancelNotification((int)PopUpTimerType.MagicMindFinger);
            Prime31.GoogleCloudMessaging.cancelAll();
        }
        // A login request is sent after either branch.
        NetworkManager.Instance.LoginSender(NetworkManager.Instance.UserId());
    }

    // 옵션 상자 정보갱신 및 오픈
    public void OptionTapOpen()
    {
        // SetOption runs before any label is read, so the popup shows current option values.
        GameDatabase.GetInstance().gInfoValue.SetOption();

        StringBuilderRemove();
        if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0) // 사운드 옵션
        {
            text_optionSound.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[271];
        }
        else if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 1)
            text_optionSound.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[272];

        if (PlayerPrefs.GetInt("option_push") == 0) // push알림 옵션
        {
            text_optionPush.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[274];
            uspr_optionPush_bg.spriteName = "main-copy_61";
        }
        else if (PlayerPrefs.GetInt("option_push") == 1)
        {
            text_optionPush.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[273];
            uspr_optionPush_bg.spriteName = "main3_07";
        }
        if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkill == 1)
        {
            uspr_optionAutoSkill_bg.spriteName = "main3_07";
            text_optionAutoSkill.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[282];
        }
        else
        {
            uspr_optionAutoSkill_bg.spriteName = "main-copy_61";
            text_optionAutoSkill.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[283];
        }
        // Any stored value other than Off, including an unset key that reads as 0 unless 0 is Off,
        // shows the On state.
        if (PlayerPrefs.GetInt("optuon_autoskill_change") == (int)AutoSkillChangeOption.Off)
        {
            text_optionAutoSkillChange.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[285];
            uspr_optionAutoSkillChange_bg.spriteName = "main-copy_61";
        }
        else
        {
            text_optionAutoSkillChange.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[284];
            uspr_optionAutoSkillChange_bg.spriteName = "main3_07";
        }
        POPUP_OPEN(object_Option);
    }
    // 스프라이트 포지션처리
    Vector2 calcurateTargetPos(Vector2 mousePos)
    {
        Vector2 retV;
        // Maps screen pixels to UI coordinates centred on zero. With mScreenWidth 1080 and
        // mUIWidth 720, x 540 gives 0 and x 0 gives -360; Mathf.Lerp clamps, so touches outside
        // the screen stay at the edge.
        retV.x = Mathf.Lerp(-mUIWidth / 2f, mUIWidth / 2f, mousePos.x / mScreenWidth);
        retV.y = Mathf.Lerp(-mUIHeight / 2f, mUIHeight / 2f, mousePos.y / mScreenHeight);
        return retV;
    }
    // 타이머 리셋
    public void TimeRewardSetting(string type)
    {
        bool ABC = true;
        // Passing "reward" first saves the pending reward through PSD_Save, with the first two
        // arguments chosen by rewardType, before the next reward is rolled; any other type only
        // rolls and restarts.
        if (type == "reward")
        {
            bool AB = rewardType;
            if (AB == false)
            {
                GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 1, 0, 0, false, true);
            }
            else if (AB == ABC)
            {
                GameDatabase.GetInstance().gInfoValue.PSD_Save(1, 0, 0, 0, false, true);
            }
        }
        // Random.Range with ints excludes the upper bound, so values 0 to 49 out of 0 to 99 give
        // an even split between the two reward types.
        if (UnityEngine.Random.Range(0, 100) < 50)
        {
            sprite_timeReward.spriteName = "main-copy_06";
            rewardType = true;
        }
        else
        {
            sprite_timeReward.spriteName = "main-copy_39";
            rewardType = false;
        }
        sprite_timeReward.MakePixelPerfect();
        TimeRewardSet();
        // The collect button stays hidden until the new countdown ends.
        NGUITools.SetActive(object_getButton, false);
    }


    public void TimeRewardSet()
    {
        // The countdown length is parsed from object_reTime's name through returnIntCheckStr, so
        // renaming that object changes the timer.
        mTimeReward = int.Parse(GameDatabase.GetInstance().returnIntCheckStr(object_reTime.name));
        StartCoroutine(TimeRewardDelayTime(mTimeReward));
    }
    private IEnumerator TimeRewardDelayTime(int skTime)
    {
        yield return new WaitForSeconds(0.1f);
        // The label is updated before each one-second wait, so a 90-second timer first shows
        // "01:29" and the last shown value is "00:00".
        int numberOfStars = skTime;
        int i = 0;
        while (i < numberOfStars)
        {
            mTimeReward--;
            int rwd_minute = (mTimeReward % (60 * 60)) / 60;
            int rwd_second = mTimeReward % 60;

            label_timeReward.text = string.Format("{0:00}:{1:00}", rwd_minute, rwd_second);
            yield return new WaitForSeconds(1f);
            ++i;
        }

        mTimeReward = -1;
        if (mTimeReward <= 0)
        {
            // At the end the collect button is shown and the label cleared.
            NGUITools.SetActive(object_getButton, true);
            label_timeReward.text = string.Empty;
            yield return new WaitForSeconds(.5f);

            // 첫 보상강제 지급
            if (GameDatabase.GetInstance().gInfoValue.AngelFinger)
            {
                if (GameDatabase.GetInstance().gInfoValue.Option_Sound == (int)SoundOption.All)
                    SoundMgr.GetInstance.etc_effect[2].Play();
                timeAse.enabled = true;
                TimeRewardSetting("reward");
            }
        }

    }
    //-----------------------------------------------
    /// 검강화비용과 검강화 창 일치
    private void SwordReinfoceBgCheck()
    {
        BigInteger getTotal = GetAllMoney();

        int tsl = int.Parse(GameDatabase.GetInstance().DictionaryGetData(GameDatabase.UD, (int)UserDataIntValue.SwordLevel)); // 검강화
        // The sword button background shows whether the current upgrade price is affordable; a
        // boss fight always shows the unaffordable sprite.
        BigInteger swordPrice = GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(tsl);
        if (getTotal < swordPrice || mBossAttackStart)
        {
            ETC_SPRITE[(int)EtcSprite.SwordReinforceBg].spriteName = "main-copy2_05";

            // While the notice arrow is visible, dropping into the unaffordable state recomputes
            // the equipment notice, and EquipTapNotice then hides the arrow because of the sprite
            // set just above.
            if (ETC_SPRITE[(int)EtcSprite.LongSwordNotice].alpha != 0f)
            {
                EquipTapNotice();
            }

        }
        else if (getTotal >= swordPrice && !mBossAttackStart)
        {
            ETC_SPRITE[(int)EtcSprite.SwordReinforceBg].spriteName = "main-copy2_04";
        }
    }
    //-----------------------------------------------
    public bool EquipmentLevelUpNeed(string eqName) // 장비강화 검강화 버튼 옆 화살표 비활성
    {
        bool getB = false;
        switch (eqName)
        {
            case "hat":
            break;
            case "armor":
            break;
            case "gloves":
            break;
            case "shoes":
            break;

        }
        return getB;
    }
    public BigInteger RewardBonusGold()
    {
        // The bonus gold equals the price of the next sword upgrade at the current sword level.
        int tsl = int.Parse(GameDatabase.GetInstance().DictionaryGetData(GameDatabase.UD, (int)UserDataIntValue.SwordLevel));
        BigInteger swordPrice = GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(tsl);
        return swordPrice;
    }
    private IEnumerator ChrtMonsterTalk()
    {
        // Random.Range with ints excludes the upper bound, so a line is picked from index 1 to
        // Length - 1 and entry 0 is never shown.
        int lastCnt1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("chrt_talk").Length;
        label_SwordView[10].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("chrt_talk")[UnityEngine.Random.Range(1, lastCnt1)];
        ani_chrtTalk.Play("chrt_talk");
        // The bubble stays open 10 scaled seconds and closed 5, then the coroutine restarts itself
        // with a new random line.
        yield return new WaitForSeconds(10f);
        ani_chrtTalk.Play("chrt_talk_close");
        yield return new WaitForSeconds(5f);
        StartCoroutine(ChrtMonsterTalk());
    }
}
