/*
 * Chooses the icon atlas, sprite, icon offset and attack-effect sprites for skill 4 or skill 6
 * from the stored base level and evolution data. GetSkillLevelAtlas reads the base level and adds
 * the evolution level for the chosen evolution type. It then picks the plain look for type 0 up to
 * level 100, or the evolved look for types 1 and 2 between levels 100 and 200.
 */
using UnityEngine;

public class SkillLevelAtalsChange : MonoBehaviour
{
    [SerializeField] Transform tTran;
    [SerializeField] int skill_number;

    [SerializeField] UISprite spr;
    [SerializeField] UIAtlas uAtlas1;
    [SerializeField] UIAtlas uAtlas2;
    [SerializeField] UISprite[] attack_eff;
    
    /// <summary>
    /// Indexed by evolution type: 0 for the plain sprite, 1 and 2 for the two evolved sprites.
    /// </summary>
    [SerializeField] Vector3[] skill_one_sprPot = new Vector3[]{new Vector3(-15,-10),new Vector3(-35,-10),new Vector3(0,-22)};

    int skill_def_lv; // 기본 레벨
    int skill_evo_lv; // 진화제.
    int skill_type; // 진화제 타입.

    public void GetSkillLevelAtlas()
    {
        // Every skill_number reads its base level, but only 4 and 6 change any visuals; int.Parse
        // throws on a non-numeric stored value.
        skill_def_lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", skill_number));
        if (skill_number == 4)
        {
            skill_type = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 29));
            if (skill_type != 0)
            {
                // A nonzero type other than 1 or 2 leaves skill_evo_lv unassigned, so the value
                // from an earlier call (zero at first) is added.
                if (skill_type == 1) skill_evo_lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 8));
                else if (skill_type == 2) skill_evo_lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 9));
                skill_def_lv = skill_def_lv + skill_evo_lv;
            }

            // Example: base 80 with type 0 gives the plain sprite. Base 80 with type 1 and
            // evolution level 30 gives 110 and the evolved sprite. Type 0 at 150 matches neither
            // branch and leaves the sprites as they were.
            if (skill_def_lv <= 100 && skill_type == 0)
            {
                // A level of exactly 100 fits either branch; the type decides which one applies.
                spr.atlas = uAtlas1;
                spr.spriteName = "skill_one";
                tTran.localPosition = skill_one_sprPot[0];
                for (int i = 0; i < attack_eff.Length; i++)
                {
                    attack_eff[i].spriteName = "rating_attack_eff_5";
                }
            }
            else if (skill_def_lv >= 100 && skill_def_lv <= 200 && skill_type > 0)
            {
                spr.atlas = uAtlas2;
                if (skill_type == 1)
                {
                    spr.spriteName = "skill_one_up_1";
                    tTran.localPosition = skill_one_sprPot[1];
                    for (int i = 0; i < attack_eff.Length; i++)
                    {
                        attack_eff[i].spriteName = "boss_e_2";
                    }
                }
                else if (skill_type == 2)
                {
                    spr.spriteName = "skill_one_up_2";
                    tTran.localPosition = skill_one_sprPot[2];
                    for (int i = 0; i < attack_eff.Length; i++)
                    {
                        attack_eff[i].spriteName = "boss_e_4";
                    }
                }
            }
            // Resizes the sprites to their atlas dimensions even when neither branch changed them.
            spr.MakePixelPerfect();
            for (int i = 0; i < attack_eff.Length; i++)
            {
                attack_eff[i].MakePixelPerfect();
            }
        }
        else if (skill_number == 6)
        {
            // Skill 6 mirrors skill 4, with its own type slot, evolution slots and sprite names.
            skill_type = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 30));
            if (skill_type != 0)
            {
                if (skill_type == 1) skill_evo_lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 10));
                else if (skill_type == 2) skill_evo_lv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 11));
                skill_def_lv = skill_def_lv + skill_evo_lv;
            }

            if (skill_def_lv <= 100 && skill_type == 0)
            {
                spr.atlas = uAtlas1;
                spr.spriteName = "skill_twoo";
                tTran.localPosition = skill_one_sprPot[0];
                for (int i = 0; i < attack_eff.Length; i++)
                {
                    attack_eff[i].spriteName = "rating_attack_eff_5";
                }
            }
            else if (skill_def_lv >= 100 && skill_def_lv <= 200 && skill_type > 0)
            {
                spr.atlas = uAtlas2;
                if (skill_type == 1)
                {
                    spr.spriteName = "skill_twoo_up_1";
                    tTran.localPosition = skill_one_sprPot[1];
                    for (int i = 0; i < attack_eff.Length; i++)
                    {
                        attack_eff[i].spriteName = "boss_e_1";
                    }
                }
                else if (skill_type == 2)
                {
                    spr.spriteName = "skill_twoo_up_2";
                    tTran.localPosition = skill_one_sprPot[2];
                    for (int i = 0; i < attack_eff.Length; i++)
                    {
                        attack_eff[i].spriteName = "boss_e_0";
                    }
                }
            }
            spr.MakePixelPerfect();
            for (int i = 0; i < attack_eff.Length; i++)
            {
                attack_eff[i].MakePixelPerfect();
            }
        }
    }


}
