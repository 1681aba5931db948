/*
 * Credits in-app purchases and runs the consumable booster items (numbered 1 to 3). The coroutine
 * SuccessInApp matches a product id to a grant and applies it through PSD_Save, through direct
 * edits of userData0 entries, through PlayerPrefs purchase counters, or through helpers such as
 * ExpendItemBuySuccess; it then syncs the user and closes the loading view. Booster state is kept
 * in EncryptedPlayerPrefs keys "userData21_expend{n}" (on flag), "userData21_expend_value{n}" and
 * "userData21_expend_value3_t" (remaining seconds), mirrored in the ia_expend fields.
 * CounsumItemOnOff flips the flag, InAppExpendActive consumes an item and then calls
 * InAppExpendActiveButton to set state and labels, and InAppExpendActiveEnd resets a booster or
 * chains the next one. Text is built in the shared builder sb.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public partial class GameManager : MonoBehaviour {
    /// <summary>
    /// Coroutine that grants the goods for purId after a half-second wait. An id with no matching
    /// case falls to default and grants nothing, but it still gets the closing steps after the
    /// switch. Passing type "check" only skips hiding the pay sender object; the sync and
    /// LoadingClose still run. If a stored or decoded value is not an integer string, int.Parse
    /// throws and the coroutine stops there, before those closing steps.
    /// </summary>
    IEnumerator SuccessInApp(string purId, string type = "") {
        yield return new WaitForSeconds(0.5f);

        // Across the PSD_Save calls below, the first four arguments line up with the product ids.
        // Potion ids fill the first, ston ids the second, diamond ids the third, and hston or
        // high1ston ids the fourth. Some ids pass false as the fifth argument and others pass
        // true.
        switch (purId) {
            case "com.mobs.sword_fmytk_p_set": {
                    // The ticket bonus is added to the current network-side value, so each call
                    // adds again. A repeated success callback for one purchase grants the tickets
                    // twice.
                    NetworkManager.Instance.mi_fmy_ticket_p = NetworkManager.Instance.mi_fmy_ticket_p + (int.Parse(GameDatabase.DecodeShakeString("=UTM")));
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("wATN")), 0, true, true);

                    // Counts how many times this id has been bought. PlayerPrefs.GetInt returns 0
                    // for a missing key, so the first purchase stores 1.
                    PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);
                    break;
                }

            // The three potionset ids pass only the first two amounts and change no purchase
            // counter.
            case "com.mobs.potionset0s": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(int.Parse(GameDatabase.DecodeShakeString("=ADMwITM")), int.Parse(GameDatabase.DecodeShakeString("==AMwAjN")), 0, 0, true, true);
                    break;
                }
            case "com.mobs.potionset1j": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(int.Parse(GameDatabase.DecodeShakeString("=ADM0YjM")), int.Parse(GameDatabase.DecodeShakeString("=ADMyMTM")), 0, 0, true, true);
                    break;
                }
            case "com.mobs.potionset2d": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(int.Parse(GameDatabase.DecodeShakeString("=ADM2kzM")), int.Parse(GameDatabase.DecodeShakeString("=ADM4kTM")), 0, 0, true, true);
                    break;
                }
            case "com.mobs.sword_emergency_dia250": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("wUjM")), 0, true, true);
                    // Closes the emergency pack popup after crediting, so the offer is removed
                    // once it is bought.
                    POPUP_CLOSE(EmergencyDiaPack, 0);
                    break;
                }
            case "com.mobs.sword_mi_mat_box": {
                    // The decoded box count is added to mi_mat_box_ss, and a separate decoded
                    // amount goes to PSD_Save.
                    int buy_mat_cnt = int.Parse(GameDatabase.DecodeShakeString("=UTM"));
                    NetworkManager.Instance.mi_mat_box_ss = NetworkManager.Instance.mi_mat_box_ss + buy_mat_cnt;
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("wATN")), 0, true, true);
                    PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);

                    // aInit_cash may not exist yet, so the shop refresh is skipped when it is
                    // null; the grant is still recorded.
                    if (aInit_cash != null) {
                        aInit_cash.OnlyPurchasCheck();
                    }

                    break;
                }
            case "com.mobs.sword_mi_dia_box": {
                    // Reads the current box count into a local first, then writes the sum back to
                    // mi_dia_box.
                    int now_mi_dia_box = NetworkManager.Instance.mi_dia_box;
                    int buy_box_cnt = int.Parse(GameDatabase.DecodeShakeString("wATM"));
                    NetworkManager.Instance.mi_dia_box = now_mi_dia_box + buy_box_cnt;
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("wATM")), 0, true, true);
                    PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);

                    if (aInit_cash != null) {
                        aInit_cash.OnlyPurchasCheck();
                    }
                    break;
                }
            case "com.mobs.sword_weekblessing": {
                    // The week and month blessing ids only trigger the matching network sender and
                    // credit nothing locally here.
                    NetworkManager.Instance.WeekReceiveSender();
                    break;
                }
            case "com.mobs.sword_mountblessing": {
                    NetworkManager.Instance.MountReceiveSender();
                    break;
                }
            case "com.mobs.beginnerpack": {
                    // Unlike the other counters, this one is set to 1 rather than incremented, so
                    // a repeat purchase leaves it at 1.
                    PlayerPrefs.SetInt(purId, 1);
                    int begi_p = int.Parse(GameDatabase.DecodeShakeString("==AMwAjM"));
                    int begi_s = int.Parse(GameDatabase.DecodeShakeString("==AMwATM"));
                    int begi_d = int.Parse(GameDatabase.DecodeShakeString("wATN"));
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(begi_p, begi_s, begi_d, 0, true, true);
                    // Refreshes every currency display, because this pack credits three amounts at
                    // once.
                    MoneyViewRefresh("all", true);
                    if (aInit_cash != null) {
                        aInit_cash.OnlyPurchasCheck();
                    }

                    break;
                }
            case "com.mobs.beginnerset00": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("wATN")), 0, true, true);
                    PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);

                    if (aInit_cash != null) {
                        aInit_cash.OnlyPurchasCheck();
                    }

                    break;
                }
            case "com.mobs.beginnerset1": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("==AMwETM")), 0, true, true);
                    PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);

                    if (aInit_cash != null) {
                        aInit_cash.OnlyPurchasCheck();
                    }

                    break;
                }
            case "com.mobs.beginnerset2": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("==AMwQjM")), 0, true, true);
                    PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);

                    if (aInit_cash != null) {
                        aInit_cash.OnlyPurchasCheck();
                    }

                    break;
                }
            case "com.mobs.beginnerset3": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, int.Parse(GameDatabase.DecodeShakeString("==AMwITN")), 0, true, true);
                    PlayerPrefs.SetInt(purId, PlayerPrefs.GetInt(purId) + 1);

                    if (aInit_cash != null) {
                        aInit_cash.OnlyPurchasCheck();
                    }

                    break;
                }
            case "com.mobs.sword_potion22000": {
                    // These four bulk ids pass literal amounts with false as the fifth argument,
                    // unlike the diamond ids further down.
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(22000, 0, 0, 0, false, true);
                    break;
                }
            case "com.mobs.sword_ston13200": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 13200, 0, 0, false, true);
                    break;
                }
            case "com.mobs.sword_hston2200": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 0, 2200, false, true);
                    break;
                }
            case "com.mobs.sword_diamond4400": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 4400, 0, false, true);
                    break;
                }

            case "com.mobs.sword_jewelryboxpackage": {
                    // Entry 44 of userData0 is stored as a string. It is parsed, increased by 1100
                    // and written back; for example, a stored "500" becomes "1600".
                    int jb_pkg_dia1100 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
                    GameDatabase.GetInstance().DictionarySetData("userData0", 44, (jb_pkg_dia1100 + 1100).ToString());
                    MoneyViewRefresh("diamond", true);
                    // Sets the jewelry box value to a fixed 3 instead of adding to it, then pushes
                    // user info to the server.
                    NetworkManager.Instance.mi_jry_box = 3;
                    NetworkManager.Instance.UserInfoSender();
                    break;
                }

            case "com.mobs.sword_magicfinger1": {
                    // Entries 15 and 17 are both set to "1" before StartMagicMindFinger("magic")
                    // runs, so the start call already sees the purchase. The mind finger case does
                    // the same with entries 16 and 18.
                    GameDatabase.GetInstance().DictionarySetData("userData0", 15, "1");
                    GameDatabase.GetInstance().DictionarySetData("userData0", 17, "1");
                    StartMagicMindFinger("magic");
                    if (null != aInit_cash) {
                        // Index 0 of aInfo is the magic entry and index 1 the mind entry, matching
                        // the two finger ids.
                        aInit_cash.aInfo[0].FreeFingerStopAndBuyStart();
                        aInit_cash.InitData();
                        aInit_cash.OnlyPurchasCheck();
                    }
                    // Sends user info here as well as after the switch, so this purchase is synced
                    // twice.
                    NetworkManager.Instance.UserInfoSender();
                    break;
                }
            case "com.mobs.sword_mindfinger": {
                    GameDatabase.GetInstance().DictionarySetData("userData0", 16, "1");
                    GameDatabase.GetInstance().DictionarySetData("userData0", 18, "1");
                    StartMagicMindFinger("mind");
                    if (null != aInit_cash) {
                        aInit_cash.aInfo[1].FreeFingerStopAndBuyStart();
                        aInit_cash.InitData();
                        aInit_cash.OnlyPurchasCheck();
                    }
                    NetworkManager.Instance.UserInfoSender();
                    break;
                }
            case "com.mobs.sword_potion200": {
                    // Potion ids add straight to entry 3 of userData0. For example, a stored "150"
                    // plus the 200 pack becomes "350", and then the potion display is refreshed.
                    int p_cnt200 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3)); // 물약 200    
                    GameDatabase.GetInstance().DictionarySetData("userData0", 3, (p_cnt200 + 200).ToString());
                    MoneyViewRefresh("potion", true);
                    break;
                }
            case "com.mobs.sword_potion440": {
                    int p_cnt440 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3)); // 물약 440    
                    GameDatabase.GetInstance().DictionarySetData("userData0", 3, (p_cnt440 + 440).ToString());
                    MoneyViewRefresh("potion", true);
                    break;
                }
            case "com.mobs.sword_potion660": {
                    int p_cnt660 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3)); // 물약 660    
                    GameDatabase.GetInstance().DictionarySetData("userData0", 3, (p_cnt660 + 660).ToString());
                    MoneyViewRefresh("potion", true);
                    break;
                }
            case "com.mobs.sword_potion1320": {
                    int p_cnt1320 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3)); // 물약 1320    
                    GameDatabase.GetInstance().DictionarySetData("userData0", 3, (p_cnt1320 + 1320).ToString());
                    MoneyViewRefresh("potion", true);
                    break;
                }
            case "com.mobs.sword_ston100": {
                    // Ston ids add to entry 4 the same way, then run StonBuyEndEffect, which reads
                    // entry 6 and refreshes the ston display.
                    int s_cnt100 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4)); // 스톤 100    
                    GameDatabase.GetInstance().DictionarySetData("userData0", 4, (s_cnt100 + 100).ToString());
                    StonBuyEndEffect();
                    break;
                }
            case "com.mobs.sword_ston220": {
                    int s_cnt220 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4)); // 스톤 220    
                    GameDatabase.GetInstance().DictionarySetData("userData0", 4, (s_cnt220 + 220).ToString());
                    StonBuyEndEffect();
                    break;
                }
            case "com.mobs.sword_ston330": {
                    int s_cnt330 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4)); // 스톤 330    
                    GameDatabase.GetInstance().DictionarySetData("userData0", 4, (s_cnt330 + 330).ToString());
                    StonBuyEndEffect();
                    break;
                }
            case "com.mobs.sword_ston660": {
                    int s_cnt660 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4)); // 스톤 660    
                    GameDatabase.GetInstance().DictionarySetData("userData0", 4, (s_cnt660 + 660).ToString());
                    StonBuyEndEffect();
                    break;
                }
            case "com.mobs.sword_ston2500": {
                    int s_cnt2500 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4)); // 스톤 2500    
                    GameDatabase.GetInstance().DictionarySetData("userData0", 4, (s_cnt2500 + 2500).ToString());
                    StonBuyEndEffect();
                    break;
                }
            case "com.mobs.sword_ston6600": {
                    int s_cnt6600 = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4)); // 스톤 6600    
                    GameDatabase.GetInstance().DictionarySetData("userData0", 4, (s_cnt6600 + 6600).ToString());
                    StonBuyEndEffect();
                    break;
                }
            case "com.mobs.sword_high1ston110": {
                    // The high1ston amounts go through PSD_Save's fourth argument with false, like
                    // the hston bulk id above.
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 0, 110, false, true); // 110    
                    break;
                }
            case "com.mobs.sword_high1ston330": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 0, 330, false, true); // 330    
                    break;
                }
            case "com.mobs.sword_high1ston1100": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 0, 1100, false, true); // 1100    
                    break;
                }
            case "com.mobs.sword_diamond22": {
                    // Diamond ids pass true as the fifth argument, unlike the bulk diamond4400 id.
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 22, 0, true, true);
                    break;
                }
            case "com.mobs.sword_diamond110": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 110, 0, true, true);// 110    
                    break;
                }
            case "com.mobs.sword_diamond220": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 220, 0, true, true);// 220    
                    break;
                }
            case "com.mobs.sword_diamond1100": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 1100, 0, true, true);// 1100    
                    break;
                }
            case "com.mobs.sword_diamond2200": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(0, 0, 2200, 0, true, true);// 2200    
                    break;
                }
            case "com.mobs.sword_startpackage": {

                    // Grants the same three amounts as startpackage2, then unlocks both the magic
                    // finger and the mind finger.
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(2400, 1200, 200, 0, true, true);

                    GameDatabase.GetInstance().DictionarySetData("userData0", 15, "1");
                    GameDatabase.GetInstance().DictionarySetData("userData0", 17, "1");
                    StartMagicMindFinger("magic");

                    if (null != aInit_cash) {
                        aInit_cash.aInfo[0].FreeFingerStopAndBuyStart();
                    }
                    GameDatabase.GetInstance().DictionarySetData("userData0", 16, "1");
                    GameDatabase.GetInstance().DictionarySetData("userData0", 18, "1");
                    StartMagicMindFinger("mind");

                    if (null != aInit_cash) {
                        aInit_cash.aInfo[1].FreeFingerStopAndBuyStart();
                        aInit_cash.InitData();
                        aInit_cash.OnlyPurchasCheck();
                    }

                    NetworkManager.Instance.UserInfoSender();

                    // Closes the start package popup only when it exists and is showing.
                    if (null != fistReb_stpck && fistReb_stpck.activeSelf) {
                        POPUP_CLOSE(fistReb_stpck, 0);
                    }
                    break;
                }
            case "com.mobs.sword_startpackage2": {
                    GameDatabase.GetInstance().gInfoValue.PSD_Save(2400, 1200, 200, 0, true, true);
                    GameDatabase.GetInstance().DictionarySetData("userData0", 15, "1");
                    GameDatabase.GetInstance().DictionarySetData("userData0", 17, "1");
                    StartMagicMindFinger("magic");

                    if (null != aInit_cash) {
                        aInit_cash.aInfo[0].FreeFingerStopAndBuyStart();
                    }

                    // Entry 35, the AngelFinger flag and a zero "buff_angel_time" together turn on
                    // the angel finger, as in the standalone angelfinger case.
                    GameDatabase.GetInstance().DictionarySetData("userData0", 35, "1");
                    GameDatabase.GetInstance().gInfoValue.AngelFinger = true;
                    EncryptedPlayerPrefs.SetInt("buff_angel_time", 0);

                    if (null != aInit_cash) {
                        aInit_cash.InitData();
                    }

                    // Reapplies the time reward setup only while the get button is visible.
                    if (object_getButton.activeSelf) {
                        TimeRewardSetting("reward");
                    }

                    if (null != object_mFinger_btn[2]) {
                        NGUITools.SetActive(object_mFinger_btn[2].gameObject, true);
                    }

                    // Clears the countdown text shown on aInfo entry 4.
                    aInit.aInfo[4].reTime.text = string.Empty;

                    if (null != aInit_cash) {
                        aInit_cash.InitData();
                        aInit_cash.OnlyPurchasCheck();
                    }

                    NetworkManager.Instance.UserInfoSender();
                    break;
                }
            case "com.mobs.sword_angelfinger": {
                    GameDatabase.GetInstance().DictionarySetData("userData0", 35, "1");
                    GameDatabase.GetInstance().gInfoValue.AngelFinger = true;
                    EncryptedPlayerPrefs.SetInt("buff_angel_time", 0);

                    if (null != aInit_cash) {
                        aInit_cash.InitData();
                    }

                    if (object_getButton.activeSelf) {
                        TimeRewardSetting("reward");
                    }

                    if (null != object_mFinger_btn[2]) {
                        NGUITools.SetActive(object_mFinger_btn[2].gameObject, true);
                    }
                    aInit.aInfo[4].reTime.text = string.Empty;
                    NetworkManager.Instance.UserInfoSender();
                    break;
                }
            case "com.mobs.sword_middlepackage": {
                    // The middle package has its own handler, which also opens a success popup.
                    MiddlePackageBuySuccess();
                    break;
                }

            case "com.mobs.sword_bossdungeonkey_1": {
                    // Every key id passes 1 as the first argument; only the count changes.
                    BossDungeonKeyGet(1, 1);
                    break;
                }
            case "com.mobs.sword_bossdungeonkey_5": {
                    BossDungeonKeyGet(1, 5);
                    break;
                }
            case "com.mobs.sword_bossdungeonkey_10": {
                    BossDungeonKeyGet(1, 10);
                    break;
                }

            // The plain and "a" variants of each id grant the same thing. The counts differ from
            // the id suffixes: _5 gives 5, _11 gives 12 and _22 gives 25.
            case "com.mobs.sword_10bombs_5":
            case "com.mobs.sword_10bombs_5a": {
                    ExpendItemBuySuccess(1, 5);
                    break;
                }
            case "com.mobs.sword_10bombs_11":
            case "com.mobs.sword_10bombs_11a": {
                    ExpendItemBuySuccess(1, 12);
                    break;
                }
            case "com.mobs.sword_10bombs_22":
            case "com.mobs.sword_10bombs_22a": {
                    ExpendItemBuySuccess(1, 25);
                    break;
                }

            // Kind 2 uses the same 5, 12 and 25 mapping as kind 1.
            case "com.mobs.sword_commitmentfruit_5": {
                    ExpendItemBuySuccess(2, 5);
                    break;
                }
            case "com.mobs.sword_commitmentfruit_11": {
                    ExpendItemBuySuccess(2, 12);
                    break;
                }
            case "com.mobs.sword_commitmentfruit_22": {
                    ExpendItemBuySuccess(2, 25);
                    break;
                }

            case "com.mobs.sword_mechanicfinger_1": {
                    // Kind 3 grants exactly the number in the id: 1, 6 or 12.
                    ExpendItemBuySuccess(3, 1);
                    break;
                }
            case "com.mobs.sword_mechanicfinger_6": {
                    ExpendItemBuySuccess(3, 6);
                    break;
                }
            case "com.mobs.sword_mechanicfinger_12": {
                    ExpendItemBuySuccess(3, 12);
                    break;
                }

            default: {
                    break;
                }

        }

        // A "check" call skips hiding the pay sender object; every other type hides it.
        if (type != "check") {
            NGUITools.SetActive(Prime31.GoogleIABEventListener.InappPaySenderObject, false);
        }

        // Syncs user info after every product id, including unknown ones, and then closes the
        // loading view.
        NetworkManager.Instance.UserInfoSender();
        LoadingClose();
    }

    /// <summary>
    /// Credits the middle package, adds 15 each of consumable kinds 1 and 2, syncs, and shows a
    /// success popup.
    /// </summary>
    private void MiddlePackageBuySuccess() {
        GameDatabase.GetInstance().gInfoValue.PSD_Save(6000, 3000, 1245, 0, true, true);
        GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(1, 15);
        GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(2, 15);
        NetworkManager.Instance.UserInfoSender();

        // The popup is built from its prefab only the first time and is cached in
        // MiddlePacakgeBuySuccessPopUp, so later purchases reopen the same object.
        if (null == MiddlePacakgeBuySuccessPopUp) {
            GameObject lastPopup = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_MiddleBuySuccess"));
            lastPopup.transform.parent = swordUIBoxPopUpParent.transform;
            PrefabCreatePRSDefalt(lastPopup);
            MiddlePacakgeBuySuccessPopUp = lastPopup;
        }
        POPUP_OPEN(MiddlePacakgeBuySuccessPopUp);
    }

    public void MiddlePackageBuySuccessClose() {
        POPUP_CLOSE(MiddlePacakgeBuySuccessPopUp, 0);
    }

    /// <summary>
    /// Adds b_cnt of consumable kind i_num and shows a newly made popup for it. Unlike the middle
    /// package popup, a new instance is created on every call.
    /// </summary>
    public void ExpendItemBuySuccess(int i_num, int b_cnt) {
        GameDatabase.GetInstance().gInfoValue.CounsumeItemPlus(i_num, b_cnt);

        GameObject lastPopup = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_ExpendBuySuccess"));
        lastPopup.transform.parent = swordUIBoxPopUpParent.transform;
        PrefabCreatePRSDefalt(lastPopup);

        // GetComponentsInChildren includes the popup root. If several children share a name, the
        // last one found wins. If none matches, exp_buyIcon or exp_buyName keep their earlier
        // value.
        Transform[] allChildren = lastPopup.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren) {
            if (child.name == "Sprite_icon") {
                exp_buyIcon = child.GetComponent<UISprite>();
            }
            if (child.name == "Label_name") {
                exp_buyName = child.GetComponent<UILabel>();
            }
        }

        // Refreshes the shop popup for the bought kind when it exists. Kinds 1 and 2 also update
        // the main consumable label here; kind 3 does not.
        switch (i_num) {
            case 1: {
                    if (null != InAppPopUp_expend1) {
                        InAppPopUp_expend1.SetData();
                    }
                    CounsumeItemMainLabel();
                    break;
                }
            case 2: {
                    if (null != InAppPopUp_expend2) {
                        InAppPopUp_expend2.SetData();
                    }
                    CounsumeItemMainLabel();
                    break;
                }
            case 3: {
                    if (null != InAppPopUp_expend3) {
                        InAppPopUp_expend3.SetData();
                    }
                    break;
                }
        }

        StringBuilderRemove();
        // With StringBuilderRemove called first, the sprite name is built from the kind number;
        // for example, i_num 2 gives "inapp_icon_expend_2".
        exp_buyIcon.spriteName = sb.Append("inapp_icon_expend_").Append(i_num).ToString();
        StringBuilderRemove();
        // Indexes the name table by i_num and appends the count; for example, kind 1 with b_cnt 12
        // reads "<name> x12".
        exp_buyName.text = sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_name")[i_num]).Append(" x").Append(b_cnt).ToString();
        POPUP_OPEN(lastPopup);
    }

    /// <summary>
    /// Shows the start popup for booster 3, but only while its on flag is 0 and the making popup is
    /// active.
    /// </summary>
    void MecanicUsePopUp() {
        int mechanicFingerUse = EncryptedPlayerPrefs.GetInt("userData21_expend3");
        if (mechanicFingerUse == 0 && making_popup.gameObject.activeSelf) {
            // Creates the popup once, caches it in popup_ExpendStart, and looks up its three
            // labelled children only at that time. Later calls reuse the stored references.
            if (null == popup_ExpendStart) {
                GameObject lastPopup = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("popup_ExpendStart"));
                lastPopup.transform.parent = swordUIBoxPopUpParent.transform;
                PrefabCreatePRSDefalt(lastPopup);
                popup_ExpendStart = lastPopup;

                Transform[] allChildren = lastPopup.GetComponentsInChildren<Transform>();
                foreach (Transform child in allChildren) {
                    if (child.name == "Sprite_icon") {
                        use_exp_buyIcon = child.GetComponent<UISprite>();
                    }
                    if (child.name == "Label_name") {
                        use_exp_buyName = child.GetComponent<UILabel>();
                    }
                    if (child.name == "Label_bottom_text") {
                        use_exp_buybottomTxt = child.GetComponent<UILabel>();
                    }
                }
            }

            StringBuilderRemove();
            use_exp_buyIcon.spriteName = sb.Append("inapp_icon_expend_").Append(3).ToString();
            StringBuilderRemove();
            use_exp_buyName.text = sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("shop_expend_name")[3]).Append(" x1").ToString();
            StringBuilderRemove();
            // The text table holds a literal backslash-n, which is turned into a real line break
            // here.
            use_exp_buybottomTxt.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("expend_use")[3].Replace("\\n", "\n");
            POPUP_OPEN(popup_ExpendStart);
        }
    }

    /// <summary>
    /// Type 0 activates booster i_num, and cousume 1 also spends one item; any type then goes on to
    /// InAppExpendActiveButton. Booster 3 differs: with no time left it shows the start popup and
    /// may consume an item, and with time left it only toggles the on flag.
    /// </summary>
    public void InAppExpendActive(int i_num, int type, int cousume = 0) {
        if (type == 0) {
            if (i_num == 3) {
                int mfinger_use = EncryptedPlayerPrefs.GetInt("userData21_expend_value3_t");
                if (mfinger_use <= 0) {
                    if (making_popup != null) {
                        // MecanicUsePopUp reads making_popup.gameObject, so it is called only
                        // after the null check above.
                        MecanicUsePopUp();
                        if (cousume == 1) {
                            GameDatabase.GetInstance().gInfoValue.CounsumeItemMinus(i_num);
                            if (making_popup.gameObject.activeSelf) {
                                int mTmp = EncryptedPlayerPrefs.GetInt("userData21_expend3");
                                if (mTmp == 1) {
                                    // Restarts the making list only if the making popup is open
                                    // and booster 3 was switched on.
                                    making_popup.mm_init.MakingListStart();
                                }
                            }
                        }
                    }
                } else {
                    int mTmp1 = EncryptedPlayerPrefs.GetInt("userData21_expend3");
                    // Flips the flag between 0 and 1 while the timer runs; any other stored value
                    // is left as it is.
                    if (mTmp1 == 0) {
                        EncryptedPlayerPrefs.SetInt("userData21_expend3", 1);
                    } else if (mTmp1 == 1) {
                        EncryptedPlayerPrefs.SetInt("userData21_expend3", 0);
                    }
                }
            } else if (i_num == 1 || i_num == 2) {
                // Kinds 1 and 2 use no timer here; activating them only spends an item when
                // cousume is 1.
                if (cousume == 1) {
                    GameDatabase.GetInstance().gInfoValue.CounsumeItemMinus(i_num);
                }
            }
        }

        InAppExpendActiveButton(i_num, type);
    }

    /// <summary>
    /// Marks booster i_num as on and updates its labels from stored values, filling in defaults
    /// where needed; then it refreshes the main consumable label.
    /// </summary>
    public void InAppExpendActiveButton(int i_num, int type) {
        switch (i_num) {
            case 1: {
                    ia_expend1 = InAppExpendState_1.ON;
                    int tmp = EncryptedPlayerPrefs.GetInt("userData21_expend_value1");
                    EncryptedPlayerPrefs.SetInt("userData21_expend1", 1);
                    // A stored value of 0 is treated as unset and replaced with 10, so both labels
                    // read "10".
                    if (tmp == 0) {
                        EncryptedPlayerPrefs.SetInt("userData21_expend_value1", 10);
                        label_main_expend1.text = "10";
                        label_result_expend1.text = "10";
                    } else {
                        label_main_expend1.text = tmp.ToString();
                        label_result_expend1.text = tmp.ToString();
                    }
                    making_popup.mm_init.InAppExpendInfo(i_num);
                    break;
                }
            case 2: {
                    ia_expend2 = InAppExpendState_2.ON;
                    float tmpFloat = EncryptedPlayerPrefs.GetFloat("userData21_expend_value2");
                    EncryptedPlayerPrefs.SetInt("userData21_expend2", 1);
                    // Writes 0 back when the stored value is 0. A nonzero value is shown with two
                    // decimals; for example, 12.5 shows as "+12.50%".
                    if (tmpFloat == 0.0f) {
                        EncryptedPlayerPrefs.SetFloat("userData21_expend_value2", 0.0f);
                        label_main_expend2.text = "0%";
                        label_result_expend2.text = "0%";
                    } else {
                        StringBuilderRemove();
                        string tmpStr = sb.Append("+").Append(tmpFloat.ToString("N2")).Append("%").ToString();
                        label_main_expend2.text = tmpStr;
                        label_result_expend2.text = tmpStr;
                    }
                    making_popup.mm_init.InAppExpendInfo(i_num);
                    break;
                }
            case 3: {
                    int mchanicUse = EncryptedPlayerPrefs.GetInt("userData21_expend3");
                    // If booster 3 is off but its flag is still 1, this branch reactivates it
                    // without starting a new timer. InAppExpendActiveEnd sets the state to OFF
                    // before re-entering so that it takes this path.
                    if (ia_expend3 == InAppExpendState_3.OFF && mchanicUse == 1) {
                        EncryptedPlayerPrefs.SetInt("userData21_expend3", 1);
                        making_popup.mm_init.InAppExpendInfo(i_num);
                        if (swordBScale.enabled == false) {
                            swordBScale.enabled = true;
                        }
                    } else {
                        ia_expend3 = InAppExpendState_3.ON;
                        int tmpActive = EncryptedPlayerPrefs.GetInt("userData21_expend_value3_t");
                        // A type 0 call with no time left starts a 3600-second timer, which is 60
                        // minutes and is why the label reads "60:00". A type 1 call with time
                        // remaining only re-enables the scale effect. A type 0 call while time
                        // remains only sets the state to ON.
                        if (type == 0 && tmpActive <= 0) {
                            EncryptedPlayerPrefs.SetInt("userData21_expend3", 1);
                            EncryptedPlayerPrefs.SetInt("userData21_expend_value3_t", 3600);
                            label_main_expend3.text = "60:00";
                            making_popup.mm_init.InAppExpendInfo(i_num);
                            if (swordBScale.enabled == false) {
                                swordBScale.enabled = true;
                            }
                        } else if (type == 1 && tmpActive > 0) {
                            if (!swordBScale.enabled) {
                                swordBScale.enabled = true;
                            }
                        }
                    }
                    break;
                }
        }

        CounsumeItemMainLabel();
    }

    /// <summary>
    /// Runs the end of booster i_num: either it switches off and resets, or it consumes the next
    /// item and keeps going. The choice depends on the owned count and the on flag.
    /// </summary>
    public void InAppExpendActiveEnd(int i_num) {
        int tmpCounsumCnt = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(i_num);
        StringBuilderRemove();
        string tmpStr = sb.Append("userData21_expend").Append(i_num).ToString();
        int tmpExpendUse = EncryptedPlayerPrefs.GetInt(tmpStr);

        // The first branch runs when one or fewer items remain, or when the flag is 0. For
        // example, count 1 with flag 1 lands here, and kinds 1 and 2 spend that last item.
        if (tmpCounsumCnt <= 1 || tmpExpendUse == 0) {
            if (i_num == 1 || i_num == 2) {
                if (tmpCounsumCnt <= 1) {
                    GameDatabase.GetInstance().gInfoValue.CounsumeItemMinus(i_num);
                    NetworkManager.Instance.UserInfoSender();
                }
            }

            switch (i_num) {
                case 1: {
                        ia_expend1 = InAppExpendState_1.OFF;
                        EncryptedPlayerPrefs.SetInt("userData21_expend1", 0);
                        EncryptedPlayerPrefs.SetInt("userData21_expend_value1", 10);
                        // Booster 1 goes back to its default value of 10, and the display is
                        // updated to match.
                        Expend1SetState(10);
                        break;
                    }
                case 2: {
                        ia_expend2 = InAppExpendState_2.OFF;
                        EncryptedPlayerPrefs.SetInt("userData21_expend2", 0);
                        EncryptedPlayerPrefs.SetFloat("userData21_expend_value2", 0f);
                        break;
                    }
                case 3: {
                        // Booster 3 switches off fully only at zero items. It clears the flag and
                        // timer, sets the label to "00:00", stops the scale effect and restores
                        // the scale to one.
                        if (tmpCounsumCnt == 0) {
                            ia_expend3 = InAppExpendState_3.OFF;
                            EncryptedPlayerPrefs.SetInt("userData21_expend3", 0);
                            EncryptedPlayerPrefs.SetInt("userData21_expend_value3_t", 0);
                            label_main_expend3.text = "00:00";
                            if (swordBScale.enabled) {
                                swordBScale.enabled = false;
                            }
                            swordBScale.transform.localScale = Vector3.one;
                        } else {
                            int mTmp = EncryptedPlayerPrefs.GetInt("userData21_expend3");
                            int mTmpCousumeCnt = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(i_num);
                            if (mTmp == 1) {
                                if (mTmpCousumeCnt > 0) {
                                    ia_expend3 = InAppExpendState_3.OFF;
                                    // With items left and the flag still on, setting OFF first
                                    // makes the call through gm consume one item and reactivate
                                    // booster 3. The making list then restarts from material 0.
                                    gm.InAppExpendActive(3, 0, 1);
                                    making_popup.mm_init.now_mMaterialNum = 0;
                                    making_popup.mm_init.MakingListStart();
                                }
                            }
                        }
                        break;
                    }
            }

            // The main and result indicators are indexed by i_num and hidden only in this
            // switch-off branch.
            NGUITools.SetActive(object_expend_mainActive[i_num], false);
            NGUITools.SetActive(object_expend_resultActive[i_num], false);
        } else if (tmpCounsumCnt > 1 || tmpExpendUse == 1) {
            switch (i_num) {
                case 1: {
                        EncryptedPlayerPrefs.SetInt("userData21_expend_value1", 10);
                        break;
                    }
                case 3: {
                        int mTmp = EncryptedPlayerPrefs.GetInt("userData21_expend3");
                        int mTmpCousumeCnt = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(i_num);
                        if (mTmp == 1) {
                            if (mTmpCousumeCnt > 0) {
                                ia_expend3 = InAppExpendState_3.OFF;
                                gm.InAppExpendActive(3, 0, 1);
                            }
                        }
                        break;
                    }
            }

            if (i_num == 1 || i_num == 2) {
                // Kinds 1 and 2 continue by consuming one more item and turning the booster back
                // on.
                InAppExpendActive(i_num, 0, 1);
            }
        }

        CounsumeItemMainLabel();
    }

    /// <summary>
    /// Flips the on flag for consumable c_idx only when an item is available. Kinds 1 and 2 also
    /// count free items from CityAbility; for example, 0 owned plus 2 free still allows the toggle.
    /// With none available, the flag is forced to 0.
    /// </summary>
    public void CounsumItemOnOff(int c_idx) {
        StringBuilderRemove();
        string tmpStr = sb.Append("userData21_expend").Append(c_idx).ToString();
        int tmpExpendUse = EncryptedPlayerPrefs.GetInt(tmpStr);
        int tmpCounsumCnt = GameDatabase.GetInstance().gInfoValue.CounsumItemCount(c_idx);

        if (c_idx == 1) {
            tmpCounsumCnt += CityAbility.getInstance().FreeProgucedCount(5); // 소비아이템 화약 올리기
        } else if (c_idx == 2) {
            tmpCounsumCnt += CityAbility.getInstance().FreeProgucedCount(6); // 소비아이템 무한의 과실 올리기
        }

        if (tmpCounsumCnt > 0) {
            switch (c_idx) {
                case 1:
                case 2:
                case 3: {
                        // Only the values 0 and 1 are flipped; any other stored value is left
                        // unchanged.
                        if (tmpExpendUse == 0) {
                            EncryptedPlayerPrefs.SetInt(tmpStr, 1);
                        } else if (tmpExpendUse == 1) {
                            EncryptedPlayerPrefs.SetInt(tmpStr, 0);
                        }
                        break;
                    }
            }
        } else if (tmpCounsumCnt <= 0) {
            EncryptedPlayerPrefs.SetInt(tmpStr, 0);
        }

        CounsumeItemMainLabel();
    }

    public void StonBuyEndEffect() {
        // Entry 6 of userData0 must parse as an integer, or int.Parse throws before the ston
        // display is refreshed.
        int stonBuyCntCheck = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 6));
        if (stonBuyCntCheck != 0 || stonBuyCntCheck != 1) {
            SwordStonePlusPercentCheck("Button-stone-reinforce-lvnodown");
        }
        MoneyViewRefresh("ston", true);
    }

    public void High1StonBuyEndEffect() {
        // Calls SwordHigh1StonOnOff unless entry 6 holds 2, then refreshes the h1ston display.
        int hstonCheck = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 6));
        if (hstonCheck != 2) {
            SwordHigh1StonOnOff();
        }
        MoneyViewRefresh("h1ston", true);
    }
}
