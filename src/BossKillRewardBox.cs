/*
 * Reward popup for a boss kill or a sword level-up, chosen by type; an empty type closes it at
 * once. The labels are filled 0.1 s after enable, and the two BossKillRewardButton components
 * become clickable 0.5 s after that. The popup may offer a video-ad box with a multiplier tag. A
 * coroutine counts down from 3 once per second and grants the default reward at 0. OnDisable
 * resets the count and disables the buttons.
 */
using UnityEngine;
using System.Collections;
using ScottGarland;

public class BossKillRewardBox : MonoBehaviour
{
    [SerializeField]
    Transform Reward_boxParent;

    [SerializeField]
    BossKillRewardButton Reward_Defalt;

    [SerializeField]
    BossKillRewardButton Reward_Video;

    [SerializeField]
    UISprite spr_vReward_Box;

    [SerializeField]
    UILabel gold_defalt;

    [SerializeField]
    UILabel potion_defalt;

    [SerializeField]
    UILabel ston_defalt;

    [SerializeField]
    UILabel label_timecnt;

    [SerializeField]
    UILabel label_videoBoxName;

    [SerializeField]
    UILabel bottomText;

    [SerializeField]
    UILabel left_boxText;

    [SerializeField]
    UISprite spr_box_r;

    [SerializeField]
    UISprite spr_box_l;

    int timeC = 3;

    public string type = string.Empty;

    void ButtonEnableTrue()
    {
        Reward_Defalt.enabled = true;
        Reward_Video.enabled = true;
    }

    void OnDisable()
    {
        Reward_Defalt.enabled = false;
        Reward_Video.enabled = false;
        timeC = 3;
        label_timecnt.text = "3";
    }

    void OnEnable()
    {
        if (type == string.Empty)
        {
            GameManager.gm.POPUP_CLOSE(gameObject);
            return;
        }
        Invoke("RewardPopUp", 0.1f);

        // Runs alongside the delayed setup. RewardPopUp resets timeC to 3 at 0.1 s, before the
        // first tick at 1 s.
        StartCoroutine(TimeCount());
    }

    void RewardPopUp()
    {
        //최초 팝업에서 버튼을 활성화시킴

        Reward_Defalt.enabled = false;
        Reward_Video.enabled = false;

        // BossKillRewardButton ignores clicks while disabled, so this delay blocks early taps.
        Invoke("ButtonEnableTrue", 0.5f);

        // nowLv indexes the sword level-up tables and sets the gold reward for both types.
        int nowLv = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
        timeC = 3;   //카운트다운
        //기본보스상자
        float vboxP = 10f;
        int pcnt = 1;
        int stcnt = 1;
        int box_num = 0;
        if (type == "boss")
        {
            int ptxtfile_lenth = GameDatabase.GetInstance().gInfoValue.GetTextFieldValueLenth("boss_kill_reward_potion");
            // Row is five per MapRotateCount, clamped to the last row. With 12 rows and a count of
            // 3, 15 becomes 11.
            box_num = GameDatabase.GetInstance().gInfoValue.MapRotateCount() * 5;
            if (box_num >= ptxtfile_lenth)
            {
                box_num = ptxtfile_lenth - 1;
            }
            pcnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("boss_kill_reward_potion")[box_num]);
            stcnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("boss_kill_reward_ston")[box_num]);
            vboxP = GameDatabase.GetInstance().gInfoValue.b_vbox;

            bottomText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[398];
            left_boxText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[397];
            spr_box_l.spriteName = "boss_kill_bos_0";
            spr_box_r.spriteName = "boss_kill_treasure_box";
        }
        else if (type == "swordLvUp")
        {
            // With LvJump10BoolReward set, the previous level's row is used, and the gold below
            // also uses that level.
            if (GameManager.gm.LvJump10BoolReward)
                nowLv--;
            pcnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sUp_rwdValp")[nowLv]);
            stcnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sUp_rwdVals")[nowLv]);
            vboxP = GameDatabase.GetInstance().gInfoValue.s_vbox;

            bottomText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[399];
            left_boxText.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[400];
            spr_box_l.spriteName = "sword_up_box0";
            spr_box_r.spriteName = "sword_up_box_m";
        }
        spr_box_l.MakePixelPerfect();
        spr_box_r.MakePixelPerfect();
        BigInteger getGold = GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(nowLv);
        gold_defalt.text = GameManager.ConvertMoneyToString(getGold.ToString());
        GameManager.StringBuilderRemove();
        potion_defalt.text = GameManager.sb.Append("x").Append(pcnt).ToString();
        GameManager.StringBuilderRemove();
        ston_defalt.text = GameManager.sb.Append("x").Append(stcnt).ToString();

        // First roll 0 to 99 against vboxP: 10 by default, b_vbox or s_vbox by type. Winning with
        // an ad available rolls again: 0–2 gives X5, 3–9 gives X4, 10–44 gives X3, and 45–99 gives
        // X2. Losing sets 0; with no ad available it stays 1.
        int boxProbability = 1;
        int still2 = Random.Range(0, 100);
        if (still2 < vboxP)
        {
            if (Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck())
            {
                int vboxP2 = Random.Range(0, 100);
                if (vboxP2 < 3)
                {
                    boxProbability = 4;
                }
                else if (vboxP2 >= 3 && vboxP2 < 10)
                {
                    boxProbability = 3;
                }
                else if (vboxP2 >= 10 && vboxP2 < 45)
                {
                    boxProbability = 2;
                }
                else if (vboxP2 >= 45)
                {
                    boxProbability = 1;
                }
            }
        }
        else
        {
            boxProbability = 0;
        }
        // With no box, the default button's parent moves to x 60.
        if (boxProbability == 0)//박스없음
        {
            Reward_Video.bk_tag = BK_Tag.None;
            Reward_boxParent.localPosition = new Vector3(60, 0, 0);
            NGUITools.SetActive(Reward_Video.gameObject, false);
        }
        else
        {
            // The ad is checked again, and if it is unavailable the box is hidden and the return
            // skips the tag switch.
            if (!Singleton<GPGSMng>.GetInstance.uADMng.VideoAdsCheck())
            {
                Reward_Video.bk_tag = BK_Tag.None;
                Reward_boxParent.localPosition = new Vector3(60, 0, 0);
                NGUITools.SetActive(Reward_Video.gameObject, false);
                return;
            }
            else
            {
                string videoBoxName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[396];
                Reward_boxParent.localPosition = new Vector3(0, 0, 0);
                NGUITools.SetActive(Reward_Video.gameObject, true);
                switch (boxProbability)
                {
                    case 1:
                        label_videoBoxName.text = videoBoxName;
                        Reward_Video.bk_tag = BK_Tag.X2;
                        break;
                    case 2:
                        label_videoBoxName.text = videoBoxName;
                        Reward_Video.bk_tag = BK_Tag.X3;
                        break;
                    case 3:
                        label_videoBoxName.text = videoBoxName;
                        Reward_Video.bk_tag = BK_Tag.X4;
                        break;
                    case 4:
                        label_videoBoxName.text = videoBoxName;
                        Reward_Video.bk_tag = BK_Tag.X5;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Each tick starts a fresh coroutine instead of looping, so 3 to 0 takes three seconds.
    /// Deactivating the object stops the chain.
    /// </summary>
    IEnumerator TimeCount()
    {
        yield return new WaitForSeconds(1f);
        timeC = timeC - 1;
        label_timecnt.text = timeC.ToString();
        if (timeC <= 0)
        {
            // Timeout grants the same reward as the default button.
            GameManager.gm.BossKillReward(1, true);
            GameManager.gm.POPUP_CLOSE(gameObject);
        }
        else
        {
            StartCoroutine(TimeCount());
        }
    }
}
