/*
 * Works out set bonuses from which families sit in the six use slots. SetAbilitySetting maps each
 * in-use family to its slot and checks each set in json_family_set for all three members being
 * equipped. It stores the bonus by the set's position in set_active and recomputes dependent stats
 * when a set is complete or has just lost its bonus. LoadSetAbility reads the stored values, and
 * aFamilyDatabase.FmyApplyData calls SetAbilitySetting after every ability change.
 */
using UnityEngine;

using Boomlagoon.JSON;

public static class aFamilySetDatabase 
{
    static int slot_count = 6;
    /// <summary>
    /// One row per use slot: [0] holds the family index and [1] the p_level; -1 marks an empty
    /// slot.
    /// </summary>
    static int[,] slot_f_info = new int[slot_count,2];
    /// <summary>
    /// Bonus per set, indexed by the set's position in json_family_set; there are twelve entries,
    /// so a thirteenth set would be out of range.
    /// </summary>
    static float[] set_active = new float[12];
    /// <summary>
    /// For sets 9, 10 and 11, whatever these arrays hold at call time replaces the set_ability text
    /// parsed from the JSON.
    /// </summary>
    public static string[] set_ability_9 = new string[3];
    public static string[] set_ability_10 = new string[3];
    public static string[] set_ability_11 = new string[3];


    /// <summary>
    /// The index is the position in json_family_set used when storing, not the set_idx field.
    /// </summary>
    public static float LoadSetAbility(int set_idx)
    {

        return set_active[set_idx];
    }
    public static void SetAbilitySetting()
    {
        for (int i = 0; i < slot_count; i++)
        {
            // Slots are cleared first so that families taken out of use do not keep counting.
            slot_f_info[i, 0] = -1;
            slot_f_info[i, 1] = -1;
        }
        for (int i = 0; i < 37; i++)
        {
            for (int f = 0; f < FamilyClass.json_sv_data_family.Length; f++)
            {
                int f_use = int.Parse(FamilyClass.json_sv_data_family[f].Obj["f_use"].Str);
                if (f_use > 0)
                {
                    int f_idx = int.Parse(FamilyClass.json_sv_data_family[f].Obj["f_idx"].Str);
                    int f_p_level = int.Parse(FamilyClass.json_sv_data_family[f].Obj["f_p_level"].Str);
                    // f_use is a 1-based slot number, so values above 6 fall outside the array.
                    // When two entries share an f_use, the later one wins.
                    slot_f_info[f_use - 1, 0] = f_idx;
                    slot_f_info[f_use - 1, 1] = f_p_level;
                }
            }
        }
        JSONArray set_data = FamilyClass.json_family_set;
        for (int i = 0; i < set_data.Length; i++ )
        {
            int set_idx = int.Parse(set_data[i].Obj["set_idx"].Str);
            string[] set_f_idx = set_data[i].Obj["set_f_idx"].Str.Split(',');
            string[] set_ability = set_data[i].Obj["set_ability"].Str.Split(',');
            switch (set_idx)
            {
                case 9:
                    set_ability = set_ability_9;
                    break;
                case 10:
                    set_ability = set_ability_10;
                    break;
                case 11:
                    set_ability = set_ability_11;
                    break;
            }
            // Only three members are tracked; a set listing more than three would overflow
            // bAry_for.
            bool[] bAry_for = new bool[] { false, false, false };
            int[,] setSlotInfo = new int[6, 2];   
            for (int s = 0; s < set_f_idx.Length; s++)
            {
                int f_idx = int.Parse(set_f_idx[s]);
                for (int j = 0; j < slot_count; j++)
                {
                    if (f_idx == slot_f_info[j, 0])
                    {
                        // Row s follows member order, which ActiveInfoValue relies on when pairing
                        // members with per-member values.
                        setSlotInfo[s, 0] = slot_f_info[j, 0];  
                        setSlotInfo[s, 1] = slot_f_info[j, 1];
                        bAry_for[s] = true;
                    }
                }
            }
            bool bBefore = false;
            // A set is complete only when its first three members are all equipped. bBefore is
            // also set when a stored bonus has just dropped to zero, so dependent stats are
            // recomputed both on gain and on loss.
            if (bAry_for[0] && bAry_for[1] && bAry_for[2])
            {
                bBefore = true; 
                set_active[i] = ActiveInfoValue(setSlotInfo, set_ability);
            }
            else
            {
                if (set_active[i] != 0f)
                {
                    bBefore = true;
                    set_active[i] = 0f;
                }
            }
            if (bBefore)
            {
                switch (i)
                {
                    case 0:
                        GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
                        break;
                    case 1:
                        GameDatabase.GetInstance().gInfoValue.PlusDamage();
                        break;
                    case 2:
                        GameDatabase.GetInstance().gInfoValue.SettingSwordDamage(0);
                        break;
                    case 3:
                        break;
                    case 4:
                        GameDatabase.GetInstance().gInfoValue.CriticalDamage();
                        break;
                    case 5:
                        break;
                    case 6:
                        break;
                    case 7:
                        break;
                    case 8:
                        break;
                    case 9:
                        break;
                    case 10:
                        break;
                    case 11:
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Sums p_level * value over the three members. A single value applies to all members, three
    /// values pair by position, and any other count gives 0. Example: "0.1" with p_levels 2, 3 and
    /// 5 gives 1.0.
    /// </summary>
    private static float ActiveInfoValue(int[,] slot_fInfo, string[] init_val)
    {
        float totVal = 0.0f;
        for (int i = 0; i < 3; i++)
        {

            int p_level = slot_fInfo[i, 1];
            switch (init_val.Length)
            {
                case 1:
                    totVal += (float.Parse(init_val[0])) * p_level;
                    break;
                case 3:
                    totVal += (float.Parse(init_val[i])) * p_level;
                    break;
            }
        }
        return totVal;
    }
}
