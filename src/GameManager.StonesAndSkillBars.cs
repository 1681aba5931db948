/*
 * Runs the sword reinforcement roll and keeps the stone, potion, item-timer and skill-damage UI in
 * step with saved state. SwordReinforceCorutin charges the cost, spends any selected potion or
 * stone, rolls against the current success rate and writes the new level to slot 0 of "userData0".
 * It then applies the two boosts tracked by ia_expend1 and ia_expend2 before redrawing the sword
 * and labels. SwordPotionPlusPercentCheck and SwordStonePlusPercentCheck turn the saved toggle
 * slots 11 and 6 into the sDM flags the roll reads, so a selection change only counts for rolls
 * made after they run. The ProgressBar methods stop item and skill timers, and SkillDamage builds
 * a BigInteger skill hit from sword damage plus item, skill-tree, dungeon and family bonuses.
 */
using UnityEngine;
using System;
using ScottGarland;

public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// Resolves one reinforcement attempt from start to finish. The cost is charged before the
    /// roll, so it is paid on failure too. The roll succeeds when a uniform value from 0 to 100
    /// falls below SwordReinforcePercent: with a rate of 35, a roll of 20.4 succeeds and 71.9
    /// fails. Success raises the saved level by one, or by two below 260 while ia_expend1 is in
    /// use. Failure outside NowFiver lowers it by one unless a potion was on.
    /// </summary>
    public void SwordReinforceCorutin(long levelupmoney)
    {
        LvJump10BoolReward = false;
        rf_state = SwordReinforceState.Progress;
        bool bStoneCheck = false;
        // piGV holds the per-attempt costs, read by index here and in the toggle methods: [0]
        // potions, [1] normal stones, [2] high stones.
        int[] piGV = GameDatabase.GetInstance().gInfoValue.SwordReinforcePotionSton();
        float fPercent = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();
        // Random.value spans 0 to 1, so startPercent spans 0 to 100. fPercent is read before any
        // potion or stone is spent.
        float startPercent = UnityEngine.Random.value * 100;

        // The result popup is reset to a blank white state before the outcome is known; its text
        // and sprite are filled in further down.
        upgradeResultBg.spriteName = "review_reward_bg_white";
        upgradeResultBg.alpha = 0;
        upgradeResultTxt[0].text = string.Empty;
        upgradeResulTweenObject.EnableStart();
        upgradeResultBgTweenObject.EnableStart();

        //소모비용처리
        CalculationMoneySave(levelupmoney + "", -1, false); //머니돈사용

        // Potion use and stone use are both skipped while NowFiver is set, so nothing is consumed
        // in that state.
        if (!GameDatabase.GetInstance().NowFiver)
        {
            if (sDM.PotionOnOff)
            {
                GameDatabase.GetInstance().gInfoValue.PSD_Counsume(piGV[0], 0, 0, 0, false); //포션사용
            }
        }

        if (GameDatabase.GetInstance().NowFiver)
        {
        }
        else
        {
            // Only one stone kind is spent per attempt, checked in the order normal, high 1, high
            // 2. bStoneCheck records that a stone mode was on, so a failure can feed the
            // ia_expend2 bonus below.
            if (sDM.StoneOnOff)
            {
                bStoneCheck = true;
                GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, piGV[1], 0, 0, false); //스톤사용
            }
            else if (sDM.High1StonOff)
            {
                // Through this path, daily quest "6" is credited only on CurrentDay values 0 and
                // 2. Days 1, 3 and 4 are credited in the ia_expend1 block, and days 5 and 6 in the
                // ia_expend2 block.
                int day = GameDatabase.GetInstance().CurrentDay();
                if (day == 0 || day == 2)
                {
                    ToDayQuestClass.SetValueQuest("6");
                }

                bStoneCheck = true;
                GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, 0, piGV[2], false); //고급스톤사용
            }
            else if (sDM.High2StonOff)
            {
                bStoneCheck = true;
            }
        }

        // Slot 0 of "userData0" holds the sword level as a string. It is parsed here and written
        // back below, and the slot is re-read later after the boost may have changed it.
        var on_damage = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        if (startPercent < fPercent)
        {
            //연출처리 //검강화 //검강화 단계
            GameDatabase.GetInstance().gInfoValue.mySwordReinforce++;
            SwordReinforce_google_Achievement();
            on_damage += 1;
            // Each success switches on one more explosion object: the loop activates the first
            // inactive entry and stops, so once every entry is active nothing further lights.
            if(sword_upgrad_expl_root.activeSelf)
            {
                for (int i = 0; i < this.sword_upgrad_expl.Length; ++i)
                {
                    if(sword_upgrad_expl[i].activeSelf == false)
                    {
                        NGUITools.SetActive(sword_upgrad_expl[i], true);
                        break;
                    }
                }
            }


            srIn.on_swordLv = on_damage;
            rf_state = SwordReinforceState.RF_TRUE;
            GameDatabase.GetInstance().DictionarySetData("userData0", 0, on_damage.ToString());
            // While ia_expend1 is in use, the success handler is deferred to the boost block
            // below, which adds the extra level first. Either way, SwordReinforceSuccess runs once
            // per success.
            if (InAppExpendState_1.IN_USE != ia_expend1)
            {
                SwordReinforceSuccess();
            }
            NGUITools.SetActive(upgradeResultEff.gameObject, true);
        }
        else
        {
            rf_state = SwordReinforceState.RF_FALSE;

            // Losing a level needs both NowFiver and the potion to be off. With the potion on,
            // on_damage drops in memory but is never saved, so the stored level is kept.
            if (!GameDatabase.GetInstance().NowFiver)
            {
                on_damage -= 1;
                if (!sDM.PotionOnOff)
                {
                    GameDatabase.GetInstance().DictionarySetData("userData0", 0, on_damage.ToString());
                }
            }
        }

        //연출처리
        if (obj_upgradeResultPop.activeSelf == false)
            POPUP_OPEN(obj_upgradeResultPop);
        
        // ia_expend1 is a counted boost: every attempt, success or not, takes one from
        // "userData21_expend_value1", and the labels show the count read back after the write.
        // Reaching zero ends the boost, and a success also ends it at once, whatever count is
        // left.
        if (InAppExpendState_1.IN_USE == ia_expend1)
        {
            int day = GameDatabase.GetInstance().CurrentDay();

            int value_1 = EncryptedPlayerPrefs.GetInt("userData21_expend_value1");
            EncryptedPlayerPrefs.SetInt("userData21_expend_value1", value_1 - 1);


            
            int value_end = EncryptedPlayerPrefs.GetInt("userData21_expend_value1");
            Expend1SetState(value_end);
            
            if (value_end <= 0)
            {
                InAppExpendActiveEnd(1);

                if (day == 1
                    || day == 3
                    || day == 4)
                {
                    ToDayQuestClass.SetValueQuest("6");
                }
            }



            // The level is re-read here, so it already includes the +1 from above. The extra +1 is
            // only stored below 260: 259 becomes 260, while 260 stays 260.
            if (rf_state == SwordReinforceState.RF_TRUE)
            {
                int iLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
                if (iLv < 260)
                {
                    GameDatabase.GetInstance().DictionarySetData("userData0", 0, (iLv + 1).ToString());
                }
                // The flag is set when the new level ends in 2: iLv 11 gives 12 and sets it, while
                // iLv 15 gives 16 and does not. The flag is cleared at the start of every attempt.
                if (((iLv + 1) % 10) == 2)
                {
                    LvJump10BoolReward = true;
                }
                SwordReinforceSuccess();

                InAppExpendActiveEnd(1);

                if (day == 1
                    || day == 3
                    || day == 4)
                {
                    ToDayQuestClass.SetValueQuest("6");
                }
            }

        }
        

        // On success, any bonus stored in "userData21_expend_value2" is consumed. With ia_expend2
        // in use, the boost is ended and the bonus zeroed below; without it, only the indicator
        // objects are hidden and the value is left as it was.
        if (rf_state == SwordReinforceState.RF_TRUE)
        {
            upgradeResultTxt[0].color = swordResult_TxtColor[0];
            upgradeResultTxt[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[355];
            upgradeResultBg.spriteName = "review_reward_bg";

            float value = EncryptedPlayerPrefs.GetFloat("userData21_expend_value2");
            if (0f < value)
            {
                int day = GameDatabase.GetInstance().CurrentDay();

                if (InAppExpendState_2.IN_USE == ia_expend2)
                {
                    
                    InAppExpendActiveEnd(2);

                    if (day == 5
                        || day == 6)
                    {
                        ToDayQuestClass.SetValueQuest("6");
                    }
                }
                else
                {
                    if (object_expend_mainActive[2].activeSelf)
                    {
                        NGUITools.SetActive(object_expend_mainActive[2], false);
                    }
                    if (object_expend_resultActive[2].activeSelf)
                    {
                        NGUITools.SetActive(object_expend_resultActive[2], false);
                    }
                }
            }


            if(InAppExpendState_2.IN_USE == ia_expend2)
            {
                EncryptedPlayerPrefs.SetFloat("userData21_expend_value2", 0f);
            }


        }
        else
        {
            upgradeResultTxt[0].color = swordResult_TxtColor[1];
            upgradeResultTxt[0].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[354];
            upgradeResultBg.spriteName = "review_reward_bg_gray";

            // On a failed attempt that used a stone while ia_expend2 is in use, a tenth of that
            // stone's percent-up is added to the stored bonus; a stone worth 20 adds 2.0.
            if(bStoneCheck)
            {
                if(InAppExpendState_2.IN_USE == ia_expend2)
                {
                    float value = EncryptedPlayerPrefs.GetFloat("userData21_expend_value2");

                    if (sDM.High1StonOff)
                    {
                        value += GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h1ston") * 0.1f;
                    }
                    else if (sDM.High2StonOff)
                    {
                        value += GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h2ston") * 0.1f;
                    }
                    else if (sDM.StoneOnOff)
                    {
                        value += GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston") * 0.1f;
                    }

                    EncryptedPlayerPrefs.SetFloat("userData21_expend_value2", value);
                }
                else
                {
                    if (object_expend_mainActive[2].activeSelf)
                    {
                        NGUITools.SetActive(object_expend_mainActive[2], false);
                    }
                    if (object_expend_resultActive[2].activeSelf)
                    {
                        NGUITools.SetActive(object_expend_resultActive[2], false);
                    }
                }

                

            }
        }


        // The bonus is read after the success or failure branch has updated it, and is shown with
        // two decimals on both labels: a stored 2 prints "+2.00%".
        float sum_result2 = EncryptedPlayerPrefs.GetFloat("userData21_expend_value2");
        {
            StringBuilderRemove();
            label_main_expend2.text = sb.Append("+").Append(sum_result2.ToString("N2")).Append("%").ToString();
            StringBuilderRemove();
            label_result_expend2.text = sb.Append("+").Append(sum_result2.ToString("N2")).Append("%").ToString();
        }


        // The rate label comes from a fresh SwordReinforcePercent call rather than reusing
        // fPercent, which was read before this attempt changed any saved value.
        string str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[223];
        StringBuilderRemove();
        label_SwordView[3].text = sb.Append(str).Append(GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent().ToString("N2")).Append("%").ToString();
        label_SwordView[3].applyGradient = false;

        // The level is read back from storage once more so the sprites match whatever the success,
        // failure and boost steps wrote. vector3_Sword is indexed by level, so it needs an entry
        // for every reachable level.
        int value1 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        string str1 = GameDatabase.GetInstance().SwordImage(value1);
        sprite_sword[0].spriteName = str1;
        sprite_sword[0].transform.localPosition = this.vector3_Sword[value1];
        upgradeResultSword.spriteName = str1;
        upgradeResultSword.transform.localPosition = this.vector3_Sword[value1];

        SwordAtlasChange(value1);

        srIn.OnEnableStart();

        // Invoke counts scaled time, so multiplying by Time.timeScale keeps the real delay near
        // 0.1 s; at timeScale 2 it waits 0.2 scaled seconds. Until SwordReinStateNone runs,
        // rf_state still shows this attempt's result.
        Invoke("SwordReinStateNone", Time.timeScale * 0.1f);
    }

    /// <summary>
    /// Returns rf_state to NONE after the delay set at the end of SwordReinforceCorutin, ending the
    /// Progress → RF_TRUE/RF_FALSE → NONE cycle.
    /// </summary>
    void SwordReinStateNone()
    {
        rf_state = SwordReinforceState.NONE;
    }


    /// <summary>
    /// Opening or closing the jewelry tab only rebuilds the making list; no saved state changes
    /// here.
    /// </summary>
    public void MakingTapJewelryOpenClose()
    {
        making_popup.mm_init.MakingListStart();
    }

    /// <summary>
    /// Leaves the consumable-use mode of the making popup: the selected icon line is cleared, the
    /// material selection is reset and the list is rebuilt before the popup closes.
    /// </summary>
    public void MakingTapConsumeUse()
    {
        if(null != making_popup.mm_init.sprite_NowIconLine)
        {
            making_popup.mm_init.sprite_NowIconLine.spriteName = "No";
        }

        // mckUse has to be set before MakingFirstUseOff runs below, because that call only clears
        // "userData21_expend3" when the flag is on. Any material number other than 4 leaves the
        // pref untouched.
        if(4 == making_popup.mm_init.now_mMaterialNum)
        {
            mckUse = true;
        }




        NGUITools.SetActive(making_popup.mm_init.InAppExpendItemBtnParent, false);
        making_popup.mm_init.now_mMaterialNum = 0;
        making_popup.mm_init.now_mMaterialStr = string.Empty;

        making_popup.mm_init.MakingListStart();
        MakingFirstUseOff();

        POPUP_CLOSE(popup_ExpendStart, 0);

    }

    /// <summary>
    /// Clears the "userData21_expend3" pref and resets mckUse, so each flagged use writes the pref
    /// once.
    /// </summary>
    private void MakingFirstUseOff()
    {
        if (mckUse)
        {
            EncryptedPlayerPrefs.SetInt("userData21_expend3", 0);
            mckUse = false;
        }
    }

    /// <summary>
    /// Writes the remaining ia_expend1 count to both the main and result labels so the two always
    /// show the same number.
    /// </summary>
    private void Expend1SetState(int result_10bombs)
    {
        label_main_expend1.text = result_10bombs.ToString();
        label_result_expend1.text = result_10bombs.ToString();
    }

    /// <summary>
    /// Syncs the potion toggle in slot 11 of "userData0" (1 on, 0 off) with the potion count in
    /// slot 3. It sets sDM.PotionOnOff, which SwordReinforceCorutin reads to decide whether to
    /// spend a potion and keep the level. "refresh" only re-syncs, while the button type flips the
    /// toggle.
    /// </summary>
    public void SwordPotionPlusPercentCheck(string type)
    {
        int have = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
        int potion_onoff = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 11));
        int needNum = GameDatabase.GetInstance().gInfoValue.SwordReinforcePotionSton()[0];

        switch (type)
        {
            case "refresh":
                break;
            case "Button-potion-reinforce-lvpercent":
                {
                    // Both writes in this case come from potion_onoff as read on entry, so
                    // whichever branch runs, the stored toggle ends up flipped once.
                    // checkPotionInit only records that the button has been pressed with enough
                    // potions.
                    if (potion_onoff == 0)
                    {
                        GameDatabase.GetInstance().DictionarySetData("userData0", 11, "1");
                    }
                    else
                    {
                        GameDatabase.GetInstance().DictionarySetData("userData0", 11, "0");
                    }

                    if(have >= needNum)
                    {
                        if (checkPotionInit)
                        {
                            if (potion_onoff == 0)
                            {
                                GameDatabase.GetInstance().DictionarySetData("userData0", 11, "1");
                            }
                            else
                            {
                                GameDatabase.GetInstance().DictionarySetData("userData0", 11, "0");
                            }
                        }
                        else
                        {
                            checkPotionInit = true;
                        }
                    }
                    else
                    {
                        // With fewer potions than needNum the toggle is forced off; needing 3
                        // while holding 2 stores "0" even if the press meant to turn it on.
                        GameDatabase.GetInstance().DictionarySetData("userData0", 11, "0");
                    }
                }
                break;
        }

        // The toggle is re-read after the switch, and ON needs both a stored 1 and enough potions.
        // A stored 1 with too few potions still shows OFF and leaves PotionOnOff false.
        potion_onoff = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 11));
        if(have >= needNum && 1 == potion_onoff)
        {
            sDM.PotionOnOff = true;
            lab_potionOnOff.text = "ON,";
            NGUITools.SetActive(ItemButtonEffect[2], true);
        }
        else
        {
            sDM.PotionOnOff = false;
            lab_potionOnOff.text = "OFF,";
            NGUITools.SetActive(ItemButtonEffect[2], false);
        }
        StringBuilderRemove();
        label_SwordView[13].text = sb.Append("x").Append(needNum).ToString();
        MoneyViewRefresh("potion", false);
    }



    /// <summary>
    /// Delegates to SwordStonePlusPercentCheck with "High1Ston", which switches between the
    /// high-stone mode and off.
    /// </summary>
    public void SwordHigh1StonOnOff()
    {
        SwordStonePlusPercentCheck("High1Ston");
    }

  
    /// <summary>
    /// Maps a stone mode to its percent-up: 1 is normal, 2 is high 1 and 3 is high 2. Any other
    /// value, 0 included, returns the default 10.
    /// </summary>
    public float StonPercent(int onoff)
    {
        float percent = 10;
        if(1 == onoff)
        {
            percent = (GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston"));
        }
        else if(2 == onoff)
        {
            percent = (GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h1ston"));
        }
        else if (3 == onoff)
        {
            percent = (GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h2ston"));
        }

        return percent;
    }

    /// <summary>
    /// Greys the high-stone icon when total high stones are fewer than the per-attempt cost in
    /// piGV[2], such as holding 4 against a cost of 5.
    /// </summary>
    public void HighStonButtonRef()
    {
        int[] piGV = GameDatabase.GetInstance().gInfoValue.SwordReinforcePotionSton();
        int have = GameDatabase.GetInstance().gInfoValue.HighStonAll();
        if (have < piGV[2])
        {
            spr_onoff_h1ston_icon.spriteName = "high_ston_big_size_gray";
        }
        else
        {
            spr_onoff_h1ston_icon.spriteName = "high_ston_big_size";
        }
    }


    /// <summary>
    /// Slot 6 of "userData0" holds the stone mode: 0 off, 1 normal stone, 2 high stone. The method
    /// updates it for the given button, then sets the matching sDM flags, count labels, percent
    /// label and icons. "refresh" re-checks the stored mode against current stock and returns
    /// before the shared tail.
    /// </summary>
    public void SwordStonePlusPercentCheck(string type)
    {
        int have = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
        int stone_onoff = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 6));
        // While NowFiver is set and the mode is off, the method returns before touching any UI, so
        // no button can turn stones on in that state.
        if(GameDatabase.GetInstance().NowFiver)
        {
            if(0 == stone_onoff)
            {
                return;
            }
        }
        int[] piGV = GameDatabase.GetInstance().gInfoValue.SwordReinforcePotionSton();
        int needNum = piGV[1];
        // The icon is reset to the normal stone at pixel-perfect size first. The high-stone
        // branches then override its sprite and size, so this reset has to come before them.
        HighStonButtonRef();
        spr_StonButtonIcon.spriteName = "Quest_3";
        spr_StonButtonIcon.MakePixelPerfect();
        string str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[223];
        switch (type)
        {
            case "refresh":
                {
                    // A mode whose stock has run out is stepped down. Normal mode with too few
                    // stones goes to off, while high mode with too few high stones falls back to
                    // normal rather than off.
                    if(1 == stone_onoff)
                    {
                        have = GameDatabase.GetInstance().gInfoValue.StonAll();
                        if (have < piGV[1])
                        {
                            stone_onoff = 0;
                        }
                        else
                        {
                            stone_onoff = 1;
                        }
                    }
                    else if(2 == stone_onoff)
                    {
                        have = GameDatabase.GetInstance().gInfoValue.HighStonAll();
                        if (have < piGV[2])
                        {
                            stone_onoff = 1;
                        }
                        else
                        {
                            stone_onoff = 2;
                        }
                    }


                    float percent = 1;
                    float highStonPercent = 0;
                    if(0 == stone_onoff)
                    {
                        GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
                        sDM.StoneOnOff = false;
                        lab_stonOnOff.text = "OFF,";
                        StringBuilderRemove();
                        label_SwordView[14].text = sb.Append("x").Append(piGV[1]).ToString();
                        NGUITools.SetActive(ItemButtonEffect[0], false);

                        sDM.High1StonOff = false;
                        NGUITools.SetActive(ItemButtonEffect[5], false);
                        StringBuilderRemove();
                        high1StonOnOff.text = sb.Append("OFF,x").Append(piGV[2]).ToString();



                        // In the off state, the percent label still shows the normal stone's
                        // percent-up.
                        highStonPercent = (GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston"));
                    }
                    else if(1 == stone_onoff)
                    {
                        // The normal-mode branch checks slot 4 of "userData0" rather than StonAll,
                        // and only writes "1" when that count covers piGV[1]. The high-stone label
                        // is forced to OFF because the two modes are exclusive.
                        have = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
                        if (have < piGV[1])
                        {
                            sDM.StoneOnOff = false;
                            lab_stonOnOff.text = "OFF,";
                            NGUITools.SetActive(ItemButtonEffect[0], false);
                        }
                        else
                        {
                            GameDatabase.GetInstance().DictionarySetData("userData0", 6, "1");
                            sDM.StoneOnOff = true;
                            lab_stonOnOff.text = "ON,";
                            NGUITools.SetActive(ItemButtonEffect[0], true);

                            StringBuilderRemove();
                            high1StonOnOff.text = sb.Append("ON,x").Append(piGV[2]).ToString();
                        }
                        StringBuilderRemove();
                        label_SwordView[14].text = sb.Append("x").Append(piGV[1]).ToString();
                        highStonPercent = StonPercent(1);
                        string str2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[224];
                        StringBuilderRemove();
                        label_etc[5].text = sb.Append(str2).Append("+").Append((int)highStonPercent).Append("%").ToString();

                        StringBuilderRemove();

                        percent = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();
                        StringBuilderRemove();
                        label_SwordView[3].text = sb.Append(str).Append(percent.ToString("N2")).Append("%").ToString();

                        sDM.High1StonOff = false;
                        NGUITools.SetActive(ItemButtonEffect[5], false);
                        StringBuilderRemove();
                        high1StonOnOff.text = sb.Append("OFF,x").Append(piGV[2]).ToString();

                    }
                    else if(2 == stone_onoff)
                    {
                        // The high-stone count is checked again. If it is too low, the mode is
                        // stored as 0 and then raised to 1 when normal stones cover their cost;
                        // otherwise it stays off.
                        have = GameDatabase.GetInstance().gInfoValue.HighStonAll();
                        if (have < piGV[2])
                        {
                            GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
                            sDM.High1StonOff = false;
                            NGUITools.SetActive(ItemButtonEffect[5], false);
                            StringBuilderRemove();
                            high1StonOnOff.text = sb.Append("OFF,x").Append(piGV[2]).ToString();
                            StringBuilderRemove();
                            label_SwordView[14].text = sb.Append("x").Append(needNum).ToString();

                            have = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
                            if (have < piGV[1])
                            {
                                GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
                                StringBuilderRemove();
                                lab_stonOnOff.text = "OFF,";
                                sDM.StoneOnOff = false;
                                NGUITools.SetActive(ItemButtonEffect[0], false);
                            }
                            else
                            {
                                GameDatabase.GetInstance().DictionarySetData("userData0", 6, "1");
                                highStonPercent = (GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston"));
                                StringBuilderRemove();
                                label_SwordView[14].text = sb.Append("x").Append(needNum).ToString();
                                lab_stonOnOff.text = "ON,";
                                sDM.StoneOnOff = true;
                                NGUITools.SetActive(ItemButtonEffect[0], true);

                                StringBuilderRemove();
                            }
                        }
                        else
                        {
                            // With enough high stones the mode stays at 2: the high-stone
                            // percent-up is shown and the button icon switches to the high stone
                            // at 56 by 62.
                            GameDatabase.GetInstance().DictionarySetData("userData0", 6, "2");
                            highStonPercent = (GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h1ston"));
                            string str3 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[224];
                            StringBuilderRemove();
                            label_etc[5].text = sb.Append(str3).Append("+").Append((int)highStonPercent).Append("%").ToString();

                            StringBuilderRemove();
                            label_SwordView[14].text = sb.Append("x").Append(piGV[2]).ToString();
                            sDM.High1StonOff = true;
                            NGUITools.SetActive(ItemButtonEffect[0], true);
                            NGUITools.SetActive(ItemButtonEffect[5], true);

                            spr_StonButtonIcon.spriteName = "high_ston_big_size";
                            spr_StonButtonIcon.width = 56;
                            spr_StonButtonIcon.height = 62;
                            StringBuilderRemove();
                            high1StonOnOff.text = sb.Append("ON,x").Append(piGV[2]).ToString();
                            StringBuilderRemove();
                        }

                    }
                    // Common end of "refresh": the rate and percent labels are rebuilt from
                    // highStonPercent as the branch above left it, and the main stone counter is
                    // redrawn. The return below keeps "refresh" out of the toggle handling that
                    // follows.
                    percent = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();

                    string str4 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[224];
                    StringBuilderRemove();
                    label_etc[5].text = sb.Append(str4).Append("+").Append((int)highStonPercent).Append("%").ToString();

                    StringBuilderRemove();
                    label_SwordView[3].text = sb.Append(str).Append(percent.ToString("N2")).Append("%").ToString();

                    MainStonSpriteCount();
                }
                return;
            case "Button-stone-reinforce-lvnodown":
                {
                    // Normal-stone button: off turns on as 1, and any other mode, 2 included,
                    // turns off. As with the potion toggle, both writes come from the value read
                    // on entry, so the mode flips once.
                    if (stone_onoff == 0)
                    {
                        GameDatabase.GetInstance().DictionarySetData("userData0", 6, "1");
                    }
                    else
                    {
                        GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
                    }

                    needNum = piGV[1];
                    if (have >= needNum)
                    {
                        if (checkStoneInit)
                        {
                            if (stone_onoff == 0)
                            {
                                GameDatabase.GetInstance().DictionarySetData("userData0", 6, "1");
                            }
                            else
                            {
                                GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
                            }
                        }
                        else
                        {
                            checkStoneInit = true;
                        }
                    }
                    else
                    {
                        // Too few normal stones forces the mode off, whatever was pressed.
                        GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
                    }
                }
                break;
            // High-stone button: with too few high stones the method returns with nothing changed.
            // Otherwise modes 0 and 1 go to 2 and mode 2 goes to 0, so a press from normal mode
            // moves straight to high stones.
            case "High1Ston":
                {
                    needNum = piGV[2];
                    have = GameDatabase.GetInstance().gInfoValue.HighStonAll();
                    if (have < needNum)
                    {
                        return;
                    }
                    if (stone_onoff == 0 || stone_onoff == 1)
                    {
                        GameDatabase.GetInstance().DictionarySetData("userData0", 6, "2");
                    }
                    else
                    {
                        GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
                    }
                }
                break;
        }

        // ON is decided from the re-read mode plus the have and needNum left by the case that ran.
        // For "High1Ston" this compares high stones against the high-stone cost.
        stone_onoff = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 6));
        if(have >= needNum && stone_onoff > 0)
        {
            lab_stonOnOff.text = "ON,";
            StringBuilderRemove();
            NGUITools.SetActive(ItemButtonEffect[0], true);
        }
        else
        {
            lab_stonOnOff.text = "OFF,";
            NGUITools.SetActive(ItemButtonEffect[0], false);
        }

        string stonProcessOnoff = "ston";
        // Mode 1 sets only StoneOnOff, mode 2 sets only High1StonOff, mode 0 sets neither, and
        // each of the three branches clears High2StonOff. A stored value outside 0 to 2 matches no
        // branch and leaves the flags and needNum unchanged.
        if (stone_onoff == 0)
        {
            needNum = piGV[1];
            stonProcessOnoff = "ston";
            StringBuilderRemove();
            high1StonOnOff.text = sb.Append("OFF,x").Append(piGV[2]).ToString();
            NGUITools.SetActive(ItemButtonEffect[5], false);

            sDM.StoneOnOff = false;
            sDM.High1StonOff = false;
            sDM.High2StonOff = false;
        }
        else if (stone_onoff == 1)
        {
            needNum = piGV[1];
            stonProcessOnoff = "ston";
            StringBuilderRemove();
            high1StonOnOff.text = sb.Append("OFF,x").Append(piGV[2]).ToString();
            NGUITools.SetActive(ItemButtonEffect[5], false);

            sDM.StoneOnOff = true;
            sDM.High1StonOff = false;
            sDM.High2StonOff = false;
        }
        else if (stone_onoff == 2)
        {
            needNum = piGV[2];
            stonProcessOnoff = "h1ston";
            spr_StonButtonIcon.spriteName = "high_ston_big_size";
            // The button icon is 60 by 70 here, while the "refresh" path uses 56 by 62 for the
            // same sprite.
            spr_StonButtonIcon.width = 60;
            spr_StonButtonIcon.height = 70;
            StringBuilderRemove();
            high1StonOnOff.text = sb.Append("ON,x").Append(piGV[2]).ToString();

            sDM.StoneOnOff = false;
            sDM.High1StonOff = true;
            sDM.High2StonOff = false;
            NGUITools.SetActive(ItemButtonEffect[5], true);
        }

        // For modes 0 and 1, stonProcessOnoff stays "ston", so the label shows the normal stone's
        // percent-up even when stones are off. The (int) cast truncates it, so 12.7 shows "+12%".
        float stonPercent = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp(stonProcessOnoff);
        string str1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[224];
        StringBuilderRemove();
        label_etc[5].text = sb.Append(str1).Append("+").Append((int)stonPercent).Append("%").ToString();
        StringBuilderRemove();
        label_SwordView[14].text = sb.Append("x").Append(needNum).ToString();


        // The rate is read after the stored mode and sDM flags have been updated; both potion
        // branches produce the same label text.
        if (stone_onoff == 0)
        {
            float percent2 = 1.0f;
            if (sDM.PotionOnOff)
            {
                percent2 = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();
                StringBuilderRemove();
                label_SwordView[3].text = sb.Append(str).Append(percent2.ToString("N2")).Append("%").ToString();
            }
            else
            {
                percent2 = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();
                StringBuilderRemove();
                label_SwordView[3].text = sb.Append(str).Append(percent2.ToString("N2")).Append("%").ToString();
            }
        }
        else
        {
            float percent2 = 1.0f;

            percent2 = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();

            StringBuilderRemove();
            label_SwordView[3].text = sb.Append(str).Append(percent2.ToString("N2")).Append("%").ToString();
        }

        MainStonSpriteCount();
    }

    /// <summary>
    /// Redraws the main stone counter and its two sprites from the stored mode: modes 0 and 1 show
    /// normal stones and mode 2 shows high stones. Any other value leaves them unchanged.
    /// </summary>
    public void MainStonSpriteCount()
    {
        int stonProcessOnoff = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 6));
        switch (stonProcessOnoff)
        {
            case 0:
            case 1:
                {
                    int ston = GameDatabase.GetInstance().gInfoValue.StonAll();
                    StringBuilderRemove();
                    // "{0:n0}" adds group separators and no decimals; 12345 becomes "x12,345" in a
                    // culture that groups digits with commas.
                    label_SwordView[6].text = sb.Append("x").Append(string.Format("{0:n0}", ston)).ToString();
                    spr_mainSton.spriteName = "Quest_3";
                    spr_setMainSton.spriteName = "Quest_3";

                    spr_mainSton.MakePixelPerfect();
                    spr_setMainSton.MakePixelPerfect();
                }
                break;
            case 2:
                {
                    int high_ston = GameDatabase.GetInstance().gInfoValue.HighStonAll();
                    StringBuilderRemove();
                    label_SwordView[6].text = sb.Append("x").Append(string.Format("{0:n0}", high_ston)).ToString();

                    // The high-stone sprites get a fixed 60 by 70 size instead of
                    // MakePixelPerfect, matching the size used in SwordStonePlusPercentCheck's
                    // toggle path.
                    spr_mainSton.spriteName = "high_ston_big_size";
                    spr_mainSton.width = 60;
                    spr_mainSton.height = 70;
                    spr_setMainSton.spriteName = "high_ston_big_size";
                    spr_setMainSton.width = 60;
                    spr_setMainSton.height = 70;
                }
                break;
        }
    }

    public void SetSkillOneMoney()
    {
    }

    public void SetSkillOneHpAtcion()
    {
        MonsterAttackDamage(list_skill1_coin, "skill", false);
    }

    /// <summary>
    /// Ends the attack-speed item and turns off its button effect. The item bars (0, 2, 4) end full
    /// at 1, while the skill bars (1, 3) end empty at 0.
    /// </summary>
    public void ProgressBarSpeedUp()
    {
        sDM.ItemAttackSpdUp = false;
        NGUITools.SetActive(ItemButtonEffect[1], false);
        label_uProgTimeTxt[0].text = string.Empty;
        uProgressBar[0].value = 1f;
        itemAttackSpd = -1f;
    }

    /// <summary>
    /// Clears skill bar 1 and its timer; unlike the item bars, it is left empty at 0.
    /// </summary>
    public void ProgressBarKangTa()
    {
        label_uProgTimeTxt[1].text = string.Empty;
        uProgressBar[1].value = 0.0f;
        timeSkillOne = -1f;
    }

    /// <summary>
    /// X2 and X5 share ItemButtonEffect[4], so the effect is hidden only when X5 is also off. The
    /// flag is cleared before ItemAttackPowerUpStart and AttackData so both run with X2 already
    /// off.
    /// </summary>
    public void ProgressBarX2()
    {
        sDM.ItemAttackPowerUpX2 = false;
        this.iAttackpowerUp.ItemAttackPowerUpStart();
        if (!sDM.ItemAttackPowerUpX5)
        {
            NGUITools.SetActive(this.ItemButtonEffect[4], false);
        }
        label_uProgTimeTxt[2].text = string.Empty;
        uProgressBar[2].value = 1.0f;
        itemAttackPowerX2 = -1f;
        AttackData();
    }
    public void ProgressBarGirgi()
    {
        label_uProgTimeTxt[3].text = string.Empty;
        uProgressBar[3].value = 0.0f;
        timeSkillTwoo = -1f;
    }
    /// <summary>
    /// Mirror of ProgressBarX2 for X5: the shared effect is hidden only when X2 is off too.
    /// </summary>
    public void ProgressBarX5()
    {
        sDM.ItemAttackPowerUpX5 = false;
        this.iAttackpowerUp.ItemAttackPowerUpStart();
        if (!sDM.ItemAttackPowerUpX2)
        {
            NGUITools.SetActive(this.ItemButtonEffect[4], false);
        }
        label_uProgTimeTxt[4].text = string.Empty;
        uProgressBar[4].value = 1.0f;
        itemAttackPowerX5 = -1f;
        AttackData();
    }


    /// <summary>
    /// Builds a skill hit as a BigInteger from the sword's max damage plus mDamagePoint, layering
    /// item, skill-tree, dungeon and family bonuses through BigIntBigDamage. Skills 0 and 2 read
    /// their own tree and family slots, while any other skillNum gets only the jewelry percent and
    /// a base of 10.
    /// </summary>
    private BigInteger SkillDamage(int skillNum)
    {
        int skillType = 0;
        // Day dungeons read the sword damage with type 1 instead of 0.
        if (gType == GameType.DayDungeon)
        {
            skillType = 1;
        }
        long SWORD_ATTACK_DATA = GameDatabase.GetInstance().gInfoValue.GetSwordMaxDmg(skillType) + GameDatabase.GetInstance().gInfoValue.mDamagePoint;
        int skillTree_lv = 0;
        float skillAbility = 1f;
        float percent = GameDatabase.GetInstance().gInfoValue.Jewelry0_Ability();
        // Each skill_lac entry refreshes its atlas before the damage is computed.
        for (int i = 0; i < skill_lac.Length; ++i)
        {
            skill_lac[i].GetSkillLevelAtlas();
        }
        switch (skillNum)
        {
            case 0: //공격력포인트
                {
                    skillTree_lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29));
                    percent += GameDatabase.GetInstance().gInfoValue.mSkillPercent[0];
                    // Tree level 1 applies its bonus only when enemy_num is 20, and level 2 only
                    // when it is not. The bonus is 1 + 0.05 per stored level, so level 4 gives
                    // 1.2. Any other tree level leaves skillAbility at 1.
                    if (1 <= skillTree_lv)
                    {
                        int skillLevel = 1;
                        switch(skillTree_lv)
                        {
                            case 1:
                                if(now_MonsterObjMng.enemy_num == 20)
                                {
                                    skillLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 8));
                                    skillAbility = 1f + (0.05f * skillLevel);
                                }
                                break;
                            case 2:
                                if(now_MonsterObjMng.enemy_num != 20)
                                {
                                    skillLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 9));
                                    skillAbility = 1f + (0.05f * skillLevel);
                                }
                                break;
                        }
                    }
                }
                break;
            case 2: //행운 아이템 확률 
                {
                    skillTree_lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 30));
                    percent += GameDatabase.GetInstance().gInfoValue.mSkillPercent[2];
                    if (1 <= skillTree_lv)
                    {
                        int skillLevel = 1;
                        switch(skillTree_lv)
                        {
                            case 1:
                                if(now_MonsterObjMng.enemy_num == 20)
                                {
                                    skillLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 10));
                                    skillAbility = 1f + (0.05f * skillLevel);
                                }
                                break;
                            case 2:
                                if(now_MonsterObjMng.enemy_num != 20)
                                {
                                    skillLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 11));
                                    skillAbility = 1f + (0.05f * skillLevel);
                                }
                                break;
                        }
                    }
                }
                break;
        }
        // basePercent rises to 15 for any tree level above 0, even when the enemy_num condition
        // above left skillAbility at 1.
        int basePercent = 10;
        if (skillTree_lv > 0)
        {
            basePercent = 15;
        }
        // Jewelry1_Ability is added once unconditionally and once more for each active item. With
        // both X2 and X5 on, it counts three times and itemType is 7.
        int itemType = 0;
        float itemAbility = 0;
        if (sDM.ItemAttackPowerUpX2)
        {
            itemType += 2;
            itemAbility += GameDatabase.GetInstance().gInfoValue.mSkillPercent[1];
            itemAbility += GameDatabase.GetInstance().gInfoValue.Jewelry1_Ability();
        }
        if (sDM.ItemAttackPowerUpX5)
        {
            itemType += 5;
            itemAbility += GameDatabase.GetInstance().gInfoValue.mSkillPercent[3];
            itemAbility += GameDatabase.GetInstance().gInfoValue.Jewelry1_Ability();
        }
        itemAbility += GameDatabase.GetInstance().gInfoValue.Jewelry1_Ability();

        int field_adsrp = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
        // addPoint1 is counted twice in addAll: once alone and once inside addPoint2. With tree
        // level 1, percent 0 and skillAbility 1.2, the second step receives IntFloat(18), since
        // (15 + 0) × 1.2 = 18.
        BigInteger addPoint1 = SWORD_ATTACK_DATA + BigIntBigDamage(SWORD_ATTACK_DATA, IntFloat(itemType + itemAbility));
        BigInteger addPoint2 = addPoint1 + BigIntBigDamage(addPoint1, IntFloat((basePercent + percent) * skillAbility));
        BigInteger addAll = addPoint1 + addPoint2;

        // The extra bonus based on xInt applies whenever at least one attack item is on.
        if (sDM.ItemAttackPowerUpX2 || sDM.ItemAttackPowerUpX5)
        {
            addAll += BigIntBigDamage(addAll, IntFloat(xInt * GameDatabase.GetInstance().gInfoValue.xSkl_kg_x));
        }

        // In day dungeons the result becomes twice torg minus BigIntBigDamage(torg, percentVal).
        // Type 4 first adds its own DayDungeonAddAbility entry to percentVal.
        if (gType == GameType.DayDungeon)
        {
            int day_type = day_DglevelInit.DayDg_Type;
            float percentVal = GameDatabase.GetInstance().gInfoValue.DayDungeonAbility[2];
            var torg = addAll;
            if (4 == day_type)
            {
                percentVal += GameDatabase.GetInstance().gInfoValue.DayDungeonAddAbility[day_type];
            }
            addAll = torg - (BigIntBigDamage(torg, IntFloat(percentVal)) - torg);
        }
        BigInteger addPoint = 0;
        switch(skillNum)
        {
            // Family bonuses stack per skill: skill 0 uses indices 0 and 25, skill 2 uses indices
            // 1 and 26, worth 1.5 and 3. With both active the call receives 4.5; with neither,
            // addPoint stays 0.
            case 0: //공격력포인트
                {
                    float check = 0f;
                    if (aFamilyDatabase.Active_IDX_0())
                    {
                        check += 1.5f;
                    }
                    if (aFamilyDatabase.Active_IDX_25())
                    {
                        check += 3f;
                    }
                    if (check > 0)
                    {
                        addPoint = BigIntBigDamage(addAll, IntFloat(check));
                    }
                }
                break;
            case 2: //행운 아이템 확률
                {
                    float check = 0f;
                    if (aFamilyDatabase.Active_IDX_1())
                    {
                        check += 1.5f;
                    }
                    if (aFamilyDatabase.Active_IDX_26())
                    {
                        check += 3f;
                    }
                    if (check > 0)
                    {
                        addPoint = BigIntBigDamage(addAll, IntFloat(check));
                    }
                }
                break;
        }
        return addAll + addPoint;
    }



    /// <summary>
    /// Forwards the tap to SkillOneAttack.
    /// </summary>
    public void SkillOneClick()
    {
        SkillOneAttack();
    }
}
