/*
 * Binds one scroll-list row to a quest index. It reads the quest's stored level and progress
 * count, looks up the title, goal and reward in text tables, and sets the progress bar, reward
 * icon and claim button to match. SetData stores the index in IDXd so OnEnable and RefreshSetData
 * can redraw the same quest later. A quest at or above its maximum level shows a finished "MAX"
 * state, and its button tag is None.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestInfo : cUIScrollListBase
{
    /// <summary>
    /// Quest index currently shown; SetData sets it, and OnEnable and RefreshSetData reuse it.
    /// </summary>
    public int IDXd;
    [SerializeField]
    private int questLevel;
    private bool maxCheck;

    public UILabel q_maintitle_name;
    public UILabel q_reward_text;
    public UILabel q_reward_btnCnt;
    public UILabel q_reward_txt;

    public UISprite q_btn_bg; //퀘스트 완료 (보상받기 가능 할시)
    public UISprite q_icon;
    public UISprite q_reward_spr;
    public UILabel q_reward_count;

    public UISprite[] q_all_completed;
    public UISprite q_bg1;

    public ButtonMng b_mng;

    public UIProgressBar uiPBar;

    private void OnEnable()
    {
        SetData(IDXd);
    }

    public void RefreshSetData()
    {
        SetData(IDXd);
    }

    /// <summary>
    /// 업적들 정보들을 넣는 function
    /// </summary>
    public void SetData(int idx)
    {
        IDXd = idx;
        GameManager.sb.Remove(0, GameManager.sb.Length);
        q_icon.spriteName = GameManager.sb.Append("Quest_").Append(idx).ToString();
        // Level and count are strings stored under "userData10" and "userData11", keyed by quest
        // index. Parsing throws if either is not numeric.
        questLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData10", idx)); //퀘스트 레벨
        long taskCount = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData11", idx));//퀘스트 진행 횟수

        //업적
        string askKind = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[304];
        GameManager.sb.Remove(0, GameManager.sb.Length);
        string name = GameManager.sb.Append(askKind).Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("qu_na")[idx]).ToString();
        q_maintitle_name.text = name;
        int maxLevel = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("quest_MaxLv")[idx]);

        // A finished quest shows full completion markers and a full bar, clears the reward icon,
        // count and caption, and sets the button tag to None.
        if (questLevel >= maxLevel)
        {
            maxCheck = true;
            q_all_completed[0].alpha = 1f;
            q_all_completed[1].alpha = 1f;
            b_mng.bt = ButtonTag.None;
            uiPBar.value = 1f;
            q_reward_text.text = "MAX";
            q_bg1.spriteName = "POP-up-copy_45";
            q_reward_spr.spriteName = "No";
            q_reward_count.text = string.Empty;
            q_reward_txt.text = string.Empty;
            q_btn_bg.spriteName = "No";
        }
        else
        {
            //기본 목표 수치
            GameManager.sb.Remove(0, GameManager.sb.Length);
            string sb_idx_front = GameManager.sb.Append("qu_na").Append(idx).ToString();
            // The goal table name is built per quest, so quest 5 reads "qu_na5", and the current
            // level picks that level's goal from it.
            long goalValue = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb_idx_front.ToString())[questLevel]);

            //보상 종류
            GameManager.StringBuilderRemove();
            string sb_idx_back = GameManager.sb.Append("qu_complete_reward").Append(idx).ToString();
            int rewardValue = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(sb_idx_back)[questLevel]);

            // The reward icon alternates with the level: even levels use one sprite and odd levels
            // another. Quest 20 always uses its own sprite.
            int rewardTemp = questLevel % 2;

            if (idx == 20) //출석
            {
                q_reward_spr.spriteName = "r_day_quest_d";
            }
            else if (rewardTemp == 0)
            {
                q_reward_spr.spriteName = "r_day_quest_p";
            }
            else
            {
                q_reward_spr.spriteName = "r_day_quest_s";
            }

            GameManager.StringBuilderRemove();
            q_reward_count.text = GameManager.sb.Append("x").Append(rewardValue).ToString();
            q_reward_spr.MakePixelPerfect();

            //기본 목표 수치 확인
            GameManager.sb.Remove(0, GameManager.sb.Length);
            q_reward_text.text = GameManager.sb.Append(taskCount).Append(" / ").Append(goalValue).ToString();//기본 목표 수치 확인

            // Both values are scaled by 0.1 before dividing, which cancels out, so the bar shows
            // taskCount / goalValue; 30 of 120 gives 0.25. A count past the goal gives a ratio
            // above 1.
            double taskC = taskCount * 0.1f;
            double goalV = goalValue * 0.1f;
            uiPBar.value = (float)(taskC / goalV);

            maxCheck = false;
            q_all_completed[0].alpha = 0f;
            q_all_completed[1].alpha = 0f;

            //달성 시 보상 획득
            string reward_get = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[293];
            // Reaching the goal sets the button to Quest_Complete and puts the quest index in
            // etcNumber, so the button's handler gets this quest. Otherwise the tag is None and
            // the same caption is shown in gray.
            if (taskCount >= goalValue)
            {
                q_btn_bg.spriteName = "main3_07"; //edit
                q_bg1.spriteName = "POP-up-copy_45";

                b_mng.etcNumber = idx;
                b_mng.bt = ButtonTag.Quest_Complete;

                q_reward_txt.color = Color.white;
                q_reward_txt.text = reward_get;

            }
            else
            {
                q_btn_bg.spriteName = "main-copy_61"; //edit
                q_bg1.spriteName = "POP-up-copy_42";

                b_mng.bt = ButtonTag.None;

                q_reward_txt.color = Color.gray;
                q_reward_txt.text = reward_get;
            }
        }
    }
}
