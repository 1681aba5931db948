/*
 * Shows one relic's level, name and description, plus a fixed "+50%" reward line, each time it is
 * enabled. Everything is dimmed when the relic's stored level is zero. The serialized number is
 * one-based: the sprite and the "userData3" level entry use number - 1, while the "rebirth_name"
 * and "relics_info" tables are indexed by number itself. Only the instance whose number is 1 also
 * totals a bonus across all relics into the title label.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfoRebirth : MonoBehaviour
{
    /// <summary>
    /// One-based relic number; the stored level and the icon use it minus one.
    /// </summary>
    [SerializeField]
    private int number;
    [SerializeField]
    private UILabel[] label_info;
    [SerializeField]
    private UISprite sprite_rebirth;

    [SerializeField]
    private UILabel label_title_pwer;
    [SerializeField]
    private Color color_orange;

    private void OnEnable()
    {
        //유물 숫자의 실제 표시 번호에는 +1

        int trueNumber = number - 1;
        GameManager.sb.Remove(0, GameManager.sb.Length);
        sprite_rebirth.spriteName = GameManager.sb.Append("top_buff_").Append(trueNumber).ToString();
        sprite_rebirth.MakePixelPerfect();
        // The level is stored as a string, so int.Parse throws FormatException if the entry is not
        // an integer.
        int levelCheck = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData3", number - 1));
 
        GameManager.sb.Remove(0, GameManager.sb.Length);
        label_info[0].text = GameManager.sb
            .Append("LV")
            .Append(levelCheck)
            .Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_name")[number])
            .ToString();
        label_info[2].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("relics_info")[number].Replace("\\n", "\n");

        string rebirthReward = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[423];
        GameManager.StringBuilderRemove();
        label_info[1].text = GameManager.sb
            .Append(rebirthReward)
            .Append("+50%")
            .ToString();


        // Level 0 means the relic is not owned: its labels turn gray and its icon black. Any other
        // level uses white, with color_orange on the reward line.
        if (levelCheck == 0)
        {
            label_info[0].color = Color.gray;
            label_info[1].color = Color.gray;
            label_info[2].color = Color.gray;
            sprite_rebirth.color = Color.black;
        }
        else
        {
            label_info[0].color = Color.white;
            label_info[1].color = color_orange;
            label_info[2].color = Color.white;
            sprite_rebirth.color = Color.white;
        }

        if (number == 1)
        {
            // Adds 50 for each relic whose stored level is not the string "0", so three owned
            // relics give 150. If relic 10 is owned, its rebrithValue[10] is scaled by 100 and
            // added: 0.3 adds 30, for a total of 180. The int cast drops any fractional part.
            int nonRelics = 0;
            int dic_count = GameDatabase.GetInstance().UserDicCount("userData3");
            for (int i = 0; i < dic_count; i++)
            {
                if (GameDatabase.GetInstance().DictionaryGetData("userData3", i) != "0")
                {
                    nonRelics += 50;
                }
            }

            if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(10))
            {
                nonRelics = (int)(nonRelics + GameDatabase.GetInstance().rDataReturn.rebrithValue[10] * 100f);
            }

            string reward = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[374];
            GameManager.sb.Remove(0, GameManager.sb.Length);
            label_title_pwer.text = GameManager.sb
                .Append(rebirthReward)
                .Append(nonRelics)
                .Append(reward)
                .ToString();
        }

    }
}
