/*
 * Drives the visuals and damage of attack and skill hits: none of its handlers is called inside
 * the class, so they are reached by name from outside it. The handlers switch effect objects in
 * obj on, enable AttackSpriteEffect components, play monster attack clips and sounds, and change
 * monster HP held by GameManager.gm. SkillTwooFram covers targets 0 to 2 and SkillTwooFram2_2
 * covers hits 0 to 8, three hits per monster, with damage per index read from
 * GameManager.list_skill2_coin. When the aFamilyDatabase flags ability_idx_36 or ability_idx_35
 * are set, the skills instead zero monster HP and pass the removed HP to CalculationMoneySave. The
 * flag is cleared on the last hit. OnEnable replays a curve animation only when typed is
 * "upgrade".
 */
using UnityEngine;
using System.Collections.Generic;
using ScottGarland;

public class AnimationFramEvent : MonoBehaviour
{
    public int etc_num;
    public UISprite sprite;
    public GameObject getObj;
    [SerializeField]
    GameObject[] obj;
    public Transform trns;
    [SerializeField]
    UILabel[] labelDD;
    [SerializeField]
    UISprite[] spriteDD;
    [SerializeField]
    AttackSpriteEffect[] atk_SprEffect;

    static Dictionary<string, int> ky;

    /// <summary>
    /// Only "upgrade" does anything in OnEnable; any other value, the default included, does
    /// nothing.
    /// </summary>
    public string typed = string.Empty;

    void OnEnable()
    {
        switch (typed)
        {
            case "upgrade":
                // getObj must carry an NcCurveAnimation, or the call on the next line has no
                // component to act on.
                NcCurveAnimation curve = getObj.GetComponent<NcCurveAnimation>();
                curve.OnSetReplayState();
                break;
        }
    }

    void SetTrue(int num)
    {
        // num indexes obj with no range check, so callers must pass an existing index.
        NGUITools.SetActive(obj[num], true);
    }

    void SetFalse(int num)
    {
        NGUITools.SetActive(obj[num], false);
    }

    void ThisObjectEnable()
    {
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// Scale AttackDamage restores on trns: 70% in x and y, with z left at 1.
    /// </summary>
    Vector3 attckDmgScl = new Vector3(0.7f, 0.7f, 1.0f);
    /// <summary>
    /// Blanks the first damage label and puts trns back at its parent's origin at the stored scale.
    /// This needs at least one label and an assigned trns.
    /// </summary>
    void AttackDamage()
    {
        labelDD[0].text = string.Empty;
        trns.localScale = attckDmgScl;
        trns.localPosition = Vector3.zero;
    }

    /// <summary>
    /// nn picks one of three targets. Without ability_idx_36, effects and sounds play only when
    /// list_skill2_coin[nn] is positive.
    /// </summary>
    void SkillTwooFram(int nn)
    {
        if (!aFamilyDatabase.ability_idx_36)
        {
            int monIdx = 0;
            // nn 0 hands damage to SetSkillTwooHpAtcion, while 1 and 2 subtract directly. For
            // example, with list_skill2_coin[1] = 500, monster 1 loses 500 HP.
            switch (nn)
            {
                case 0: GameManager.gm.SetSkillTwooHpAtcion(); break;
                case 1: monIdx = 1;
                    GameManager.gm.now_MonsterObjList[monIdx].enemy_hp -= GameManager.list_skill2_coin[nn]; break;
                case 2: monIdx = 2;
                    GameManager.gm.now_MonsterObjList[monIdx].enemy_hp -= GameManager.list_skill2_coin[nn]; break;
            }
            if (GameManager.list_skill2_coin.Count > 0 && GameManager.list_skill2_coin[nn] > 0)
            {
                // On a Nomal stage where the manager's enemy_num is 20, only nn 0 shows effects,
                // on obj 0 and 3. nn 1 and 2 fall into the else branch and hit the early return
                // there.
                if(GameManager.gm.now_MonsterObjMng.enemy_num == 20 && nn == 0 && GameManager.gm.gType == GameType.Nomal)
                {
                    if (GameManager.gm.ETC_GAMEOBJECT[25].activeSelf)
                    {
                        SetTrue(0);
                        if (GameManager.gm.gType != GameType.DayDungeon)
                            SetTrue(3);
                    }
                    atk_SprEffect[nn].enabled = true;
                    // The attack clip starts at half speed only when the monster is not already
                    // playing bossattacks, so that clip is never cut off.
                    if (GameManager.gm.now_MonsterObjList.Count > 0 && !GameManager.gm.now_MonsterObjList[nn].enemy_ani.IsPlaying("bossattacks"))
                    {
                        GameManager.gm.now_MonsterObjList[nn].enemy_ani.Play("monsterattack1");
                        GameManager.gm.now_MonsterObjList[nn].enemy_ani["monsterattack1"].speed = 0.5f;
                    }
                    if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
                        SoundMgr.GetInstance.etc_effect[1].Play();
                }
                else
                {
                    // In Nomal mode, a target with enemy_num 0 or a boss stage shows nothing. The
                    // return skips the nn == 2 block at the end, so that block's reset is repeated
                    // here before leaving.
                    if (GameManager.gm.now_MonsterObjList[nn].enemy_num == 0 || GameManager.gm.now_MonsterObjMng.enemy_num == 20)
                    {
                        if (GameManager.gm.gType == GameType.Nomal)
                        {
                            if (nn == 2)
                            {
                                GameManager.gm.G_s = GRIGI_State.OFF;
                                if (GameManager.gm.now_MonsterObjMng.enemy_hp < 0)
                                    GameManager.gm.SetSkillTwooHpAtcion();
                            }
                            return;
                        }
                    }
                    // Target nn uses obj nn and nn+3; for example, nn 2 enables obj 2 and obj 5.
                    // The second object stays off in DayDungeon.
                    if (GameManager.gm.ETC_GAMEOBJECT[25].activeSelf)
                    {
                        SetTrue(nn);
                        if (GameManager.gm.gType != GameType.DayDungeon)
                            SetTrue(nn + 3);
                    }
                    atk_SprEffect[nn].enabled = true;
                    if (GameManager.gm.now_MonsterObjList.Count > 0 && !GameManager.gm.now_MonsterObjList[nn].enemy_ani.IsPlaying("bossattacks"))
                    {
                        GameManager.gm.now_MonsterObjList[nn].enemy_ani.Play("monsterattack1");
                        GameManager.gm.now_MonsterObjList[nn].enemy_ani["monsterattack1"].speed = 0.5f;
                    }
                    if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
                        SoundMgr.GetInstance.etc_effect[1].Play();
                }
            }
            // nn 2 is the last hit. G_s goes OFF, and SetSkillTwooHpAtcion runs once more if the
            // manager's enemy_hp fell below zero.
            if (nn == 2)
            {
                GameManager.gm.G_s = GRIGI_State.OFF;
                if (GameManager.gm.now_MonsterObjMng.enemy_hp < 0)
                    GameManager.gm.SetSkillTwooHpAtcion();
            }
        }
        else
        {
            // Flag path: effects show without the ETC_GAMEOBJECT[25] or game-type checks, and no
            // damage amount is read.
            SetTrue(nn);
            atk_SprEffect[nn].enabled = true;
            if (GameManager.gm.now_MonsterObjList.Count > 0 && !GameManager.gm.now_MonsterObjList[nn].enemy_ani.IsPlaying("bossattacks"))
            {
                GameManager.gm.now_MonsterObjList[nn].enemy_ani.Play("monsterattack1");
                GameManager.gm.now_MonsterObjList[nn].enemy_ani["monsterattack1"].speed = 0.5f;
            }
            // On the first hit, each of the first three monsters whose enemy_num is not 20 has its
            // remaining HP credited as a string and set to 0. The monster list must hold at least
            // three entries.
            if (nn == 0)
            {
                for(int i = 0; i < 3; i++)
                {
                    if(GameManager.gm.now_MonsterObjList[i].enemy_num != 20)
                    {
                        BigInteger temp_monHp = GameManager.gm.now_MonsterObjList[i].enemy_hp;
                        GameManager.gm.CalculationMoneySave(temp_monHp.ToString(), 1);
                        GameManager.gm.now_MonsterObjList[i].enemy_hp = 0;
                    }
                }
                GameManager.gm.SetMonsterHp(0, GameManager.gm.now_MonsterObjMng.defalt_hp);
            }
            else if (nn == 2)
                aFamilyDatabase.ability_idx_36 = false;
        }
    }

    /// <summary>
    /// Nine-hit variant. nn maps three at a time to monIdx 0, 1 and 2, so nn 5 hits monster 1 and
    /// uses obj 5 and 14. Hits 0 to 2 go through SetSkillTwooHpAtcion, and the others subtract
    /// list_skill2_coin[nn] from that monster.
    /// </summary>
    void SkillTwooFram2_2(int nn)
    {
        if (!aFamilyDatabase.ability_idx_36)
        {
            int monIdx = 0;
            switch (nn)
            {
                case 0: case 1: case 2: GameManager.gm.SetSkillTwooHpAtcion(); monIdx = 0; break;
                case 3: case 4: case 5: monIdx = 1;
                    GameManager.gm.now_MonsterObjList[monIdx].enemy_hp -= GameManager.list_skill2_coin[nn]; break;
                case 6: case 7: case 8: monIdx = 2;
                    GameManager.gm.now_MonsterObjList[monIdx].enemy_hp -= GameManager.list_skill2_coin[nn]; break;
            }
            if (GameManager.list_skill2_coin.Count > 0 && GameManager.list_skill2_coin[nn] > 0)
            {
                // On a Nomal boss stage only nn 0 to 2 show effects. Higher indices show nothing
                // but still reach the nn == 8 block, which the three-hit version does not do.
                if (GameManager.gm.now_MonsterObjMng.enemy_num == 20 && GameManager.gm.gType == GameType.Nomal)
                {
                    if (nn <= 2)
                    {
                        if (GameManager.gm.ETC_GAMEOBJECT[25].activeSelf)
                        {
                            SetTrue(nn);
                            if (GameManager.gm.gType != GameType.DayDungeon)
                                SetTrue(nn + 9);

                        }
                        atk_SprEffect[nn].enabled = true;
                        if (GameManager.gm.now_MonsterObjList.Count > 0 && !GameManager.gm.now_MonsterObjList[monIdx].enemy_ani.IsPlaying("bossattacks"))
                        {
                            GameManager.gm.now_MonsterObjList[monIdx].enemy_ani.Play("monsterattack1");
                            GameManager.gm.now_MonsterObjList[monIdx].enemy_ani["monsterattack1"].speed = 0.5f;
                        }
                        if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
                        {
                            // Plays the first skill2_atk source that is idle, so overlapping hits
                            // layer their sounds. If every source is busy, nothing plays.
                            for (int i = 0; i < SoundMgr.GetInstance.skill2_atk.Length; i++)
                            {
                                if (!SoundMgr.GetInstance.skill2_atk[i].isPlaying)
                                {
                                    SoundMgr.GetInstance.skill2_atk[i].Play();
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Same early exit as the three-hit version, tested on monIdx. nn 8 resets
                    // state before returning.
                    if (GameManager.gm.now_MonsterObjList[monIdx].enemy_num == 0 || GameManager.gm.now_MonsterObjMng.enemy_num == 20)
                    {
                        if (GameManager.gm.gType == GameType.Nomal)
                        {
                            if (nn == 8)
                            {
                                GameManager.gm.G_s = GRIGI_State.OFF;
                                if (GameManager.gm.now_MonsterObjMng.enemy_hp < 0)
                                    GameManager.gm.SetSkillTwooHpAtcion();
                            }
                            return;
                        }
                    }
                    if (GameManager.gm.ETC_GAMEOBJECT[25].activeSelf)
                    {
                        SetTrue(nn);
                        if (GameManager.gm.gType != GameType.DayDungeon)
                            SetTrue(nn + 9);
                    }
                    atk_SprEffect[nn].enabled = true;
                    if (GameManager.gm.now_MonsterObjList.Count > 0 && !GameManager.gm.now_MonsterObjList[monIdx].enemy_ani.IsPlaying("bossattacks"))
                    {
                        GameManager.gm.now_MonsterObjList[monIdx].enemy_ani.Play("monsterattack1");
                        GameManager.gm.now_MonsterObjList[monIdx].enemy_ani["monsterattack1"].speed = 0.5f;
                    }
                    if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
                    {
                        for (int i = 0; i < SoundMgr.GetInstance.skill2_atk.Length; i++)
                        {
                            if (!SoundMgr.GetInstance.skill2_atk[i].isPlaying)
                            {
                                SoundMgr.GetInstance.skill2_atk[i].Play();
                                break;
                            }
                        }
                    }
                }
            }
            // nn 8 is the final hit.
            if (nn == 8)
            {
                GameManager.gm.G_s = GRIGI_State.OFF;
                if (GameManager.gm.now_MonsterObjMng.enemy_hp < 0)
                    GameManager.gm.SetSkillTwooHpAtcion();
            }
        }
        else
        {
            // Flag path: both obj nn and obj nn+9 come on, with no game-type check.
            int monIdx = 0;
            switch (nn)
            {
                case 0: case 1: case 2: monIdx = 0; break;
                case 3: case 4: case 5: monIdx = 1; break;
                case 6: case 7: case 8: monIdx = 2; break;
            }
            SetTrue(nn);
            SetTrue(nn + 9);
            atk_SprEffect[nn].enabled = true;
            if (GameManager.gm.now_MonsterObjList.Count > 0 && !GameManager.gm.now_MonsterObjList[monIdx].enemy_ani.IsPlaying("bossattacks"))
            {
                GameManager.gm.now_MonsterObjList[monIdx].enemy_ani.Play("monsterattack1");
                GameManager.gm.now_MonsterObjList[monIdx].enemy_ani["monsterattack1"].speed = 0.5f;
            }
            // Same wipe as in SkillTwooFram, done on the first hit.
            if (nn == 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (GameManager.gm.now_MonsterObjList[i].enemy_num != 20)
                    {
                        BigInteger temp_monHp = GameManager.gm.now_MonsterObjList[i].enemy_hp;
                        GameManager.gm.CalculationMoneySave(temp_monHp.ToString(), 1);
                        GameManager.gm.now_MonsterObjList[i].enemy_hp = 0;
                    }
                }
                GameManager.gm.SetMonsterHp(0, GameManager.gm.now_MonsterObjMng.defalt_hp);
            }
            else if (nn == 8)
                aFamilyDatabase.ability_idx_36 = false;
        }
    }

    void SkillTowwEnable()
    {
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// Shows obj 0 and 1 and atk_SprEffect[0], then sets K_s OFF. It either applies normal damage
    /// or, under ability_idx_35, removes the current monster's HP outright, credits it and clears
    /// the flag.
    /// </summary>
    void SkillOneFram()
    {

        if (GameManager.gm.ETC_GAMEOBJECT[25].activeSelf)
        {
            SetTrue(0);
            if (GameManager.gm.gType != GameType.DayDungeon)
                SetTrue(1);
        }
			
        if (!atk_SprEffect[0].enabled)
            atk_SprEffect[0].enabled = true;

        
        GameManager.gm.K_s = KANGTA_State.OFF;
        if (!aFamilyDatabase.ability_idx_35)
            GameManager.gm.SetSkillOneHpAtcion();
        else
        {
			
            // HP is captured before zeroing, so the credited amount is what the monster had left.
            BigInteger temp_monHp = GameManager.gm.now_MonsterObjMng.enemy_hp;
            GameManager.gm.now_MonsterObjMng.enemy_hp = 0;
            GameManager.gm.SetMonsterHp(0, GameManager.gm.now_MonsterObjMng.defalt_hp);
            GameManager.gm.CalculationMoneySave(temp_monHp.ToString(), 1);
            aFamilyDatabase.ability_idx_35 = false;
            
        }
        // The flag branch leaves HP at exactly 0, so this second call fires only after the normal
        // branch drives HP below zero.
        if (GameManager.gm.now_MonsterObjMng.enemy_hp < 0)
            GameManager.gm.SetSkillOneHpAtcion();
        
    }

    /// <summary>
    /// First half of a two-part hit. Unlike SkillOneFram it plays the sound and leaves K_s alone.
    /// Under ability_idx_35 it halves HP instead of zeroing it and keeps the flag set for
    /// SkillOneFram2_2.
    /// </summary>
    void SkillOneFram2_1()
    {
        if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
            SoundMgr.GetInstance.etc_effect[1].Play();
        if (GameManager.gm.ETC_GAMEOBJECT[25].activeSelf)
        {
            SetTrue(0);
            if (GameManager.gm.gType != GameType.DayDungeon)
                SetTrue(1);
        }
        if (!atk_SprEffect[0].enabled)
            atk_SprEffect[0].enabled = true;
        if (!aFamilyDatabase.ability_idx_35)
            GameManager.gm.SetSkillOneHpAtcion();
        else
        {
            // BigInteger division truncates, so 1001 HP becomes 500. That 500 is both the new HP
            // and the amount credited.
            BigInteger temp_monHp = GameManager.gm.now_MonsterObjMng.enemy_hp / 2;
            GameManager.gm.now_MonsterObjMng.enemy_hp = temp_monHp;
            GameManager.gm.SetMonsterHp(temp_monHp, GameManager.gm.now_MonsterObjMng.defalt_hp);
            GameManager.gm.CalculationMoneySave(temp_monHp.ToString(), 1);
        }
    }

    /// <summary>
    /// Second half: uses obj 2 and 3 and atk_SprEffect[1], then sets K_s OFF. With the flag set, it
    /// removes whatever HP is left, such as the 500 above, and clears the flag.
    /// </summary>
    void SkillOneFram2_2()
    {
        if (GameDatabase.GetInstance().gInfoValue.Option_Sound == 0)
            SoundMgr.GetInstance.etc_effect[1].Play();
        if (GameManager.gm.ETC_GAMEOBJECT[25].activeSelf)
        {
            SetTrue(2);
            if (GameManager.gm.gType != GameType.DayDungeon)
                SetTrue(3);
        }
        if (!atk_SprEffect[1].enabled)
            atk_SprEffect[1].enabled = true;
        GameManager.gm.K_s = KANGTA_State.OFF;
        if (!aFamilyDatabase.ability_idx_35)
        {
            GameManager.gm.SetSkillOneHpAtcion();
            if (GameManager.gm.now_MonsterObjMng.enemy_hp < 0)
                GameManager.gm.SetSkillOneHpAtcion();
        }
        else
        {
            BigInteger temp_monHp = GameManager.gm.now_MonsterObjMng.enemy_hp;
            GameManager.gm.now_MonsterObjMng.enemy_hp = 0;
            GameManager.gm.SetMonsterHp(0, GameManager.gm.now_MonsterObjMng.defalt_hp);
            GameManager.gm.CalculationMoneySave(temp_monHp.ToString(), 1);
            aFamilyDatabase.ability_idx_35 = false;
        }
    }

    /// <summary>
    /// Also switches obj 0 off, so it starts inactive the next time SkillOneFram runs.
    /// </summary>
    void SkillOneEnable()
    {
        NGUITools.SetActive(gameObject, false);
        NGUITools.SetActive(obj[0], false);
    }
}
