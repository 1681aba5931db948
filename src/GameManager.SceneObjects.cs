/*
 * Builds the game screen's UI and effect objects at runtime. It resolves a set of scene anchors by
 * name, instantiates each popup, tab and effect prefab, and parents it under one of those anchors.
 * It then walks each new hierarchy and caches child components into GameManager fields by matching
 * node names. Most created objects are deactivated as soon as their references are taken, so other
 * parts of the partial class can show them later through the cached fields. Effect roots also go
 * into the shared obj_Optimization list, and pools of pocket and monster-death objects are filled;
 * the anchor lookups come first because every later prefab is parented to one of those transforms.
 */
using UnityEngine;
using System;

public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// Runs top to bottom with no early exit. Any GameObject.Find miss, or a missing child name
    /// whose field is dereferenced later, throws NullReferenceException and stops the rest of the
    /// setup. Several lists (obj_Optimization, create_defalt_pocket, create_boss_pocket,
    /// pocketdefalt_List, pocketboss_List, pocketAttackSpr, pocketAttackThrow) are only appended
    /// to, and some are then indexed by a local counter, so those are expected to be empty on
    /// entry.
    /// </summary>
    private void InstantiateObjectCreate()
    {
        // ETC_GAMEOBJECT is read at fixed positions here and further down (12, 14, 15, 16, 19,
        // 23), so it must hold at least 24 entries or these reads throw IndexOutOfRangeException.
        obj_Optimization.Add(ETC_GAMEOBJECT[16]);
        obj_Optimization.Add(ETC_GAMEOBJECT[19]);

        // swordCenterUIAllPnt later becomes the parent of the center sword effect. It is switched
        // on here only when its own activeSelf flag is off, while ETC_GAMEOBJECT[23] is switched
        // on unconditionally.
        swordCenterUIAllPnt = ETC_GAMEOBJECT[12].transform;
        NGUITools.SetActive(ETC_GAMEOBJECT[23], true);
        if (!swordCenterUIAllPnt.gameObject.activeSelf)
        {
            NGUITools.SetActive(swordCenterUIAllPnt.gameObject, true);
        }

        // GameObject.Find returns only active objects, so each named anchor must exist and be
        // active in the scene at this point. A miss returns null, and the .transform access then
        // throws.
        gameParent = GameObject.Find("GameViewMapParent").transform;
        gameMosterParent = GameObject.Find("GameMonsterParent").transform;

        // These anchors decide where later prefabs land: swordUiBoxPnt takes the tab lists,
        // swordUIBoxPopUpParent the popups, gamebox the field objects and gameMosterParent the
        // monster kill drops.
        swordUiBoxPnt = GameObject.Find("Sword-box").transform;
        viewBgPnt = GameObject.Find("VIEW_BG").transform;
        gameView_parent = GameObject.Find("GameView").transform;
        gamebox = GameObject.Find("game-box").transform;

        pocketParent = GameObject.Find("pockball_monsterlist").transform;
        pocketMosRateTarget = GameObject.Find("pockballrotetarget").transform;

        swordUIBoxPopUpParent = GameObject.Find("popup_parent").transform;

        // The same pattern repeats for almost every prefab below. Each one is instantiated,
        // parented, passed to PrefabCreatePRSDefalt only after the parent is set, and then
        // searched by node name. The parameterless GetComponentsInChildren includes the root and
        // skips inactive children, so every wanted node must be active in the prefab.
        GameObject QuestTap = Instantiate(GameDatabase.LoadResourcesPrefab("tap_quest_list")) as GameObject;
        QuestTap.transform.parent = swordUiBoxPnt.transform;
        PrefabCreatePRSDefalt(QuestTap);
        popup_quest = QuestTap;

        // tempts holds QuestTap itself plus every active descendant, in depth-first hierarchy
        // order.
        Transform[] tempts = QuestTap.GetComponentsInChildren<Transform>();
        foreach (Transform tex in tempts)
        {
            if (tex.name == "ScrollView-Panel_quest")
            {
                popup_questInit = tex.GetComponent<QuestInit>();
            }
            if (tex.name == "ScrollView-Panel_day_quest")
                popup_day_questInit = tex.GetComponent<DayQuestInit>();
        }
        // Both init fields are dereferenced here, so the prefab must contain both named panels. A
        // child's active state survives its parent being hidden, so when popup_quest is shown
        // later the regular quest panel is visible and the daily panel is not.
        NGUITools.SetActive(popup_questInit.gameObject, true);
        NGUITools.SetActive(popup_day_questInit.gameObject, false);

        NGUITools.SetActive(popup_quest, false);

        GameObject MonsterKillReward = Instantiate(GameDatabase.LoadResourcesPrefab("object_MonsterKill_PotionStonDrop")) as GameObject;
        MonsterKillReward.transform.parent = gameMosterParent.transform;
        PrefabCreatePRSDefalt(MonsterKillReward);
        // temptcnt is the next expected suffix; a child matches only when its name is exactly
        // mKill_ps_drop_ plus the current count. With children ordered _0, _1, _2, all three
        // match. If _1 came before _0 in hierarchy order, _1 would be passed over, because the
        // count only advances after a match.
        int temptcnt = 0;
        Transform[] mkPrs = MonsterKillReward.GetComponentsInChildren<Transform>();
        foreach (Transform pnt in mkPrs)
        {
            StringBuilderRemove();
            // sb is appended to on every pass, so this comparison relies on StringBuilderRemove
            // running first each time.
            if (pnt.name == sb.Append("mKill_ps_drop_").Append(temptcnt).ToString())
            {
                // Each match overwrites obj_mkill_ps, so the field ends up holding the last
                // numbered drop that matched. Every matched drop is hidden.
                this.obj_mkill_ps = pnt.GetComponent<MonsterKillDropPotionSton>();
                NGUITools.SetActive(pnt.gameObject, false);
                temptcnt++;
            }
        }

        // The quit popup keeps its reference in popupAppEscap and starts hidden under the popup
        // parent.
        GameObject popupAppEscape = Instantiate(GameDatabase.LoadResourcesPrefab("popup_appQuit")) as GameObject;
        this.popupAppEscap = popupAppEscape;
        this.popupAppEscap.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(popupAppEscap);
        NGUITools.SetActive(popupAppEscap, false);

        GameObject MakingTap = Instantiate(GameDatabase.LoadResourcesPrefab("tap_making_list")) as GameObject;
        MakingTap.transform.parent = swordUiBoxPnt.transform;
        PrefabCreatePRSDefalt(MakingTap);
        // making_popup is read from the tab root, and its m_init field is filled from a child
        // during the scan that follows.
        making_popup = MakingTap.GetComponent<MakingPopUp>();

         Transform[] make_trans = MakingTap.GetComponentsInChildren<Transform>();
         GameObject make_high_eff = null;
        foreach (Transform pnt in make_trans)
        {
            if (pnt.name == "ScrollView-Making")
            {
                making_popup.m_init = pnt.GetComponent<MakingInit>();
                // m_init is dereferenced as soon as it is assigned, so the ScrollView-Making node
                // must carry MakingInit.
                making_popup.m_init.making_sm.idx = -1;
            }
            if (pnt.name == "effect_explosion")
                obj_Optimization.Add(pnt.gameObject);
            // make_high_eff stays null if no node of this name exists; it is used only by the
            // deactivation after the loop.
            if (pnt.name == "making_high_ston_result")
                make_high_eff = pnt.gameObject;
        }
        making_list = MakingTap;

		NGUITools.SetActive (make_high_eff, false);
        NGUITools.SetActive(making_list, false);

        GameObject FingerPrefab = Instantiate(GameDatabase.LoadResourcesPrefab("object_Button_MagicFinger")) as GameObject;
        fingerMV = FingerPrefab.GetComponent<FingerMainViewSort>();
        // The finger button prefab is parented one level above swordUiBoxPnt rather than to the
        // tab anchor itself.
        FingerPrefab.transform.parent = swordUiBoxPnt.parent.transform;
        PrefabCreatePRSDefalt(FingerPrefab);
        
        // Fills fixed slots: buttons 0 to 2, effects 0 and 1, sprites 0 and 1, the expend_3 object
        // and two labels. Names are matched exactly, so a renamed child leaves its slot at
        // whatever value it held before.
        Transform[] tempts2 = FingerPrefab.GetComponentsInChildren<Transform>();
        foreach (Transform temp in tempts2)
        {
            if(temp.name == "magicFinger_magic_touch")
                object_mFinger_btn[0] = temp.gameObject;
            if(temp.name == "magicFinger_auto_touch_ef1")
                object_mFinger_eff[0] = temp.gameObject;
            if (temp.name == "magicFinger_mind_push")
                object_mFinger_btn[1] = temp.gameObject;
            if (temp.name == "magicFinger_auto_touch_ef2")
                object_mFinger_eff[1] = temp.gameObject;
            if (temp.name == "magicFinger_angel_finger")
                object_mFinger_btn[2] = temp.gameObject;
            if(temp.name == "object_expend_3")
                object_expend_mainActive[3] = temp.gameObject;
            if(temp.name == "Label_expend3_time")
                label_main_expend3 = temp.GetComponent<UILabel>();
            if(temp.name == "Label_af_delaytime")
                label_angelfinger = temp.GetComponent<UILabel>();
            if(temp.name == "Sprite1")
                object_mFinger_spr[0] = temp.GetComponent<UISprite>();
            if (temp.name == "Sprite2")
                object_mFinger_spr[1] = temp.GetComponent<UISprite>();
        }
        // Only slots 0 and 1 are hidden; object_mFinger_btn[2] keeps the active state it has in
        // the prefab.
        for(int i=0; i<2; i++)
        {
            NGUITools.SetActive(object_mFinger_btn[i], false);
            NGUITools.SetActive(object_mFinger_eff[i], false);
        }
        // object_expend_mainActive[3] is added to the sorter's FingerList before it is hidden, so
        // it must have been found above or this line throws.
        fingerMV.FingerList.Add(object_expend_mainActive[3].transform);
        NGUITools.SetActive(object_expend_mainActive[3], false);

        GameObject AFamilyPrefab = Instantiate(GameDatabase.LoadResourcesPrefab("object_aFamily")) as GameObject;
        AFamilyPrefab.transform.parent = gamebox.transform;
        // The aFamily prefab sits in gamebox with the other field objects. SettingFamilyDamage on
        // gInfoValue runs once the family manager has been cached.
        PrefabCreatePRSDefalt(AFamilyPrefab);

        aFmy_chrt_mng = AFamilyPrefab.GetComponent<aFamilyCharacterMng>();
        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();

        GameObject PopUpTalkPrefab = Instantiate(GameDatabase.LoadResourcesPrefab("tap_option_talklist")) as GameObject;
        PopUpTalkPrefab.transform.parent = swordUiBoxPnt.transform;
        PrefabCreatePRSDefalt(PopUpTalkPrefab);
        object_PopUpTalk = PopUpTalkPrefab;
        NGUITools.SetActive(object_PopUpTalk, false);

        // The synopsis popup is created only when sinopState is true. It is left visible,
        // Tutorial() runs immediately, and no field keeps a reference to it.
        if(GameDatabase.GetInstance().gInfoValue.sinopState == true)
        {
            GameObject TutorialPrefab = Instantiate(GameDatabase.LoadResourcesPrefab("popup_synopsis")) as GameObject;
            TutorialPrefab.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(TutorialPrefab);
            NGUITools.SetActive(TutorialPrefab, true);
            Tutorial();
        }

        GameObject illsutTap = Instantiate(GameDatabase.LoadResourcesPrefab("popup_illustration_GetTap")) as GameObject;
        illsutTap.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(illsutTap);
        // illsu_tap, random_treasure_sc and optionTap below are read from each prefab root, so
        // those roots must carry IllustrationOpen, TreasureRandom and OptionTap.
        this.illsu_tap = illsutTap.GetComponent<IllustrationOpen>();
        NGUITools.SetActive(illsutTap, false);

        GameObject random_treasure_prefab = GameObject.Instantiate(GameDatabase.LoadResourcesPrefab("object_RandomTreasureField")) as GameObject;
        random_treasure_prefab.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(random_treasure_prefab);
        this.random_treasure_sc = random_treasure_prefab.GetComponent<TreasureRandom>();
        this.random_treasure = random_treasure_prefab;
        NGUITools.SetActive(random_treasure_prefab, false);

        GameObject option_main = Instantiate(GameDatabase.LoadResourcesPrefab("popup_option")) as GameObject;
        option_main.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(option_main);
        this.object_Option = option_main;
        optionTap = option_main.GetComponent<OptionTap>();

        // Besides caching the option labels and sprites, the scan writes the login nickname and
        // the network user id into two labels. These show the values current when the popup is
        // created.
        Transform[] option_main_trans = option_main.GetComponentsInChildren<Transform>();
        foreach (Transform pnt in option_main_trans)
        {
            if (pnt.name == "text_optionSound")
                this.text_optionSound = pnt.GetComponent<UILabel>();
            if (pnt.name == "uspr_optionSound_bg")
                this.uspr_optionSound_bg = pnt.GetComponent<UISprite>();
            if (pnt.name == "text_optionPush")
                this.text_optionPush = pnt.GetComponent<UILabel>();
            if (pnt.name == "uspr_optionPush_bg")
                this.uspr_optionPush_bg = pnt.GetComponent<UISprite>();
            if (pnt.name == "text_optionAutoSkill")
                this.text_optionAutoSkill = pnt.GetComponent<UILabel>();
            if (pnt.name == "uspr_optionAutoSkill_bg")
                this.uspr_optionAutoSkill_bg = pnt.GetComponent<UISprite>();
            if (pnt.name == "text_optionAutoSkillChange")
                this.text_optionAutoSkillChange = pnt.GetComponent<UILabel>();
            if (pnt.name == "uspr_bg_option_AutoSkillChange")
                this.uspr_optionAutoSkillChange_bg = pnt.GetComponent<UISprite>();
            if (pnt.name == "Label_userNickName")
                pnt.GetComponent<UILabel>().text = LoginData.getInstance().mNickname;
            if (pnt.name == "Label_userGoogleId")
                pnt.GetComponent<UILabel>().text = NetworkManager.Instance.UserId();
            if (pnt.name == "Button-FriendUrl_Share")
                this.fu_share = pnt.GetComponent<FriendUrlShare>();
        }

        NGUITools.SetActive(object_Option, false);

        GameObject time_reward = Instantiate(GameDatabase.LoadResourcesPrefab("object_TimeReward")) as GameObject;
        // Like the finger buttons, the time reward object is parented one level above
        // swordUiBoxPnt.
        time_reward.transform.parent = swordUiBoxPnt.parent.transform;
        PrefabCreatePRSDefalt(time_reward);
        Transform[] time_reward_trans = time_reward.GetComponentsInChildren<Transform>();
        foreach (Transform pnt in time_reward_trans)
        {
            if (pnt.name == "Label_time_reward")
                this.label_timeReward = pnt.GetComponent<UILabel>();
            if (pnt.name == "Sprite_time_reward")
                this.sprite_timeReward = pnt.GetComponent<UISprite>();
            if (pnt.name == "popup_timeclear_reward")
            {
                // The claim button object is cached and starts hidden.
                this.object_getButton = pnt.gameObject;
                NGUITools.SetActive(object_getButton, false);
            }
            if (pnt.name == "retime_300")
            {
                this.object_reTime = pnt.gameObject;
                // mTimeReward is int.Parse of whatever returnIntCheckStr returns for this node's
                // name. int.Parse throws FormatException if that text is not a whole number, and
                // OverflowException if it is outside the int range.
                mTimeReward = int.Parse(GameDatabase.GetInstance().returnIntCheckStr(pnt.name));
            }
            if (pnt.name == "TweenAlpha_sword_attack(angelFinger)")
                this.timeAse = pnt.GetComponent<AttackSpriteEffect>();
        }

        GameObject equipTapPrefab = Instantiate(GameDatabase.LoadResourcesPrefab("tap_equipment_list")) as GameObject;
        equipTapPrefab.transform.parent = swordUiBoxPnt.transform;
        PrefabCreatePRSDefalt(equipTapPrefab);
        // The equipment tab keeps its root in equipTapObject. It caches five sub-panels, each as
        // both a UIPanel and its own init script taken from the same node.
        equipTapObject = equipTapPrefab;

        Transform[] etmp = equipTapPrefab.GetComponentsInChildren<Transform>();
        foreach (Transform pnt in etmp)
        {
            if (pnt.name == "ScrollView-equip-Panel_equip")
            {
                uipanel_equipTap_equip = pnt.GetComponent<UIPanel>();
                // Each panel's alpha is set to 1 as soon as it is found. All five panel fields are
                // dereferenced right after the loop, so a missing panel throws there.
                uipanel_equipTap_equip.alpha = 1.0f;
                equipInit_equip = pnt.GetComponent<EquipmentInit>();
            }
            if (pnt.name == "ScrollView-equip-Panel_skill")
            {
                uipanel_equipTap_skill = pnt.GetComponent<UIPanel>();
                uipanel_equipTap_skill.alpha = 1.0f;
                equipInit_skill = pnt.GetComponent<EquipmentTapSkillInit>();
            }
            if (pnt.name == "ScrollView-equip-Panel_afamily")
            {
                uipanel_equipTap_family = pnt.GetComponent<UIPanel>();
                uipanel_equipTap_family.alpha = 1.0f;
                equipInit_family = pnt.GetComponent<EquipmentTap_aFamilyInit>();
            }
            if (pnt.name == "ScrollView-equip-Panel_ever")
            {
                uipanel_equipTap_everlasting = pnt.GetComponent<UIPanel>();
                uipanel_equipTap_everlasting.alpha = 1.0f;
                equipInit_everl = pnt.GetComponent<EverlastingStatsInit>();
            }
            if(pnt.name == "ScrollView-equip-Panel_relic")
            {
                uipanel_equipTap_relic = pnt.GetComponent<UIPanel>();
                uipanel_equipTap_relic.alpha = 1.0f;
                equipInit_relic = pnt.GetComponent<RebirthInit>();
            }
        }

        NGUITools.SetActive(uipanel_equipTap_equip.gameObject, false);
        NGUITools.SetActive(uipanel_equipTap_skill.gameObject, false);
        NGUITools.SetActive(uipanel_equipTap_family.gameObject, false);
        // Only the everlasting panel stays active, so it is the sub-panel visible when
        // equipTapObject is next shown.
        NGUITools.SetActive(uipanel_equipTap_everlasting.gameObject, true);
        NGUITools.SetActive(uipanel_equipTap_relic.gameObject, false);
        NGUITools.SetActive(equipTapObject, false);
        #region 검기 표시용
        GameObject CenterSwordEff = Instantiate(GameDatabase.LoadResourcesPrefab("object_Center_Sword_Effect")) as GameObject;
        CenterSwordEff.transform.parent = swordCenterUIAllPnt.transform;
        PrefabCreatePRSDefalt(CenterSwordEff);
        CenterSwordEffect = CenterSwordEff;
        // The center sword effect sits under swordCenterUIAllPnt, which was switched on at the
        // start, and it is also registered in obj_Optimization.
        obj_Optimization.Add(CenterSwordEff);
        Transform[] vtm2 = CenterSwordEff.GetComponentsInChildren<Transform>();
        // Stops at the first node named ground20; if none exists, mCenterSwordColor keeps its
        // earlier value.
        for (int i = 0; i < vtm2.Length; i++)
        {
            if (vtm2[i].name == "ground20")
            {
                mCenterSwordColor = vtm2[i].GetComponent<ParticleAnimator>();
                break;
            }
        }
        #endregion
        // boss direct
        GameObject boss_direct = Instantiate(GameDatabase.LoadResourcesPrefab("object_Boss_Direct_Button")) as GameObject;
        // The boss direct button goes under the popup parent; only its potion label is cached, and
        // the scan stops at that label.
        object_boss_direct = boss_direct;
        boss_direct.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(boss_direct);
        Transform[] vta3 = boss_direct.GetComponentsInChildren<Transform>();
        foreach(Transform vtb3 in vta3)
        {
            if(vtb3.name == "Label_boss_direct_potion")
            {
                label_boss_direct = vtb3.GetComponent<UILabel>();
                break;
            }
        }
        NGUITools.SetActive(boss_direct, false);

        // The treasure reward label array is sized by TreasureCnt, but slots 0, 1 and 2 are
        // written by fixed index, so TreasureCnt must be at least 3.
        label_treasure_reward_gold2 = new UILabel[GameDatabase.GetInstance().gInfoValue.TreasureCnt];
        GameObject treasurePop2 = Instantiate(GameDatabase.LoadResourcesPrefab("popup_treasure2")) as GameObject;
        treasurePop2.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(treasurePop2);
        Transform[] vtm = treasurePop2.GetComponentsInChildren<Transform>();
        treasure_AllReward = treasurePop2.GetComponent<TreasureAllReward>();
        foreach (Transform tpn in vtm)
        {
            // These tests use Contains rather than equality, so any node whose name includes the
            // text matches, and a later match overwrites an earlier one.
            if (tpn.name.Contains("Label_treasure2_gold"))
                label_treasure_reward_gold2[0] = tpn.GetComponent<UILabel>();
            if (tpn.name.Contains("Label_treasure2_potion"))
                label_treasure_reward_gold2[1] = tpn.GetComponent<UILabel>();
            if (tpn.name.Contains("Label_treasure2_stone"))
                label_treasure_reward_gold2[2] = tpn.GetComponent<UILabel>();
            if (tpn.name.Contains("bk_reward_making_item"))
                bk_reward_object = tpn.gameObject;
            if (tpn.name.Contains("Label_mk_cnt"))
                bk_reward_mk_cnt = tpn.GetComponent<UILabel>();
            if (tpn.name.Contains("Sprite_mk_icon"))
                bk_reward_mk_icon = tpn.GetComponent<UISprite>();
        }
        NGUITools.SetActive(treasure_AllReward.gameObject, false);
        GameObject bossKillReward = Instantiate(GameDatabase.LoadResourcesPrefab("popup_BossKillReward") ) as GameObject;
        bossKillReward.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(bossKillReward);
        // bosskill_reward is read from the prefab root and hidden through its gameObject, so the
        // root must carry BossKillRewardBox.
        bosskill_reward = bossKillReward.GetComponent<BossKillRewardBox>();
        NGUITools.SetActive(bosskill_reward.gameObject, false);

        GameObject bossKillVideoRandomBox = Instantiate(GameDatabase.LoadResourcesPrefab("popup_BossKillVideoRandomBox")) as GameObject;
        bossKillVideoRandomBox.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(bossKillVideoRandomBox);
        Transform[] trsVideoBox = bossKillVideoRandomBox.GetComponentsInChildren<Transform>();
        foreach (Transform trBx in trsVideoBox)
        {
            if (trBx.name == "Sprite_BossKill_VideoRandomBox")
                this.bk_vRewardResult = trBx.GetComponent<UISprite>();
            if (trBx.name == "Object_Button")
                this.bk_vRweardBtn = trBx.GetComponent<ButtonMng>();
            // Object_explosion is cached and hidden, while the separately named obj_explosion only
            // goes into obj_Optimization.
            if (trBx.name == "Object_explosion")
            {
                this.Object_explosion = trBx.gameObject;
                NGUITools.SetActive(trBx.gameObject, false);
            }
            if (trBx.name == "obj_explosion")
                obj_Optimization.Add(trBx.gameObject);
        }
        bosskill_VidoeReward = bossKillVideoRandomBox;
        NGUITools.SetActive(bosskill_VidoeReward.gameObject, false);
        // The four treasure arrays share the TreasureCnt length. Slot 0 of treasure_popup1 holds
        // the popup root, leaving slots 1 to TreasureCnt - 1 for the numbered boxes.
        this.treasure_popup1 = new GameObject[GameDatabase.GetInstance().gInfoValue.TreasureCnt];
        this.label_treasure_reward_gold1 = new UILabel[GameDatabase.GetInstance().gInfoValue.TreasureCnt];
        this.label_treasure_reward_potion = new UILabel[GameDatabase.GetInstance().gInfoValue.TreasureCnt];
        this.label_treasure_reward_ston = new UILabel[GameDatabase.GetInstance().gInfoValue.TreasureCnt];

        GameObject treasurePop = Instantiate(GameDatabase.LoadResourcesPrefab("popup_treasure1")) as GameObject;
        treasurePop.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(treasurePop);
        treasure_popup1[0] = treasurePop;
        Transform[] treasure_wndtrans = treasurePop.GetComponentsInChildren<Transform>();
        // treasureCnt starts at 1 so that the numbered boxes fill the slots after the root. With
        // children Button-box-0, Button-box-1 and Button-box-2, box-0 goes only to
        // treasure_defalt_box, box-1 fills slot 1 and box-2 fills slot 2, leaving treasureCnt at
        // 3. A box numbered TreasureCnt or higher would index out of range.
        int treasureCnt = 1;
        int t1cnt = 0;
        int t2cnt = 0;
        int t3cnt = 0;
        foreach (Transform trs in treasure_wndtrans)
        {
            if (trs.name.Contains("Label_reward_title"))
                label_treasure_reward_title1 = trs.GetComponent<UILabel>();
            if (trs.name == "Button-VideoBox")
                treasure_video_box = trs.gameObject;
            if (trs.name == "Button-box-0")
                treasure_defalt_box = trs.gameObject;
            StringBuilderRemove();
            if (trs.name.Contains("Button-box-" + treasureCnt))
            {
                treasure_popup1[treasureCnt] = trs.gameObject;
                treasureCnt++;
            }
            StringBuilderRemove();
            // The three label counters advance independently. The m_, p_ and d_ labels are each
            // numbered from 0 and matched in hierarchy order; with TreasureCnt 5, at most five of
            // each fit.
            if (trs.name.Contains("Label_treasure_m_"+t1cnt))
            {
                label_treasure_reward_gold1[t1cnt] = trs.GetComponent<UILabel>();
                t1cnt++;
            }
            StringBuilderRemove();
            if (trs.name.Contains("Label_treasure_p_" + t2cnt))
            {
                label_treasure_reward_potion[t2cnt] = trs.GetComponent<UILabel>();
                t2cnt++;
            }
            StringBuilderRemove();
            if (trs.name.Contains("Label_treasure_d_" + t3cnt))
            {
                label_treasure_reward_ston[t3cnt] = trs.GetComponent<UILabel>();
                t3cnt++;
            }
        }

        NGUITools.SetActive(treasurePop, false);

        // These two are looked up only when not already set, and GameObject.Find needs the named
        // object to be active.
        if(lab_potionOnOff == null)
            lab_potionOnOff = GameObject.Find("Sprite_potion_onOff_label").GetComponent<UILabel>();

        if(spr_RebirthButton == null)
            spr_RebirthButton = GameObject.Find("Sprite_Button_Rebirth").GetComponent<UISprite>();

        // The upgrade result popup is built only while the field is empty, so an earlier instance
        // is reused. Its transform is set by hand to zero rotation, unit scale and local z of
        // -1000 rather than through PrefabCreatePRSDefalt.
        if (obj_upgradeResultPop == null)
        {
            GameObject upgradeResultPopUpPrefab = Instantiate(GameDatabase.LoadResourcesPrefab("tap_sword_upgrade_result")) as GameObject;
            obj_upgradeResultPop = upgradeResultPopUpPrefab;
            tdoe_upgradeResultPop = upgradeResultPopUpPrefab.GetComponent<TimeDelayObjectEnable>();
            upgradeResultPopUpPrefab.transform.parent = swordUiBoxPnt.transform;
            obj_upgradeResultPop.transform.localPosition = new Vector3(0f, 0f, -1000f);
            obj_upgradeResultPop.transform.localEulerAngles = Vector3.zero;
            obj_upgradeResultPop.transform.localScale = Vector3.one;
            Transform[] urtrs = upgradeResultPopUpPrefab.GetComponentsInChildren<Transform>();
            int urrstCnt = 0;
            foreach (Transform pnt in urtrs)
            {
                StringBuilderRemove();
                // Label_resultN nodes fill upgradeResultTxt in order from 0. For example,
                // Label_result0 then Label_result1 fill slots 0 and 1, and urrstCnt restarts at 0
                // whenever the popup is built.
                if(pnt.name.Contains("Label_result"+ urrstCnt))
                {
                    upgradeResultTxt[urrstCnt] = pnt.GetComponent<UILabel>();
                    urrstCnt++;
                }

                if (pnt.name == "level_bg_effect")
                    obj_Optimization.Add(pnt.gameObject);
                if(pnt.name.Contains("ground_0"))
                    upgradeResultEff = pnt.GetComponent<ParticleAnimator>();
                if (pnt.name.Contains("Sprite_ResultBg"))
                {
                    upgradeResultBg = pnt.GetComponent<UISprite>();
                    upgradeResultBgTweenObject = pnt.GetComponent<TweenObject>();
                }
                if (pnt.name.Contains("BUTTON_LIST"))
                    srIn = pnt.GetComponent<SwordReinforceIn>();
                if (pnt.name.Contains("Sprite_sword_image"))
                {
                    upgradeResultSword = pnt.GetComponent<UISprite>();
                    upgradeResulTweenObject = pnt.GetComponent<TweenObject>();
                }
                if (pnt.name == "effect_Button_dia_percentUp")
                    ItemButtonEffect[6] = pnt.gameObject; 
                if (pnt.name.Contains("Button-share"))
                    result_share = pnt.gameObject;
                if (pnt.name.Contains("Label_expen_cnt"))
                    label_result_expend1 = pnt.GetComponent<UILabel>();
                if (pnt.name.Contains("Label_expen2_perc"))
                    label_result_expend2 = pnt.GetComponent<UILabel>();
                // The object_expend_result arrays use slots 1 and 2 only; slot 0 is not touched
                // here.
                if (pnt.name.Contains("object_expend_1"))
                    object_expend_resultActive[1] = pnt.gameObject;
                if (pnt.name.Contains("object_expend_2"))
                    object_expend_resultActive[2] = pnt.gameObject;


                if (pnt.name.Contains("r_Label_bomb10_cnt"))
                    object_expend_resultCnt[1] = pnt.GetComponent<UILabel>();
                if (pnt.name.Contains("r_Label_bomb10_on_off"))
                    object_expend_resultOnOff[1] = pnt.GetComponent<UILabel>();

                if (pnt.name.Contains("r_Label_fruit_cnt"))
                    object_expend_resultCnt[2] = pnt.GetComponent<UILabel>();
                if (pnt.name.Contains("r_Label_fruit_on_off"))
                    object_expend_resultOnOff[2] = pnt.GetComponent<UILabel>();
            }

            // result_share, upgradeResultEff and both expend objects are dereferenced here, so
            // those nodes must exist in the prefab.
            NGUITools.SetActive(result_share.gameObject, false);
            NGUITools.SetActive(upgradeResultEff.gameObject, false);
            NGUITools.SetActive(object_expend_resultActive[1], false);
            NGUITools.SetActive(object_expend_resultActive[2], false);
            NGUITools.SetActive(obj_upgradeResultPop, false);
        }

        GameObject SRUpgradeExpl = Instantiate(GameDatabase.LoadResourcesPrefab("object_sword_upgrade_explosion")) as GameObject;
        SRUpgradeExpl.transform.parent = swordUIBoxPopUpParent.transform;
        // The upgrade explosion root is kept in sword_upgrad_expl_root and registered in
        // obj_Optimization, while its numbered children are hidden one by one.
        this.sword_upgrad_expl_root = SRUpgradeExpl;
        PrefabCreatePRSDefalt(SRUpgradeExpl);
        obj_Optimization.Add(SRUpgradeExpl);
        Transform[] l_sr_upgrade = SRUpgradeExpl.GetComponentsInChildren<Transform>();
        // Collects SwordReinforce_explosion0 through SwordReinforce_explosion4 in order, hiding
        // each, and stops after the fifth; sword_upgrad_expl must have room for five entries.
        int exploCnt = 0;
        foreach(Transform pnt in l_sr_upgrade)
        {
            if (pnt.name.Contains("SwordReinforce_explosion" + exploCnt))
            {
                sword_upgrad_expl[exploCnt] = pnt.gameObject;
                NGUITools.SetActive(sword_upgrad_expl[exploCnt], false);
                exploCnt++;
                if (exploCnt >= 5)
                    break;
            }
        }
        
        

        GameObject noticPopUp = Instantiate(GameDatabase.LoadResourcesPrefab("popup_notice")) as GameObject;
        noticPopUp.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(noticPopUp);
        OBJ_Notic = noticPopUp;
        // Caches the notice popup's text, its two buttons, their labels and the title background,
        // so callers can fill this one shared popup rather than create new ones.
        _notic = noticPopUp.GetComponent<Notic>();
        Transform[] temptx = noticPopUp.GetComponentsInChildren<Transform>();
        foreach(Transform pnt in temptx)
        {
            if (pnt.name == "notic_text")
                lab_conf_info = pnt.GetComponent<UILabel>();
            if (pnt.name == "Button-no")
                notic_no_button = pnt.GetComponent<ButtonMng>();
            if (pnt.name == "Button-ok")
                notic_ok_button = pnt.GetComponent<ButtonMng>();
            if (pnt.name == "notic_title_bg")
                notic_title_bg = pnt.GetComponent<UISprite>();
            if (pnt.name == "no_text")
                notic_no_text = pnt.GetComponent<UILabel>();
            if (pnt.name == "ok_text")
                notic_ok_text = pnt.GetComponent<UILabel>();
        }
        NGUITools.SetActive(OBJ_Notic, false);

        // Fills a pool of 30 basic and 10 boss pockets; each is reset to its parent's origin with
        // unit scale and no rotation, then hidden. Each entry's number equals its loop index, and
        // indexing by i after Add matches list position only if the list was empty before.
        for (int i = 0; i < 30; i++)
        {
            GameObject pocketPre = Instantiate(GameDatabase.LoadPrefab("object_InPocket_Basic")) as GameObject;
            pocketPre.transform.parent = pocketParent.transform;
            this.create_defalt_pocket.Add(pocketPre.GetComponent<InPocket>());
            this.create_defalt_pocket[i].number = i;
            this.create_defalt_pocket[i].transform.localPosition = Vector3.zero;
            this.create_defalt_pocket[i].transform.localScale = Vector3.one;
            this.create_defalt_pocket[i].transform.localEulerAngles = Vector3.zero;
            NGUITools.SetActive(create_defalt_pocket[i].gameObject, false);
        }

        for (int i = 0; i < 10; i++)
        {
            GameObject pocketPre = Instantiate( GameDatabase.LoadPrefab("object_InPocket_Boss")) as GameObject;
            pocketPre.transform.parent = pocketParent.transform;
            this.create_boss_pocket.Add(pocketPre.GetComponent<InPocket>());
            this.create_boss_pocket[i].number = i;
            this.create_boss_pocket[i].transform.localPosition = Vector3.zero;
            this.create_boss_pocket[i].transform.localScale = Vector3.one;
            this.create_boss_pocket[i].transform.localEulerAngles = Vector3.zero;
            NGUITools.SetActive(create_boss_pocket[i].gameObject, false);
        }

        // 포켓 공격 공통 객체
        if (pocketeCntffect == null)
        {
            // The throw attack object is built only while pocketeCntffect is null. The
            // mask_missile_10_rigid_throw_N nodes are gathered from 0 upward into two parallel
            // lists, so index i of pocketAttackSpr and pocketAttackThrow refer to the same node.
            GameObject pocketAttackPrefab = Instantiate(GameDatabase.LoadPrefab("object_Pocket_Throw_Attack")) as GameObject;
            pocketAttackPrefab.transform.parent = gamebox.transform;
            PrefabCreatePRSDefalt(pocketAttackPrefab);
            int ctn = 0;
            Transform[] ptrfs = pocketAttackPrefab.GetComponentsInChildren<Transform>();
            foreach (Transform pnt in ptrfs)
            {
                if (pnt.name.Contains("mask_ball_16_center"))
                    pocketeCntffect = pnt.gameObject;
                StringBuilderRemove();
                if (pnt.name.Contains("mask_missile_10_rigid_throw_"+ctn))
                {
                    // GetComponentInChildren checks the node itself before its children.
                    pocketAttackSpr.Add(pnt.GetComponentInChildren<UISprite>());
                    pocketAttackThrow.Add(pnt.GetComponent<PocketBallThrow>());
                    ctn++;
                }
            }
            NGUITools.SetActive(pocketeCntffect, false);
        }

        // 몬스터 사망 이펙트 관리자
        obj_Optimization.Add(ETC_GAMEOBJECT[15]);

        // The death effect children Monster_g_0, Monster_g_1 and so on are added in order and
        // hidden at once. Indexing by tempt right after Add assumes pocketdefalt_List was empty
        // before this loop.
        GameObject mon_defalt = Instantiate(GameDatabase.LoadPrefab("object_Mon_Basic_Die")) as GameObject;
        mon_defalt.transform.parent = gamebox.transform;
        PrefabCreatePRSDefalt(mon_defalt);
        obj_Optimization.Add(mon_defalt);
        int tempt = 0;
        Transform[] vtra = mon_defalt.GetComponentsInChildren<Transform>();
        foreach (Transform pn in vtra)
        {
            StringBuilderRemove();
            if (pn.name.Contains("Monster_g_" + tempt))
            {
                this.pocketdefalt_List.Add(pn.gameObject);
                NGUITools.SetActive(pocketdefalt_List[tempt], false);
                tempt++;
            }
        }

        // The boss death effects use the same numbering scheme; tempt2 counts from 0,
        // independently of the basic list.
        GameObject mon_boss = Instantiate(GameDatabase.LoadPrefab("object_Mon_Boss_Die")) as GameObject;
        mon_boss.transform.parent = gamebox.transform;
        PrefabCreatePRSDefalt(mon_boss);
        obj_Optimization.Add(mon_boss);
        obj_Optimization.Add(ETC_GAMEOBJECT[14]);
        int tempt2 = 0;
        Transform[] vtrabs = mon_boss.GetComponentsInChildren<Transform>();
        foreach (Transform pns in vtrabs)
        {
            StringBuilderRemove();
            if (pns.name.Contains("Monster_g_" + tempt2))
            {
                this.pocketboss_List.Add(pns.gameObject);
                NGUITools.SetActive(pocketboss_List[tempt2], false);
                tempt2++;
            }
        }

        GameObject ADSPre = Instantiate(GameDatabase.LoadResourcesPrefab("tap_ads_list")) as GameObject;
        ADSPre.transform.parent = swordUiBoxPnt.transform;
        PrefabCreatePRSDefalt(ADSPre);
        object_PopUpAds = ADSPre;
        Transform[] temptr = ADSPre.GetComponentsInChildren<Transform>();
        foreach (Transform pnt in temptr)
        {
            // The video and in-app panels both carry ADSInit and are told apart only by node name.
            // A missing panel leaves its field unchanged, since nothing is dereferenced here.
            if (pnt.name == "ScrollView-Panel_Video")
                aInit = pnt.GetComponent<ADSInit>();
            if(pnt.name == "ScrollView-Panel_InApp")
                aInit_cash = pnt.GetComponent<ADSInit>();
            if(pnt.name == "ScrollView-Panel_Material_box")
                material_boxInit = pnt.GetComponent<MaterialBoxInit>();
            if(pnt.name == "ScrollView-Panel_expendables")
                expendInit = pnt.GetComponent<ExpendablesShopInit>();
            if(pnt.name == "ScrollView-Panel_Making_shop")
                mkshopInit = pnt.GetComponent<MakingShopInit>();
        }
        NGUITools.SetActive(ADSPre, false);

        // The three ad reward popups are positioned by hand at local z of -1000 with zero rotation
        // and unit scale. Each one caches its own Label_result0 count label.
        GameObject vpotionRewPre = Instantiate(GameDatabase.LoadPrefab("popup_ads_Reward_potion")) as GameObject;
        vpotionRewPre.transform.parent = swordUIBoxPopUpParent.transform;
        vpotionRewPre.transform.localPosition = new Vector3(0f, 0f, -1000f);
        vpotionRewPre.transform.localEulerAngles = Vector3.zero;
        vpotionRewPre.transform.localScale = Vector3.one;
        this.rewardPop_potion = vpotionRewPre;
        Transform[] VtransPot = vpotionRewPre.GetComponentsInChildren<Transform>();
        foreach (Transform p in VtransPot)
        {
            if (p.name == "Label_result0")
                rewardPotion_CntTxt = p.GetComponent<UILabel>();
        }
        NGUITools.SetActive(rewardPop_potion, false);

        GameObject vstonRewardPre = Instantiate(GameDatabase.LoadPrefab("popup_ads_Reward_ston")) as GameObject;
        vstonRewardPre.transform.parent = swordUIBoxPopUpParent.transform;
        vstonRewardPre.transform.localPosition = new Vector3(0f, 0f, -1000f);
        vstonRewardPre.transform.localEulerAngles = Vector3.zero;
        vstonRewardPre.transform.localScale = Vector3.one;
        this.rewardPop_ston = vstonRewardPre;
        Transform[] Vtranston = vstonRewardPre.GetComponentsInChildren<Transform>();
        foreach (Transform p in Vtranston)
        {
            if (p.name == "Label_result0")
                rewardSton_CntTxt = p.GetComponent<UILabel>();
        }
        NGUITools.SetActive(rewardPop_ston, false);
        GameObject diaaRewardPre = Instantiate(GameDatabase.LoadPrefab("popup_ads_Reward_dia")) as GameObject;
        diaaRewardPre.transform.parent = swordUIBoxPopUpParent.transform;
        diaaRewardPre.transform.localPosition = new Vector3(0f, 0f, -1000f);
        diaaRewardPre.transform.localEulerAngles = Vector3.zero;
        diaaRewardPre.transform.localScale = Vector3.one;
        this.rewardPop_dia = diaaRewardPre;
        Transform[] VtransDia = diaaRewardPre.GetComponentsInChildren<Transform>();
        foreach (Transform p in VtransDia)
        {
            if (p.name == "Label_result0")
                rewardDia_CntTxt = p.GetComponent<UILabel>();
        }
        NGUITools.SetActive(rewardPop_dia, false);

        // Three separate drop objects are created. Slot i of each array holds the i-th copy's
        // transform and its Label_pCnt, Label_sCnt and Label_gCnt labels. Searching UILabel
        // components directly skips nodes that have no label.
        for (int i = 0; i < 3; i++)
        {
            GameObject field_touch_drop = Instantiate(GameDatabase.LoadPrefab("object_drop_psg")) as GameObject;
            field_touch_drop.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(field_touch_drop);
            this.object_field_touch_drop[i] = field_touch_drop.transform;
            UILabel[] label_ft = field_touch_drop.GetComponentsInChildren<UILabel>();
            foreach(UILabel pnt in label_ft)
            {
                if (pnt.name == "Label_pCnt")
                    this.lab_drop_rwd_p[i] = pnt;
                if (pnt.name == "Label_sCnt")
                    this.lab_drop_rwd_s[i] = pnt;
                if (pnt.name == "Label_gCnt")
                    this.lab_drop_rwd_g[i] = pnt;
            }
            NGUITools.SetActive(object_field_touch_drop[i].gameObject, false);
        }

        GameObject video_level_touch = Instantiate(GameDatabase.LoadPrefab("object_psg_video_reward")) as GameObject;
        video_level_touch.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(video_level_touch);
        Transform[] l_video_level = video_level_touch.GetComponentsInChildren<Transform>();
        foreach (Transform pnt in l_video_level)
        {
            // video_level_reward slots 0, 1 and 2 take the pCnt, sCnt and gCnt labels in that
            // order.
            if (pnt.name == "Label_v_rwd_pCnt")
                this.video_level_reward[0] = pnt.GetComponent<UILabel>();
            if (pnt.name == "Label_v_rwd_sCnt")
                this.video_level_reward[1] = pnt.GetComponent<UILabel>();
            if (pnt.name == "Label_v_rwd_gCnt")
                this.video_level_reward[2] = pnt.GetComponent<UILabel>();
        }
        this.obj_video_level = video_level_touch;
        NGUITools.SetActive(obj_video_level, false);



        GameObject mailPre = Instantiate( GameDatabase.LoadPrefab("tap_mail")) as GameObject;
        // The mail children are searched before parenting, which does not change what the search
        // finds. The transform is then reset by hand instead of through PrefabCreatePRSDefalt.
        Transform[] trnasMail = mailPre.GetComponentsInChildren<Transform>();
        foreach (Transform trMail in trnasMail)
        {
            if (trMail.name == "Mail-ScrollView-Panel")
                this.mailInit = trMail.GetComponent<MailInit>();
        }
        mailPre.transform.parent = swordUiBoxPnt.transform;
        mailPre.transform.localPosition = Vector3.zero;
        mailPre.transform.localScale = Vector3.one;
        mailPre.transform.localEulerAngles = Vector3.zero;
        mail_tap = mailPre;
        NGUITools.SetActive(mail_tap, false);
        GameObject diabox_choice_pre = Instantiate(GameDatabase.LoadResourcesPrefab("popup_diabox_choice")) as GameObject;
        diabox_choice_pre.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(diabox_choice_pre);

        // The diabox popup is hidden through the component read from its root, so the root must
        // carry DiamondRewardPopUp. The city tab below works the same way with CityManager.
        this.video_level_diabox = diabox_choice_pre.GetComponent<DiamondRewardPopUp>();
        Transform[] temptd = diabox_choice_pre.GetComponentsInChildren<Transform>();
        foreach(Transform t in temptd)
        {
            if (t.name == "effect_explosion")
                obj_Optimization.Add(t.gameObject);
        }
        NGUITools.SetActive(video_level_diabox.gameObject, false);

        GameObject cityPre = Instantiate(GameDatabase.LoadResourcesPrefab("tap_City")) as GameObject;
        cityPre.transform.parent = swordUiBoxPnt.transform;
        PrefabCreatePRSDefalt(cityPre);
        CityMng = cityPre.GetComponent<CityManager>();
        NGUITools.SetActive(CityMng.gameObject, false);

        GameObject JryTapobj = Instantiate(GameDatabase.LoadResourcesPrefab("tap_jewelry")) as GameObject;
        JryTapobj.transform.parent = swordUiBoxPnt.transform;
        PrefabCreatePRSDefalt(JryTapobj);
        JryTap = JryTapobj;


        // Slots 0 to 2 of the three jewelry arrays pair the list, combination and purchase
        // sections with their tab button sprites and labels.
        Transform[] tempt_jtap = JryTapobj.GetComponentsInChildren<Transform>();
        foreach (Transform pnt in tempt_jtap)
        {
            if (pnt.name == "Jewelry_List")
                JewelryTap_In_List[0] = pnt.gameObject;
            if (pnt.name == "Jewelry_Combination")
                JewelryTap_In_List[1] = pnt.gameObject;
            if (pnt.name == "Jewelry_JewelryPurchase")
                JewelryTap_In_List[2] = pnt.gameObject;
            if (pnt.name == "SpriteButton_0")
                JewelryTap_In_BtnSpr[0] = pnt.GetComponent<UISprite>();
            if(pnt.name == "SpriteButton_1")
                JewelryTap_In_BtnSpr[1] = pnt.GetComponent<UISprite>();
            if(pnt.name == "SpriteButton_2")
                JewelryTap_In_BtnSpr[2] = pnt.GetComponent<UISprite>();
            if (pnt.name == "Label_0")
                JewelryTap_In_BtnLab[0] = pnt.GetComponent<UILabel>();
            if(pnt.name == "Label_1")
                JewelryTap_In_BtnLab[1] = pnt.GetComponent<UILabel>();
            if (pnt.name == "Label_2")
                JewelryTap_In_BtnLab[2] = pnt.GetComponent<UILabel>();

            if (pnt.name == "ScrollView-Panel-JewelryTap")
                jryInit = pnt.GetComponent<JewelryInit>();
            if (pnt.name == "ScrollView-Panel-JewelryCombTap")
                jryCombInit = pnt.GetComponent<JewelryCombinationInit>();
            if (pnt.name == "ScrollView-Panel-JewelryFree")
                jryPurchaseInit = pnt.GetComponent<JewelryPurchaseInit>();
        }
        NGUITools.SetActive(tap_dg_choice, false);
        // Sections 1 and 2 are hidden, while section 0 is left as the prefab has it.
        NGUITools.SetActive(JewelryTap_In_List[1], false);
        NGUITools.SetActive(JewelryTap_In_List[2], false);
        NGUITools.SetActive(JryTap.gameObject, false);

        GameObject jry_wearing = Instantiate( GameDatabase.LoadResourcesPrefab( "popup_jewelry_select_wearing" ) ) as GameObject;
        jry_wearing.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt( jry_wearing );
        Jry_Sword_Wearing = jry_wearing;

        Transform[] jry_wearing_trans = jry_wearing.GetComponentsInChildren<Transform>();
        foreach(Transform pnt in jry_wearing_trans)
        {
            // Matches only a node named exactly ScrollView-Panel; if several exist, the last one
            // in hierarchy order wins.
            if( pnt.name == "ScrollView-Panel" )
                Jry_Sword_Init = pnt.GetComponent<JewelrySwordInit>();
        }
        NGUITools.SetActive(Jry_Sword_Wearing.gameObject, false);

        GameObject jry_sword_vacate = Instantiate(GameDatabase.LoadResourcesPrefab("popup_jewelry_sword_vacate")) as GameObject;
        jry_sword_vacate.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(jry_sword_vacate);
        // The vacate and hole-add popups each cache the script on their root and are hidden
        // through it.
        Jry_Sword_Vacate = jry_sword_vacate.GetComponent<SwordJewelryVacate>();
        NGUITools.SetActive(Jry_Sword_Vacate.gameObject, false);

        GameObject sword_hole_add = Instantiate(GameDatabase.LoadResourcesPrefab("popup_jewelry_sword_zero_hole")) as GameObject;
        sword_hole_add.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(sword_hole_add);
        Sword_HoleAdd = sword_hole_add.GetComponent<SwordHoleAddTap>();
        NGUITools.SetActive(Sword_HoleAdd.gameObject, false);

        GameObject dayDungeonPopUpChoicePrefab = Instantiate(GameDatabase.LoadResourcesPrefab("popup_day_dungeon_choice")) as GameObject;
        dayDungeonPopUpChoicePrefab.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(dayDungeonPopUpChoicePrefab);
        tap_dg_choice = dayDungeonPopUpChoicePrefab;
        NGUITools.SetActive(tap_dg_choice, false);

        GameObject dayDungeonTapPrefab = Instantiate(GameDatabase.LoadResourcesPrefab("tap_day_dungeon_list")) as GameObject;
        dayDungeonTapPrefab.transform.parent = swordUiBoxPnt.transform;
        PrefabCreatePRSDefalt(dayDungeonTapPrefab);
        tap_dg_list = dayDungeonTapPrefab;
        Transform[] tdtList = dayDungeonTapPrefab.GetComponentsInChildren<Transform>();
        foreach (Transform pnt in tdtList)
        {
            // The break keeps the first ScrollView-Panel found in hierarchy order.
            if(pnt.name == "ScrollView-Panel")
            {
                day_DglevelInit = pnt.GetComponent<DayDungeonLevelInit>();
                break;
            }
        }
        NGUITools.SetActive(tap_dg_list, false);

        GameObject clearRewardPrefab = Instantiate(GameDatabase.LoadResourcesPrefab("popup_day_dungeon_reward")) as GameObject;
        clearRewardPrefab.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(clearRewardPrefab);
        this.pu_day_clear_reward = clearRewardPrefab;
        Transform[] tcrPrefab = clearRewardPrefab.GetComponentsInChildren<Transform>();
        foreach (Transform pnt in tcrPrefab)
        {
            if (pnt.name == "spr_day_clear_title")
                this.spr_day_clear_title_bg = pnt.GetComponent<UISprite>();
            if (pnt.name == "lab_day_clear_title_txt")
                this.lab_day_clear_title_txt = pnt.GetComponent<UILabel>();
            if (pnt.name == "spr_day_clear_rJry")
                this.spr_day_clear_rJry = pnt.GetComponent<UISprite>();
            if (pnt.name == "spr_day_clear_rItem")
                this.spr_day_clear_rItem = pnt.GetComponent<UISprite>();
            if (pnt.name == "lab_day_clear_rJry")
                this.lab_day_clear_rJry = pnt.GetComponent<UILabel>();
            if (pnt.name == "lab_day_clear_rItem")
                this.lab_day_clear_rItem = pnt.GetComponent<UILabel>();
            if (pnt.name == "Button-close")
                this.bm_DayDgItemReward = pnt.GetComponent<ButtonMng>();
        }

        // The close button's ButtonMng starts disabled and the reward popup starts hidden. The
        // prefab must contain Button-close or this line throws.
        this.bm_DayDgItemReward.enabled = false;
        NGUITools.SetActive(pu_day_clear_reward, false);

    }
}
