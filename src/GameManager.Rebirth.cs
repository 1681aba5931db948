/*
 * Runs the rebirth (reset) cycle on the shared GameManager and several popups around it.
 * RecoveryInfo fills the confirmation popup with reward previews. Juvenescence checks the game
 * state, builds the reward popup, starts the rebirth animation and schedules RebirthExecution.
 * RebirthExecution credits relics and deco points, then calls RebirthDataAllReset to rewrite the
 * saved userData tables, and a later RebirthRewardGetButton clears the rebirthTime flag that
 * blocks a second start. RebirthRandomExtract spends relics to raise a random userData3 slot that
 * is still at level 0. All text is built in the shared StringBuilder sb, so StringBuilderRemove
 * must run before each new string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Static handle through which RankTapOpen and RankDataList reach the popup helpers.
    /// </summary>
    public static GameManager gm;

    /// <summary>
    /// Fills rbt_reward_pnt[0..4] and rbt_reward_deco_nt[0..6] from the current save data and
    /// tables, sets the roulette button, then opens rebConfPopUp. It writes labels only and changes
    /// no saved values.
    /// </summary>
    public void RecoveryInfo()
    {
        var justRelics = GameDatabase.GetInstance().gInfoValue.JuvenAllRewardRelics();
        // The n0 format adds group separators and no decimals, so 1234567 shows as "1,234,567" in
        // an English culture.
        var changeDis = string.Format("{0:n0}", justRelics);
        StringBuilderRemove();
        rbt_reward_pnt[0].text = sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[151]).Append(changeDis).ToString();

        // userData0 slot 0 is parsed as the wave and used directly as an index into
        // recovery_reward_point, so that table needs a row for every reachable wave, and a
        // non-numeric slot makes int.Parse throw.
        var calsswave = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        var bossclear_relic = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("recovery_reward_point")[calsswave]);
        var changeDis1 = string.Format("{0:n0}", bossclear_relic);
        StringBuilderRemove();
        rbt_reward_pnt[1].text = sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[154]).Append(calsswave).Append(" : ").Append(changeDis1).ToString();

        long kipValue = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 39));
        var changeDis2 = string.Format("{0:n0}", kipValue);
        StringBuilderRemove();
        rbt_reward_pnt[2].text = sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[152]).Append(changeDis2).ToString();

        int mapMeterValue = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter();
        int meters = GameDatabase.GetInstance().gInfoValue.MeterInt();
        float meterX = 1;

        // Below 3 meters the multiplier stays 1. From 3 up the table holds a percentage, so a row
        // value of 150 gives 1.5 and the label shows "x1.50".
        if (meters >= 3)
        {
            meterX = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("meter_xReli_reward")[meters]) * 0.01f;
        }

        StringBuilderRemove();
        var xxe = sb.Append("x").Append(meterX.ToString("N2")).ToString();

        // A multiplier of exactly 1, whether from fewer than 3 meters or a table value of 100,
        // shows etc_string 153 instead of "x1.00".
        if (meterX == 1)
        {
            xxe = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[153];
        }

        StringBuilderRemove();
        rbt_reward_pnt[3].text = sb.Append(mapMeterValue).Append("meter : ").Append(xxe).ToString();

        // Costume ability 7 feeds this wallet line, while the deco wallet line further down uses
        // ability 14.
        float walletBuffX = CostumeData.GetChoCostumeAbility(7);
        StringBuilderRemove();
        rbt_reward_pnt[4].text = sb.Append(GameDatabase.EtcStringLoad("etc_string", 456)).Append((walletBuffX * 100).ToString("N2")).Append("%").ToString();

        // A roulette multiplier of 1 or less gives the button the JuvenRoulette tag and normal
        // sprites. Anything higher gives the JuvenRouletteNone tag and gray sprites.
        int jvRoul = NetworkManager.Instance.DecoRouletteX;

        if (jvRoul <= 1)
        {
            rbt_roulette_ok.bt = ButtonTag.JuvenRoulette;
            rbt_roulette_ok_icon.spriteName = "roulette_center";
            rbt_roulette_ok_bg.spriteName = "main3_07";
        }
        else
        {
            rbt_roulette_ok.bt = ButtonTag.JuvenRouletteNone;
            rbt_roulette_ok_icon.spriteName = "roulette_center_gray";
            rbt_roulette_ok_bg.spriteName = "main-copy_61";
        }

        // Clamped to 1 after the button choice, so the later check only has to tell 1 apart from
        // values above it.
        if (jvRoul <= 1)
            jvRoul = 1;

        var defaPoint = string.Format("{0:n0}", GameDatabase.GetInstance().gInfoValue.DecoReward());
        StringBuilderRemove();
        rbt_reward_deco_nt[0].text = sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[147]).Append(" : ").Append(defaPoint).ToString();

        // Unlike meter_xReli_reward, meter_point is indexed by meters even below 3, so it needs
        // rows from index 0.
        long meterPoiny = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("meter_point")[meters].ToString());
        StringBuilderRemove();
        rbt_reward_deco_nt[1].text = sb.Append(mapMeterValue).Append("meter : ").Append(meterPoiny).Append("p").ToString();

        // Only element 0 of the boss dungeon reward array is used for these previews and the total
        // below.
        long bossDunReward = GameDatabase.GetInstance().gInfoValue.BossDungeonRewardKipValue()[0];
        StringBuilderRemove();
        rbt_reward_deco_nt[2].text = sb.Append(GameDatabase.EtcStringLoad("etc_string", 148)).Append(bossDunReward).Append("p").ToString();

        float ca11 = CityAbility.getInstance().CityActive11();

        // A city bonus of 0 or below counts as 1, which means no boost, so the multiplications
        // below never lower the boss reward.
        if (ca11 <= 0)
            ca11 = 1;

        int suwordX0Check = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 5));

        // The everlasting multiplier is stat 5 only when it exceeds 1. It falls back to 1 when
        // userData16 slot 5 is 0, whatever the stat holds.
        float mEveTime = 1;

        if (GameDatabase.GetInstance().gInfoValue.mEverlastingStat[5] > 1)
            mEveTime = GameDatabase.GetInstance().gInfoValue.mEverlastingStat[5];

        if (suwordX0Check == 0)
            mEveTime = 1;

        // Shows the boost only above 1. For example, with ca11 1.2 and a boss reward of 100 the
        // label ends "120%[100p > 120p]". The product is cast to long, so fractions are dropped.
        if (ca11 > 1)
        {
            StringBuilderRemove();
            rbt_reward_deco_nt[5].text =
                sb.Append(GameDatabase.EtcStringLoad("etc_string", 455)).Append((ca11 * 100).ToString()).Append("%[").Append(bossDunReward).Append("p > ").Append((long)(bossDunReward * ca11)).Append("p]").ToString();
        }
        else
        {
            rbt_reward_deco_nt[5].text = GameDatabase.EtcStringLoad("etc_string", 455);
        }

        // Keys on the userData16 flag rather than on mEveTime, so a flag above 0 with a stat of 1
        // or less still prints a line such as "100%[30p > 30p]".
        if (suwordX0Check > 0)
        {
            StringBuilderRemove();
            rbt_reward_deco_nt[3].text =
                sb.Append(GameDatabase.EtcStringLoad("etc_string", 524)).Append((mEveTime * 100).ToString()).Append("%[").Append(meterPoiny).Append("p > ").Append((long)(meterPoiny * mEveTime)).Append("p]").ToString();
        }
        else
        {
            rbt_reward_deco_nt[3].text = GameDatabase.EtcStringLoad("etc_string", 524);
        }

        int sfdsdf = 0;

        // A multiplier of 1 is shown as 0, and any higher value is shown as it is.
        if (jvRoul <= 1)
            sfdsdf = 0;
        else
            sfdsdf = jvRoul;

        StringBuilderRemove();
        rbt_reward_deco_nt[4].text = sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[150]).Append(sfdsdf).ToString();


        // Each boosted part is truncated to long separately before adding. Boss 100 × 1.25 = 125
        // plus meter 30 × 1.5 = 45 gives 170.
        var sdfdsf = (long)(bossDunReward * ca11) + (long)(meterPoiny * mEveTime);

        float wallet = CostumeData.GetChoCostumeAbility(14);
        // The wallet share is that total times costume ability 14, truncated. For example 170 ×
        // 0.1 = 17, shown as "10.00%[17p]".
        long walletReward = (long)(sdfdsf * wallet);

        StringBuilderRemove();
        rbt_reward_deco_nt[6].text = sb.Append(GameDatabase.EtcStringLoad("etc_string", 456)).Append((wallet * 100).ToString("N2")).Append("%").Append("[").Append(walletReward).Append("p]").ToString();

        // The saved c1_abilityOfOff value indexes this array, so 0 shows ON and 1 shows OFF. Any
        // other value throws IndexOutOfRangeException. The "*" in etc_string 219 is the
        // placeholder that gets replaced.
        var onoff = new String[2] { "ON", "OFF" };

        var do1 = EncryptedPlayerPrefs.GetInt("c1_abilityOfOff");
        label_City1OnOff.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[219].Replace("*", onoff[do1]);

        // Opens only when hidden, so calling again while the popup is up just refreshes its
        // labels.
        if (!rebConfPopUp.activeSelf)
        {
            POPUP_OPEN(rebConfPopUp);
        }
    }

    /// <summary>
    /// Formats a colour as six uppercase hex digits, red, green then blue, and drops alpha. For
    /// example (255,128,0) becomes "FF8000".
    /// </summary>
    public string ToHexString(Color32 _color)
    {
        return string.Format("{0:X2}{1:X2}{2:X2}", _color.r, _color.g, _color.b);
    }

    /// <summary>
    /// Instantiates the roulette popup on first use and caches both the object and its Roulette
    /// component. Later calls only reopen the cached popup.
    /// </summary>
    public void RouletteTap()
    {
        if (Tap_Roulette == null)
        {
            GameObject createRl = Instantiate(GameDatabase.LoadPrefab("popup_roulette"));
            createRl.transform.parent = swordUiBoxPnt.transform;
            PrefabCreatePRSDefalt(createRl);
            Tap_Roulette = createRl;

            _roulette = createRl.GetComponent<Roulette>();
        }

        POPUP_OPEN(Tap_Roulette);
    }

    /// <summary>
    /// Starts a rebirth when RecoveryStateCheck passes and no rebirth, map move or update pause is
    /// in progress. It prepares the hidden reward popup, plays the effects, sets rebirthTime and
    /// schedules RebirthExecution, then closes the confirmation and notice popups.
    /// </summary>
    public void Juvenescence()
    {
        if (RecoveryStateCheck())
        {
            if (rebirthTime)
                return;

            if (MapMove)
                return;

            if (updateActionPause)
                return;

            // If either state is on or the run animation is playing, both states are switched off
            // so nothing keeps acting during the rebirth animation.
            if (K_s == KANGTA_State.ON || G_s == GRIGI_State.ON || animation_Player.IsPlaying("P_run"))
            {
                K_s = KANGTA_State.OFF;
                G_s = GRIGI_State.OFF;
            }

            // Speed-up effects are stopped on progress bars 0, 2 and 4 only.
            updateProgBar[0].RecoveryX2X5SpdUpStop();

            updateProgBar[2].RecoveryX2X5SpdUpStop();

            updateProgBar[4].RecoveryX2X5SpdUpStop();

            label_skill_bottom_onoff[0].text = string.Empty;
            label_skill_bottom_onoff[1].text = string.Empty;
            label_skill_bottom_onoff[2].text = string.Empty;

            // A new reward popup is instantiated on every rebirth. Its labels are found by child
            // name and stored in fields, so renaming those children in the prefab leaves the
            // fields null and the label writes below throw.
            GameObject createRl = Instantiate(GameDatabase.LoadResourcesPrefab("popup_Recovery_Reb_Point"));
            createRl.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(createRl);

            Transform[] childTfs = createRl.GetComponentsInChildren<Transform>();

            foreach (Transform childTf in childTfs)
            {
                if (childTf.name == "Label_Relice_text")
                {
                    Label_Relice_text = childTf.GetComponent<UILabel>();
                }
                if (childTf.name == "Label_Deco_text")
                {
                    Label_Deco_text = childTf.GetComponent<UILabel>();
                }
            }

            popup_Relice_Reb_Point = createRl;
            // Kept hidden here. RebirthExecution opens it once the rewards have been credited.
            NGUITools.SetActive(popup_Relice_Reb_Point, false);

            long rebirelics = GameDatabase.GetInstance().gInfoValue.JuvenAllRewardRelics();
            var dist = string.Format("{0:n0}", rebirelics);

            int currentWave = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));

            int currentSwordIndex = GameDatabase.GetInstance().SwordRating(currentWave);
            string order1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[393];

            string owndis = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[441];
            StringBuilderRemove();
            // The amount sits between NGUI colour tags, "[RRGGBBAA]" to start the colour and "[-]"
            // to end it, so only the number is tinted.
            Label_Relice_text.text = sb.Append(order1).Append("[00C9FFFF]").Append(dist).Append("[-]").Append(owndis).ToString();

            string givedis = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("tap_text")[168];
            string owndis2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[441];

            var aaad = string.Format("{0:n0}", GameDatabase.GetInstance().gInfoValue.DecoReward());
            StringBuilderRemove();
            Label_Deco_text.text = sb.Append(givedis).Append("[00C9FFFF]").Append(aaad).Append("[-]").Append(owndis2).ToString();


            // Set before the delayed call so that taps during the animation return early at the
            // rebirthTime check above. RebirthRewardGetButton or JuvenSuccessClose clears it
            // again.
            rebirthTime = true;
            animation_Player.Play("revive1");

            NGUITools.SetActive(ETC_ANIMATION[0].gameObject, true);
            ETC_ANIMATION[0].Play("rebirth_screen");

            // Invoke counts scaled time, so multiplying by Time.timeScale keeps the wait near 1.5
            // real seconds at any game speed. At timeScale 2, for example, the delay is 3 scaled
            // seconds.
            Invoke("RebirthExecution", Time.timeScale * 1.5f);


            POPUP_CLOSE(rebConfPopUp, 0);
            POPUP_CLOSE(OBJ_Notic, 0);
            LoadingClose();
        }
    }


    /// <summary>
    /// Second half of the rebirth, run by Invoke from Juvenescence. With no internet it only clears
    /// the rebirth flag and effects, so no rewards are credited and no data is reset. Online it
    /// ends any boss fight, credits relics and deco points, counts the rebirth, resets progress and
    /// may show the extra reward popup.
    /// </summary>
    private void RebirthExecution()
    {
        animation_Player.Play("P_idle");

        if (!NetworkManager.Instance.InternetReachability())
        {
            RebirthRewardGetButton();
            return;
        }


        // An active boss attack is ended and its timer zeroed, so the reset below does not run
        // into a fight still in progress.
        if (mBossAttackStart)
        {
            if (GameDatabase.GetInstance().gInfoValue.Option_AutoSkillChange == 1)
            {
                MainKangtaGrigiButtonImage(0);
            }

            mBossUpdate = false;
            mBossAttackStart = false;
            bossAttackTime = 0;       
            NGUITools.SetActive(ETC_GAMEOBJECT[3], false);
        }

        if (object_boss_direct.activeSelf)
        {
            NGUITools.SetActive(object_boss_direct, false);
        }

        long rebirelics = GameDatabase.GetInstance().gInfoValue.JuvenAllRewardRelics();
        long relics = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));

        // Adds the rebirth relic reward to the stored relic balance in userData0 slot 1. For
        // example, 500 stored plus 120 earned saves "620".
        long justRelics = relics + rebirelics;
        GameDatabase.GetInstance().DictionarySetData("userData0", 1, justRelics.ToString());

        long meterDeco = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 28));
        long recoveryDeco = meterDeco + GameDatabase.GetInstance().gInfoValue.DecoReward();
        GameDatabase.GetInstance().DictionarySetData("userData0", 28, recoveryDeco.ToString());

        // These credits are written before RebirthDataAllReset. That reset copies userData0 slots
        // 1, 22 and 28 forward from their current values, so the new totals survive it.
        int juvenCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));
        GameDatabase.GetInstance().DictionarySetData("userData0", 22, (juvenCount + 1).ToString());

        RebirthDataAllReset();
        IllustType("rebirth", true);
        // Clears rebirthTime about one real second after the reset, using the same timeScale
        // scaling as the earlier Invoke.
        Invoke("RebirthRewardGetButton", Time.timeScale * 1f);
        POPUP_OPEN(popup_Relice_Reb_Point);

        int[] juvenInfo = GameDatabase.GetInstance().gInfoValue.JuvenInfo();

        // The extra reward applies only when neither element 4 nor element 1 of JuvenInfo is -1.
        // Element 4 is the amount and element 0 selects the name and description rows.
        if (juvenInfo[4] != -1 && juvenInfo[1] != -1)
        {
            GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, juvenInfo[4], 0, true);
            // Creates the reward popup and its label references on first use, so the writes below
            // need this call to run first.
            KhcRatingRewardPopUp();

            string getReward = GameDatabase.EtcStringLoad("etc_string", 480);
            string juvenShot = GameDatabase.EtcStringLoad("etc_string", 58);
            string juvenName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("juven_rt")[juvenInfo[0]];

            StringBuilderRemove();
            JuvenPotionReward.text = sb.Append(getReward).Append(" ").Append(juvenName).Append(" ").Append(juvenShot).Append("\n").Append("x").Append(juvenInfo[4]).ToString();

            Juven_Icon.spriteName = "diamond_bigsize";
            Juven_Icon.MakePixelPerfect();

            popup_Juven_Rwd_Point.GetComponent<ButtonMng>().etcString = "diamond";

            // Table text stores line breaks as the two characters backslash and n, and Replace
            // turns them into real newlines.
            JuvenInText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("recov_rt_text")[juvenInfo[0]].Replace("\\n", "\n");
            POPUP_OPEN(popup_Juven_Rwd_Point);
        }
    }

    /// <summary>
    /// Hides the rebirth screen animation and ETC_GAMEOBJECT[10] and clears rebirthTime, which
    /// allows Juvenescence to run again.
    /// </summary>
    void RebirthRewardGetButton()
    {
        NGUITools.SetActive(ETC_ANIMATION[0].gameObject, false);
        NGUITools.SetActive(ETC_GAMEOBJECT[10].gameObject, false);
        rebirthTime = false;

    }

    /// <summary>
    /// Builds the reward popup only once and caches its three labelled children by name. It does
    /// not open the popup; the caller opens it after filling it.
    /// </summary>
    public void KhcRatingRewardPopUp()
    {
        if (popup_Juven_Rwd_Point == null)
        {
            GameObject createRl = Instantiate(GameDatabase.LoadResourcesPrefab("popup_Recovery_Reward"));
            createRl.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(createRl);

            Transform[] childTfs = createRl.GetComponentsInChildren<Transform>();

            foreach (Transform childTf in childTfs)
            {
                if (childTf.name == "Label_result0")
                {
                    JuvenPotionReward = childTf.GetComponent<UILabel>();
                }
                if (childTf.name == "Sprite_rwd_icon")
                {
                    Juven_Icon = childTf.GetComponent<UISprite>();
                }
                if (childTf.name == "label_text")
                {
                    JuvenInText = childTf.GetComponent<UILabel>();
                }
            }
            popup_Juven_Rwd_Point = createRl;
        }
    }

    /// <summary>
    /// Instantiates a new result popup on each call and repoints rebirthsuccessPopup and the three
    /// label fields at it. Any effect_explosion children are appended to obj_Optimization.
    /// </summary>
    void RelicResultPopUpCreate()
    {
        GameObject createRl = Instantiate(GameDatabase.LoadResourcesPrefab("popup_rebirth_notic"));
        createRl.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(createRl);
        rebirthsuccessPopup = createRl;

        Transform[] childTfs = createRl.GetComponentsInChildren<Transform>();

        foreach (Transform childTf in childTfs)
        {
            if (childTf.name == "Sprite_RebirthResult")
            {
                sprite_Rebirth = childTf.GetComponent<UISprite>();
            }
            if (childTf.name == "Label_info_text")
            {
                label_Rebirth = childTf.GetComponent<UILabel>();
            }
            if (childTf.name == "Label_Reb_mainTxt")
            {
                Label_Reb_mainTxt = childTf.GetComponent<UILabel>();
            }
            if (childTf.name == "effect_explosion")
            {
                obj_Optimization.Add(childTf.gameObject);
            }
        }
    }

    /// <summary>
    /// Spends relics to raise one random userData3 slot among indices 0–39 whose stored value is 0.
    /// The cost comes from rebirth_all_cnt at the number of slots that are already non-zero. On
    /// success it updates the UI and sends the change to the server.
    /// </summary>
    public void RebirthRandomExtract()
    {
        RelicResultPopUpCreate();

        // Both collections are cleared first so the keyed Add calls below never meet keys left
        // from an earlier call.
        temp_rebirth.Clear();
        tempKey.Clear();

        long relics = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));

        // A zero or negative balance is stored back as "0" and nothing is extracted.
        if (relics <= 0)
        {
            GameDatabase.GetInstance().DictionarySetData("userData0", 1, 0.ToString());
            equipInit_relic.RebirthSellCheck();
            return;
        }

        for (int i = 0; i < 40; i++)
        {
            int re1 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i));

            if (re1 == 0)
            {
                temp_rebirth.Add(i, re1);
                tempKey.Add(i);
            }
        }

        // When every slot is already non-zero there is nothing to pick, and this path returns
        // without calling RebirthSellCheck.
        if (tempKey.Count <= 0)
        {
            return;
        }

        // Counts the slots already set. That count is the cost row, so with 3 slots set the price
        // is rebirth_all_cnt[3]. This loop compares the raw string with "0", while the first loop
        // compares parsed numbers.
        int aa = 0;

        for (int i = 0; i < 40; i++)
        {
            if (GameDatabase.GetInstance().DictionaryGetData("userData3", i) != "0")
            {
                aa += 1;
            }
        }

        long reb_all_cook = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_all_cnt")[aa]);

        // Too few relics leaves everything unchanged apart from the sell check.
        if (relics < reb_all_cook)
        {
            equipInit_relic.RebirthSellCheck();
            return;
        }

        // Random.Range with int bounds excludes the upper bound, so every collected index has the
        // same chance.
        int rebirthNumberRandom = tempKey[UnityEngine.Random.Range(0, tempKey.Count)];

        // Only zero-valued slots were collected, so this is always 0 and the slot is written as 1
        // below.
        int calcLevelUp = temp_rebirth[rebirthNumberRandom];

        // The description and name tables are indexed one past the slot number, so row 0 of each
        // is never used here.
        label_Rebirth.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("relics_info")[rebirthNumberRandom + 1].Replace("\\n", "\n");
        Label_Reb_mainTxt.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_name")[rebirthNumberRandom + 1].ToString();

        StringBuilderRemove();
        sprite_Rebirth.spriteName = sb.Append("top_buff_").Append(rebirthNumberRandom).ToString();
        sprite_Rebirth.MakePixelPerfect();

        // The relics are deducted and the slot is raised before the refresh and network calls, so
        // those read the new values.
        GameDatabase.GetInstance().DictionarySetData("userData0", 1, (relics - reb_all_cook).ToString());
        GameDatabase.GetInstance().DictionarySetData("userData3", rebirthNumberRandom, (calcLevelUp + 1).ToString());

        POPUP_OPEN(rebirthsuccessPopup);

        RebirthRefresh();
        equipInit_relic.RebirthPopOnRefresh();
        ViewInfoRefresh();

        equipInit_relic.rbt_Bmng.bt = ButtonTag.None;

        NetworkManager.Instance.RelicInsertSender(rebirthNumberRandom, 1);
        NetworkManager.Instance.RelicUpdateSender(rebirthNumberRandom, 1);
        NetworkManager.Instance.UserInfoSender();
        equipInit_relic.RebirthSellCheck();
    }



    /// <summary>
    /// Passes the relic refresh on to rDataReturn.RelicsIn.
    /// </summary>
    void RebirthRefresh()
    {
        GameDatabase.GetInstance().rDataReturn.RelicsIn();
    }

    /// <summary>
    /// Picks the head sprite named "head_" plus the count from HeadSpriteCnt, for example "head_3".
    /// </summary>
    public void PlayerHead()
    {
        int playerAppearanceId = GameDatabase.GetInstance().gInfoValue.HeadSpriteCnt();
        StringBuilderRemove();
        pEquipment.pHead.spriteName = sb.Append("head_").Append(playerAppearanceId).ToString();
    }


    /// <summary>
    /// Opens the rank list object that RankDataList created. Before that the object is null.
    /// </summary>
    public void RankTapOpen()
    {
        GameManager.gm.POPUP_TapList_OPEN(RankTotalClass.RankTop100_gObj);
    }

    /// <summary>
    /// Creates the rank list hidden on first use. If it is already showing the method returns
    /// without a request. Otherwise it closes the tap list and asks the server for the top-100
    /// data.
    /// </summary>
    public void RankDataList()
    {
        if (RankTotalClass.RankTop100_gObj == null)
        {
            GameObject createRl = Instantiate(GameDatabase.LoadResourcesPrefab("tap_rank1_list"));
            createRl.transform.parent = swordUiBoxPnt.transform;
            PrefabCreatePRSDefalt(createRl);
            RankTotalClass.total_rank_init = createRl.GetComponentInChildren<Rank1_Init>();
            RankTotalClass.RankTop100_gObj = createRl;
            NGUITools.SetActive(createRl, false);
        }
        else if (RankTotalClass.RankTop100_gObj.activeSelf == true)
        {
            return;
        }
        GameManager.gm.POPUP_TapList_CLOSE(null);

        NetworkManager.Instance.RankTop100EndSender();
    }


    /// <summary>
    /// Resets progress for a new cycle and does nothing offline. userData0 is rewritten slot by
    /// slot, with reset slots getting literals and kept slots copying their current value.
    /// userData1 is reseeded from the city start point, userData2, 6, 8 and 9 are cleared or
    /// zeroed, and scene objects and level-up keys are cleared. It then restarts, saves and sends
    /// everything.
    /// </summary>
    void RebirthDataAllReset()
    {
        if (!NetworkManager.Instance.InternetReachability())
        {
            return;
        }

        GameDatabase.GetInstance().AnalyticsCustomEvent("rebirth");

        itemAttackSpd = 0;
        itemAttackPowerX2 = 0;
        itemAttackPowerX5 = 0;

        GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(19);
        Rebirth_google_Achievement();

        // List position equals the userData0 index: each kept entry at position i reads slot i
        // back, and the literals reset their slots. Slot 0, read elsewhere as the wave, restarts
        // at 1, and slot 39 is zeroed.
        List<string> userData0s = new List<string>();

        userData0s.Add("1");
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));
        userData0s.Add("0");
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
        userData0s.Add("0");
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 6));
        userData0s.Add("0");
        userData0s.Add("0");
        userData0s.Add("1");
        userData0s.Add("0");
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 11));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 12));
        userData0s.Add("1");
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 14));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 15));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 16));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 17));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 18));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 19));
        userData0s.Add("0");
        userData0s.Add("0");
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 23));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 24));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 25));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 26));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 27));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 28));   // meterDeco
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 29));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 30));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 31));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 32));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 33));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 34));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 35));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 36));
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 37));
        userData0s.Add("0");
        userData0s.Add("0");
        userData0s.Add("0");
        userData0s.Add("0");
        userData0s.Add("654815");
        userData0s.Add("0");
        userData0s.Add(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));

        for (int i = 0; i < userData0s.Count; i++)
            GameDatabase.GetInstance().DictionarySetData("userData0", i, userData0s[i]);
        List<string> userData1s = new List<string>();
        int[] cityInfo = CityAbility.getInstance().CityActive1();

        // With no city bonus the start point is (0, 0, 1). Elements 0 and 1 name the monster HP
        // table and element 2 is the level looked up in it.
        if (cityInfo == null)
        {
            cityInfo = new int[3];
            cityInfo[0] = 0;
            cityInfo[1] = 0;
            cityInfo[2] = 1;
        }

        StringBuilderRemove();
        // Builds a table name such as "hp_monster_2_3" from the first two city values.
        string script = sb.Append("hp_monster_").Append(cityInfo[0]).Append("_").Append(cityInfo[1]).ToString();

        ScottGarland.BigInteger hpa = GameDatabase.GetInstance().gInfoValue.GetMonsterHp(script, cityInfo[2]);

        userData1s.Add(cityInfo[0].ToString());
        userData1s.Add(cityInfo[1].ToString());
        userData1s.Add(cityInfo[2].ToString());
        userData1s.Add(hpa.ToString());
        // The int overload of Random.Range excludes its maximum, so this stores a value from 5 to
        // 14.
        userData1s.Add(UnityEngine.Random.Range(5, 15).ToString());

        for (int i = 0; i < userData1s.Count; i++)
        {
            GameDatabase.GetInstance().DictionarySetData("userData1", i, userData1s[i]);
        }

        List<string> userData2s = new List<string>();
        // Stores the numbers from the start level up to 18 at indices 0, 1 and so on. A start
        // level of 1 gives 18 entries, and a start above 18 gives none.
        for (int i = cityInfo[2]; i <= 18;)
        {
            userData2s.Add(i.ToString());
            i++;
        }

        // Cleared first so no entries from an earlier, longer list remain past the new count.
        if (GameDatabase.GetInstance().userDicData.ContainsKey("userData2") == true)
        {
            GameDatabase.GetInstance().userDicData["userData2"].Clear();
        }
        for (int i = 0; i < userData2s.Count; i++)
        {
            GameDatabase.GetInstance().DictionarySetData("userData2", i, userData2s[i]);
        }
        // Slots 0–3 of userData4 are reset, and slots 4–11 keep their current values at the same
        // index.
        List<string> userData4s = new List<string>();

        userData4s.Add("0");
        userData4s.Add("0");
        userData4s.Add("0");
        userData4s.Add("0");
        userData4s.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 4));
        userData4s.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 5));

        userData4s.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 6));
        userData4s.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 7));
        userData4s.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 8));
        userData4s.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 9));
        userData4s.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 10));
        userData4s.Add(GameDatabase.GetInstance().DictionaryGetData("userData4", 11));

        for (int i = 0; i < userData4s.Count; i++)
        {
            GameDatabase.GetInstance().DictionarySetData("userData4", i, userData4s[i]);
        }

        // All 152 userData6 slots are zeroed.
        for (int i = 0; i < 152; i++)
        {
            GameDatabase.GetInstance().DictionarySetData("userData6", i, "0");
        }

        FamilyClass.Rebirth_F_levelReset();

        if (GameDatabase.GetInstance().userDicData.ContainsKey("userData8") == true)
        {
            GameDatabase.GetInstance().userDicData["userData8"].Clear();
        }

        if (GameDatabase.GetInstance().userDicData.ContainsKey("userData9") == true)
        {
            GameDatabase.GetInstance().userDicData["userData9"].Clear();
        }

        tempNowFourMonster.Clear();
        now_MonsterObjMng = null;

        NGUITools.SetActive(pocketeCntffect, false);

        for (int i = 0; i < create_defalt_pocket.Count; i++)
        {
            NGUITools.SetActive(create_defalt_pocket[i].gameObject, false);
        }

        for (int i = 0; i < create_boss_pocket.Count; i++)
        {
            NGUITools.SetActive(create_boss_pocket[i].gameObject, false);
        }

        // Deletes the level-up reward keys from "lvupreward0" through "lvupreward" plus
        // MaxSwordLevel. The bound is inclusive.
        for (int i = 0; i <= GameDatabase.GetInstance().gInfoValue.MaxSwordLevel; i++)
        {
            StringBuilderRemove();
            string aaDD = sb.Append("lvupreward").Append(i).ToString();
            PlayerPrefs.DeleteKey(aaDD);
        }

        GameDatabase.GetInstance().DictionarySetData("userData11", 20, "0");

        StartInfo();
        EncryptedPlayerPrefs.SetInt("userData21_expend1", 1);
        EncryptedPlayerPrefs.SetInt("userData21_expend2", 1);
        CounsumItemOnOff(1);
        CounsumItemOnOff(2);

        // Slots 6 and 11 were copied above but are zeroed here, after StartInfo, each followed by
        // its percent refresh.
        GameDatabase.GetInstance().DictionarySetData("userData0", 6, "0");
        SwordStonePlusPercentCheck("refresh");

        GameDatabase.GetInstance().DictionarySetData("userData0", 11, "0");
        SwordPotionPlusPercentCheck("refresh");

        

        // The old roulette multiplier is saved before being reset to 1. After a rebirth
        // RecoveryInfo therefore shows the roulette button as active.
        EncryptedPlayerPrefs.SetInt("before_roulette", NetworkManager.Instance.DecoRouletteX);
        NetworkManager.Instance.DecoRouletteX = 1;
        NetworkManager.Instance.mi_cho_sword = 0;
        GPGServiceDataManager.OnlyPrefabSave(0);
        NetworkManager.Instance.UserInfoAllSender();
        SwordJewelryMainIcon();
        ToDayQuestClass.SetValueQuest("012");
    }

    /// <summary>
    /// May offer the first-rebirth purchase popup, and only when userData0 slots 15 and 16 are both
    /// 0. Exactly one rebirth always qualifies, any other count below 10 has a 50% chance
    /// (Range(0,100) below 50), and 10 or more never does.
    /// </summary>
    public void FirstRebirthInApp()
    {
        int rebirthCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 22));
        int isInApp = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 15));
        int isInApp2 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 16));

        int getNumber = UnityEngine.Random.Range(0, 100);
        bool getRand = false;

        if (rebirthCnt == 1)
        {
            getRand = true;
        }
        else if (rebirthCnt < 10)
        {
            if (getNumber < 50)
            {
                getRand = true;
            }
            else
            {
                getRand = false;
            }
        }


        if (getRand && isInApp == 0 && isInApp2 == 0)
        {
            GameObject createRl = Instantiate(GameDatabase.LoadResourcesPrefab("popup_first_rebirth_inapp"));
            createRl.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(createRl);
            fistReb_stpck = createRl;
            POPUP_OPEN(createRl);

        }
    }


    /// <summary>
    /// Clears rebirthTime, runs the relic sell check and closes the relic result popup.
    /// </summary>
    public void JuvenSuccessClose()
    {
        rebirthTime = false;
        equipInit_relic.RebirthSellCheck();
        POPUP_CLOSE(rebirthsuccessPopup, 0);
    }

    /// <summary>
    /// Loads the Intro scene asynchronously, yielding once per frame until the operation reports
    /// isDone.
    /// </summary>
    IEnumerator Scene()
    {
        AsyncOperation async = Application.LoadLevelAsync("Intro");
        while (!async.isDone)
        {
            float p = async.progress * 100;

            int nowProgress = Mathf.RoundToInt(p + 15f);
            if (nowProgress >= 100) nowProgress = 100;

            yield return true;
        }
    }
}
