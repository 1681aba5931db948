/*
 * Keeps the state of costume pieces for four slot types (head, armor, gloves, shoes) and works out
 * their costs, levels, hit points, tolerance and ability bonuses. Each piece is one record in
 * JAry_Costume with string fields. Lookups find a record by a linear scan on c_type and c_idx,
 * which are stored 1-based. Some methods take 0-based arguments and add one, while others compare
 * the arguments directly, so callers must match each method's convention. SettingAbility fills the
 * derived lookup tables (the obj_* fields) and must run before any method that reads them. Record
 * edits are sent through NetworkManager, and the view is refreshed through GameManager.gm.
 */
using UnityEngine;
using Boomlagoon.JSON;
using System.Collections.Generic;
using ScottGarland;

public static class CostumeData
{
    /// <summary>
    /// Maps a piece index to its material dictionary. Every entry that has been set points at the
    /// one temp_mValye instance, so the next call to CostumeBuyHeadMakingItem overwrites what
    /// earlier entries show.
    /// </summary>
    private static Dictionary<int, Dictionary<int, long>> cBuy_MkKeyValue;
    /// <summary>
    /// Material slot (keys 0 to 24) mapped to the amount needed. It is zeroed and refilled on each
    /// CostumeBuyHeadMakingItem call.
    /// </summary>
    private static Dictionary<int, long> temp_mValye;
    /// <summary>
    /// Two-slot result reused by every CostumeBuyTypeCnt call: [0] is the price table name and [1]
    /// is the parsed price.
    /// </summary>
    private static object[] costume_BuyTypeCount;
    /// <summary>
    /// User data dictionary names indexed by 0-based slot type. CheckingCostumeBuy reads them with
    /// a piece number, and only an entry of 1 counts as bought.
    /// </summary>
    private static readonly string[] constDataName = { "userData17", "userData18", "userData19", "userData20" };
    /// <summary>
    /// Scratch list of per-piece values for CostumeGetAbility, cleared at the start of each call.
    /// </summary>
    private static List<float> cGetHeadAb;
    /// <summary>
    /// Set by CostumeGetAbility's switch. For an nTap outside 0 to 3 they keep the values from the
    /// previous call.
    /// </summary>
    private static string dName;
    private static string abilityName;
    /// <summary>
    /// Three-slot array returned by CostumeGetAbility and reused across calls: [0] sum over bought
    /// pieces, [1] largest bought value, [2] value of the UI-selected piece.
    /// </summary>
    private static float[] retCostAbil;

    private static Dictionary<string, int> ke;

    /// <summary>
    /// Ability table names indexed by 0-based slot type. SRating_BuyGold reads row c_num - 1 as the
    /// piece's value.
    /// </summary>
    private static readonly string[] costumeAbility_str = { "costume_head_ability", "costume_amor_ability", "costume_gloves_ability", "costume_shoes_ability" };
    /// <summary>
    /// Rating table names indexed by 0-based slot type. Row n - 1 holds the rating of the piece
    /// whose 1-based index is n.
    /// </summary>
    private static readonly string[] costumeRating = { "costume_head_rating", "costume_amor_rating", "costume_gloves_rating", "costume_shoes_rating" };

    /// <summary>
    /// Drop chance in percent for each meter threshold step in MeterDropOrihalcon. Step i succeeds
    /// when Random.Range(0, 100) is below the value, so 13 gives 13 of 100 outcomes.
    /// </summary>
    private static readonly int[] oriDropPerc = { 13, 14, 15, 16, 17 };

    /// <summary>
    /// Parses the slot's user data entry for cNum and returns true only when it equals 1. A
    /// non-numeric entry makes int.Parse throw, and a cType outside 0 to 3 indexes past
    /// constDataName.
    /// </summary>
    public static bool CheckingCostumeBuy(int cType, int cNum)
    {
        int returnRate = int.Parse(GameDatabase.GetInstance().DictionaryGetData(constDataName[cType], cNum));

        if (returnRate == 1) return true;
        else return false;
    }

    #region 조각 변수선언
    /// <summary>
    /// Each element holds string fields: c_type (1 = head to 4 = shoes, matching
    /// choAbilityTxt[c_type - 1]), c_idx (1-based), c_op1 to c_op3 as "key,percent", c_use_ability
    /// "0" or "1", c_tolerance as the level, and c_num. Every read parses these strings again.
    /// </summary>
    public static JSONArray JAry_Costume = new JSONArray();
    #endregion

    #region 조각 능력
    /// <summary>
    /// Exclusive upper bound for option keys. Random.Range(1, 8) and NewAbilityRndKey both pick
    /// keys from 1 to 7, and key 0 marks an empty option.
    /// </summary>
    private static int cho_AbiCnt = 8;
    /// <summary>
    /// Number of option fields per record (c_op1 to c_op3). Option loops run from 1 to this value,
    /// and lock_bool arrays need at least this many entries.
    /// </summary>
    public static int choAbilityCount = 3;
    public static bool CostumeMakingState = false;
    /// <summary>
    /// Ability table names indexed by stored c_type - 1. Field 1 of each row is an encoded base
    /// value, and field 2 is the choCostumeAbility key the option adds to.
    /// </summary>
    public static string[] choAbilityTxt = { "cho_ability_head", "cho_ability_amor", "cho_ability_gloves", "cho_ability_shoes" };

    /// <summary>
    /// Total percentage per stat key 1 to 28, rebuilt by ChoCostumeAbility and read as a fraction
    /// by GetChoCostumeAbility.
    /// </summary>
    private static Dictionary<int, float> choCostumeAbility = new Dictionary<int, float>();
    /// <summary>
    /// Row keys "1" to "5", each with columns "0" to "9", holding N2-formatted tolerance values
    /// that SettingAbility builds.
    /// </summary>
    private static JSONObject obj_trans_ability = new JSONObject();
    /// <summary>
    /// Row keys "1" to "5", each with columns "0" to "9". Callers multiply the value by
    /// 1000000000000 to get hit points.
    /// </summary>
    private static JSONObject obj_trans_hp = new JSONObject();
    /// <summary>
    /// Row keys "0" to "5", each with columns "0" to "9", holding whole orichalcon amounts.
    /// </summary>
    private static JSONObject obj_trans_ori = new JSONObject();

    /// <summary>
    /// Row keys "0" to "2" (orichalcon rating), each with five ascending meter thresholds "0" to
    /// "4".
    /// </summary>
    private static JSONObject obj_trans_oriMeter = new JSONObject();
    /// <summary>
    /// Row keys "1" to "5", each with columns "0" to "9", read by CostumeMakingAttainmentCount.
    /// </summary>
    private static JSONObject obj_trans_cLvCount = new JSONObject();
    /// <summary>
    /// Keys "0" to "5" mapped to rating multipliers that ChoCostumeLevelAbility reads.
    /// </summary>
    private static JSONObject obj_cho_abilityPerc = new JSONObject();

    /// <summary>
    /// Each branch passes a fixed encoded string through GameDatabase.DecodeShakeString and parses
    /// the result. Any n_type other than 0, 1 or 2 takes the last branch.
    /// </summary>
    public static int ChoAbilityShakePrice(int n_type)
    {
        if (n_type == 0) return int.Parse(GameDatabase.DecodeShakeString("=UjM"));
        else if (n_type == 1) return int.Parse(GameDatabase.DecodeShakeString("wATM"));
        else if (n_type == 2) return int.Parse(GameDatabase.DecodeShakeString("wUjM"));
        else return int.Parse(GameDatabase.DecodeShakeString("==AM"));
    }

    /// <summary>
    /// Returns the first record whose stored c_type and c_idx equal the arguments as given, with no
    /// shift, or null when none matches.
    /// </summary>
    public static Boomlagoon.JSON.JSONObject ChoData(int cType, int cIdx)
    {
        Boomlagoon.JSON.JSONObject rObj = new Boomlagoon.JSON.JSONObject();

        for (int i = 0; i < JAry_Costume.Length; i++)
        {
            int target_cType = int.Parse(JAry_Costume[i].Obj["c_type"].Str);
            if (target_cType == cType)
            {
                int target_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
                if (target_cIdx == cIdx)
                {
                    rObj = JAry_Costume[i].Obj;
                    return rObj;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the c_idx of the first record of this stored type whose c_use_ability is 1, or -1
    /// when none is active. If several are flagged, the earliest in the array wins.
    /// </summary>
    public static int ChoAbilityWearIdx(int cType)
    {
        int rNum = -1;
        for (int i = 0; i < JAry_Costume.Length; i++)
        {
            int target_cType = int.Parse(JAry_Costume[i].Obj["c_type"].Str);
            if (target_cType == cType)
            {
                int target_useAbility = int.Parse(JAry_Costume[i].Obj["c_use_ability"].Str);
                if (target_useAbility == 1)
                {
                    int target_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
                    rNum = target_cIdx;
                    break;
                }
            }
        }

        return rNum;
    }

    #region 조각 능력 랜덤
    /// <summary>
    /// Builds the candidate list 1 to 7 without pastKey and picks one uniformly. For example,
    /// pastKey 3 leaves {1,2,4,5,6,7}, each with chance 1/6. A pastKey of 0 or one outside 1 to 7
    /// leaves all seven candidates.
    /// </summary>
    private static int NewAbilityRndKey(int pastKey)
    {
        List<int> rKey = new List<int>();
        for (int i = 1; i < cho_AbiCnt; i++)
        {
            if (i != pastKey)
            {
                rKey.Add(i);
            }
        }
        int rnd_idx = UnityEngine.Random.Range(0, rKey.Count);

        return rKey[rnd_idx];
    }

    /*
     * cType : 조각 타입 ( 0 = 머리, 1 = 갑옷, 2 = 장갑, 3 = 신발 )
     * cIdx : 조각 슬롯 인덱스
     * lock_bool : 능력 옵션 락 ( false = 잠금해제됨, true = 잠김 )
    */
    public static void ChoCostumeAbilityRandom(int cType, int cIdx, bool[] lock_bool, int dCount, int cRating)
    {
        // Rerolls every unlocked option of the matching record to a new key and a percent. The
        // flag records whether at least one option changed, because only then is the server
        // updated and the cost consumed.
        bool FL_change = false;
        for (int i = 0; i < JAry_Costume.Length; i++)
        {
            int target_cType = int.Parse(JAry_Costume[i].Obj["c_type"].Str);
            if (target_cType == cType)
            {
                int target_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
                if (target_cIdx == cIdx)
                {
                    // Options are numbered from 1 (c_op1), while lock_bool and the effect array
                    // are 0-based, hence o - 1.
                    for (int o = 1; o <= choAbilityCount; o++)
                    {
                        if (!lock_bool[o - 1]) // 능력 잠금 해제됨
                        {
                            // Restarts the flash effect on the row being rerolled before its value
                            // changes.
                            GameManager.gm.mCostumeTapInfo.cbt.choRefreshWhiteEff[o - 1].ResetToBeginning();
                            GameManager.gm.mCostumeTapInfo.cbt.choRefreshWhiteEff[o - 1].enabled = true;

                            // GameDatabase.sb is shared across methods, so it is emptied before
                            // each key is built.
                            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                            string key = GameDatabase.sb.Append("c_op").Append(o).ToString();
                            // The current key is the part before the comma. It is passed to
                            // NewAbilityRndKey so the reroll never keeps the same key.
                            int target_abilityKey = int.Parse(JAry_Costume[i].Obj[key].Str.Split(',')[0]);
                            // The upper bound of the integer Random.Range is exclusive, so the
                            // percent is 1 to 10.
                            int t_rndValue = UnityEngine.Random.Range(1, 11);
                            int t_rndKey = NewAbilityRndKey(target_abilityKey);
                            int m_value = t_rndValue;
                            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                            // Stored as "key,percent". For example, key 4 with percent 7 becomes
                            // "4,7".
                            string complateValue_r = GameDatabase.sb.Append(t_rndKey).Append(",").Append(m_value).ToString();
                            JAry_Costume[i].Obj[key] = complateValue_r;
                            if (!FL_change)
                            {
                                FL_change = true;
                            }
                        }
                    }

                    // The scan stops only after a change. When every option is locked, it keeps
                    // going through the rest of the array without changing anything.
                    if (FL_change)
                    {
                        break;
                    }
                }
            }
        }

        if (FL_change)
        {
            // The record is sent before dCount is passed to PSD_Counsume, and neither happens when
            // nothing was rerolled.
            NetworkManager.Instance.ChoCostumeAbilitySelectUpdateSender(cType, cIdx);

            // 증표 소비
            GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, dCount, 0, true);
        }

        // The popup is refreshed even when all options were locked.
        GameManager.gm.mCostumeTapInfo.cbt.NewAbilityPopUpTextInfo(cType, cIdx, true, cRating);
    }

    /*
     * cType : 조각 타입 ( 0 = 머리, 1 = 갑옷, 2 = 장갑, 3 = 신발 )
     * cIdx : 조각 슬롯 인덱스
    */

    public static void ChoCostumeAbilityUse(int cType, int cIdx)
    {
        //인터넷 연결이 끊어져있는지 체크합니다.
        if (!NetworkManager.Instance.InternetReachability())
        {
            // When offline, it returns before any record is changed, so local state and the server
            // stay in step.
            return;
        }

        // The argument is a 0-based slot type and is shifted to the 1-based value stored in
        // c_type.
        cType++;
        // -1 means no other piece was switched off. A 0 for the "use" index means the selected
        // piece was already active.
        int target_not_useAbilityIdx = -1;
        int target_useAbilityIdx = 0;
        // A single pass makes the selected piece active and switches off every other active piece
        // of the same type, so at most one stays active per type.
        for (int i = 0; i < JAry_Costume.Length; i++)
        {
            int target_cType = int.Parse(JAry_Costume[i].Obj["c_type"].Str);
            if (target_cType == cType)
            {
                int target_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
                int target_useAblilty = int.Parse(JAry_Costume[i].Obj["c_use_ability"].Str);
                if (target_cIdx == cIdx)
                {
                    if (target_useAblilty == 0)
                    {
                        JAry_Costume[i].Obj["c_use_ability"] = "1";
                        target_useAbilityIdx = target_cIdx;
                    }
                }
                else
                {
                    if (target_useAblilty == 1)
                    {
                        JAry_Costume[i].Obj["c_use_ability"] = "0";
                        // If more than one other piece was active, only the last one switched off
                        // is reported to the server.
                        target_not_useAbilityIdx = target_cIdx;
                    }
                }
            }
        }

        // The server receives the type with the switched-off and switched-on indices, then the tab
        // info redraws.
        NetworkManager.Instance.ChoCostumeAbilityUseRelease(cType, target_not_useAbilityIdx, target_useAbilityIdx);
        GameManager.gm.mCostumeTapInfo.SelectInfo();
    }

    /// <summary>
    /// Returns the parsed c_use_ability of the matching record. It returns 0 when no record
    /// matches, so a missing piece looks the same as an inactive one.
    /// </summary>
    public static int ChoCostumeUseAbility(int cType, int cIdx)
    {
        for (int i = 0; i < JAry_Costume.Length; i++)
        {
            int target_cType = int.Parse(JAry_Costume[i].Obj["c_type"].Str);
            if (target_cType == cType)
            {
                int target_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
                if (target_cIdx == cIdx)
                {
                    int target_useAblilty = int.Parse(JAry_Costume[i].Obj["c_use_ability"].Str);
                    return target_useAblilty;
                }
            }
        }

        return 0;
    }

    /*
     * cType : 조각 타입 ( 0 = 머리, 1 = 갑옷, 2 = 장갑, 3 = 신발 )
     * cIdx : 조각 슬롯 인덱스
    */
    public static string[] ChoCostumeOp(int cType, int cIdx)
    {
        // Has five slots, but at most the first choAbilityCount are filled. The rest stay null.
        string[] rAbilityValue = new string[5];

        for (int i = 0; i < JAry_Costume.Length; i++)
        {
            int target_cType = int.Parse(JAry_Costume[i].Obj["c_type"].Str);
            if (target_cType == cType)
            {
                int target_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
                if (target_cIdx == cIdx)
                {
                    // Empty option strings are rewritten as "0,0" in the record itself, so reading
                    // options also changes the stored data.
                    if (JAry_Costume[i].Obj["c_op1"].Str == string.Empty) JAry_Costume[i].Obj["c_op1"] = "0,0";
                    int ability1_Idx = int.Parse(JAry_Costume[i].Obj["c_op1"].Str.Split(',')[0]);
                    // Options are copied only when the first option has a key. A record whose
                    // c_op1 is "0,0" returns an array of nulls.
                    if (ability1_Idx > 0)
                    {
                        for (int a = 1; a <= choAbilityCount; a++)
                        {
                            GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                            string key = GameDatabase.sb.Append("c_op").Append(a).ToString();
                            if (JAry_Costume[i].Obj[key].Str == string.Empty) JAry_Costume[i].Obj[key] = "0,0";
                            rAbilityValue[a - 1] = JAry_Costume[i].Obj[key].Str;
                        }
                    }
                    // An array, possibly all null, means the record was found. Null means no
                    // record matched.
                    return rAbilityValue;
                }
            }
        }
        return null;
    }


    /// <summary>
    /// Fills one chosen option (addTarget_cOp, 1-based) of the matching record with a random
    /// "key,percent", key 1 to 7 and percent 1 to 10. It then sends the record and tells the UI.
    /// </summary>
    public static void ChoCostumeRandomAbilityAdd(int cType, int cIdx, int cRating, int addTarget_cOp)
    {
        for (int i = 0; i < JAry_Costume.Length; i++)
        {
            int target_cType = int.Parse(JAry_Costume[i].Obj["c_type"].Str);
            if (target_cType == cType)
            {
                int target_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
                if (target_cIdx == cIdx)
                {
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string key = GameDatabase.sb.Append("c_op").Append(addTarget_cOp).ToString();
                    string op = JAry_Costume[i].Obj[key].Str;
                    // Only a non-empty option string is replaced, and "0,0" counts as non-empty.
                    // An empty string leaves the record unchanged and sends nothing.
                    if (op != string.Empty)
                    {
                        int abi_num = UnityEngine.Random.Range(1, cho_AbiCnt);
                        int abi_perc = UnityEngine.Random.Range(1, 11);

                        GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                        string value = GameDatabase.sb.Append(abi_num).Append(",").Append(abi_perc).ToString();
                        JAry_Costume[i].Obj[key] = value;
                        NetworkManager.Instance.ChoCostumeAbilitySelectUpdateSender(cType, cIdx);
                        GameManager.gm.mCostumeTapInfo.cbt.ChoCostumeLvUpRandomAbilityAdd(cType, cIdx, cRating, value);

                        break;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Converts a stored percentage to a fraction, so 12.5 becomes 0.125. The key must be 1 to 28,
    /// and ChoCostumeAbility must have run, or the dictionary lookup throws.
    /// </summary>
    public static float GetChoCostumeAbility(int aNumber)
    {
        return choCostumeAbility[aNumber] * 0.01f;
    }

    /// <summary>
    /// Rebuilds the per-stat totals from scratch over every record and option. Repeated calls
    /// therefore give the same totals instead of adding up.
    /// </summary>
    public static void ChoCostumeAbility(bool start = false)
    {
        if (choCostumeAbility == null)
        {
            for (int t = 1; t <= 28; t++)
            {
                choCostumeAbility.Add(t, 0f);
            }
        }
        else
        {
            // Assigning through the indexer adds any missing key, so the first call creates keys 1
            // to 28 here.
            for (int t = 1; t <= 28; t++)
            {
                choCostumeAbility[t] = 0f;
            }
        }

        // Empty or null options become "0,0" before parsing, so the Split(',') calls below always
        // find two parts.
        for (int i = 0; i < JAry_Costume.Length; i++)
        {
            for (int t = 1; t <= choAbilityCount; t++)
            {
                GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                string key = GameDatabase.sb.Append("c_op").Append(t).ToString();
                if (JAry_Costume[i].Obj[key].Str == string.Empty || JAry_Costume[i].Obj[key].Str == null)
                {
                    JAry_Costume[i].Obj[key] = "0,0"; 
                }
            }

            // A record whose first option has no key adds nothing, even if later options have
            // keys.
            int ability1_Idx = int.Parse(JAry_Costume[i].Obj["c_op1"].Str.Split(',')[0]);
            if (ability1_Idx > 0)
            {
                for (int a = 1; a <= choAbilityCount; a++)
                {
                    GameDatabase.sb.Remove(0, GameDatabase.sb.Length);
                    string key = GameDatabase.sb.Append("c_op").Append(a).ToString();
                    // Stored keys are 1-based, while ability table rows are 0-based. Key 0 becomes
                    // -1 and is skipped.
                    int ability_idx = int.Parse(JAry_Costume[i].Obj[key].Str.Split(',')[0]) - 1;
                    int ability_perc = int.Parse(JAry_Costume[i].Obj[key].Str.Split(',')[1]);

                    if (ability_idx >= 0)
                    {
                        int target_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
                        int target_useAbility = int.Parse(JAry_Costume[i].Obj["c_use_ability"].Str);
                        int target_cType = int.Parse(JAry_Costume[i].Obj["c_type"].Str);
                        // The stored c_type runs 1 to 4, so it is shifted down to index
                        // choAbilityTxt and costumeRating.
                        string _ability_str = choAbilityTxt[target_cType - 1];
                         
                        // The decoded field 1 divided by 10 gives the per-percent base. For
                        // example, a decoded "50" gives 5.0.
                        float base_Ability_perc = float.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(_ability_str)[ability_idx].Split(',')[1])) / 10;
                        int target_rType = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(costumeRating[target_cType - 1])[target_cIdx - 1]);
                        // Worked example: base 5.0 × percent 7 = 35. Rating 1 reads multiplier key
                        // "0" (about 1.55), so lv_ability is 0.0155 and the scaled value is 35 ×
                        // 0.0155 ≈ 0.54.
                        float cost_base_Ability_perc = (base_Ability_perc * ability_perc);
                        float lv_ability = ChoCostumeLevelAbility(target_rType) * 0.01f;
                        float ability_conclusion = cost_base_Ability_perc * lv_ability;
                        int ability_t_idx = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(_ability_str)[ability_idx].Split(',')[2]);
                        float ability_t_perc = choCostumeAbility[ability_t_idx];
                        // The active piece adds the full value (35 in the example), and any other
                        // piece adds only the rating-scaled value (about 0.54). Options from any
                        // piece that target the same stat key add up.
                        if (target_useAbility == 1) choCostumeAbility[ability_t_idx] = ability_t_perc + cost_base_Ability_perc;
                        else choCostumeAbility[ability_t_idx] = ability_t_perc + ability_conclusion;
                    }
                }
            }

        }

        // The refresh goes through GameManager.gm. Passing start = true recomputes the totals
        // without that refresh.
        if (!start)
        {
            GameManager.gm.ViewInfoRefresh();
        }
    }

    /// <summary>
    /// For each of the four slot types it takes the tolerance part of CostumeReinforceAbilityAll.
    /// Because the comparison starts from 0, a negative result stays 0.
    /// </summary>
    public static float[] ChoCostumeDungeonTolerance()
    {
        float[] rValue = new float[4];
        for (int i = 0; i < 4; i++)
        {
            object[] a = CostumeReinforceAbilityAll(i);

            if ((float)a[1] > rValue[i])
            {
                rValue[i] = (float)a[1];
            }
        }
        return rValue;
    }

    /// <summary>
    /// Adds up the hit point part of CostumeReinforceAbilityAll over all four slot types, and any
    /// negative result counts as 0.
    /// </summary>
    public static long ChoCostumeAllHp()
    {
        long[] rValue = new long[4];
        for (int i = 0; i < 4; i++)
        {
            object[] a = CostumeReinforceAbilityAll(i);

            if ((long)a[0] > rValue[i])
            {
                rValue[i] = (long)a[0];
            }
        }

        long add_all = rValue[0] + rValue[1] + rValue[2] + rValue[3];
        return add_all;
    }

    /*
     * target_cType : 조각 타입 ( 1 = 머리, 2 = 갑옷, 3 = 장갑, 4 = 신발 )
     * target_cIdx : 조각 슬롯 인덱스
    */
    public static object[] ChoCostumeViewHpTolerance( int target_cType, int target_cIdx)
    {
        // [0] is hit points as a long and [1] is tolerance as a float. Both are 0 when the piece's
        // level is below 1.
        object[] rValue = new object[2];
        // Unlike the 0-based methods, this one takes a 1-based type and index, so both are shifted
        // down before use.
        string target_cost = costumeRating[target_cType - 1];
        string value = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(target_cost)[target_cIdx - 1];
        int rating = int.Parse(value);
        // ChoCostumeLevel takes 0-based arguments and adds one back. It returns 0 for a missing
        // record, which gives zeros here.
        int lv = ChoCostumeLevel(target_cType - 1, target_cIdx - 1);
        // Level 1 reads table column "0", and level 10 reads column "9".
        lv--;
        if (lv >= 0)
        {
            // Rating is shifted down with 0 clamped to 1, so ratings 1 and 2 share table row "1".
            // Rating 6 reads row "5".
            rating--;
            if(rating == 0)
            {
                rating = 1;
            }

            // Example: rating 6 at level 1 reads obj_trans_hp["5"]["0"], which is "2". The float
            // product gives about 2,000,000,000,000 hit points.
            float tol_value = float.Parse(obj_trans_hp["" + rating].Obj["" + lv].Str);

            rValue[0] = (long)(tol_value * 1000000000000);
            rValue[1] =  float.Parse(obj_trans_ability["" + rating].Obj["" + lv].Str);
        }

        // These defaults let callers cast both slots without a null check when the level branch
        // was skipped.
        if (rValue[0] == null) rValue[0] = 0L;
        if (rValue[1] == null) rValue[1] = 0f;

        return rValue;
    }

    /*
     * target_cType : 조각 타입 ( 1 = 머리, 2 = 갑옷, 3 = 장갑, 4 = 신발 )
     * target_cIdx : 조각 슬롯 인덱스
     * 한 단계 이전 레벨의 값
    */
    public static object[] ChoCostumeViewBeforeHpTolerance(int target_cType, int target_cIdx)
    {
        // Reads the same tables one level lower than ChoCostumeViewHpTolerance. Level 1 gives
        // zeros, and level 2 reads column "0".
        object[] rValue = new object[2];
        string target_cost = costumeRating[target_cType - 1];
        string value = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(target_cost)[target_cIdx - 1];
        int rating = int.Parse(value);
        int lv = ChoCostumeLevel(target_cType - 1, target_cIdx - 1);
        lv -= 2;
        if (lv >= 0)
        {
            rating--;
            if (rating == 0)
            {
                rating = 1;
            }

            float tol_value = float.Parse(obj_trans_hp["" + rating].Obj["" + lv].Str);

            rValue[0] = (long)(tol_value * 1000000000000);
            rValue[1] = float.Parse(obj_trans_ability["" + rating].Obj["" + lv].Str);
        }

        if (rValue[0] == null) rValue[0] = 0L;
        if (rValue[1] == null) rValue[1] = 0f;

        return rValue;
    }

    /// <summary>
    /// Takes a 0-based type and index. It maps rating - 1 to the share applied to pieces other than
    /// the best one.
    /// </summary>
    public static float ChoCostumeNoWearAbiPercent(int CostType, int CostIdx)
    {
        int target_cRating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(costumeRating[CostType])[CostIdx]);
        int cRating = (target_cRating - 1);
        // For example, rating 4 becomes case 3 and gives 0.0293. Rating 1 (case 0) and anything
        // above rating 6 fall to the default, 0.0155.
        switch (cRating)
        {
            case 1:
                return 0.0155f;
            case 2:
                return 0.0213f;
            case 3:
                return 0.0293f;
            case 4:
                return 0.0403f;
            case 5:
                return 0.0555f;
            default:
                return 0.0155f;
        }
    }

    //최종 능력치 값
    public static object[] CostumeReinforceAbilityAll(int CostType)
    {
        // Only the entry at CostType is used. -1 means no piece had a value above zero.
        int[] reinHpBreakIdx = { -1, -1, -1, -1 };
        int[] reinAbilityBreakIdx = { -1, -1, -1, -1 };

        // Starts at 0, so the first pass keeps a piece only when its value is strictly positive.
        object[] retValue = new object[] { (long)0, (float)0 };
        // The first pass finds the piece with the highest hit points and the piece with the
        // highest tolerance. Because the comparison is strict, a tie keeps the earlier piece.
        for (int i = 0; i < CosutmeListCnt(CostType); i++)
        {
            object[] compareValue = ChoCostumeViewHpTolerance(CostType + 1, i + 1);

            if (compareValue[0] != null && (long)compareValue[0] > (long)retValue[0])
            {
                reinHpBreakIdx[CostType] = i;
                retValue[0] = (long)compareValue[0];
            }
            if (compareValue[1] != null && (float)compareValue[1] > (float)retValue[1])
            {
                reinAbilityBreakIdx[CostType] = i;
                retValue[1] = (float)compareValue[1];
            }
        }

        // The second pass adds every other piece's value scaled by its rating share on top of the
        // best one.
        for (int i = 0; i < CosutmeListCnt(CostType); i++)
        {
            object[] compareValue = ChoCostumeViewHpTolerance(CostType + 1, i + 1);
            if (reinHpBreakIdx[CostType] != -1 && reinHpBreakIdx[CostType] != i)
            {
                
                // Example: if the best piece has 10e12 and another rating-3 piece has 2e12, then
                // 2e12 × 0.0213 ≈ 4.26e10 is added before the result is truncated to long.
                retValue[0] =  (long)retValue[0] + (((long)((long)compareValue[0] * ChoCostumeNoWearAbiPercent(CostType, i))));
            }
            if (reinAbilityBreakIdx[CostType] != -1 && reinHpBreakIdx[CostType] != i)
            {
                retValue[1] = (float)retValue[1] + ((float)compareValue[1] * ChoCostumeNoWearAbiPercent(CostType, i));
            }
        }

        if (retValue[0] == null) retValue[0] = 0L;
        if (retValue[1] == null) retValue[1] = 0f;

        return retValue;
    }
    #endregion
    #endregion

    #region 조각 제작
    /// <summary>
    /// Maps orichalcon rating 0, 1 or 2 to user data slot 21, 22 or 23. Any other value stays 21.
    /// </summary>
    public static int OrichalconRatingDataNumber(int rt)
    {
        int _be = 21;
        if (rt == 0) _be = 21;
        if (rt == 1) _be = 22;
        if (rt == 2) _be = 23;
        return _be;
    }

    /*
     * ratingOri : 조각 레이팅 ( 0 = R, 1 = SR, 2 = MR )
     * 
    */
    public static long GetAllOrichalcon(int ratingOri)
    {
        // Uses the same rating-to-slot mapping and parses the stored count from userData13 as a
        // long.
        int num = 21;
        if (ratingOri == 0) num = 21;
        if (ratingOri == 1) num = 22;
        if (ratingOri == 2) num = 23;
        return long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13", num));

    }

    /*
     * ratingOri = 조각 레이팅 ( 0 = R, 1 = SR, 2 = MR )
    */
    public static void ConsumOrihalcon(int ratingOri, long consumeOri)
    {
        // Reads the count, subtracts consumeOri, stores the result as a string in the same slot
        // and reports the new amount to the server.
        int num = 21;
        if (ratingOri == 0) num = 21;
        if (ratingOri == 1) num = 22;
        if (ratingOri == 2) num = 23;
        long returnOriFloat = GetAllOrichalcon(ratingOri);

        // The count is read again through GetAllOrichalcon, so any earlier local write is already
        // included.
        long remainingOri = returnOriFloat - consumeOri;

        GameDatabase.GetInstance().DictionarySetData("userData13", num, remainingOri.ToString());

        NetworkManager.Instance.FieldItemUpdateSender(num, remainingOri);

    }

    /// <summary>
    /// Takes a 0-based type and index for the level. The 1-based cRating minus one selects the
    /// obj_trans_ori row.
    /// </summary>
    public static long MaterialOrichalcon(int cType, int cIdx, int cRating)//조각 타입
    {
        int t_lv = ChoCostumeLevel(cType, cIdx);

        cType++;
        cRating--;
        // Example: rating 1 at level 3 reads row "0", column "3", which is Truncate(exp(3.93 + 3 ×
        // 0.32)) = 132. A level outside 0 to 9 has no column.
        return long.Parse(obj_trans_ori["" + cRating].Obj["" + t_lv].Str);

    }    

    //젬 조각 합성에 필요한 제작소재 값 가져오기 함수
    public static int CostumeMakingSuccessCount(int cType, int cIdx)
    {
        // The 0-based arguments are shifted to the stored 1-based values. c_type is compared as
        // text, while c_idx is compared as a parsed number.
        cType++;
        cIdx++;
        for (int i = 0; i < JAry_Costume.Length; i++)
        {
            // Returns c_num of the matching record, or 0 when nothing matches.
            if (JAry_Costume[i].Obj["c_type"].Str == cType.ToString())
            {
                int target_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
                if (target_cIdx == cIdx)
                {
                    int target_cNum = int.Parse(JAry_Costume[i].Obj["c_num"].Str);
                    return target_cNum;
                }
            }
        }


        return 0;
    }


    /*
     * cType : 조각 타입 ( 0 = 머리, 1 = 갑옷, 2 = 장갑, 3 = 신발 )
     * cIdx : 조각 슬롯 인덱스
    */
    public static int ChoCostumeLevel(int cType, int cIdx)
    {
        // Returns the record's c_tolerance as its level, or 0 when no record matches. A level of 0
        // makes the view methods return zeros.
        cType++;
        cIdx++;
        for (int i = 0; i < JAry_Costume.Length; i++)
        {
            if (JAry_Costume[i].Obj["c_type"].Str == cType.ToString())
            {
                int target_cIdx = int.Parse(JAry_Costume[i].Obj["c_idx"].Str);
                if (target_cIdx == cIdx)
                {
                    int charValue = int.Parse(JAry_Costume[i].Obj["c_tolerance"].Str);
                    return charValue;
                }
            }
        }

        return 0;
    }
    #region  조각 제작소재 바클래스
    //제작소재 카운트 횟수 가져오는 함수

    //현재 조각 차후 카운트 횟수를 변경 시킬 값
    public static int CostumeMakingAttainmentCount(int cType, int cIdx, int cRating, int lvUpAbi_add = 0)//조각 분류
    {
        // Takes a 1-based type and index here, shifting them down for ChoCostumeLevel.
        int lv = ChoCostumeLevel(cType - 1, cIdx - 1);

        // Rating 1 is clamped like rating 2 and reads row "1". For example, rating 1 at level 0
        // gives Truncate(exp(2)) = 7, and at level 1 gives Truncate(exp(2.25755)) = 9.
        cRating--;
        if(cRating == 0)
        {
            cRating = 1;
        }
        int t = int.Parse(obj_trans_cLvCount[cRating.ToString()].Obj["" + lv].Str);
        return t;
    }
    #endregion

    #region 조각 제작 특성

    /// <summary>
    /// Reads the base gold for the 1-based rating from costume_buy_gold as a BigInteger. c_type is
    /// 0-based, and c_num is the 1-based piece number used to read costumeAbility_str.
    /// </summary>
    public static BigInteger SRating_BuyGold(int c_type, int c_num, int rating)
    {
        BigInteger aa = GameManager.ConvertBigIntegerMoney(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("costume_buy_gold")[rating - 1]);
        int t = 1;
        string ta = costumeAbility_str[c_type];
        string nb = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(ta)[c_num - 1];
        // Only rating 6 gets a surcharge. The piece's ability value "50" to "55" sets how many
        // times half the base is added, and any other value leaves t at 1.
        if (rating == 6)
        {
            switch (nb)
            {
                case "50": t = 0; break;
                case "51": t = 1; break;
                case "52": t = 2; break;
                case "53": t = 3; break;
                case "54": t = 4; break;
                case "55": t = 5; break;
            }
            BigInteger return_out = aa;
            // Example: base 1000 with "53" gives 1000 + 3 × 500 = 2500. Integer division rounds
            // each half down, so a base of 1001 adds 500 each time.
            for (int i = 0; i < t; i++)
            {
                return_out += (aa / (BigInteger)2);
            }
            return return_out;
        }

        return aa;
    }

    /// <summary>
    /// The keys run from 0 to Count - 1 with no gaps, so every material slot is zeroed. This needs
    /// the dictionaries that CostumeBuyHeadMakingItem creates.
    /// </summary>
    static void TempCostBuyMakingReset()
    {
        for (int i = 0; i < temp_mValye.Count; i++)
        {
            temp_mValye[i] = 0L;
        }
    }

    /// <summary>
    /// Returns rows 227 to 230 of etc_string for types 0 to 3, with a literal backslash-n turned
    /// into a newline. Any other type returns the text "null".
    /// </summary>
    public static string ChoCostumeTypeAbility(int cType)
    {
        switch (cType)
        {
            case 0: return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[227].Replace("\\n", "\n");//머리
            case 1: return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[228].Replace("\\n", "\n");//갑옷
            case 2: return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[229].Replace("\\n", "\n");//장갑
            case 3: return GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[230].Replace("\\n", "\n");//신발
            default: return "null";
        }
    }

    /// <summary>
    /// Walks the five ascending thresholds of row rt and makes one independent roll for each
    /// threshold the meter reaches. It returns rt on the first success and -100 when every roll
    /// fails.
    /// </summary>
    public static int MeterDropOrihalcon(int meter, int rt)
    {
        JSONObject dropObj = obj_trans_oriMeter[rt.ToString()].Obj;
        for (int i = 0; i < 5; i++)
        {
            int t = int.Parse(dropObj[i.ToString()].Str);
            // Example for rt 0: the thresholds are 304, 488, 782, 1252 and 2005. A meter of 500
            // rolls at 13% and then 14%, so the chance of a drop is 1 - 0.87 × 0.86 ≈ 25%.
            if (meter >= t)
            {
                int r = UnityEngine.Random.Range(0, 100);
                int e = oriDropPerc[i];
                if (e > r)
                {
                    return rt;
                }
            }
        }

        // Also returned when the meter is below the first threshold, because no roll is made then.
        return -100;
    }

    /// <summary>
    /// Builds every derived table from exponentials. Later rows read rows built earlier in the same
    /// loop, so the loop order matters, and the method must run before any obj_* lookup.
    /// </summary>
    public static void SettingAbility()
    {
        // Row "1" is exp(0.5 + 0.1 × level), from about 1.65 at column 0 to about 4.06 at column
        // 9. Each later row reads the row just added and multiplies it by 1.5, so row "2" column 0
        // is about 2.48.
        float cal_1 = 0.5f;
        for (int t = 0; t < 5; t++)
        {
            JSONObject t_json = new JSONObject();
            for (int i = 0; i < 10; i++)
            {
                if (t == 0)
                {
                    t_json.Add("" + i, (Mathf.Exp(cal_1)).ToString("N2"));
                    cal_1 += 0.1f;
                }
                else
                {
                    string r = "" + t;
                    float c = float.Parse(obj_trans_ability[r].Obj["" + i].Str) * 1.5f;
                    t_json.Add("" + i, c.ToString("N2"));
                }
            }
            obj_trans_ability.Add("" + (t + 1), t_json);
        }

        // Hit point rows are built from key "5" down to "1". Key "5" holds Truncate(exp(1 + 0.9375
        // × level)), which is 2, 6, 17 and so on.
        int t_hp = 5;
        float cal_two = 1;
        for (int t = 0; t < 5; t++)
        {
            JSONObject t_json = new JSONObject();
            for (int i = 0; i < 10; i++)
            {
                if (t == 0)
                {
                    t_json.Add("" + i, System.Math.Truncate(Mathf.Exp(cal_two)).ToString());
                    cal_two += 0.9375f;
                }
                else
                {
                    // Each lower row reads the row one above it and halves it. For example, column
                    // 0 is 2 in row "5", 1.00 in row "4" and 0.50 in row "3".
                    string tt = "" + (t_hp + 1);
                    float c = float.Parse(obj_trans_hp[tt].Obj["" + i].Str) * 0.5f;
                    t_json.Add("" + i, c.ToString("N2"));

                }
            }
            obj_trans_hp.Add("" + t_hp, t_json);
            t_hp--;
        }

        // Row "0" is Truncate(exp(3.93 + 0.32 × level)), giving 50, 70, 96 and 132 for levels 0 to
        // 3. Rows "1" to "5" are row "0" divided by the divisor chosen in the switch below.
        float cal_3 = 3.93f;
        for (int t = 0; t < 6; t++)
        {
            JSONObject t_json = new JSONObject();
            for (int i = 0; i < 10; i++)
            {
                if (t == 0)
                {
                    long temp_t = (long)System.Math.Truncate(Mathf.Exp(cal_3));
                    t_json.Add("" + i, temp_t.ToString());
                    cal_3 += 0.32f;
                }
                else
                {
                    string tt = "0";
                    float cal_n = 1.5f;
                    switch (t)
                    {
                        case 1: cal_n = 1f; break;
                        case 2: cal_n = 1f; break;
                        case 3: cal_n = 1.5f; break;
                        case 4: cal_n = 1.5f; break;
                        case 5: cal_n = 3f; break;
                    }
                    // Example for column 0: 50 in rows 1 and 2, 33 in rows 3 and 4 after dividing
                    // by 1.5, and 16 in row 5 after dividing by 3, with the fractions dropped.
                    int r = (int)(System.Math.Truncate(float.Parse(obj_trans_ori[tt].Obj["" + i].Str)) / cal_n);
                    t_json.Add("" + i, r.ToString());
                }
            }
            obj_trans_ori.Add("" + t, t_json);
        }


        // Three threshold rows. Each starts at exp of its start value and grows by its own step.
        float[] cal_4 = { 5.72f, 7.315f, 8.008f };
        float[] cal_5 = { 0.471f, 0.245f, 0.173f };
        for (int t = 0; t < 3; t++)
        {
            JSONObject ori_Meter = new JSONObject();
            for (int i = 0; i < 5; i++)
            {

                int rs = (int)System.Math.Truncate(Mathf.Exp(cal_4[t]));
                ori_Meter.Add("" + i, rs.ToString());
                cal_4[t] += cal_5[t];

            }
            obj_trans_oriMeter.Add("" + t, ori_Meter);
        }


        // Five rows of level counts for keys "1" to "5", each starting at the matching cal_8 value
        // and stepping by the matching cal_9 value.
        float[] cal_8 = { 2, 1.7f, 1.5f, 1f, 0.5f };
        float[] cal_9 = { 0.25755f, 0.243f, 0.164f, 0.023f, 0.09f };
        for (int t = 0; t < cal_8.Length; t++)
        {
            JSONObject ori_Meter = new JSONObject();
            for (int i = 0; i < 10; i++)
            {

                int rs = (int)System.Math.Truncate(Mathf.Exp(cal_8[t]));
                ori_Meter.Add("" + i, rs.ToString());
                cal_8[t] += cal_9[t];

            }
            obj_trans_cLvCount.Add("" + (t + 1), ori_Meter);
        }

        // The step is added only after index 1 is written, so keys "0" and "1" both hold about
        // 1.55. Keys "2" to "5" hold about 2.14, 2.94, 4.04 and 5.55.
        float cal_6 = 0.44f;
        for (int i = 0; i < 6; i++)
        {
            string r = (Mathf.Exp(cal_6)).ToString("N2");
            obj_cho_abilityPerc.Add("" + i, r);
            if (i > 0) cal_6 += 0.3185f;
        }
    }

    /// <summary>
    /// Takes a 1-based rating and reads key rating - 1. For example, rating 3 reads "2", which is
    /// about 2.14. Only ratings 1 to 6 have keys.
    /// </summary>
    public static float ChoCostumeLevelAbility(int cRating)
    {
        cRating--;
        float r = float.Parse(obj_cho_abilityPerc["" + cRating].Str);
        return r;
    }

    /// <summary>
    /// Uses both arguments as table keys as given: row "0" to "5" and column "0" to "9".
    /// </summary>
    public static int TranscCostumeMakingOri(int cType, int cLevel)
    {
        return int.Parse(obj_trans_ori["" + cType].Obj["" + cLevel].Str);

    }

    /// <summary>
    /// Uses both arguments as table keys as given: row "1" to "5" and column "0" to "9".
    /// </summary>
    public static float TranscendenceAbility(int cType, int cLevel)
    {
        return float.Parse(obj_trans_ability["" + cType].Obj["" + cLevel].Str);
    }
    #endregion

    #region Boomlagoon.JSON 분리

    /*
     * nowTap : 조각 타입 ( 0 = 머리, 1 = 갑옷, 2 = 장갑, 3 = 신발 )
    */
    public static Dictionary<int, Dictionary<int, long>> CostumeBuyHeadMakingItem(int nowTap, int cIdx)
    {
        // The map and the material dictionary are created on the first call with keys 0 to 24.
        if (cBuy_MkKeyValue == null)
        {
            cBuy_MkKeyValue = new Dictionary<int, Dictionary<int, long>>();
            temp_mValye = new Dictionary<int, long>();
            for (int i = 0; i <= 24; i++)
            {
                cBuy_MkKeyValue.Add(i, null);
                temp_mValye.Add(i, 0);
            }
        }

        // Zeroes every material slot so amounts from the previous piece don't carry into this one.
        TempCostBuyMakingReset();

        // Head pieces have their own table, and types 1 to 3 share one table. Each case writes
        // material slot amounts.
        switch (nowTap)
        {
            case 0:
                switch (cIdx)
                {
                    case 0:
                        temp_mValye[0] = 1250;
                        temp_mValye[3] = 1250;
                        break;
                    case 1:
                        temp_mValye[1] = 1250;
                        temp_mValye[0] = 1250;
                        break;
                    case 2:
                        temp_mValye[2] = 1250;
                        temp_mValye[3] = 1250;
                        break;
                    case 3:
                        temp_mValye[4] = 750;
                        temp_mValye[0] = 2500;
                        break;
                    case 4:
                        temp_mValye[5] = 750;
                        temp_mValye[1] = 2500;
                        break;
                    case 5:
                        temp_mValye[2] = 5000;
                        temp_mValye[6] = 1500;
                        temp_mValye[8] = 130;
                        break;
                    case 6:
                        temp_mValye[3] = 5000;
                        temp_mValye[7] = 1500;
                        temp_mValye[9] = 130;
                        break;
                    case 7:
                        temp_mValye[0] = 5000;
                        temp_mValye[4] = 1500;
                        temp_mValye[10] = 130;
                        break;
                    case 8:
                        temp_mValye[1] = 5000;
                        temp_mValye[5] = 1500;
                        temp_mValye[11] = 130;
                        break;
                    case 9:
                        temp_mValye[2] = 10000;
                        temp_mValye[6] = 8000;
                        temp_mValye[8] = 260;
                        temp_mValye[12] = 130;
                        break;
                    case 10:
                        temp_mValye[3] = 10000;
                        temp_mValye[7] = 8000;
                        temp_mValye[9] = 260;
                        temp_mValye[13] = 130;
                        break;
                    case 11:
                        temp_mValye[0] = 10000;
                        temp_mValye[4] = 8000;
                        temp_mValye[10] = 260;
                        temp_mValye[14] = 130;
                        break;
                    case 12:
                        temp_mValye[1] = 10000;
                        temp_mValye[5] = 8000;
                        temp_mValye[11] = 260;
                        temp_mValye[15] = 130;
                        break;
                    case 13:
                        temp_mValye[0] = 25;
                        temp_mValye[3] = 25;
                        break;
                    case 14:
                        temp_mValye[1] = 50;
                        temp_mValye[0] = 50;
                        break;
                    case 15:
                        temp_mValye[6] = 60;
                        temp_mValye[1] = 60;
                        break;
                    case 16:
                        temp_mValye[3] = 125;
                        temp_mValye[6] = 125;
                        break;
                    case 17:
                        temp_mValye[0] = 225;
                        temp_mValye[3] = 225;
                        break;
                    case 18:
                        temp_mValye[1] = 325;
                        temp_mValye[0] = 325;
                        break;
                    case 19:
                        temp_mValye[2] = 425;
                        temp_mValye[1] = 425;
                        break;
                    case 20:
                        temp_mValye[3] = 425;
                        temp_mValye[2] = 425;
                        break;
                    case 21:
                        temp_mValye[0] = 425;
                        temp_mValye[3] = 425;
                        break;
                    case 22:
                        temp_mValye[1] = 525;
                        temp_mValye[0] = 525;
                        break;
                    case 24:
                        temp_mValye[0] = 1250;
                        temp_mValye[3] = 1250;
                        break;
                    case 25:
                        temp_mValye[4] = 750;
                        temp_mValye[1] = 2500;
                        break;
                    case 26:
                        temp_mValye[3] = 5000;
                        temp_mValye[7] = 1500;
                        temp_mValye[9] = 260;
                        break;
                    case 27:
                        temp_mValye[3] = 10000;
                        temp_mValye[7] = 8000;
                        temp_mValye[9] = 260;
                        temp_mValye[13] = 130;
                        break;
                    case 28:
                        temp_mValye[4] = 16000;
                        temp_mValye[10] = 520;
                        temp_mValye[14] = 260;
                        temp_mValye[16] = 120;
                        break;
                    case 29:
                        temp_mValye[1] = 1250;
                        temp_mValye[2] = 1250;
                        break;
                    case 30:
                        temp_mValye[5] = 750;
                        temp_mValye[0] = 2500;
                        break;
                    case 31:
                        temp_mValye[2] = 5000;
                        temp_mValye[6] = 1500;
                        temp_mValye[8] = 130;
                        break;
                    case 32:
                        temp_mValye[2] = 10000;
                        temp_mValye[6] = 8000;
                        temp_mValye[8] = 260;
                        temp_mValye[12] = 130;
                        break;
                    case 36:
                        temp_mValye[4] = 16000;
                        temp_mValye[10] = 600;
                        temp_mValye[14] = 300;
                        temp_mValye[17] = 150;
                        break;
                    case 37:
                        temp_mValye[4] = 24000;
                        temp_mValye[10] = 680;
                        temp_mValye[14] = 340;
                        temp_mValye[18] = 180;
                        break;
                    case 42:
                        temp_mValye[4] = 28000;
                        temp_mValye[10] = 760;
                        temp_mValye[14] = 380;
                        temp_mValye[19] = 210;
                        break;
                    case 45:
                        temp_mValye[4] = 32000;
                        temp_mValye[10] = 840;
                        temp_mValye[14] = 420;
                        temp_mValye[20] = 240;
                        break;
                    case 23:
                        temp_mValye[0] = 10000;
                        temp_mValye[4] = 8000;
                        temp_mValye[10] = 260;
                        temp_mValye[14] = 130;
                        break;
                    case 33:
                        temp_mValye[1] = 10000;
                        temp_mValye[5] = 8000;
                        temp_mValye[11] = 260;
                        temp_mValye[15] = 130;
                        break;

                    case 34:
                        temp_mValye[6] = 10000;
                        temp_mValye[6] = 8000;
                        temp_mValye[8] = 260;
                        temp_mValye[12] = 130;
                        break;
                    case 38:
                        temp_mValye[1] = 10000;
                        temp_mValye[5] = 8000;
                        temp_mValye[11] = 260;
                        temp_mValye[15] = 130;
                        break;
                    case 39:
                        temp_mValye[3] = 10000;
                        temp_mValye[7] = 8000;
                        temp_mValye[9] = 260;
                        temp_mValye[13] = 130;
                        break;
                    case 40:
                        temp_mValye[0] = 10000;
                        temp_mValye[4] = 8000;
                        temp_mValye[10] = 260;
                        temp_mValye[14] = 130;
                        break;
                    case 41:
                        temp_mValye[0] = 5000;
                        temp_mValye[4] = 8000;
                        temp_mValye[10] = 260;
                        break;
                    case 43:
                        temp_mValye[6] = 10000;
                        temp_mValye[6] = 8000;
                        temp_mValye[8] = 260;
                        temp_mValye[12] = 130;
                        break;
                    case 44:
                        temp_mValye[3] = 10000;
                        temp_mValye[7] = 8000;
                        temp_mValye[9] = 260;
                        temp_mValye[13] = 130;
                        break;
                    case 46:
                        temp_mValye[6] = 10000;
                        temp_mValye[6] = 8000;
                        temp_mValye[8] = 260;
                        temp_mValye[12] = 130;
                        break;
                    case 47:
                        temp_mValye[1] = 10000;
                        temp_mValye[5] = 8000;
                        temp_mValye[11] = 260;
                        temp_mValye[15] = 130;
                        break;
                    case 48:
                        temp_mValye[0] = 10000;
                        temp_mValye[4] = 8000;
                        temp_mValye[10] = 260;
                        temp_mValye[14] = 130;
                        break;
                    // An unlisted head index returns null. The material dictionary has already
                    // been zeroed by then.
                    default:
                        return null;

                }
                break;
            // Armor, gloves and shoes use the same index-to-material table.
            case 1:
            case 2:
            case 3:
                switch (cIdx)
                {
                    case 0:
                        temp_mValye[0] = 25;
                        temp_mValye[3] = 25;
                        break;
                    case 1:
                        temp_mValye[1] = 50;
                        temp_mValye[0] = 50;
                        break;
                    case 2:
                        temp_mValye[6] = 60;
                        temp_mValye[1] = 60;
                        break;
                    case 3:
                        temp_mValye[3] = 125;
                        temp_mValye[6] = 125;
                        break;
                    case 4:
                        temp_mValye[0] = 225;
                        temp_mValye[3] = 225;
                        break;
                    case 5:
                        temp_mValye[1] = 325;
                        temp_mValye[0] = 325;
                        break;
                    case 6:
                        temp_mValye[2] = 425;
                        temp_mValye[1] = 425;
                        break;
                    case 7:
                        temp_mValye[3] = 425;
                        temp_mValye[2] = 425;
                        break;
                    case 8:
                        temp_mValye[0] = 425;
                        temp_mValye[3] = 425;
                        break;
                    case 9:
                        temp_mValye[1] = 525;
                        temp_mValye[0] = 525;
                        break;
                    case 10:
                        temp_mValye[3] = 10000;
                        temp_mValye[7] = 8000;
                        temp_mValye[9] = 260;
                        temp_mValye[10] = 130;
                        break;
                    case 11:
                        temp_mValye[4] = 750;
                        temp_mValye[0] = 2500;
                        break;
                    case 12:
                        temp_mValye[1] = 5000;
                        temp_mValye[5] = 1500;
                        temp_mValye[11] = 130;
                        temp_mValye[15] = 130;
                        break;
                    case 13:
                        temp_mValye[2] = 10000;
                        temp_mValye[6] = 8000;
                        temp_mValye[8] = 260;
                        temp_mValye[12] = 130;
                        break;
                    case 14:
                        temp_mValye[5] = 16000;
                        temp_mValye[11] = 520;
                        temp_mValye[15] = 260;
                        temp_mValye[16] = 120;
                        break;
                    case 17:
                        temp_mValye[5] = 20000;
                        temp_mValye[11] = 600;
                        temp_mValye[15] = 300;
                        temp_mValye[17] = 150;
                        break;
                    case 18:
                        temp_mValye[5] = 24000;
                        temp_mValye[11] = 680;
                        temp_mValye[15] = 340;
                        temp_mValye[18] = 180;
                        break;
                    case 23:
                        temp_mValye[5] = 28000;
                        temp_mValye[11] = 760;
                        temp_mValye[15] = 380;
                        temp_mValye[19] = 210;
                        break;
                    case 26:
                        temp_mValye[5] = 32000;
                        temp_mValye[11] = 840;
                        temp_mValye[15] = 420;
                        temp_mValye[20] = 240;
                        break;
                    case 15:
                        temp_mValye[1] = 10000;
                        temp_mValye[5] = 8000;
                        temp_mValye[11] = 260;
                        temp_mValye[15] = 130;
                        break;

                    case 16:
                        temp_mValye[6] = 10000;
                        temp_mValye[6] = 8000;
                        temp_mValye[8] = 260;
                        temp_mValye[12] = 130;
                        break;
                    case 19:
                        temp_mValye[1] = 10000;
                        temp_mValye[5] = 8000;
                        temp_mValye[11] = 260;
                        temp_mValye[15] = 130;
                        break;
                    case 20:
                        temp_mValye[3] = 10000;
                        temp_mValye[7] = 8000;
                        temp_mValye[9] = 260;
                        temp_mValye[13] = 130;
                        break;
                    case 21:
                        temp_mValye[0] = 10000;
                        temp_mValye[4] = 8000;
                        temp_mValye[10] = 260;
                        temp_mValye[14] = 130;
                        break;
                    case 22:
                        temp_mValye[0] = 5000;
                        temp_mValye[4] = 8000;
                        temp_mValye[10] = 260;
                        break;
                    case 24:
                        temp_mValye[6] = 10000;
                        temp_mValye[6] = 8000;
                        temp_mValye[8] = 260;
                        temp_mValye[12] = 130;
                        break;
                    case 25:
                        temp_mValye[3] = 10000;
                        temp_mValye[7] = 8000;
                        temp_mValye[9] = 260;
                        temp_mValye[13] = 130;
                        break;
                    case 27:
                        temp_mValye[6] = 10000;
                        temp_mValye[6] = 8000;
                        temp_mValye[8] = 260;
                        temp_mValye[12] = 130;
                        break;
                    case 28:
                        temp_mValye[1] = 10000;
                        temp_mValye[5] = 8000;
                        temp_mValye[11] = 260;
                        temp_mValye[15] = 130;
                        break;
                    case 29:
                        temp_mValye[0] = 10000;
                        temp_mValye[4] = 8000;
                        temp_mValye[10] = 260;
                        temp_mValye[14] = 130;
                        break;
                    default:
                        return null;

                }
                break;
        }
        // The dictionary is stored under cIdx and the whole map is returned. An nTap outside 0 to
        // 3 skips the switch and stores all zeros.
        cBuy_MkKeyValue[cIdx] = temp_mValye;
        return cBuy_MkKeyValue;
    }

    
    //비교 수식 rating 기존 계산
    /*
    * c_type : 조각 타입 ( 0 = 머리, 1 = 갑옷, 2 = 장갑, 3 = 신발 )
    * c_rating : 조각 포텐셜
    * c_num : 조각 타입 인덱스
   */
    public static object[] CostumeBuyTypeCnt(int c_type, int c_rating, int c_num)
    {
        // Allocated on the first call and then reused, so every caller gets the same array.
        if (costume_BuyTypeCount == null) costume_BuyTypeCount = new object[2];
        bool fil_e = false;
        float fil_per = 0f;
        // The rating is 1-based, and the price table is read at row rating - 1.
        c_rating--;
        string _type = string.Empty;
        // For each slot type, the listed piece numbers are priced from the diamond table and all
        // others from the stone table.
        switch (c_type)
        {
            case 0:
                switch (c_num)
                {
                    case 24:
                    case 25:
                    case 26:
                    case 27:
                    case 28:
                    case 29:
                    case 30:
                    case 31:
                    case 32:
                    case 34:
                    case 38:
                    case 39:
                    case 40:
                    case 41:
                    case 43:
                    case 46:
                    case 47:
                    case 48:
                        _type = "costume_buy_diamond";
                        // One diamond piece per type gets its price divided by 3.35.
                        if (c_num == 43)
                        {
                            fil_e = true;
                            fil_per = 3.35f;
                        }
                        break;
                    default:
                        _type = "costume_buy_ston";
                        break;
                }
                break;
            case 1:
                switch (c_num)
                {
                    case 11:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                    case 24:
                    case 27:
                    case 28:
                    case 29:
                        _type = "costume_buy_diamond";
                        if (c_num == 24)
                        {
                            fil_e = true;
                            fil_per = 3.35f;
                        }
                        break;
                    default:
                        _type = "costume_buy_ston";
                        break;
                }
                break;
            case 2:
                switch (c_num)
                {
                    case 11:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                    case 24:
                    case 27:
                    case 28:
                    case 29:
                        _type = "costume_buy_diamond";
                        if (c_num == 24)
                        {
                            fil_e = true;
                            fil_per = 3.35f;
                        }
                        break;
                    default:
                        _type = "costume_buy_ston";
                        break;
                }
                break;
            case 3:
                switch (c_num)
                {
                    case 11:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                    case 24:
                    case 27:
                    case 28:
                    case 29:
                        _type = "costume_buy_diamond";
                        if (c_num == 24)
                        {
                            fil_e = true;
                            fil_per = 3.35f;
                        }
                        break;
                    default:
                        _type = "costume_buy_ston";
                        break;
                }
                break;
        }
        costume_BuyTypeCount[0] = _type;
        // The table entry is decoded and then parsed. For a c_type outside 0 to 3, _type stays
        // empty.
        int cost_type = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(_type)[c_rating]));
        if (fil_e && fil_per > 0)
        {
            // Example: a price of 1000 becomes 1000 / 3.35 = 298.5, which is truncated to 298.
            cost_type = (int)(cost_type / fil_per);
        }
        costume_BuyTypeCount[1] = cost_type;
        return costume_BuyTypeCount;
    }

    /// <summary>
    /// Piece counts per slot type: 49 for head and 30 for each of the others. Any other type gives
    /// 0, so loops bounded by it do not run.
    /// </summary>
    public static int CosutmeListCnt(int typeNum)
    {
        int returnCnt = 0;
        switch (typeNum)
        {
            case 0: returnCnt = 49; break;
            case 1: returnCnt = 30; break;
            case 2: returnCnt = 30; break;
            case 3: returnCnt = 30; break;
        }
        return returnCnt;
    }

    /*
    * nTap : 조각 타입 ( 0 = 머리, 1 = 갑옷, 2 = 장갑, 3 = 신발 )
   */
    public static float[] CostumeGetAbility(int nTap)
    {
        // The shared buffers are created once and reset here, so the returned array is the same
        // object on each call.
        if (cGetHeadAb == null) cGetHeadAb = new List<float>();
        if (retCostAbil == null) retCostAbil = new float[3];
        for (int i = 0; i < retCostAbil.Length; i++)
        {
            retCostAbil[i] = 0;
        }
        cGetHeadAb.Clear();
        float target_costume_pre = 0f;
        // Picks the per-type multiplier and the user data and ability table names.
        switch (nTap)
        {
            case 0:
                target_costume_pre = 0.015f;
                dName = "userData17";
                abilityName = "costume_head_ability";
                break;
            case 1:
                target_costume_pre = 0.015f;
                dName = "userData18";
                abilityName = "costume_amor_ability";
                break;
            case 2:
                target_costume_pre = 0.02f;
                dName = "userData19";
                abilityName = "costume_gloves_ability";
                break;
            case 3:
                target_costume_pre = 0.01f;
                dName = "userData20";
                abilityName = "costume_shoes_ability";
                break;
        }
        // The piece selected in the UI, or 0 when there is no tab info or no selection. An index
        // of 0 never matches the loop below.
        int cSelect = 0;
        if (GameManager.gm.mCostumeTapInfo != null && GameManager.gm.mCostumeTapInfo.nowSelectNumber > 0)
        {
            cSelect = GameManager.gm.mCostumeTapInfo.nowSelectNumber;
        }

        // i holds the piece count and j runs over 1-based piece numbers.
        for (int i = CosutmeListCnt(nTap), j = 1; j <= i; j++)
        {
            //j(idx)를 초과했을 때 j가 1부터 시작해서 1을 뺀다.
            if (GameDatabase.GetInstance().DictionaryGetData(dName, j) == "1")
            {
                int cost_ability = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(abilityName)[j - 1]);
                // The × 10 × 0.1 cancels out. For example, head ability 100 adds 100 × 0.015 = 1.5
                // to the sum.
                float cal_head_ability = (cost_ability * target_costume_pre) * 10 * 0.1f;
                cGetHeadAb.Add(cal_head_ability);


                // Same table value without the 0.1, so the head example gives 15, and [1] keeps
                // the largest such value among bought pieces.
                int cost_ability_x = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(abilityName)[j - 1]);
                float cal_head_ability_x = ((cost_ability_x * target_costume_pre) * 10);
                if (cal_head_ability_x > retCostAbil[1])
                {
                    retCostAbil[1] = cal_head_ability_x;
                }

            }
            // The selected piece's value is filled in whether or not it is bought, on the same ×
            // 10 scale as [1].
            if (j == cSelect)
            {
                int cost_ability = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(abilityName)[j - 1]);
                retCostAbil[2] = (cost_ability * target_costume_pre) * 10;
            }
        }

        // [0] is the sum over bought pieces at one tenth the scale of [1] and [2].
        for (int i = 0; i < cGetHeadAb.Count; i++)
        {
            retCostAbil[0] += cGetHeadAb[i];
        }

        return retCostAbil;
    }
    #endregion
    #endregion
}
