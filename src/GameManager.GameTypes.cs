/*
 * Drives the main game loop's state changes for a Unity scene, mostly through the shared
 * GameManager fields and the GameDatabase, NetworkManager and EncryptedPlayerPrefs stores.
 * GameActionStart sets up a session, and timed callbacks scheduled with Invoke and InvokeRepeating
 * then keep it running. A per-tick refresh counts down buff, city, jewelry and day-dungeon timers.
 * Moving between the basic game and the boss dungeon is a chain of delayed calls that sets gType
 * to GamePause, then GameTypeChangeWait, then the destination type, so that other code can tell
 * when a map or monster swap is in progress. Popups are built from Resources prefabs on first use
 * and cached, and their child widgets are found by name.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using ScottGarland;

public partial class GameManager : MonoBehaviour
{
    void VideoRandomMindFinger()
    {
        // The stored value is written before MindFingerUseState refreshes the state and before the
        // popup is shown.
        EncryptedPlayerPrefs.SetInt("VideoFreeMindFinger", 300);
        MindFingerUseState();
        FingerInstPopUp("popup_video_free_mindfinger");
    }

    public void AngelFingerUserState()
    {
        // Slot 35 of userData0 equal to "1" turns the angel finger on without a timer. Otherwise a
        // positive buff_angel_time keeps it on and starts the VideoAngelFinger coroutine, and
        // anything else hides the button.
        if (GameDatabase.GetInstance().DictionaryGetData("userData0", 35) == "1")
        {
            GameDatabase.GetInstance().gInfoValue.AngelFinger = true;
            NGUITools.SetActive(object_mFinger_btn[2].gameObject, true);
        }
        else
        {
            if (EncryptedPlayerPrefs.GetInt("buff_angel_time") > 0)
            {
                GameDatabase.GetInstance().gInfoValue.AngelFinger = true;
                StartCoroutine(VideoAngelFinger());
                NGUITools.SetActive(object_mFinger_btn[2].gameObject, true);
            }
            else
            {
                GameDatabase.GetInstance().gInfoValue.AngelFinger = false;
                NGUITools.SetActive(object_mFinger_btn[2].gameObject, false);
            }
        }
    }

    public void FingerPerionUseState()
    {
    }

    public void WordMapOpen()
    {
        // The map popup is created and parented only once. Later calls just reopen the cached
        // instance.
        if (inst_word_map == null)
        {
            inst_word_map = Instantiate(GameDatabase.LoadResourcesPrefab("popup_word_map"));
            inst_word_map.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(inst_word_map);
        }
        POPUP_OPEN(inst_word_map);
    }

    /// <summary>
    /// 도시관련 
    /// 알림관련
    /// </summary>
    public void CityNotice()
    {
        // Any pending completion notices and the current alert state are cleared first, so that
        // only the timers computed below remain scheduled.
        CancelInvoke("CityFreeProdCompleteNotice");
        CancelInvoke("CityCreateCompleteNotice");
        CityNotiCancel();

        bool city1_abilityDestiny = false;
        if (CityAbility.getInstance().CityData != null)
        {
            JSONArray tempRowData = CityAbility.getInstance().CityData;
            // With zero rows the method returns here, so c1_abilityOfOff is not written. When
            // CityData is null, the block is skipped and the flag below is set.
            if (tempRowData.Length == 0) return;

            long createLastTime = 0;
            long freeLastTime = 0;

            long ServerTemp_time = NetworkManager.Instance.mSvTime;
            List<long> tempTimeListFree = new List<long>();
            List<long> tempTimeListCreate = new List<long>();

            for (int i = 0; i < tempRowData.Length; i++)
            {

                // Each row's c_time and c_build_time are absolute times compared against the
                // server time. A value of 0 or below means no free production or build is running.
                int tempCityNunber = int.Parse(tempRowData[i].Obj["c_city"].Str);
                long tempFreeTime = long.Parse(tempRowData[i].Obj["c_time"].Str);
                long tempCreateTime = long.Parse(tempRowData[i].Obj["c_build_time"].Str);

                if (tempCityNunber == 1) 
                {
                    city1_abilityDestiny = true;
                }

                if (tempFreeTime > 0)
                {
                    // Worked example: with a server time of 1000, a c_time of 1060 gives 60, and a
                    // c_time of 900 gives -100, which is raised to 1 so a finished timer still
                    // fires almost at once.
                    long tempFreeCompletTime = tempFreeTime - ServerTemp_time;
                    if (tempFreeCompletTime < 0)
                    {
                        tempFreeCompletTime = 1;
                    }
                    tempTimeListFree.Add(tempFreeCompletTime);
                }
                if (tempCreateTime > 0)
                {
                    long tempCreateCompletTime = tempCreateTime - ServerTemp_time;
                    if (tempCreateCompletTime < 0)
                    {
                        tempCreateCompletTime = 1;
                    }

                    tempTimeListCreate.Add(tempCreateCompletTime);
                }
            }

            if (tempTimeListFree.Count > 0)
            {
                // After sorting ascending, element 0 is the city that finishes soonest, so one
                // Invoke covers every city. Later completions rely on CityNotice being called
                // again.
                tempTimeListFree.Sort();
                freeLastTime = tempTimeListFree[0];
                Invoke("CityFreeProdCompleteNotice", (long)Time.timeScale * freeLastTime);
            }
            else
            {
                city_Time_Notice = false;
                
            }
            if (tempTimeListCreate.Count > 0)
            {
                tempTimeListCreate.Sort();
                createLastTime = tempTimeListCreate[0];

                Invoke("CityCreateCompleteNotice", (long)Time.timeScale * createLastTime);
            }
            else
            {
                city_bTime_Notice = false;
            }
        }
        // No row for city 1, including the case where CityData is null, stores 1 under
        // c1_abilityOfOff.
        if (!city1_abilityDestiny)
        {
            EncryptedPlayerPrefs.SetInt("c1_abilityOfOff", 1);
        }
    }

    void CityFreeProdCompleteNotice()
    {
        //알리미 시작
        etc_sprEffect[10].enabled = true;
        // city_Time_Notice and city_bTime_Notice are the flags that CityNotice and CityNotiCancel
        // reset.
        city_Time_Notice = true;
        
    }
    void CityCreateCompleteNotice()
    {
        //알리미 시작
        city_bTime_Notice = true;
    }
    //캔슬
    public void CityNotiCancel()
    {
        //알리미 캔슬
        etc_sprEffect[10].enabled = false;
        etc_sprEffect[11].enabled = false;
        city_Time_Notice = false;
        city_bTime_Notice = false;
    }
    #region 게임 기초 동작
    void GameActionStart()
    {
        // The player animation transform is reset to a fixed pose before anything else runs.
        animation_Player.transform.localPosition = new Vector3(-20.0f, -1.0f, 0.0f);
        animation_Player.transform.localEulerAngles = new Vector3(0.0f, 0.0f, -3.0f);
        animation_Player.transform.localScale = Vector3.one;

        // Purchased expansions stored in preferences are reapplied. The third is timed: a positive
        // remaining value reactivates it, and anything else ends it.
        if (EncryptedPlayerPrefs.GetInt("userData21_expend1") == 1)
        {
			InAppExpendActive (1, 1, 0);
        }

        if (EncryptedPlayerPrefs.GetInt("userData21_expend2") == 1)
        {
			InAppExpendActive (2, 1, 0);
        }

        if (EncryptedPlayerPrefs.GetInt("userData21_expend_value3_t") > 0)
        {
			InAppExpendActive (3, 1, 0);
        }
        else
        {
            InAppExpendActiveEnd(3);
        }

        int tempHighMeterMapNumber = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter(); 
        int tempHighMeter = NetworkManager.Instance.mi_meter;
        // The network copy of the high meter is only ever raised, never lowered, to the value
        // derived from the current map rotation, and the local copy is saved with it.
        if (tempHighMeter < tempHighMeterMapNumber)
        {
            NetworkManager.Instance.mi_meter = tempHighMeterMapNumber;
            PlayerPrefs.SetInt("myHighMeter", tempHighMeterMapNumber);
        }

        // Default values are applied before AbilitySetting so that the abilities are computed from
        // a reset baseline.
        aFamilyDatabase.DefaultValue();
        aFamilyDatabase.AbilitySetting();

        CityNotice();
        StartInfo();
        EquipTapNotice();
        StartCoroutine(OneScondCoin());
        StartCoroutine(EquipmentCompleateCheck());
        StartCoroutine(RandomTreasureBoxFild());
        StartCoroutine(ChrtMonsterTalk());
        MailNotic();
        CityAbility.getInstance().DataRefresh(9, -1);
        SwordJewelryMainIcon();
        DamageText("start");

        // The sword jewelry effect roots are added to obj_Optimization every time this method
        // runs.
        for (int i = 0; i < main_eff_sword_jry_root.Length; i++)
        {
            obj_Optimization.Add(main_eff_sword_jry_root[i]);
        }

        // An enemy_num of 20 selects button image type 1, and any other value selects type 0.
        if (now_MonsterObjMng.enemy_num == 20)
        {
            MainKangtaGrigiButtonImage(1); //기란좀비
        }
        else
        {
            MainKangtaGrigiButtonImage(0); // 강태공
        }

        for (int i = 0; i < skill_lac.Length; i++)
        {
            skill_lac[i].GetSkillLevelAtlas();
        }

        // SkillStart runs one scaled second later. It clears updateActionPause and starts the
        // repeating skill, quest and relic callbacks.
        Invoke("SkillStart", Time.timeScale * 1f);
        StartCoroutine(PetAttackTime());
        AutoAttackInvok();

        // Clicks are enabled only after all of the setup above.
        C_s = ClickState.ON;

        // InvokeRepeating adds a new repetition on every call and nothing here cancels
        // OneSecondCall, so GameActionStart is expected to run once per session.
        InvokeRepeating("OneSecondCall", Time.timeScale * 1f, Time.timeScale * 1f);
    }
    void OneSecondCall()
    {
        SwordDamageLabel();
    }
    public void AutoAttackInvok()
    {
        float tempAutoAttackTime = GameDatabase.GetInstance().gInfoValue.mAutoAttackSpd;
        // The old repetition is cancelled first, so this can be called again whenever
        // mAutoAttackSpd changes without stacking attack timers.
        CancelInvoke("AutoInvokAttack");
        InvokeRepeating("AutoInvokAttack", Time.timeScale * tempAutoAttackTime, Time.timeScale * tempAutoAttackTime);
    }
    void ServerRefreshTime()
    {
        // Each call takes one unit off every active countdown. The 24-hour video and the weekly
        // speed counters stop at 0 instead of going negative.
        if (NetworkManager.Instance.m_mounth_VideoItem)//비디오 24시간 패키지
        {
            if (NetworkManager.Instance.m_mounthVideo_LastDayTime > 0)
            {
                NetworkManager.Instance.m_mounthVideo_LastDayTime -= 1;
            }
        }

        if (NetworkManager.Instance.m_week_Speed20Item)
        {
            if (NetworkManager.Instance.m_weekSpeed20_LastDayTime > 0)
            {
                NetworkManager.Instance.m_weekSpeed20_LastDayTime -= 1;
            }
            tsBuff.WeekGameSpeed20TimeState();
        }
        else
        {
            // The video and diamond time-scale buffs only count down when the weekly speed item is
            // not active. Example: a stored 2 becomes 1, which schedules TimeScaleEnd one scaled
            // second later, and the UI is updated with the new value.
            int timeScaleVideo = EncryptedPlayerPrefs.GetInt("TIME_SCALE_VIDEO");
            if (timeScaleVideo > 0)
            {
                timeScaleVideo = timeScaleVideo - 1;
                EncryptedPlayerPrefs.SetInt("TIME_SCALE_VIDEO", timeScaleVideo);
                if (timeScaleVideo == 1)
                {
                    Invoke("TimeScaleEnd", Time.timeScale * 1f);
                }
                tsBuff.BuffTimeScaleVideoState(timeScaleVideo);
            }

            int timeScaleDia = EncryptedPlayerPrefs.GetInt("TIME_SCALE_DIA");
            if (timeScaleDia > 0)
            {
                timeScaleDia = timeScaleDia - 1;
                EncryptedPlayerPrefs.SetInt("TIME_SCALE_DIA", timeScaleDia);
                if (timeScaleDia == 1)
                {
                    Invoke("TimeScaleEnd", Time.timeScale * 1f);
                }
                tsBuff.BuffTimeScaleDiaState(timeScaleDia);
            }
        }
        //내정 관련
        if (CityMng != null && CityMng.gameObject.activeSelf)
        {
            // City slots are read from index 1 through 16, so city_state needs at least 17
            // entries. Only slots that are building or producing advance their timers.
            for (int i = 1; i <= 16; i++)
            {
                if (CityMng.city_state[i].createBool)
                {
                    CityMng.city_state[i].CreateTime();
                }

                if (CityMng.city_state[i].mFreeProduce)
                {
                    CityMng.city_state[i].FreeProdTime();
                }
            }
        }

        //장신구
        if (NetworkManager.Instance.m_JryRefreshTime > 0)
        {
            // The jewelry timer counts down to 0. At 0 it is set to -100 and the jewelry list is
            // refreshed.
            NetworkManager.Instance.m_JryRefreshTime--; 
        }
        else
        {
            NetworkManager.Instance.m_JryRefreshTime = -100;
            jryPurchaseInit.JewelryListRefresh();
        }

        // The day-dungeon countdown updates its label only while the dungeon tab is visible. When
        // the countdown is at or below 0, member data is requested again unless the value is the
        // -100 marker.
        if (NetworkManager.Instance.dayDungeonInTime > 0)
        {
            NetworkManager.Instance.dayDungeonInTime--;

            if (tap_dg_list.activeSelf == true)
            {
                day_DglevelInit.TimeLabel(NetworkManager.Instance.dayDungeonInTime);
            }
        }
        else
        {
            if (NetworkManager.Instance.dayDungeonInTime != -100)
            {
                NetworkManager.Instance.GetMemberData();
            }
        }

        // The day-dungeon indicator is toggled only when its state actually changes, which avoids
        // calling SetActive on every tick.
        if (NetworkManager.Instance.DayDgInCnt > 0)
        {
            if (!ETC_GAMEOBJECT[30].activeSelf)
            {
                NGUITools.SetActive(ETC_GAMEOBJECT[30], true);
            }
        }
        else
        {
            if (ETC_GAMEOBJECT[30].activeSelf)
            {
                NGUITools.SetActive(ETC_GAMEOBJECT[30], false);
            }
        }

        // While a boss attack is running, the background check is skipped and a fixed sprite is
        // forced instead. That sprite is assigned only if it differs.
        if (!mBossAttackStart)
        {
            SwordReinfoceBgCheck();
        }
        else
        {
            if (ETC_SPRITE[2].spriteName != "main-copy2_05")
            {
                ETC_SPRITE[2].spriteName = "main-copy2_05";
            }
        }
    }

    public void MailNotic()
    {
        // The badge is shown only for a non-empty mailbox, but the count label is always
        // rewritten, including with "0".
        int i = MailBoxList.getInstance().GetMailBoxList().Count;
        if (i > 0)
        {
            NGUITools.SetActive(ETC_GAMEOBJECT[28], true);
        }
        else
        {
            NGUITools.SetActive(ETC_GAMEOBJECT[28], false);
        }
        label_etc[6].text = i.ToString();
    }

    /// <summary>
    /// 몬스터 스테이지 초기셋팅
    /// </summary>
    void StartInfo()
    {
        // Slot 1 of userData1 is the stage area. The label shows "Lv", then the level from slot 13
        // of userData0, then the map name at index area + 1. Example: area 2 reads map_name[3].
        int nextStageNumber = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));

        StringBuilderRemove();
        label_SwordView[11].text = sb.Append("Lv").Append(GameDatabase.GetInstance().DictionaryGetData("userData0", 13)).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("map_name")[nextStageNumber + 1]).ToString();

        // The map is loaded and the monster lists are cleared before MonsterEnemyInit, so the new
        // enemies are not mixed with entries left from the previous run.
        StageMapLoad("basicgame");
        tempNowFourMonster.Clear();
        temp_monCnt.Clear();
        MonsterEnemyInit("basicgame");

        GameDatabase.GetInstance().gInfoValue.Equip();
        // Equipment is computed first by Equip, and then the four visible slots are dressed.
        pEquipment.SetEquipmentWear("hat");
        pEquipment.SetEquipmentWear("armor");
        pEquipment.SetEquipmentWear("gloves");
        pEquipment.SetEquipmentWear("shoes");

        AutoSkillBottomOnOffText();
        TapUnLockButton("start");
        ViewInfoRefresh();
    }
    /// <summary>     
    /// 기본 던전에서 보스 던전으로 돌아와서 변경해야할 정보 재설정
    /// </summary>
    public void OutBossDungeonInBasicGameMapMonsterSetting()
    {
        // The active monster reference is dropped and the game is paused while the transition
        // animation plays. GameTypeChangeBasic rebuilds the monsters half a scaled second later.
        now_MonsterObjMng = null;
        gType = GameType.GamePause;
        uProg_bdInReward.value = 0;
        NGUITools.SetActive(ETC_ANIMATION[0].gameObject, true);
        ETC_ANIMATION[0].Play("rebirth_screen");
        Invoke("GameTypeChangeBasic", Time.timeScale * 0.5f);

        NetworkManager.Instance.UserInfoSender();
    }
    void GameTypeChangeBasic()
    {
        // Holding gType at GameTypeChangeWait tells the rest of the game that the map and monsters
        // are being replaced.
        gType = GameType.GameTypeChangeWait;
        StageMapLoad("basicgame");
        tempNowFourMonster.Clear();
        temp_monCnt.Clear();
        // Every monster object from the dungeon is destroyed before its list entry is cleared, so
        // no orphaned GameObjects remain in the scene.
        for (int i = 0; i < now_MonsterObjList.Count; i++)
        {
            Destroy(now_MonsterObjList[i].gameObject);
        }
        now_MonsterObjList.Clear();
        MonsterEnemyInit("basicgame");

        // The button image goes back to type 0 only when Option_AutoSkillChange is 1.
        if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)
        {
            MainKangtaGrigiButtonImage(0);
        }

        NGUITools.SetActive(topBuff_parent, true);
        NGUITools.SetActive(uProg_bdInReward.gameObject, false);
        mBossUpdate = false;
        mBossAttackStart = false;
        NGUITools.SetActive(ETC_GAMEOBJECT[3], false);

        gType = GameType.GameTypeChangeWait;

        // The HP table name is built from the map rotation and the area. Example: rotation 2 and
        // area 3 give "hp_monster_2_3", and the row is picked by the stage from slot 2 of
        // userData1.
        int stageAreaState = GameDatabase.GetInstance().gInfoValue.MapRotateCount();
        int nowStageArea = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 1));
        int nowStage = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData1", 2));

        StringBuilderRemove();
        string monsterHpDataName = sb.Append("hp_monster_").Append(stageAreaState).Append("_").Append(nowStageArea).ToString();
        BigInteger mon_Hp = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(monsterHpDataName, nowStage);
        // now_MonsterObjMng was set to null before the transition, so it must be assigned again by
        // the calls above before the HP is written here.
        now_MonsterObjMng.enemy_hp = mon_Hp;
        now_MonsterObjMng.defalt_hp = mon_Hp;
        SetMonsterHp(now_MonsterObjMng.enemy_hp, now_MonsterObjMng.defalt_hp);
        SetMonsterName();
        ViewInfoRefresh();

        // The state becomes BasicGame one scaled second later, which finishes the GamePause,
        // GameTypeChangeWait, BasicGame sequence.
        Invoke("GameTypeTagBasic", Time.timeScale * 1f);
    }
    void GameTypeTagBasic()
    {
        gType = GameType.BasicGame;
    }
	#endregion

	#region 보스 던전 입장
	public void DungeonInKeyCheckPopUp()
    {
        // The entry popup can only open from the basic game. In any other state the call does
        // nothing.
        if (gType == GameType.BasicGame)
        {
            // On first use, the prefab is created and its child widgets are cached by exact object
            // name. If a name is missing, the matching field stays unset.
            if (bd_inKeyCheckpopup == null)
            {
                GameObject inst_BossDungeonIn = Instantiate(GameDatabase.LoadResourcesPrefab("popup_BossDungeonIn"));
                inst_BossDungeonIn.transform.parent = swordUIBoxPopUpParent.transform;
                PrefabCreatePRSDefalt(inst_BossDungeonIn);
                bd_inKeyCheckpopup = inst_BossDungeonIn;

                Transform[] allChildren = inst_BossDungeonIn.GetComponentsInChildren<Transform>();
                foreach (Transform child in allChildren)
                {
                    if (child.name == "Label_cnt")
                    {
                        bd_inKeyCnt = child.GetComponent<UILabel>();
                    }
                    if (child.name == "Button-ok")
                    {
                        bd_inKey_btn[0] = child.GetComponent<ButtonMng>();
                    }
                    if (child.name == "Button-close")
                    {
                        bd_inKey_btn[1] = child.GetComponent<ButtonMng>();
                    }
                    if (child.name == "Sprite_key_icon")
                    {
                        bd_inkeyIcon = child.GetComponent<UISprite>();
                    }
                    if (child.name == "Label_notic")
                    {
                        bd_inKeyNotic = child.GetComponent<UILabel>();
                    }
                    if (child.name == "Label_inBtnText")
                    {
                        bd_inBtnText = child.GetComponent<UILabel>();
                    }
                }
            }
            //입장에 필요한 열쇠의 갯수와 보유량
            int inKeyCount = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(0);
            // Total keys are the inventory key (consumable 0) plus the event keys in slot 37 of
            // userData0. The green icon means there are no event keys.
            int eventInKeyCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 37));
            
            int totalInkeyCount = inKeyCount + eventInKeyCount;

            if (eventInKeyCount <= 0)
            {
                bd_inkeyIcon.spriteName = "mail_reward_bdkey_green";
            }
            else
            {
                bd_inkeyIcon.spriteName = "mail_reward_bdkey";
            }

            // With no keys at all, the icon is forced to the non-green sprite and greyed out, and
            // the OK button's tag is set to None so pressing it does not enter the dungeon.
            if (totalInkeyCount <= 0)
            {   //입장 불가능
                bd_inkeyIcon.spriteName = "mail_reward_bdkey";
                bd_inKey_btn[0].bt = ButtonTag.None;
                bd_inkeyIcon.color = Color.gray;
                bd_inBtnText.color = Color.gray;
                bd_inKeyNotic.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[336];
                totalInkeyCount = 0;
            }
            else
            {   //입장 가능
                bd_inKey_btn[0].bt = ButtonTag.BossDungeonIn;
                bd_inkeyIcon.color = Color.white;
                bd_inBtnText.color = Color.white;
                bd_inKeyNotic.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[337];
            }
            StringBuilderRemove();
            StringBuilderRemove();
            // The count label shows the two sources separately rather than the total. Example: 2
            // inventory keys and 1 event key display "(2/1)".
            bd_inKeyCnt.text = sb.Append("(").Append(inKeyCount).Append("/").Append(eventInKeyCount).Append(")").ToString();

            POPUP_OPEN(bd_inKeyCheckpopup);
        }
    }
    public void OutBasicGameInBossDungeonMapMonsterSetting()
    {
        // The reward popup is built and cached once, and it starts hidden. Its labels are found by
        // child name, just like the entry popup's.
        if (bd_reward_popup == null)
        {
            GameObject inst_BossDbReward = Instantiate(GameDatabase.LoadResourcesPrefab("popup_BossDungeonReward"));
            inst_BossDbReward.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(inst_BossDbReward);
            bd_reward_popup = inst_BossDbReward;

            Transform[] allChildren = inst_BossDbReward.GetComponentsInChildren<Transform>();
            foreach (Transform child in allChildren)
            {
                if (child.name == "Label_deco_getCnt") { bd_reward_deco[0] = child.GetComponent<UILabel>(); }
                if (child.name == "Label_deco_kipCnt") { bd_reward_deco[1] = child.GetComponent<UILabel>(); }
                if (child.name == "Label_rel_getCnt") { bd_reward_rel[0] = child.GetComponent<UILabel>(); }
                if (child.name == "Label_rel_kipCnt") { bd_reward_rel[1] = child.GetComponent<UILabel>(); }
                if (child.name == "Button-close") { bd_reward_close = child.gameObject; }
            }
            NGUITools.SetActive(bd_reward_popup, false);
        }

        // Keys are checked again here rather than trusting the entry popup. If there are none, the
        // count shows "x0", ETC_GAMEOBJECT[12] is hidden, and nothing is consumed.
        int inKeyCount = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(0);
        int eventInKeyCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 37));

        int totalInkeyCount = inKeyCount + eventInKeyCount;

        if (totalInkeyCount <= 0)
        {   //입장 불가능
            totalInkeyCount = 0;
            label_SwordView[15].text = "x0";
            NGUITools.SetActive(ETC_GAMEOBJECT[12], false);
            return;
        }
        else
        {   //입장 가능
            NGUITools.SetActive(ETC_GAMEOBJECT[12], true);
        }

        //보스던전 입장 팝업 종료
        POPUP_CLOSE(bd_inKeyCheckpopup, 0);

        // Event keys are used before inventory keys. Example: with 1 event key and 3 inventory
        // keys, the event count drops to 0 and the inventory stays at 3.
        if (eventInKeyCount > 0)
        {
            GameDatabase.GetInstance().DictionarySetData("userData0", 37, (eventInKeyCount - 1).ToString());
        }
        else
        {
            GameDatabase.GetInstance().gInfoValue.CounsumeItemMinus(0);
        }

        // The key change is sent to the server before the scene transition begins.
        NetworkManager.Instance.UserInfoSender();

        //기본 몬스터 데이터 삭제
        gType = GameType.GamePause;
        uProg_bdInReward.value = 0;
        NGUITools.SetActive(ETC_ANIMATION[0].gameObject, true);
        NGUITools.SetActive(object_boss_direct, false); // 보스 다이렉팅
        ETC_ANIMATION[0].Play("rebirth_screen");
        // The dungeon is built 1.5 scaled seconds later, after the transition animation has
        // started.
        Invoke("GameTypeChangeDungeon", Time.timeScale * 1.5f);

        GameDatabase.GetInstance().AnalyticsCustomEvent("BossDungeonIn");
    }
    void GameTypeChangeDungeon()
    {

        gType = GameType.GameTypeChangeWait;
        StageMapLoad("bossdungeon");
        tempNowFourMonster.Clear();
        temp_monCnt.Clear();
        // This mirrors GameTypeChangeBasic using the bossdungeon data. The top buffs are hidden
        // and the reward progress bar is shown.
        MonsterEnemyInit("bossdungeon");

        if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)
        {
            MainKangtaGrigiButtonImage(1);
        }

        NGUITools.SetActive(topBuff_parent, false);
        NGUITools.SetActive(uProg_bdInReward.gameObject, true);
        mBossUpdate = false;
        label_etc[8].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[129];
        
        NGUITools.SetActive(ETC_GAMEOBJECT[3], true);
        int bossDBTime = bd_time;

        // bd_time is shown as minutes and seconds, and whole hours are dropped. Example: 125 gives
        // min (125 % 3600) / 60 = 2 and sec 5, which displays "02:05".
        int bossDBTimeMin = (bossDBTime % 3600) / 60;
        int bossDBTimeSec = bossDBTime % 60;
        label_BossTreasureTime.text = string.Format("{0:00}:{1:00}", bossDBTimeMin, bossDBTimeSec);
        prog_BossTreasureHp.value = 1f;

        Invoke("GameTypeTagBossDungeon", Time.timeScale * 1f);
    }
    void GameTypeTagBossDungeon()
    {
        SetMonsterName();
        // The countdown state is reset from bd_time before gType becomes BossDungeon and the timed
        // coroutine starts.
        bdTimeState = bd_time;

        gType = GameType.BossDungeon;
        //보스 몬스터 등장연출
        StartCoroutine(BossDungeonTimeAttack());
    }

	#endregion

	void SkillStart()
    {
        updateActionPause = false;
        // Both skill slots are polled every 0.15 scaled seconds, quests every second and relics
        // every 0.25 seconds. Calling this again would add a second set of repetitions.
        InvokeRepeating("SkillOneAutoAction", Time.timeScale * 0.15f, Time.timeScale * 0.15f);
        InvokeRepeating("SkillTwooAutoAction", Time.timeScale * 0.15f, Time.timeScale * 0.15f);
        InvokeRepeating("QuestCheck", Time.timeScale * 1f, Time.timeScale * 1f);
        InvokeRepeating("RelicsSkillActive", Time.timeScale * 0.25f, Time.timeScale * 0.25f);
    }

	#region 무기와 장신구 강화 아이콘
	public void AttackItemMainIcon()
    {
        // Slots 5 and 7 of userData4 hold the refining counts for the two attack buttons. Inside
        // the day dungeon, the grade comes from slot 7 of userData16 instead of slot 0 of
        // userData0.
        int refiningCnt_one = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 5));
        int refiningCnt_two = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 7));
        int grade = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        if (gType == GameType.DayDungeon)
        {
            grade = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
        }
        // The x2 button needs a grade of 25 or more, and a refining count of 100 or more switches
        // it to the evolved icon. Example: refining 120 with grade 30 shows mIcon_x4_evo.
        if (refiningCnt_one < 100)
        {
            if (grade < 25)
            {
                attackx2.spriteName = "No";
                attackx2_name.text = string.Empty;
            }
            else
            {
                attackx2.spriteName = "mIcon_x2_def";
                attackx2_name.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[260];
            }
        }
        else if (refiningCnt_one >= 100)
        {
            if (grade < 25)
            {
                attackx2.spriteName = "No";
                attackx2_name.text = string.Empty;
            }
            else
            {
                attackx2.spriteName = "mIcon_x4_evo";
                attackx2_name.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[261];
            }
        }
        // The x5 button works the same way but needs a grade of 80 or more.
        if (refiningCnt_two < 100)
        {
            if (grade < 80)
            {
                attackx5.spriteName = "No";
                attackx5_name.text = string.Empty;
            }
            else
            {
                attackx5.spriteName = "mIcon_x5_def";
                attackx5_name.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[262];
            }
        }
        else if (refiningCnt_two >= 100)
        {
            if (grade < 80)
            {
                attackx5.spriteName = "No";
                attackx5_name.text = string.Empty;
            }
            else
            {
                attackx5.spriteName = "mIcon_x10_evo";
                attackx5_name.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[263];
            }
        }

        // The sprites are resized to their native pixel size because the icon variants may differ
        // in size.
        attackx2.MakePixelPerfect();
        attackx5.MakePixelPerfect();
    }
	#endregion

	#region 강태공과 기란좀비 버튼 이미지
	public void MainKangtaGrigiButtonImage(int mon_type)
    {
        int grade = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        if (gType == GameType.DayDungeon)
        {
            grade = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
        }

        // SkillData is run before the slots are rewritten.
        GameDatabase.GetInstance().gInfoValue.SkillData();

        // Slots 29 and 30 of userData0 are changed only when already above 0. Type 0 sets them to
        // "2" and type 1 sets them to "1", so a slot at 0 stays 0. Type 2 changes nothing.
        if (mon_type == 0) // 강태공
        {
            if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29)) > 0)
            {
                GameDatabase.GetInstance().DictionarySetData("userData0", 29, "2");
            }

            if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 30)) > 0)
            {
                GameDatabase.GetInstance().DictionarySetData("userData0", 30, "2");
            }
        }
        else if (mon_type == 1) // 기란좀비
        {
            if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29)) > 0)
            {
                GameDatabase.GetInstance().DictionarySetData("userData0", 29, "1");
            }

            if (int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 30)) > 0)
            {
                GameDatabase.GetInstance().DictionarySetData("userData0", 30, "1");
            }
        }
        else if (mon_type == 2) // 기간제
        {

        }
        int usedKangta = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29));
        int usedGrigi = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 30));

        // The first button is updated only at grade 10 or above, and the second only at 55 or
        // above. Example: type 1 at grade 60 with slot 29 at "2" changes it to "1", and the first
        // button shows kangta_1.
        if (grade >= 10)
        {
            switch (usedKangta)
            {
                case 0:
                    mSkillBtn_Kg_Name[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[254];
                    MskillBtn_KG_imange[0].spriteName = "main-copy_35";
                    break;
                case 1:
                    mSkillBtn_Kg_Name[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[255];
                    MskillBtn_KG_imange[0].spriteName = "kangta_1";
                    break;
                case 2:
                    mSkillBtn_Kg_Name[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[256];
                    MskillBtn_KG_imange[0].spriteName = "kangta_2";
                    break;
            }
            MskillBtn_KG_imange[0].MakePixelPerfect();
        }
        if (grade >= 55)
        {
            switch (usedGrigi)
            {
                case 0:
                    mSkillBtn_Kg_Name[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[257];
                    MskillBtn_KG_imange[1].spriteName = "main-copy_38";
                    break;
                case 1:
                    mSkillBtn_Kg_Name[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[258];
                    MskillBtn_KG_imange[1].spriteName = "girgi_1";
                    break;
                case 2:
                    mSkillBtn_Kg_Name[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[259];
                    MskillBtn_KG_imange[1].spriteName = "girgi_2";
                    break;
            }
            MskillBtn_KG_imange[1].MakePixelPerfect();
        }
    }
	#endregion

	#region 네이버 카페 딥링크 SDK 16 버전 이상일때만 작동함
	public void NaverCafeSdkHome()
    {
        // The GLink home call runs only on API level 16 or above. Lower levels do nothing.
        if (GetSDKLevel() >= 16)
        {
            GLink.sharedInstance().executeHome();
        }
    }
	#endregion

	#region 패밀리 도움말
	public void FamilyHelpNotic()
    {
        // Unlike the other popups, this one is not cached. Each call creates a new instance.
        GameObject go = Instantiate(GameDatabase.LoadResourcesPrefab("popup_aFamily_help_notice"));
        go.transform.parent = swordUIBoxPopUpParent;
        PrefabCreatePRSDefalt(go);
        POPUP_OPEN(go);
    }
	#endregion

    public int GetSDKLevel()
    {
        // SDK_INT is read through JNI from android.os.Build$VERSION. This only works when running
        // on Android.
        System.IntPtr clsVersion = AndroidJNI.FindClass("android.os.Build$VERSION");
        System.IntPtr fieldSdkInt = AndroidJNI.GetStaticFieldID(clsVersion, "SDK_INT", "I");
        int apiLevel = AndroidJNI.GetStaticIntField(clsVersion, fieldSdkInt);
        return apiLevel;
    }
}
