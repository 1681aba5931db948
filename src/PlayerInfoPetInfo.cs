/*
 * Fills five pet stat labels each time the panel is enabled. Captions come from the "etc_string"
 * text table and values from the shared game database. Every label is built with the shared
 * GameManager.sb builder, which is emptied before each use because it still holds the previous
 * label's text.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfoPetInfo : MonoBehaviour
{
    /// <summary>
    /// Indices 0 to 4 are written in order below, so an array shorter than five throws
    /// IndexOutOfRangeException on enable.
    /// </summary>
    [SerializeField]
    private UILabel[] label_info;

    private void OnEnable()
    {
        /*펫 DPS 증가 정보
        펫 공격력 증가 정보
        펫 보물상자 증가 정보
        펫 마나 정보
        */
        string text_name_1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[425];
        string text_name_2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[426];
        string text_name_3 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[427];
        string text_name_4 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[428];

        string text_name_5 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[429];


        // Both damage values are read once here and shown through GameManager.ConvertMoneyToString
        // in labels 2 and 3.
        long spdDefalt = GameDatabase.GetInstance().pDataReturn.mPetDefaltDmg;
        long spdTroph = GameDatabase.GetInstance().pDataReturn.mPetBossDmg;

        GameManager.sb.Remove(0, GameManager.sb.Length);
        // Label 0 is the caption followed by count and level with " / " between them; a count of 3
        // and a level of 12 give caption + "3 / 12".
        label_info[0].text = GameManager.sb
            .Append(text_name_1)
            .Append(GameDatabase.GetInstance().pDataReturn.mDefaltCnt)
            .Append(" / ")
            .Append(GameDatabase.GetInstance().pDataReturn.mPetDefaltLevel)
            .ToString();

        GameManager.sb.Remove(0, GameManager.sb.Length);
        label_info[1].text = GameManager.sb
            .Append(text_name_2)
            .Append(GameDatabase.GetInstance().pDataReturn.mPetBossCnt)
            .Append(" / ")
            .Append(GameDatabase.GetInstance().pDataReturn.mPetBossLevel)
            .ToString();

        GameManager.sb.Remove(0, GameManager.sb.Length);
        label_info[2].text = GameManager.sb
           .Append(text_name_3)
           .Append(GameManager.ConvertMoneyToString(spdDefalt.ToString()))
           .ToString();

        GameManager.sb.Remove(0, GameManager.sb.Length);
        label_info[3].text = GameManager.sb
            .Append(text_name_4)
            .Append(GameManager.ConvertMoneyToString(spdTroph.ToString()))
            .ToString();

        //펫 마나회수, 부활의 깃털 합산 표시
        //레릭 유물 0번 맞다.
        float soko = 1f;
        // When relic 0 is owned, its rebrithValue[0] bonus is added to the base pocketAttackSpd,
        // so 1.5 plus 0.25 shows "1.75h/s". Otherwise only the base value is shown.
        if (GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(0))
        {
            soko = GameDatabase.GetInstance().pDataReturn.pocketAttackSpd + GameDatabase.GetInstance().rDataReturn.rebrithValue[0];
        }
        else
        {
            soko = GameDatabase.GetInstance().pDataReturn.pocketAttackSpd;
        }



        GameManager.sb.Remove(0, GameManager.sb.Length);
        // "N2" always shows two decimals, using the current culture's separators.
        label_info[4].text = GameManager.sb
            .Append(text_name_5)
            .Append(soko.ToString("N2"))
            .Append("h/s")
            .ToString();
    }
}
