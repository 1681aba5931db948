/*
 * Rebuilds the sword-reinforcement screen from saved userData fields, and handles illustration
 * unlocks, the meter review-reward popup and the start of a reinforcement attempt. ViewInfoRefresh
 * reads the sword level, recomputes the derived stats through gInfoValue, and then sets the sword
 * sprites, colour layers, labels and effect sprites. SowrdReinforceStart checks the level, price
 * and stones before it calls SwordReinforceCorutin. SwordReinforceSuccess updates the result
 * effect and calls SwordReinforceTapClose, which may grant a level reward and then asks IllustType
 * about the "swordlv" illustration. IllustType maps progress counters to illustration numbers, and
 * IllustTapOpen records the unlock in userData5 and userData6, reports it to NetworkManager, and
 * may refresh the view and open the popup. All string building here goes through the shared sb
 * builder, and StringBuilderRemove is called before each chain.
 */
using UnityEngine;
using System;
using ScottGarland;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// 뷰 갱신
    /// </summary>
    public void ViewInfoRefresh()
    {
        MaxRelicePoint();
        GameDatabase.GetInstance().gInfoValue.Equip();

        // The value read here is replaced in both branches below. In the DayDungeon game type the
        // level comes from userData16 field 7 rather than userData0 field 0, and dungeonBool
        // records which source was used so that later steps choose the dungeon sprites and dash
        // labels.
        int getSwordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

        bool dungeonBool = false;
        if (gType == GameType.DayDungeon)
        {
            getSwordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
            dungeonBool = true;
        }
        else
        {
            getSwordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
            dungeonBool = false;
        }
        // mGetSwordLevel keeps the unclamped level, because the clamp to MaxSwordLevel happens
        // further down.
        mGetSwordLevel = getSwordLv;


        SkillLockUnLock();
        PetLabelSet();
        RebirthRefresh();
        PlayerHead();
        RecoveryLevelLock();
        GameDatabase.GetInstance().gInfoValue.EverlastingData();
        GameDatabase.GetInstance().gInfoValue.PlusDamage();
        // Both jewelry property calls receive the raw level, before it is clamped to
        // MaxSwordLevel.
        GameDatabase.GetInstance().gInfoValue.SwordX_JewelryProperty(getSwordLv);
        GameDatabase.GetInstance().gInfoValue.SwordO_JewelryProperty(getSwordLv);

        SwordJewelryMainIcon();

        GameDatabase.GetInstance().gInfoValue.SettingSwordDamage(0);

        GameDatabase.GetInstance().pDataReturn.SettingPetDamage();
        PetInit();

        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
        aFmy_chrt_mng.FieldFamilySetting();

        // Runs after SettingFamilyDamage and fills the first 37 entries of m_jry_ability_fDmg.
        // Each entry is damage * Jewelry3_Ability() + damage, truncated to long. For example,
        // damage 1000 with an ability of 0.25 gives 1250. Jewelry3_Ability is called again for
        // every entry.
        for (int i = 0; i < 37; i++)
        {
            long damage = GameDatabase.GetInstance().gInfoValue.mFamilyDmg[i];
            GameDatabase.GetInstance().gInfoValue.m_jry_ability_fDmg[i] = (long)(damage * GameDatabase.GetInstance().gInfoValue.Jewelry3_Ability() + damage);
        }


        // From here on the level is capped at MaxSwordLevel. It indexes the sword text table,
        // vector3_Sword and the rating lookups below.
        if (getSwordLv >= GameDatabase.GetInstance().gInfoValue.MaxSwordLevel)
        {
            getSwordLv = GameDatabase.GetInstance().gInfoValue.MaxSwordLevel;
        }
        SwordReinfoceBgCheck();

        // Levels above 130 get an extra colour layer in slot 1, taken from the rating of
        // SsSwordLvAtlasLv(level).
        bool ssOn = false;
        if (getSwordLv > 130)
            ssOn = true;

        int ratingColor = GameDatabase.GetInstance().SwordRating(getSwordLv);


        // Builds the five-slot colour animation for the centre sword. Slots 0 and 4 are
        // transparent. Slots 2 and 3 take the rating colour at alpha 0.4, or at alpha 0.7 above
        // level 130, where slot 1 becomes fully opaque. Ratings below 2 leave all five slots
        // transparent. new Color[5] starts every channel at zero, so setting only .a leaves the
        // colour black.
        Color[] ccc = new Color[5];

        if (ratingColor >= 2)
        {
            ccc[0].a = 0;
            ccc[2] = color_SwordText[ratingColor];
            ccc[3] = color_SwordText[ratingColor];
            ccc[4].a = 0;

            if (ssOn == false)
            {
                ccc[1].a = 0;
                ccc[2].a = 0.4f;
                ccc[3].a = 0.4f;
            }
            else
            {
                int aaa = GameDatabase.GetInstance().SsSwordLvAtlasLv(getSwordLv);
                int bbb = GameDatabase.GetInstance().SwordRating(aaa);
                ccc[1] = color_SwordText[bbb];
                ccc[1].a = 1;
                ccc[2].a = 0.7f;
                ccc[3].a = 0.7f;
            }
        }
        else
        {
            ccc[0].a = 0;
            ccc[1].a = 0;
            ccc[2].a = 0;
            ccc[3].a = 0;
            ccc[4].a = 0;
        }

        mCenterSwordColor.colorAnimation = ccc;


        // In the dungeon both sword sprites switch to the dungeon atlas. Otherwise
        // SwordAtlasChange picks the atlas from the level.
        if (dungeonBool)
        {
            sprite_sword[0].atlas = atlas_sword_dungeon;
            sprite_sword[1].atlas = atlas_sword_dungeon;
        }
        else
        {
            SwordAtlasChange(getSwordLv);
        }

        string sName = "sword";

        if (!dungeonBool)
        {
            // The sword name is the entry at the level index in the "sword" text table, and the
            // sprite comes from SwordImage for that level.
            sName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sword")[getSwordLv];
            string spriteName = GameDatabase.GetInstance().SwordImage(getSwordLv);

            sprite_sword[0].spriteName = spriteName;
            sprite_sword[0].transform.localPosition = vector3_Sword[getSwordLv];
            sprite_sword[0].MakePixelPerfect();

            sprite_sword[1].spriteName = spriteName;
            sprite_sword[1].MakePixelPerfect();

            float reinfor = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();
            StringBuilderRemove();
            string per_mark = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[223];
            // Label 3 shows etc_string entry 223 followed by the reinforce percentage with two
            // decimals and a % sign.
            label_SwordView[3].text = sb.Append(per_mark).Append(reinfor.ToString("N2")).Append("%").ToString();
            label_SwordView[3].applyGradient = false;

            // Label 4 shows "MAX" at the capped level and the formatted reinforcement price
            // otherwise.
            if (getSwordLv >= GameDatabase.GetInstance().gInfoValue.MaxSwordLevel)
                label_SwordView[4].text = "MAX";
            else
                label_SwordView[4].text = ConvertMoneyToString(GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(getSwordLv).ToString());
        }
        else if (dungeonBool)
        {
            // The dungeon sword index is trunc(level * 0.1) + 1, reduced by one on exact multiples
            // of 10. Level 7 gives 1, level 10 gives 2 - 1 = 1, and level 11 gives 2, so each
            // index covers ten levels.
            int getDungeonIndex = (int)Math.Truncate((double)(getSwordLv * 0.1f)) + 1;

            bool cal10check = false;
            if (getSwordLv % 10 == 0)
            {
                cal10check = true;
            }

            if (cal10check)
                getDungeonIndex -= 1;
        


            sName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("dg_sword")[getDungeonIndex];
            StringBuilderRemove();
            // The dungeon sprite name is "dg_sword_" plus the index, drawn at the origin. Labels 3
            // and 4 show "-" because no rate or price is displayed here.
            string spriteName = sb.Append("dg_sword_").Append(getDungeonIndex).ToString();

            sprite_sword[0].spriteName = spriteName;
            sprite_sword[0].transform.localPosition = Vector3.zero;
            sprite_sword[0].MakePixelPerfect();

            sprite_sword[1].spriteName = spriteName;
            sprite_sword[1].MakePixelPerfect();

            label_SwordView[3].text = "-";
            label_SwordView[3].applyGradient = false;
            label_SwordView[4].text = "-";
        }

        // The result sprite always uses the normal sword image and the vector3_Sword position for
        // the clamped level, even in dungeon mode.
        upgradeResultSword.spriteName = GameDatabase.GetInstance().SwordImage(getSwordLv);
        upgradeResultSword.transform.localPosition = vector3_Sword[getSwordLv];
        upgradeResultSword.MakePixelPerfect();



        Color clData = color_SwordText[ratingColor];

        StringBuilderRemove();
        // Label 0 reads "Lv" + level + "," + name and is tinted with the current rating colour.
        label_SwordView[0].text = sb.Append("Lv").Append(getSwordLv).Append(",").Append(sName).ToString();
        label_SwordView[0].color = clData;



        // 검 강화 정보 옆에 Lv에 맞는 슬롯 개방 정보 표시.
        StringBuilderRemove();
        label_SwordView[15].text = sb.Append("Lv").Append(getSwordLv).Append(" SLOT").ToString();
        // ccc_2 folds ratings above 13 down by 13 (rating 15 becomes 2) for the rating_attack_eff_
        // sprite names. Ratings up to 13 are used unchanged.
        int ccc_2 = ratingColor;
        if (ratingColor > 13)
        {
            ccc_2 = ratingColor - 13;
        }

        if (getSwordLv <= GameDatabase.GetInstance().gInfoValue.MaxSwordLevel)
        {
            // Label 1 shows the next rating's text in brackets, coloured with
            // color_SwordText[ratingColor + 1].
            Color clData1 = color_SwordText[ratingColor + 1];

            StringBuilderRemove();
            label_SwordView[1].text = sb.Append("[").Append(SwordRatingText(ratingColor + 1)).Append("]").ToString();
            label_SwordView[1].color = clData1;

            ///////////////공격력 뒷배경 이펙트
            for (int i = 0; i < AttackSwordLvEffBg.Length; i++)
            {
                StringBuilderRemove();
                AttackSwordLvEffBg[i].spriteName = sb.Append("rating_attack_eff_").Append(ccc_2).ToString();
            }

            for (int i = 0; i < MechanicAttackSwordLvEffBg.Length; i++)
            {
                StringBuilderRemove();
                MechanicAttackSwordLvEffBg[i].spriteName = sb.Append("rating_attack_eff_").Append(ccc_2).ToString();
            }                

            StringBuilderRemove();
            mg_finger_tchSpr.spriteName = sb.Append("rating_attack_eff_").Append(ccc_2).ToString();
        }


        // The screen-attack sprites are updated in every case and resized with MakePixelPerfect
        // after their sprite changes.
        for (int j = 0; j < spr_screenAttack.Length; j++)
        {
            StringBuilderRemove();
            spr_screenAttack[j].spriteName = sb.Append("rating_attack_eff_").Append(ccc_2).ToString();
            spr_screenAttack[j].MakePixelPerfect();
        }


        SwordDamageLabel();

        // ETC_GAMEOBJECT[0] is active only when the level is below the maximum and a multiple of
        // 10. At the maximum it is always turned off. The activeSelf checks skip calls that would
        // set the same state.
        if (getSwordLv < GameDatabase.GetInstance().gInfoValue.MaxSwordLevel)
        {
            if (getSwordLv % 10 == 0)
            {
                if (!ETC_GAMEOBJECT[0].activeSelf)
                {
                    NGUITools.SetActive(ETC_GAMEOBJECT[0], true);
                }
            }
            else
            {
                if (ETC_GAMEOBJECT[0].activeSelf)
                {
                    NGUITools.SetActive(ETC_GAMEOBJECT[0], false);
                }
            }
        }
        else
        {
            NGUITools.SetActive(ETC_GAMEOBJECT[0], false);
        }

        // 강화 확률 +는 고대 스톤을 뺏을 때 false로 저장.
        int stt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
        // With no stones left (userData0 field 3 at zero or below), the stone boost is turned off:
        // PotionOnOff becomes false, userData0 field 11 is saved as "0", the toggle label reads
        // "ON" and the item effect is hidden.
        if (stt <= 0)
        {
            sDM.PotionOnOff = false;
            GameDatabase.GetInstance().DictionarySetData("userData0", 11, "0");
            lab_stonOnOff.text = "ON";
            NGUITools.SetActive(ItemButtonEffect[2], false);
        }
 
        // The stone and potion bonus checks run only outside the dungeon, in "refresh" mode.
        if (dungeonBool == false)
        {
            // PotionOnOff = 스톤 사용 여부 유무.
            // userData0[3] = 스톤 보유 개수.
            SwordStonePlusPercentCheck("refresh");
            SwordPotionPlusPercentCheck("refresh");
        }


        // The money, meter and stat recalculations run after all the sword, pet and family damage
        // setup above.
        MoneyViewRefresh("diamond", false);

        MeterCheck();

        GameDatabase.GetInstance().gInfoValue.CriticalPercent();

        GameDatabase.GetInstance().gInfoValue.TotalDamage();

        GameDatabase.GetInstance().gInfoValue.CriticalDamage();

        GameDatabase.GetInstance().gInfoValue.OnSecondGold();

        GameDatabase.GetInstance().gInfoValue.AutoAttackSpeed();

        GameDatabase.GetInstance().gInfoValue.SkillData();

        AutoSkillBottomOnOffText();

        fingerMV.FingerViewSort();
    }

    /// <summary>
    /// Writes the current attack_minDmg and attack_maxDmg to labels 2 and 12 in money format, so
    /// those fields must already hold the new values.
    /// </summary>
    public void SwordDamageLabel()
    {
        label_SwordView[2].text = ConvertMoneyToString(attack_minDmg.ToString());
        label_SwordView[12].text = ConvertMoneyToString(attack_maxDmg.ToString());
    }

    /// <summary>
    /// Maps the seven sword levels that carry an illustration to its number and returns -1 for
    /// every other level. The "swordlv" case of IllustType repeats the same pairs.
    /// </summary>
    int SwordLevelIllust(int sLv)
    {
        switch (sLv)
        {
            case 10:
                return 0;
            case 25:
                return 3;
            case 40:
                return 23;
            case 55:
                return 2;
            case 60:
                return 5;
            case 80:
                return 4;
            case 85:
                return 24;

            default:
                return -1;
        }
    }

    /// <summary>
    /// Maps twelve rebirth counts to illustration numbers 6 to 17, and returns -1 for any other
    /// count.
    /// </summary>
    int RebirthCntIllust(int rCnt)
    {
        switch (rCnt)
        {
            case 1:
                return 6;
            case 3:
                return 7;
            case 6:
                return 8;
            case 9:
                return 9;
            case 12:
                return 10;
            case 15:
                return 11;
            case 30:
                return 12;
            case 60:
                return 13;
            case 90:
                return 14;
            case 120:
                return 15;
            case 240:
                return 16;
            case 300:
                return 17;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Maps the counts 1, 25, 50, 100, 250 and 500 to illustration numbers 44 to 49, and returns -1
    /// otherwise.
    /// </summary>
    int MakingCntIllust(int cnt)
    {
        switch (cnt)
        {
            case 1:
                return 44;
            case 25:
                return 45;
            case 50:
                return 46;
            case 100:
                return 47;
            case 250:
                return 48;
            case 500:
                return 49;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Turns a progress key into an illustration number, checks the saved collected flag where a
    /// case has one, and calls IllustTapOpen with autoClose true. The TapOpen argument is passed
    /// through unchanged.
    /// </summary>
    public void IllustType(string illustType, bool TapOpen = true)
    {
        switch (illustType)
        {
            case "making":
                // The "making" case opens whenever userData0 field 23 equals a table count,
                // without reading a userData6 flag.
                int sCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 23));

                int willust = MakingCntIllust(sCnt);

                if (willust == -1)
                    return;

                IllustTapOpen(willust, true, TapOpen);
                break;
            case "swordlv":
                int swordlv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
                int iIot = SwordLevelIllust(swordlv);
                if (iIot == -1)
                    return;
                // Opens only while userData6 at the mapped index is still "0". The inner switch
                // passes the same numbers that SwordLevelIllust returns.
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", iIot) == "0")
                {
                    switch (swordlv)
                    {
                        case 10:
                            IllustTapOpen(0, true, TapOpen);
                            break;
                        case 25:
                            IllustTapOpen(3, true, TapOpen);
                            break;
                        case 40:
                            IllustTapOpen(23, true, TapOpen);
                            break;
                        case 55:
                            IllustTapOpen(2, true, TapOpen);
                            break;
                        case 60:
                            IllustTapOpen(5, true, TapOpen);
                            break;
                        case 80:
                            IllustTapOpen(4, true, TapOpen);
                            break;
                        case 85:
                            IllustTapOpen(24, true, TapOpen);
                            break;
                    }
                }
                break;
            case "rebirth":
                int rebirthCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));

                int iRotl = RebirthCntIllust(rebirthCnt);

                if (iRotl == -1)
                    return;

                // The rebirth case checks userData5, the per-illustration count that IllustTapOpen
                // increments, rather than userData6.
                if (GameDatabase.GetInstance().DictionaryGetData("userData5", iRotl) == "0")
                {
                    IllustTapOpen(iRotl, true, TapOpen);
                }
                break;
            case "spdup":
                // Each fixed-key case reads userData6 at the index equal to its illustration
                // number, and "0" means it has not been collected yet.
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 1) == "0")
                {
                    IllustTapOpen(1, true, TapOpen);
                }
                break;

            case "equipment_frist":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 18) == "0")
                {
                    IllustTapOpen(18, true, TapOpen);
                }
                break;
            case "equipment_fur":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 19) == "0")
                {
                    IllustTapOpen(19, true, TapOpen);
                }
                break;
            case "equipment_bone":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 20) == "0")
                {
                    IllustTapOpen(20, true, TapOpen);
                }
                break;
            case "equipment_angel":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 21) == "0")
                {
                    IllustTapOpen(21, true, TapOpen);
                }
                break;
            case "frist_boss":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 22) == "0")
                {
                    IllustTapOpen(22, true, TapOpen);
                }
                break;
            case "meter100":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 30) == "0")
                {
                    IllustTapOpen(30, true, TapOpen);
                }
                break;
            case "meter200":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 31) == "0")
                {
                    IllustTapOpen(31, true, TapOpen);
                }
                break;
            case "meter500":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 32) == "0")
                {
                    IllustTapOpen(32, true, TapOpen);
                }
                break;
            case "meter1000":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 33) == "0")
                {
                    IllustTapOpen(33, true, TapOpen);
                }
                break;
            case "meter2000":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 34) == "0")
                {
                    IllustTapOpen(34, true, TapOpen);
                }
                break;
            case "monball":
                // Only an exact count of 50 or 100 in userData0 field 9 triggers a case, opening
                // illustration 25 or 26.
                int monBall = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 9));
                if (monBall == 50)
                {
                    if (GameDatabase.GetInstance().DictionaryGetData("userData6", 25) == "0")
                    {
                        IllustTapOpen(25, true, TapOpen);
                    }
                }
                else if (monBall == 100)
                {
                    if (GameDatabase.GetInstance().DictionaryGetData("userData6", 26) == "0")
                    {
                        IllustTapOpen(26, true, TapOpen);
                    }
                }
                break;
            case "family_frist":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 27) == "0")
                {
                    IllustTapOpen(27, true, TapOpen);
                }
                break;
            case "family_15":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 28) == "0")
                {
                    IllustTapOpen(28, true, TapOpen);
                }
                break;
            case "family_30":
                if (GameDatabase.GetInstance().DictionaryGetData("userData6", 29) == "0")
                {
                    IllustTapOpen(29, true, TapOpen);
                }
                break;
            default:
                // Any other key must be at least 8 characters long, and at least 11 to reach the
                // familyEver5 test, or Substring throws. Keys such as "maxLevel_family_3" are
                // found by trying q from 0 to 151, and the match reads f200_dKey[3] (or
                // f100_dKey[q] for "100Level_family_") against userData7.
                if (illustType.Substring(0, 8) == "100Level" || illustType.Substring(0, 8) == "maxLevel")
                {
                    int[] key = IllustratorClass.f100_dKey;
                    int[] key2 = IllustratorClass.f200_dKey;

                    for (int q = 0; q < 152; q++)
                    {
                        StringBuilderRemove();
                        string sd = sb.Append("100Level_family_").Append(q).ToString();
                        if (illustType == sd)
                        {
                            if (GameDatabase.GetInstance().DictionaryGetData("userData7", key[q]) == "0")
                            {
                                IllustTapOpen(key[q], true, TapOpen);
                            }
                            // This break leaves only the for loop. The switch then ends at its own
                            // break.
                            break;
                        }
                        StringBuilderRemove();
                        string sd2 = sb.Append("maxLevel_family_").Append(q).ToString();
                        if (illustType == sd2)
                        {
                            if (GameDatabase.GetInstance().DictionaryGetData("userData7", key2[q]) == "0")
                            {
                                IllustTapOpen(key2[q], true, TapOpen);
                            }
                            break;
                        }
                    }
                }
                else if (illustType.Substring(0, 11) == "familyEver5")
                {
                    // "familyEver5_" keys are matched for every index of fEver5_dKey, and the
                    // matching key entry is checked in userData7.
                    int[] key = IllustratorClass.fEver5_dKey;

                    for (int q = 0; q < key.Length; q++)
                    {
                        StringBuilderRemove();
                        string sd = sb.Append("familyEver5_").Append(q).ToString();
                        if (illustType == sd)
                        {
                            if (GameDatabase.GetInstance().DictionaryGetData("userData7", key[q]) == "0")
                            {
                                IllustTapOpen(key[q], true, TapOpen);
                            }
                            break;
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Stores the number and autoClose on illsu_tap. With autoClose set and a number other than -1,
    /// it records one more collection in userData5, capped at the illust_get_cnt entry, and sets
    /// the userData6 flag to "1".
    /// </summary>
    public void IllustTapOpen(int number, bool autoClose, bool tapOpen = true)
    {
        illsu_tap.ill_number = number;
        illsu_tap.tap_autoClose = autoClose;

        if (autoClose && number != -1)
        {
            int i = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", number));

            // The text tables illust_get_cnt and illust_rating are read at number + 1, one past
            // the illustration number.
            int i_max = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_get_cnt")[number + 1]);

            bool GPGS_submit = false;

            // Below the cap the count goes up by one. At the cap, only caps of 10 or 1 write
            // illustMaxGetCnt to cap + 1 and rewrite the count as the cap value.
            if (i < i_max)
            {
                GameDatabase.GetInstance().DictionarySetData("userData5", number, (i + 1).ToString());
            }
            else if (i_max == 10)
            {
                EncryptedPlayerPrefs.SetInt("illustMaxGetCnt" + number, i_max + 1);
                GameDatabase.GetInstance().DictionarySetData("userData5", number, "10");
            }
            else if (i_max == 1)
            {
                // GPGS_submit is set only when a cap of 1 has already been reached, and it stops
                // the update send below.
                GPGS_submit = true;
                EncryptedPlayerPrefs.SetInt("illustMaxGetCnt" + number, i_max + 1);
                GameDatabase.GetInstance().DictionarySetData("userData5", number, "1");
            }

            GameDatabase.GetInstance().DictionarySetData("userData6", number, "1");

            int pDate1 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData5", number));
            int pDate2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData6", number));
            int pDate3 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData15", number));

            int rat = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("illust_rating")[number + 1]);
            // ratFULL is the rating times the new count. For example, rating 3 with count 4 gives
            // 12, which is sent to the server and to Star_google_Achievement.
            int ratFULL = rat * pDate1;

            // A count of 0 before this call sends an insert, and a count of 1 to 9 sends an update
            // unless GPGS_submit is set. For example, with a cap of 1 the first call inserts count
            // 1, and the second call takes the cap branch and sends nothing.
            if (i == 0)
            {
                NetworkManager.Instance.IllustratorInsertSender(number, pDate1, ratFULL, pDate2, pDate3);
            }
            else if (i >= 1 && i < 10 && !GPGS_submit)
            {
                NetworkManager.Instance.IllustratorUpdateSender(number, pDate1, ratFULL, pDate2, pDate3);
            }

            Star_google_Achievement(ratFULL);

            GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(17);

            GPGServiceDataManager.OnlyPrefabSave(0);

            // When tapOpen is true the whole view is refreshed first. The popup opens only while
            // i_max is at least the illustMaxGetCnt value read from PlayerPrefs for this number.
            if (tapOpen == true)
            {
                ViewInfoRefresh();

                int t_count = PlayerPrefs.GetInt("illustMaxGetCnt" + number);

                if (i_max >= t_count)
                {
                    POPUP_OPEN(illsu_tap.gameObject);
                }
            }
        }
        else if (autoClose == false && number >= 0)
        {
            POPUP_OPEN(illsu_tap.gameObject);
        }
    }

    void ReviewMeterReward(int meter)
    {
        // Nothing happens when the review is complete and no popup object exists, or when
        // reinforcement is in the RF_FALSE state.
        if (reviewComplete == true && review_gps_rwd == null)
            return;

        if (rf_state == SwordReinforceState.RF_FALSE)
            return;

        bool cour = false;

        // userData0 field 14 is the reward step: step 0 pays at meter 80, step 1 at 180 and step 2
        // at 300, and each payout advances the step. The rewards therefore come once each and in
        // order. Reaching 180 while still at step 0 gives nothing.
        int reward_index = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 14));

        if (reward_index == 0 && meter == 80)
        {
            cour = true;
            GameDatabase.GetInstance().DictionarySetData("userData0", 14, "1");
        }
        else if (reward_index == 1 && meter == 180)
        {
            cour = true;
            GameDatabase.GetInstance().DictionarySetData("userData0", 14, "2");
        }
        else if (reward_index == 2 && meter == 300)
        {
            cour = true;
            GameDatabase.GetInstance().DictionarySetData("userData0", 14, "3");
        }

        if (cour)
        {
            
            // Slot 5 holds the gold reward, RewardBonusGold() * 50, as a string. Slots 0 to 4 hold
            // the fixed item counts that ReviewForntReward later grants.
            var mReward = RewardBonusGold() * 50;

            review_mReward[0] = 300;
            review_mReward[1] = 150;
            review_mReward[2] = 50;
            review_mReward[3] = 1;
            review_mReward[4] = 1;
            review_mReward[5] = mReward.ToString();

            // The popup is instantiated under swordUIBoxPopUpParent, and its children are
            // configured by name. At step 0 the close and review buttons stay and the
            // reward-get-close button is hidden. At later steps the close and review buttons are
            // hidden and the reward button moves to (0, -360).
            GameObject review_reward_OBJ = Instantiate(GameDatabase.LoadResourcesPrefab("popup_review_gps_reward"));
            review_gps_rwd = review_reward_OBJ;
            review_reward_OBJ.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(review_reward_OBJ);
            Transform[] tr = review_reward_OBJ.GetComponentsInChildren<Transform>();
            foreach (Transform tttr in tr)
            {
                if (tttr.name == "button_close")
                {
                    if (reward_index == 0)    
                    {
                        // continue skips the remaining name checks for this child, because none of
                        // them can match once one name has.
                        continue;
                    }
                    else
                    {
                        NGUITools.SetActive(tttr.gameObject, false);
                    }
                }

                if (tttr.name == "button_rwd_get_close")
                {
                    if (reward_index == 0)
                    {
                        NGUITools.SetActive(tttr.gameObject, false);
                    }
                    else
                    {
                        tttr.localPosition = new Vector3(0f, -360f, 0f);
                    }
                }

                if (tttr.name == "button_review")
                {
                    if (reward_index == 0)
                    {
                        continue;
                    }
                    else
                    {
                        NGUITools.SetActive(tttr.gameObject, false);
                    }
                }

                if (tttr.name == "Label_next_rwd")
                {
                    if (reward_index == 0)
                    {
                        // Text-table strings hold literal \n sequences, which are replaced with
                        // real newlines.
                        tttr.GetComponent<UILabel>().text = GameDatabase.EtcStringLoad("tap_text", 232).Replace(@"\n", "\n");
                    }
                    else
                    {
                        tttr.GetComponent<UILabel>().text = GameDatabase.EtcStringLoad("tap_text", 290).Replace(@"\n", "\n");
                    }
                }

                if (tttr.name == "Label_text")
                {
                    if (reward_index == 0)
                    {
                        // StringChangeInput fills the meter value into etc_string entry 547. Later
                        // steps use entry 548, which has no value filled in.
                        string[] ss = { meter.ToString() };
                        string sss = GameDatabase.EtcStringLoad("etc_string", 547);
                        tttr.GetComponent<UILabel>().text = GameDatabase.GetInstance().StringChangeInput(sss, ss).Replace(@"\n", "\n");
                    }
                    else
                    {
                        tttr.GetComponent<UILabel>().text = GameDatabase.EtcStringLoad("etc_string", 548).Replace(@"\n", "\n");
                    }
                }

                if (tttr.name == "Label_review_p")
                {
                    StringBuilderRemove();
                    tttr.GetComponent<UILabel>().text = sb.Append("x").Append(review_mReward[0]).ToString();
                }

                if (tttr.name == "Label_review_s")
                {
                    StringBuilderRemove();
                    tttr.GetComponent<UILabel>().text = sb.Append("x").Append(review_mReward[1]).ToString();
                }

                if (tttr.name == "Label_review_d")
                {
                    StringBuilderRemove();
                    tttr.GetComponent<UILabel>().text = sb.Append("x").Append(review_mReward[2]).ToString();
                }

                if (tttr.name == "Label_review_tk_p")
                {
                    StringBuilderRemove();
                    tttr.GetComponent<UILabel>().text = sb.Append("x").Append(review_mReward[3]).ToString();
                }

                if (tttr.name == "Label_review_mt_ss")
                {
                    StringBuilderRemove();
                    tttr.GetComponent<UILabel>().text = sb.Append("x").Append(review_mReward[4]).ToString();
                }

                if (tttr.name == "Label_review_rgold")
                {
                    tttr.GetComponent<UILabel>().text = ConvertMoneyToString(review_mReward[5].ToString());
                }

                if (tttr.name == "Label_title")
                {
                    // The title text fills the meter value into etc_string entry 488.
                    string[] ss = {meter.ToString()};
                    string sss = GameDatabase.EtcStringLoad("etc_string", 488);

                    string ssdd = GameDatabase.GetInstance().StringChangeInput(sss, ss);
                    tttr.GetComponent<UILabel>().text = ssdd;
                }
            }

            POPUP_OPEN(review_reward_OBJ);
        }
    }

    /// <summary>
    /// Grants the values that ReviewMeterReward stored in review_mReward: the gold in slot 5, one
    /// increment of each NetworkManager counter, and slots 0 to 2 through PSD_Save. It must run
    /// after the popup has filled the array.
    /// </summary>
    public void ReviewForntReward()
    {
        gm.CalculationMoneySave(review_mReward[5].ToString(), 1, false);

        NetworkManager.Instance.mi_fmy_ticket_p++;
        NetworkManager.Instance.mi_mat_box_ss++;
        GameDatabase.GetInstance().gInfoValue.PSD_Save((int)review_mReward[0], (int)review_mReward[1], (int)review_mReward[2], 0, true, true);
    }

    /// <summary>
    /// 검 강화 결과
    /// </summary>
    public void SwordReinforceTapClose(GameObject g)
    {
        // The level-up reward fires on levels ending in 1 (11, 21, ...). When LvJump10BoolReward
        // is set, the saved level is stepped back by one, so 22 is checked as 21.
        int _SwordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

        if (LvJump10BoolReward)
            _SwordLv -= 1;

        if (_SwordLv % 10 == 1)
        {
            StringBuilderRemove();
            string str = sb.Append("lvupreward").Append(_SwordLv).ToString();
            // An empty value for the "lvupreward" + level key means this level's reward has not
            // been granted yet.
            if (EncryptedPlayerPrefs.GetString(str) == string.Empty)
            {
                SwordUpgradeRatingUp(_SwordLv);
            }
        }

        // The illustration check reads the stored level itself, so it does not see the step back
        // above.
        IllustType("swordlv");
    }

    /// <summary>
    /// Grants the level-up box and then saves "1" under "lvupreward" + level, so
    /// SwordReinforceTapClose skips this level from then on.
    /// </summary>
    public void SwordUpgradeRatingUp(int sword_lv)
    {
        BossKillBox("swordLvUp");

        StringBuilderRemove();
        string str = sb.Append("lvupreward").Append(sword_lv).ToString();

        EncryptedPlayerPrefs.SetString(str, "1");
    }

    public void CityAutoSwordReinforce()
    {
    }

    public void SowrdReinforceStart(bool destruction_Ignore = false, bool rf_popup = false)
    {
        // Acts only in the RF_TRUE state. At level 130 with mi_cho_sword at 0, it shows notice 483
        // (closing after 5 seconds) during fever or notice 454 otherwise, and stops there.
        if (rf_state == SwordReinforceState.RF_TRUE)
        {
            int swordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

            if (swordLv == 130 && (NetworkManager.Instance.mi_cho_sword == 0))
            {
                if (GameDatabase.GetInstance().NowFiver == true)
                {
                    _notic.closeTime = 5;
                    NotiTextPopUp(483, null, ButtonTag.InChoSword,true);

                }
                else
                {
                    NotiTextPopUp(454, null, ButtonTag.InChoSword, true);
                }

                return;
            }

            ScottGarland.BigInteger money = GetAllMoney();
            long _rPrice = GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(swordLv);

            // 골드 피버 상태에서는 0원에 강화를 진행.
            if (GameDatabase.GetInstance().NowFiver == true)
                _rPrice = 0;


            // The attempt goes ahead only below level 260 and only when the price is strictly less
            // than the total money. During fever the price is 0, so any positive balance is
            // enough.
            if (swordLv < 260 && (BigInteger)_rPrice < money)
            {
                // RE : 고대 스톤 강화 확률 사용 여부 체크하는 부분.

                // 골드 피버에서는 강화도 체크 할 필요 없음.
                if (GameDatabase.GetInstance().NowFiver == false)
                {
                    // userData[0] = 검 강화 관련 정보
                    // [3] = 스톤 보유개수

                    int own_stton = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
                    int SwordReinP = GameDatabase.GetInstance().gInfoValue.SwordReinforcePotionSton()[0];
                    // Outside fever, from level 80 up and unless destruction_Ignore is set, the
                    // attempt needs at least SwordReinforcePotionSton()[0] stones and PotionOnOff
                    // switched on. Otherwise notice 4 opens with the MainReinforceWaringGoGo tag.
                    if (swordLv >= 80 && destruction_Ignore == false)
                    {
                        if (own_stton < SwordReinP || sDM.PotionOnOff == false)
                        {

                            gm.NotiTextPopUp(4, null, ButtonTag.MainReinforceWaringGoGo);
                            return;
                        }

                    }
                }
                SwordReinforceCorutin(_rPrice);
            }
            else
            {
                // At level 260 or above the stored level is rewritten as 260. When money is too
                // short the method returns with no message.
                if (swordLv >= 260)
                    GameDatabase.GetInstance().DictionarySetData("userData0", 0, 260.ToString());
                return;

            }

        }
    }

    public void SwordReinforce()
    {
        // Reinforcement is blocked while there is no monster manager, while a popup or rebirth is
        // active, or during a boss update or attack.
        if (now_MonsterObjMng == null)
            return;

        //// 팝업이 떠 있는 경우에는 강화 안됨.
        if (nowPopup == true || rebirthTime == true)
            return;

        if (mBossUpdate == true || mBossAttackStart == true)
            return;

        SowrdReinforceStart(false, false);
    }

    /// <summary>
    /// Counts quest 4 and builds the same five-slot colour layout as ViewInfoRefresh, without the
    /// branch for ratings below 2 and without the level clamp. It applies that layout to
    /// upgradeResultEff and then runs the level reward and illustration checks through
    /// SwordReinforceTapClose.
    /// </summary>
    void SwordReinforceSuccess()
    {
        int swordLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

        GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(4);
        upgradeResultSword.spriteName = GameDatabase.GetInstance().SwordImage(swordLv);

        bool ssOn = false;
        if (swordLv > 130)
            ssOn = true;

        int ratingColor = GameDatabase.GetInstance().SwordRating(swordLv);

        Color[] ccc = new Color[5];

        ccc[0].a = 0;
        ccc[2] = color_SwordText[ratingColor];
        ccc[3] = color_SwordText[ratingColor];
        ccc[4].a = 0;

        if (ssOn == false)
        {
            ccc[1].a = 0;
            ccc[2].a = 0.4f;
            ccc[3].a = 0.4f;
        }
        else
        {
            int aaa = GameDatabase.GetInstance().SsSwordLvAtlasLv(swordLv);
            int bbb = GameDatabase.GetInstance().SwordRating(aaa);
            ccc[1] = color_SwordText[bbb];
            ccc[1].a = 1;
            ccc[2].a = 0.7f;
            ccc[3].a = 0.7f;
        }

        upgradeResultEff.colorAnimation = ccc;

        SwordReinforceTapClose(obj_upgradeResultPop);
    }

    /// <summary>
    /// Wraps mLvJump10BoolReward. SwordReinforceTapClose reads it to check the reward level one
    /// below the stored level.
    /// </summary>
    public bool LvJump10BoolReward
    {
        get { return mLvJump10BoolReward; }
        set { mLvJump10BoolReward = value; }
    }
}
