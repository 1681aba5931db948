/*
 * Keeps an ability record for each of the 37 family indices and turns those records into bonus
 * values the game reads. AbilitySetting copies each in-use family's ability strings and levels
 * from the server JSON into dfl_value, then FmyApplyData recomputes that index's bonus, refreshes
 * dependent damage or critical stats, and reruns the set bonuses. Each Active_IDX method reads one
 * record and requires it to be unlocked with f_level of at least 100. It then either stores a
 * result in a public static field, returns a value, rolls a random trigger, or counts calls before
 * firing a skill. DefaultValue must run first, because every reader uses the dictionary indexer on
 * its key.
 */
using UnityEngine;
using System.Collections.Generic;

using Boomlagoon.JSON;

public static class aFamilyDatabase
{
    /// <summary>
    /// Record per family index 0 to 36, null when none is applied. AbilitySetting fixes the layout:
    /// [0] unlocked flag (bool), [1] primary ability as a string, [2] secondary ability string or
    /// null, [3] f_p_level (int), [4] f_use slot (int), [5] f_level (int). Every cast in the
    /// readers depends on these exact boxed types.
    /// </summary>
    static Dictionary<int, object[]> dfl_value = new Dictionary<int, object[]>();

    /// <summary>
    /// Cached results written by the void Active_IDX methods; each falls back to zero when its
    /// record fails the unlock check.
    /// </summary>
    public static float ability_idx_8 = 0.0f;
    public static float ability_idx_21 = 0.0f;
    public static float ability_idx_31 = 0.0f;
    public static float ability_idx_32 = 0.0f;
    public static float ability_idx_33 = 0.0f;
    public static float ability_idx_34 = 0.0f;

    public static float ability_idx_2 = 0.0f;
    public static float ability_idx_12 = 0.0f;
    public static float ability_idx_22 = 0.0f;
    public static float value_idx4 = 0.0f;
    public static float value_idx14 = 0.0f;
    public static float value_idx_24 = 0.0f;

    public static float ability_idx_6_0 = 0.0f;
    public static float ability_idx_6_1 = 0.0f;
    public static float ability_idx_9_0 = 0.0f;
    public static float ability_idx_9_1 = 0.0f;
    /// <summary>
    /// Call counters for Active_IDX_10 and Active_IDX_11; they rise by one per call while the
    /// ability is active and return to zero when the skill fires.
    /// </summary>
    static int ability_idx_10 = 0;
    static int ability_idx_11 = 0;

    /// <summary>
    /// Latches set by Active_IDX_35 and Active_IDX_36 on a successful roll; while true, those
    /// methods return false without rolling.
    /// </summary>
    public static bool ability_idx_35 = false;
    public static bool ability_idx_36 = false;
    #region DFL_functions
    /// <summary>
    /// Seeds keys 0 to 36 with null so that later indexer reads find a key. Dictionary.Add throws
    /// on an existing key, so a second call on the same static state fails.
    /// </summary>
    public static void DefaultValue()
    {
        for (int i = 0; i < 37; i++)
        {
            dfl_value.Add(i, null);
        }
    }
    /// <summary>
    /// Makes one record read as inactive; cached fields keep their old values until FmyApplyData
    /// runs for that index and recomputes them as zero.
    /// </summary>
    public static void DflReset(int f_idx_key)
    {
        dfl_value[f_idx_key] = null;
    }
    #endregion

    #region STR 
    /// <summary>
    /// Sums the base damage of every entry returned by FamilyClass.SetList, using element [1] of
    /// each entry as the index into the damage table. The value "equip" selects mFamilyDmg, and any
    /// other string selects mDef_FamilyDmg. An empty list returns 0.
    /// </summary>
    public static long FieldFamilyAllDamageStr(string tap_type)
    {
        List<int[]> fmy_info_list = FamilyClass.SetList();

        long fmy_tot_dmg = 0; 
        for (int i = 0; i < fmy_info_list.Count; i++)
        {
            int[] fmy_info = fmy_info_list[i];
            int f_idx = fmy_info[1];
            long fBaseDmg = 
                tap_type == "equip"
                ? GameDatabase.GetInstance().gInfoValue.mFamilyDmg[f_idx]
                : GameDatabase.GetInstance().gInfoValue.mDef_FamilyDmg[f_idx]
                ;
            fmy_tot_dmg += fBaseDmg;
        }
        return fmy_tot_dmg;
    }
    #endregion 

    #region Setting_FMY_VALUES
    /// <summary>
    /// For each of the 37 family definitions, finds the first server entry with the same f_idx and
    /// an f_use above 0, stores a fresh record under that f_idx, and applies it. Definitions with
    /// no such entry keep whatever record they already had; DflReset clears one.
    /// </summary>
    public static void AbilitySetting()
    {
        for (int d = 0; d < 37; d++)
        {
            // The record key is info_f_idx from the definition, not the loop position d.
            int field_idx = int.Parse(FamilyClass.FamilyInfo(d)["info_f_idx"].Str);
            for (int f = 0; f < FamilyClass.json_sv_data_family.Length; f++)
            {
                int f_idx = int.Parse(FamilyClass.json_sv_data_family[f].Obj["f_idx"].Str);
                int f_use = int.Parse(FamilyClass.json_sv_data_family[f].Obj["f_use"].Str);
                if (f_idx == field_idx && f_use > 0)
                {
                    object[] dfl_ary = new object[6];
                    int f_p_level = int.Parse(FamilyClass.json_sv_data_family[f].Obj["f_p_level"].Str);
                    int f_level = int.Parse(FamilyClass.json_sv_data_family[f].Obj["f_level"].Str);
                    JSONObject sel_fmy_info = FamilyClass.FamilyInfo(d);
                    object f_def_ability_2 = null;
                    // Definitions without a second ability leave [2] as null; only Active_IDX_6
                    // and Active_IDX9 parse [2].
                    if (sel_fmy_info.ContainsKey("f_def_ability2"))
                    {
                        f_def_ability_2 = sel_fmy_info["f_def_ability2"].Str;
                    }
                    else
                    {
                        f_def_ability_2 = null;
                    }

                    // The values are boxed as bool, string and int here, so the (bool), (string)
                    // and (int) unboxing casts in the readers succeed.
                    dfl_ary[0] = true;
                    dfl_ary[1] = sel_fmy_info["f_def_ability"].Str;
                    dfl_ary[2] = f_def_ability_2;
                    dfl_ary[3] = f_p_level;
                    dfl_ary[4] = f_use;
                    dfl_ary[5] = f_level;
                    dfl_value[field_idx] = dfl_ary;
                    // Applying inside the loop means each match also triggers a full set-bonus
                    // pass through FmyApplyData.
                    FmyApplyData(field_idx);
                    // Only the first matching server entry counts; later entries with the same
                    // f_idx are ignored.
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Recomputes the cached value for one family index and refreshes the stats that depend on it.
    /// Indices without a case here have no cached field, because their Active_IDX methods compute a
    /// fresh value on each call, so only the set bonuses are refreshed for them.
    /// </summary>
    public static void FmyApplyData(int f_idx)
    {
        switch (f_idx)
        {
            // These indices have no cached field in this class; pet damage is recomputed instead.
            case 3:
            case 13:
            case 23:
                GameDatabase.GetInstance().pDataReturn.SettingPetDamage();
                break;
            case 4:
                Active_IDX_4();
                break;
            case 14:
                Active_IDX_14();
                break;
            case 24:
                Active_IDX_24();
                break;
            #region IDX2,12,22 
            case 2:
                Active_IDX_2();
                break;
            case 12:
                Active_IDX_12();
                break;
            case 22:
                Active_IDX_22();
                break;
            #endregion
            case 6:
                Active_IDX_6();
                break;
            case 8:
                Active_IDX8();
                break;
            case 9:
                Active_IDX9();
                break;
            case 21:
                Active_IDX_21();
                break;
            case 31:
                Active_IDX31();
                break;
            case 32:
                Active_IDX32();
                break;
            case 33:
                Active_IDX33();
                break;
            case 34:
                Active_IDX34();
                break;
        }
        // Runs after the first switch has stored the new ability_idx_8 or ability_idx_21, so the
        // sword damage recompute and the label refresh happen with that value in place.
        switch(f_idx)
        {
            //008 + 021
            case 8:
            case 21:
                GameDatabase.GetInstance().gInfoValue.SettingSwordDamage(0);
                GameManager.gm.SwordDamageLabel();
                break;
        }
        // Runs for every index, including those without a case above, so set bonuses follow each
        // change.
        aFamilySetDatabase.SetAbilitySetting();
    }
    #endregion
    #region Active_IDX_bool
  
    /// <summary>
    /// Shared activity check. A null record, meaning never applied or reset, is inactive; otherwise
    /// the record needs the unlock flag and an f_level of at least 100. Example: f_level 99 gives
    /// false even with the flag set, so the caller's bonus becomes zero.
    /// </summary>
    static bool ValueObject(object[] _f_idx_obj)
    {
        if (_f_idx_obj == null)
        {
            return false;     
        }
        //해금 체크 
        if (((bool)_f_idx_obj[0]) == true
            && ((int)_f_idx_obj[5]) >= 100)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Adds val_1 forCnt times, giving val_1 * forCnt up to float rounding; a zero or negative
    /// count yields 0. Example: 0.5 with a count of 3 gives 1.5.
    /// </summary>
    static float ForValue(float val_1, int forCnt)
    {
        float tmp_val = 0f;
        for (int i = 0; i < forCnt; i++)
        {
            tmp_val += val_1;
        }
        return tmp_val;
    }
    //BeforeRoulette 이전 
    static bool BeforeRoulette()
    {
        // Active_IDX_15 to 18 and Active_IDX31 to 34 double their result when this returns true.
        int __tmp_val = EncryptedPlayerPrefs.GetInt("before_roulette");
        if (__tmp_val > 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Starts at 1 and adds the 40 userData3 entries with keys 0 to 39, each parsed as an int, so
    /// the result is at least 1 when all entries are zero. A non-numeric entry makes int.Parse
    /// throw.
    /// </summary>
    static int RelicAllLevel()
    {
        int __tmp_val = 1;
        for (int i = 0; i < 40; i++)
        {
            __tmp_val += int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", i));
        }
        return __tmp_val;
    }
    /// <summary>
    /// Same pattern over the c_level of every CityData entry, starting from 1; an empty array gives
    /// 1.
    /// </summary>
    static int CityAllLevel()
    {
        int __tmp_val = 1;
        JSONArray tmp_array = CityAbility.getInstance().CityData;
        for (int i = 0; i < tmp_array.Length; i++)
        {
            int city_leve = int.Parse(tmp_array[i].Obj["c_level"].Str);
            __tmp_val += city_leve;
        }
        return __tmp_val;
    }
    #region Active_IDX_7
    /// <summary>
    /// Computes value = p_level * ability * RelicAllLevel(), recalculated on every call. Example:
    /// ability "0.5", p_level 3, and relic levels summing to 9 give 3 * 0.5 * 10 = 15.
    /// </summary>
    public static float Active_IDX_7()
    {
        object[] j_idx_7 = dfl_value[7];
        if (ValueObject(j_idx_7))
        {
            int relicLevel = RelicAllLevel();
            float val1 = float.Parse((string)j_idx_7[1]);
            // The boxed int p_level is unboxed as int and then widened to float; casting the
            // object straight to float would throw.
            float mult_ = (int)j_idx_7[3];
            float value_ = mult_ * val1 * relicLevel;
            return value_;
        }
        return 0.0f;
    }
    #endregion
    #region Active_IDX_8
    /// <summary>
    /// Same formula as Active_IDX_7 but stored in ability_idx_8, so it reflects relic changes only
    /// after FmyApplyData runs for index 8 again.
    /// </summary>
    public static void Active_IDX8()
    {
        object[] j_idx_8 = dfl_value[8];
        if (ValueObject(j_idx_8))
        {
            int relicLevel = RelicAllLevel();
            float val1 = float.Parse((string)j_idx_8[1]);
            float mult_ = (int)j_idx_8[3];
            ability_idx_8 = mult_ * val1 * relicLevel;
        }
        else
        {
            ability_idx_8 = 0.0f;
        }
    }
    #endregion
    #region Active_IDX_20
    /// <summary>
    /// City counterpart of Active_IDX_7: p_level * ability * CityAllLevel(). Example: ability
    /// "0.2", p_level 5, and two cities at levels 4 and 6 give 5 * 0.2 * 11 = 11.
    /// </summary>
    public static float Active_IDX_20()
    {
        object[] j_idx_20 = dfl_value[20];
        if (ValueObject(j_idx_20))
        {
            int cityLevel = CityAllLevel();
            float val1 = float.Parse((string)j_idx_20[1]);
            float mult_ = (int)j_idx_20[3];
            float value_ = mult_ * val1 * cityLevel;
            return value_;
        }
        return 0.0f;
    }
    #endregion
    #region Active_IDX_21
    /// <summary>
    /// Applies the Active_IDX_20 formula to record 21 and stores the result in ability_idx_21.
    /// </summary>
    public static void Active_IDX_21()
    {
        object[] j_idx_21 = dfl_value[21];
        if (ValueObject(j_idx_21))
        {
            int cityLevel = CityAllLevel();
            float val1 = float.Parse((string)j_idx_21[1]);
            float mult_ = (int)j_idx_21[3];
            float value_ = mult_ * val1 * cityLevel;
            ability_idx_21 = value_;
        }
        else
        {
            ability_idx_21 = 0.0f;
        }
    }
    #endregion
    #region Active_IDX_15
    /// <summary>
    /// Returns p_level * ability, doubled when BeforeRoulette is true. Example: ability "0.1" with
    /// p_level 4 gives 0.4, or 0.8 when doubled. Active_IDX_16 to 18 repeat this for their own
    /// records.
    /// </summary>
    public static float Active_IDX_15()
    {
        object[] j_idx = dfl_value[15];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float mult_ = (int)j_idx[3];
            if (BeforeRoulette())
            {
                return mult_ * val1 * 2f;
            }
            else
            {
                return mult_ * val1;
            }
        }
        return 0.0f;
    }
    #endregion
    #region Active_IDX_16
    public static float Active_IDX_16()
    {
        object[] j_idx = dfl_value[16];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float mult_ = (int)j_idx[3];
            if (BeforeRoulette())
            {
                return mult_ * val1 * 2f;
            }
            else
            {
                return mult_ * val1;
            }
        }
        return 0.0f;
    }
    #endregion
    #region Active_IDX_17
    public static float Active_IDX_17()
    {
        object[] j_idx = dfl_value[17];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float mult_ = (int)j_idx[3];
            if (BeforeRoulette())
            {
                return mult_ * val1 * 2f;
            }
            else
            {
                return mult_ * val1;
            }
        }
        return 0.0f;
    }
    #endregion
    #region Active_IDX_18
    public static float Active_IDX_18()
    {
        object[] j_idx = dfl_value[18];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float mult_ = (int)j_idx[3];
            if (BeforeRoulette())
            {
                return mult_ * val1 * 2f;
            }
            else
            {
                return mult_ * val1;
            }
        }
        return 0.0f;
    }
    #endregion
    #region Active_IDX_31
    /// <summary>
    /// Cached form of the same doubled-or-not formula; Active_IDX32 to 34 store into their own
    /// fields the same way. BeforeRoulette is read only when this runs, so a later change to it
    /// needs another FmyApplyData call.
    /// </summary>
    public static void Active_IDX31()
    {
        object[] j_idx = dfl_value[31];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float mult_ = (int)j_idx[3];
            if (BeforeRoulette())
            {
                ability_idx_31 = mult_ * val1 * 2f;
            }
            else
            {
                ability_idx_31 = mult_ * val1;
            }
        }
        else
        {
            ability_idx_31 = 0f;
        }
    }
    #endregion
    #region Active_IDX_32
    public static void Active_IDX32()
    {
        object[] j_idx = dfl_value[32];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float mult_ = (int)j_idx[3];
            if (BeforeRoulette())
            {
                ability_idx_32 = mult_ * val1 * 2f;
            }
            else
            {
                ability_idx_32 = mult_ * val1;
            }
        }
        else
        {
            ability_idx_32 = 0f;
        }
    }
    #endregion
    #region Active_IDX_33
    public static void Active_IDX33()
    {
        object[] j_idx = dfl_value[33];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float mult_ = (int)j_idx[3];
            if (BeforeRoulette())
            {
                ability_idx_33 = mult_ * val1 * 2f;
            }
            else
            {
                ability_idx_33 = mult_ * val1;
            }
        }
        else
        {
            ability_idx_33 = 0f;
        }
    }
    #endregion
    #region Active_IDX_34
    public static void Active_IDX34()
    {
        object[] j_idx = dfl_value[34];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float mult_ = (int)j_idx[3];
            if (BeforeRoulette())
            {
                ability_idx_34 = mult_ * val1 * 2f;
            }
            else
            {
                ability_idx_34 = mult_ * val1;
            }
        }
        else
        {
            ability_idx_34 = 0f;
        }
    }
    #endregion
    #region Active_IDX_27
    /// <summary>
    /// Returns p_level * ability only when CurrentDay() is 0. Active_IDX_28, 29 and 30 cover days 1
    /// or 2, 3 or 4, and 5 or 6, so at most one of the four is nonzero for any day value.
    /// </summary>
    public static float Active_IDX_27()
    {
        object[] j_idx = dfl_value[27];
        int day = GameDatabase.GetInstance().CurrentDay();
        if (ValueObject(j_idx) && day == 0)
        {
            float val1 = float.Parse((string)j_idx[1]);
            float mult_ = (int)j_idx[3];
            float value_ = mult_ * val1;
            return value_;
        }
        return 0.0f;
    }
    #endregion
    #region Active_IDX_28
    public static float Active_IDX_28()
    {
        object[] j_idx = dfl_value[28];
        int day = GameDatabase.GetInstance().CurrentDay();
        if (ValueObject(j_idx))
        {
            if (day == 1 || day == 2)
            {
                float val1 = float.Parse((string)j_idx[1]);
                float mult_ = (int)j_idx[3];
                float value_ = mult_ * val1;
                return value_;
            }
        }
        return 0.0f;
    }
    #endregion
    #region Active_IDX_29
    public static float Active_IDX_29()
    {
        object[] j_idx = dfl_value[29];
        int day = GameDatabase.GetInstance().CurrentDay();
        if (ValueObject(j_idx))
        {
            if (day == 3 || day == 4)
            {
                float val1 = float.Parse((string)j_idx[1]);
                float mult_ = (int)j_idx[3];
                float value_ = mult_ * val1;
                return value_;
            }
        }
        return 0.0f;
    }
    #endregion
    #region Active_IDX_30
    public static float Active_IDX_30()
    {
        object[] j_idx = dfl_value[30];
        int day = GameDatabase.GetInstance().CurrentDay();
        if (ValueObject(j_idx))
        {
            if (day == 5 || day == 6)
            {
                float val1 = float.Parse((string)j_idx[1]);
                float mult_ = (int)j_idx[3];
                float value_ = mult_ * val1;
                return value_;
            }
        }
        return 0.0f;
    }
    #endregion
    #region Active_IDX_0
    /// <summary>
    /// Chance trigger. The percentage is ability * 100 * p_level, checked against a roll from
    /// Random.Range(0, 100), which includes both ends. Example: ability "0.01" with p_level 5 gives
    /// 5, about a 5 percent chance; a percentage of 100 or more always succeeds. On success, it
    /// plays the effect for slot [4] and returns true. Active_IDX_1 uses the same roll.
    /// </summary>
    public static bool Active_IDX_0()
    {
        object[] j_idx = dfl_value[0];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float per = val1 * 100f * (int)j_idx[3];
            float random_val = Random.Range(0f, 100f);
            if (random_val <= per)
            {
                GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx[4], "active");
                return true;
            }
        }
        return false;
    }
    #endregion
    #region Active_IDX_1
    public static bool Active_IDX_1()
    {
        object[] j_idx_1 = dfl_value[1];
        if (ValueObject(j_idx_1))
        {
            float val1 = float.Parse((string)j_idx_1[1]);
            float per = val1 * 100f * (int)j_idx_1[3];
            float random_val = Random.Range(0f, 100f);
            if (random_val <= per)
            {
                GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx_1[4], "active");
                return true;
            }
        }
        return false;
    }
    #endregion
    #region Active_IDX_2
    /// <summary>
    /// Distance-scaled bonus: step = MapRotateMapNumberAndMeter() / 300 + 1 using integer division,
    /// capped at 12, multiplied by p_level * ability. Example: 2500 gives 8 + 1 = 9, so 9 * value;
    /// 3300 and above give 12 * value.
    /// </summary>
    public static void Active_IDX_2()
    {
        object[] j_idx = dfl_value[2];
        if (ValueObject(j_idx))
        {
            float tmp_val = 0;
            float val1 = float.Parse((string)j_idx[1]);
            float mult_ = (int)j_idx[3];
            float value_ = mult_ * val1;
            int test01 = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            test01 += 1;   
            if (test01 >= 12)
            {
                tmp_val = value_ * 12f;
            }
            else
            {
                tmp_val = value_ * test01;
            }
            ability_idx_2 = tmp_val;
        }
        else
        {
            ability_idx_2 = 0.0f;
        }
        // The effect fires only for a nonzero result, so j_idx is never indexed when the record is
        // null.
        if (ability_idx_2 != 0)
        {
            GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx[4], "passive_on");
        }
    }
    #endregion
    #region Active_IDX_12
    /// <summary>
    /// Second distance band. The value is ability + p_level * 0.01, added rather than multiplied.
    /// Steps below 12 give 0, steps 12 to 35 give (step - 12) * value, and 36 and above give 24 *
    /// value, so the multiplier climbs from 0 to 24 without a jump. Example: 5400 gives step 19,
    /// which is 7 * value.
    /// </summary>
    public static void Active_IDX_12()
    {
        object[] j_idx_12 = dfl_value[12];
        if (ValueObject(j_idx_12))
        {
            float tmp_val = 0;
            float val1 = float.Parse((string)j_idx_12[1]);
            float mult_ = (int)j_idx_12[3];
            float value_ = val1 + (mult_ * 0.01f);
            int test01 = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            test01 += 1;
            if (test01 >= 12)
            {
                if (test01 >= 36)
                {
                    tmp_val = value_ * 24f;
                }
                else
                {
                    test01 -= 12;
                    tmp_val = value_ * test01;
                }
            }
            ability_idx_12 = tmp_val;
        }
        else
        {
            ability_idx_12 = 0.0f;
        }
        if (ability_idx_12 != 0)
        {
            GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx_12[4], "passive_on");
        }
    }
    #endregion
    #region Active_IDX_22
    /// <summary>
    /// Third band with the same additive value. Steps below 36 give 0, steps 36 to 71 give (step -
    /// 36) * value, and 72 and above give 36 * value. Example: 15000 gives step 51, a multiplier of
    /// 15.
    /// </summary>
    public static void Active_IDX_22()
    {
        object[] j_idx_22 = dfl_value[22];
        if (ValueObject(j_idx_22))
        {
            float tmp_val = 0;
            float val1 = float.Parse((string)j_idx_22[1]);
            float mult_ = (int)j_idx_22[3];
            float value_ = val1 + (mult_ * 0.01f);
            int test01 = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            test01 += 1;
            if (test01 >= 36)
            {
                if (test01 >= 72)
                {
                    tmp_val = value_ * 36f;
                }
                else
                {
                    test01 -= 36;
                    tmp_val = value_ * test01;
                }
            }
            ability_idx_22 = tmp_val;
        }
        else
        {
            ability_idx_22 = 0.0f;
        }
        if (ability_idx_22 != 0)
        {
            GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx_22[4], "passive_on");
        }
    }
    #endregion
    #region Active_IDX_3
    /// <summary>
    /// Returning form of the first band, but using the additive value ability + p_level * 0.01
    /// instead of the product used by Active_IDX_2. Example: ability "0.5", p_level 10, and step 4
    /// give 0.6 * 4 = 2.4. The passive effect plays on every call with a nonzero result.
    /// </summary>
    public static float Active_IDX_3()
    {
        object[] j_idx_3 = dfl_value[3];
        float tmp_val = 0;
        if (ValueObject(j_idx_3))
        {
            float val1 = float.Parse((string)j_idx_3[1]);
            float mult_ = (int)j_idx_3[3];
            float value_ = val1 + (mult_ * 0.01f);
            int test01 = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            test01 += 1;
            if (test01 >= 12)
            {
                tmp_val = value_ * 12f;
            }
            else
            {
                tmp_val = value_ * test01;
            }
        }
        if (tmp_val != 0)
        {
            GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx_3[4], "passive_on");
        }
        return tmp_val;
    }
    #endregion
    #region Active_IDX_13
    /// <summary>
    /// Returning form of the Active_IDX_12 band, with the same additive value and multiplier range
    /// of 0 to 24.
    /// </summary>
    public static float Active_IDX_13()
    {
        object[] j_idx_13 = dfl_value[13];
        float tmp_val = 0;
        if (ValueObject(j_idx_13))
        {
            float val1 = float.Parse((string)j_idx_13[1]);
            float mult_ = (int)j_idx_13[3];
            float value_ = val1 + (mult_ * 0.01f);
            int test01 = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            test01 += 1;
            if (test01 >= 12)
            {
                if (test01 >= 36)
                {
                    tmp_val = value_ * 24f;
                }
                else
                {
                    test01 -= 12;
                    tmp_val = value_ * test01;
                }
            }
        }
        if (tmp_val != 0)
        {
            GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx_13[4], "passive_on");
        }
        return tmp_val;
    }
    #endregion
    #region Active_IDX_23
    /// <summary>
    /// Returning form of the Active_IDX_22 band, with a multiplier range of 0 to 36.
    /// </summary>
    public static float Active_IDX_23()
    {
        object[] j_idx_23 = dfl_value[23];
        float tmp_val = 0;
        if (ValueObject(j_idx_23))
        {
            float val1 = float.Parse((string)j_idx_23[1]);
            float mult_ = (int)j_idx_23[3];
            float value_ = val1 + (mult_ * 0.01f);
            int test01 = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            test01 += 1;
            if (test01 >= 36)
            {
                if (test01 >= 72)
                {
                    tmp_val = value_ * 36f;
                }
                else
                {
                    test01 -= 36;
                    tmp_val = value_ * test01;
                }
            }
        }
        if (tmp_val != 0)
        {
            GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx_23[4], "passive_on");
        }
        return tmp_val;
    }
    #endregion
    #region Active_IDX_4
    /// <summary>
    /// Same band and product as Active_IDX_2, stored in value_idx4. Family damage is then
    /// recomputed on every call, whether or not the value changed.
    /// </summary>
    public static void Active_IDX_4()
    {
        object[] j_idx_4 = dfl_value[4];
        if (ValueObject(j_idx_4))
        {
            float val1 = float.Parse((string)j_idx_4[1]);
            float mult_ = (int)j_idx_4[3];
            float value_ = mult_ * val1;
            int test01 = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            test01 += 1;   
            if (test01 >= 12)
            {
                value_idx4 = value_ * 12f;
            }
            else
            {
                value_idx4 = value_ * test01;
            }
        }
        else
        {
            value_idx4 = 0.0f;
        }
        if (value_idx4 != 0)
        {
            GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx_4[4], "passive_on");
        }
        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
    }
    #endregion
    #region Active_IDX_14
    /// <summary>
    /// Stored form of the Active_IDX_12 band; the explicit zero below step 12 matches that band's
    /// result. Family damage is recomputed afterward.
    /// </summary>
    public static void Active_IDX_14()
    {
        object[] j_idx_14 = dfl_value[14];
        if (ValueObject(j_idx_14))
        {
            float val1 = float.Parse((string)j_idx_14[1]);
            float mult_ = (int)j_idx_14[3];
            float value_ = val1 + (mult_ * 0.01f);
            int test01 = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            test01 += 1;
            if (test01 >= 12)
            {
                if (test01 >= 36)
                {
                    value_idx14 = value_ * 24f;
                }
                else
                {
                    test01 -= 12;
                    value_idx14 = value_ * test01;
                }
            }
            else
            {
                value_idx14 = 0.0f;
            }
        }
        else
        {
            value_idx14 = 0.0f;
        }
        if (value_idx14 != 0)
        {
            GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx_14[4], "passive_on");
        }
        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
    }
    #endregion
    #region Active_IDX_24
    /// <summary>
    /// Stored form of the Active_IDX_22 band, followed by a family damage recompute.
    /// </summary>
    public static void Active_IDX_24()
    {
        object[] j_idx_24 = dfl_value[24];
        if (ValueObject(j_idx_24))
        {
            float val1 = float.Parse((string)j_idx_24[1]);
            float mult_ = (int)j_idx_24[3];
            float value_ = val1 + (mult_ * 0.01f);
            int test01 = GameDatabase.GetInstance().gInfoValue.MapRotateMapNumberAndMeter() / 300;
            test01 += 1;
            if (test01 >= 36)
            {
                if (test01 >= 72)
                {
                    value_idx_24 = value_ * 36f;
                }
                else
                {
                    test01 -= 36;
                    value_idx_24 = value_ * test01;
                }
            }
            else
            {
                value_idx_24 = 0.0f;
            }
        }
        else
        {
            value_idx_24 = 0.0f;
        }
        if (value_idx_24 != 0)
        {
            GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx_24[4], "passive_on");
        }
        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
    }
    #endregion
    #region Active_IDX_5
    /// <summary>
    /// Starts the timed IDX5 effect with ability * p_level and 10f, but only while bAtv_IDX_5_bool
    /// is false, so calls made during a running effect do nothing. Example: ability "0.2" with
    /// p_level 5 passes 1.0.
    /// </summary>
    public static void Active_IDX_5()
    {
        object[] j_idx = dfl_value[5];
        if (ValueObject(j_idx))
        {
            if (GameManager.aFmy_chrt_mng.bAtv_IDX_5_bool == false)
            {
                float val1 = float.Parse((string)j_idx[1]);
                int idx_mul = (int)j_idx[3];
                GameManager.aFmy_chrt_mng.IDX5_Start(val1 * (float)idx_mul, 10f);
                GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx[4], "passive_on");
            }
        }
    }
    #endregion
    #region Active_IDX_6
    /// <summary>
    /// Parses both [1] and [2] and multiplies each by p_level, so the record needs f_def_ability2;
    /// float.Parse throws on null. Only the first value decides whether the effect plays. Critical
    /// percent and critical damage are recomputed on every call.
    /// </summary>
    public static void Active_IDX_6()
    {
        object[] j_idx = dfl_value[6];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float val2 = float.Parse((string)j_idx[2]);
            float mult_ = (int)j_idx[3];
            ability_idx_6_0 = val1 * mult_;
            ability_idx_6_1 = val2 * mult_;
        }
        else
        {
            ability_idx_6_0 = 0.0f;
            ability_idx_6_1 = 0.0f;
        }
        if (ability_idx_6_0 != 0)
        {
            GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx[4], "passive_on");
        }
        GameDatabase.GetInstance().gInfoValue.CriticalPercent();
        GameDatabase.GetInstance().gInfoValue.CriticalDamage();
    }
    #endregion

    #region Active_IDX_9
    /// <summary>
    /// Same as Active_IDX_6, for record 9 and the ability_idx_9 fields.
    /// </summary>
    public static void Active_IDX9()
    {
        object[] j_idx = dfl_value[9];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float val2 = float.Parse((string)j_idx[2]);
            float mult_ = (int)j_idx[3];
            ability_idx_9_0 = val1 * mult_;
            ability_idx_9_1 = val2 * mult_;
        }
        else
        {
            ability_idx_9_0 = 0.0f;
            ability_idx_9_1 = 0.0f;
        }
        if (ability_idx_9_0 != 0)
        {
            GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx[4], "passive_on");
        }
        GameDatabase.GetInstance().gInfoValue.CriticalPercent();
        GameDatabase.GetInstance().gInfoValue.CriticalDamage();
    }
    #endregion

    #region Active_IDX_10
    /// <summary>
    /// Counter trigger. Each call while the record is active adds 1. When the count reaches the
    /// integer in [1], K_s is OFF, and progress bar 1 has an mTime of at least 0.5, it zeroes the
    /// skill timer, fires SkillOneAttack, and resets the count. If the state checks fail, the count
    /// keeps growing and the skill fires on the first later call where they pass. Example: "5"
    /// fires on the fifth call.
    /// </summary>
    public static void Active_IDX_10()
    {
        object[] j_idx = dfl_value[10];
        if (ValueObject(j_idx))
        {
            ability_idx_10++;
            // [1] must be an integer string here; a decimal such as "0.5" makes int.Parse throw.
            int val1 = int.Parse((string)j_idx[1]);
            if (ability_idx_10 >= val1
                && GameManager.gm.K_s == KANGTA_State.OFF
                && GameManager.gm.updateProgBar[1].mTime >= 0.5f
                )
            {
                GameManager.gm.timeSkillOne = 0f;
                GameManager.gm.SkillOneAttack();
                ability_idx_10 = 0;
                GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx[4], "action");
            }
        }
    }

    #endregion
    #region Active_IDX_19
    /// <summary>
    /// Timed IDX19 effect, started only while bAtv_IDX_19_bool is false, with the same arguments
    /// pattern as Active_IDX_5.
    /// </summary>
    public static void Active_IDX_19()
    {
        object[] j_idx = dfl_value[19];
        if (ValueObject(j_idx))
        {
            if (GameManager.aFmy_chrt_mng.bAtv_IDX_19_bool == false)
            {
                float val1 = float.Parse((string)j_idx[1]);
                int idx_mul = (int)j_idx[3];
                GameManager.aFmy_chrt_mng.IDX19_Start(val1 * (float)idx_mul, 10f);
                GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx[4], "passive_on");
            }
        }

    }
    #endregion

    #region Active_IDX_11
    /// <summary>
    /// Same counter rule as Active_IDX_10, using ability_idx_11, G_s, progress bar 3, timeSkillTwoo
    /// and SkillTwooAttack.
    /// </summary>
    public static void Active_IDX_11()
    {
        object[] j_idx = dfl_value[11];
        if (ValueObject(j_idx))
        {
            ability_idx_11++;
            int val1 = int.Parse((string)j_idx[1]);
            if (ability_idx_11 >= val1
                && GameManager.gm.G_s == GRIGI_State.OFF
                && GameManager.gm.updateProgBar[3].mTime >= 0.5f
                )
            {
                GameManager.gm.timeSkillTwoo = 0f;
                GameManager.gm.SkillTwooAttack();
                ability_idx_11 = 0;
                GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx[4], "action");
            }
        }
    }
    #endregion

    #region Active_IDX_25
    /// <summary>
    /// Same roll as Active_IDX_0, but plays the "action" effect on success; Active_IDX_26 matches
    /// this for record 26.
    /// </summary>
    public static bool Active_IDX_25()
    {
        object[] j_idx = dfl_value[25];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float per = val1 * 100f * (int)j_idx[3];
            float random_val = Random.Range(0f, 100f);
            if (random_val <= per)
            {
                GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx[4], "action");
                return true;
            }
        }
        return false;
    }
    #endregion

    #region Active_IDX_26
    public static bool Active_IDX_26()
    {
        object[] j_idx = dfl_value[26];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float per = val1 * 100f * (int)j_idx[3];
            float random_val = Random.Range(0f, 100f);
            if (random_val <= per)
            {
                GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx[4], "action");
                return true;
            }
        }
        return false;
    }
    #endregion

    #region Active_IDX_35
    /// <summary>
    /// One-shot roll that runs only when gType is 0, the latch is clear, and enemy_num is not 20. A
    /// success sets ability_idx_35, so later calls return false until that public flag is cleared.
    /// A failed roll leaves the latch clear, so the next call rolls again.
    /// </summary>
    public static bool Active_IDX_35()
    {
        if ((int)GameManager.gm.gType != 0)  
        {
            return false;
        }
        if (ability_idx_35 || GameManager.gm.now_MonsterObjMng.enemy_num == 20)
        {
            return false;
        }
        object[] j_idx = dfl_value[35];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float per = val1 * 100f * (int)j_idx[3];
            float random_val = Random.Range(0f, 100f);
            if (random_val <= per)
            {
                ability_idx_35 = true;
                GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx[4], "action");
                return true;
            }
        }
        return false;
    }
    #endregion

    #region Active_IDX_36
    /// <summary>
    /// Same one-shot rule as Active_IDX_35, latched by ability_idx_36.
    /// </summary>
    public static bool Active_IDX_36()
    {
        if ((int)GameManager.gm.gType != 0)
        {
            return false;
        }
        if (ability_idx_36 || GameManager.gm.now_MonsterObjMng.enemy_num == 20)
        {
            return false;
        }
        object[] j_idx = dfl_value[36];
        if (ValueObject(j_idx))
        {
            float val1 = float.Parse((string)j_idx[1]);
            float per = val1 * 100f * (int)j_idx[3];
            float random_val = Random.Range(0f, 100f);
            if (random_val <= per)
            {
                ability_idx_36 = true;
                GameManager.aFmy_chrt_mng.ActiveEffect((int)j_idx[4], "action");
                return true;
            }
        }
        return false;
    }
    #endregion
    #endregion
}
