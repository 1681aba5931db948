/*
 * Renders one relic row in a scrolling list: the icon, the name with its level, a description with
 * the current bonus, and the state of the upgrade and sell buttons. SetData reads the relic's
 * level, the gold and stone balances and the costs from the game database. It then picks whether
 * the next upgrade is priced from the diamond table or the stone table, and configures the two
 * RebirthInfoButton components: rIb for upgrading and rIb_Sell for selling. UpButton, SellBtn and
 * ReliceMaxLevel set those button states. RefreshData redraws whatever index was last set.
 */
using System.Collections.Generic;
using UnityEngine;
#region RebirthInit
public class RebirthInfo : cUIScrollListBase
{
    [SerializeField]
    private UISprite sprite_icon;
    [SerializeField]
    private UISprite sprite_bg;
    [SerializeField]
    private UILabel[] label_rebirth;

    /// <summary>
    /// Upgrade button. SetData gives it this row as rInfo and then sets its tag, and the last tag
    /// written in SetData wins.
    /// </summary>
    public RebirthInfoButton rIb;

    [SerializeField]
    private RebirthInfoButton rIb_Sell;
    /// <summary>
    /// Relic index last passed to SetData; RefreshData redraws it and SellBtn hands it to the sell
    /// button.
    /// </summary>
    public int iiddxx;
    [SerializeField]
    private int nnoowwLLvv;
    /// <summary>
    /// Slot 0 is the enabled upgrade outline and slot 1 the enabled sell outline. Slots 2 and 3
    /// color label 3 for owned and unowned relics.
    /// </summary>
    [SerializeField]
    private Color[] color_upcnt;
    [SerializeField]
    private UISprite[] sprite_maxbg;
    [SerializeField]
    private UISprite[] sprite_maxFeather;
    /// <summary>
    /// Index 0 holds the cost figure and index 1 the caption.
    /// </summary>
    [SerializeField]
    private UILabel[] upgrade_price; //강화 비용 값, 강화 문구
    [SerializeField]
    private UISprite[] spruite_lvUp; //강화 버튼
    [SerializeField]
    private UILabel[] sell_price; //값, 합성비용
    [SerializeField]
    private UISprite[] sell_spr;
    /*
     * 
     * 유물에 대한 변수들
     * 
     * */
    [SerializeField]
    private TweenScale ts_Evolution;
    [SerializeField]
    private UISprite us_Evolution;
    [SerializeField]
    private int mmaaxxLLvv = 10; //맥스 레벨

    [SerializeField]
    private UISprite upBtnSpr;

    public void RefreshData()
    {
        SetData(iiddxx);
    }

    /// <summary>
    /// Puts the upgrade button into its max state: tag MaxLevel, cost text cleared and both max
    /// markers shown. The caption is "C-MAX" when BoolEvolution is true for this relic. Otherwise
    /// it is an etc_string text, shown with the stone button sprite.
    /// </summary>
    private void ReliceMaxLevel()
    {
        rIb.rebirthB = RebirthButtonTag.MaxLevel;

        bool ev = Relice.getInstance().BoolEvolution(iiddxx);
        if (ev == true)
        {
            upgrade_price[1].text = "C-MAX";
        }
        else
        {
            upBtnSpr.spriteName = "rebirthbuttonspr";
            upBtnSpr.MakePixelPerfect();
            upgrade_price[1].text = GameDatabase.EtcStringLoad("etc_string", 513);
        }

        upgrade_price[0].text = string.Empty;
        sprite_maxFeather[0].alpha = 1f;
        sprite_maxFeather[1].alpha = 1f;
    }
    /// <summary>
    /// 값에 들어오는 idx번호는 34 미만.
    /// </summary>
    /// <param name="idx"></param>
    public void SetData(int idx)
    {
        iiddxx = idx;
        //버튼 때문에
        rIb.rInfo = this;

        GameManager.sb.Remove(0, GameManager.sb.Length);
        sprite_icon.spriteName = GameManager.sb.Append("top_buff_").Append(idx).ToString();
        sprite_icon.MakePixelPerfect();
        // The name and description tables are indexed with idx + 1, while the icon, the level
        // entry and rebrithValue use idx itself.
        string rebirthName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_name")[idx + 1];
        int rebirthLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData
            ("userData3", idx));//userData3 유물 레벨

        // Gold is "userData0" entry 1 and the stone balance is entry 4. Both are parsed from
        // stored strings and throw if they are not numeric.
        long goldMoney = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 1));
        bool boolCheck = false;
        //스톤 소지량 확인. 팔기
        int sell_store_ston = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
        //. 강화에 필요한 강화석량.
        long practiceCheck = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_up_point")[rebirthLevel]);

        //유물에 들어감. 합성용 강화석
        int sell_stones49 = GameDatabase.GetInstance().rDataReturn.mRelicsProssAllCount;
        //진화가능 확인
        bool boolEvolutionCheck = Relice.getInstance().BoolEvolution(idx);

        //rankLock 진화 ON/OFF
        int rankLock = 10;//level

        //진화가능여부 발광효과
        if (rebirthLevel >= (rankLock + 1))
        {
            // At level 11 or more, the glow tween and sprite are switched on only when
            // BoolEvolution is true; if it is false they keep their earlier state. At level 10 or
            // below they are always switched off.
            if (boolEvolutionCheck)
            {
                if (ts_Evolution.enabled == false)
                    ts_Evolution.enabled = true;

                us_Evolution.alpha = 1f;
                //on
                us_Evolution.spriteName = Relice.getInstance().EvolutionEffectBgName(rebirthLevel);
            }
        }
        else
        {
            if (ts_Evolution.enabled == true)
                ts_Evolution.enabled = false;

            us_Evolution.alpha = 0;
            //off
        }

        //유물의 업그레이드 값 호출
        bool reTypeCheck = false;

        // True reads the cost from "val_relice_upDia" and shows the diamond sprite. False reads
        // "rebirth_up_point" and shows the stone sprite.
        if (Relice.getInstance().ReliceLevelUpType(rebirthLevel) == true)//다이아 버튼
        {
            reTypeCheck = true;
            practiceCheck = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("val_relice_upDia")[rebirthLevel]);

            //다이아 스프라이트로 변경
            upBtnSpr.spriteName = "diamond";
            upBtnSpr.MakePixelPerfect();
        }
        else//강화석 버튼
        {
            reTypeCheck = false;
            practiceCheck = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_up_point")[rebirthLevel]);

            //강화석 스프라이트로 변경
            upBtnSpr.spriteName = "rebirthbuttonspr";
            upBtnSpr.MakePixelPerfect();
        }

        // Owned relics get a name with level, a sell price and live buttons. Unowned ones get only
        // the name, with buttons and prices blanked and the sell tag set to None.
        bool boburecheck = GameDatabase.GetInstance().rDataReturn.GetRelicsBoolCheck(idx);
        if (boburecheck)
        {
            boolCheck = true;

            GameManager.sb.Remove(0, GameManager.sb.Length);
            label_rebirth[0].text = GameManager.sb.Append("Lv").Append(rebirthLevel).Append(", ").Append(rebirthName).ToString();

            // An owned relic is read here at level - 1, so its level is expected to be at least 1.
            int ston_idx = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_sell_ston")[rebirthLevel - 1]);
            int buy1_add_relice = int.Parse(GameDatabase.GetInstance().
                gInfoValue.GetTxtFileData("rebirth_cnt_sell_ston")[sell_stones49]);//판매가격에 강화석 추가

            GameManager.sb.Remove(0, GameManager.sb.Length);
            // A base of 20 stones plus 5 extra shows "x25". SellBtn compares the same sum with the
            // stone balance.
            sell_price[0].text = GameManager.sb.Append("x").Append((ston_idx + buy1_add_relice).ToString()).ToString();

            SellBtn(sell_store_ston, (ston_idx + buy1_add_relice), rebirthLevel, iiddxx);

            spruite_lvUp[1].alpha = 1f;
            // Stone-priced upgrades are checked against goldMoney and diamond-priced ones against
            // DiamondAll. A cost equal to the balance counts as affordable.
            if (reTypeCheck == false)
            {
                if (goldMoney >= practiceCheck)
                {
                    if (goldMoney >= practiceCheck)
                    {
                        goldMoney = practiceCheck;
                    }
                    //부활의 깃털 구매.
                    UpButton(true);
                }
                else
                    UpButton(false);
            }
            else
            {
                int TotalDia = GameDatabase.GetInstance().gInfoValue.DiamondAll();
                if (practiceCheck <= TotalDia)
                {
                    //부활의 깃털 구매.
                    UpButton(true);
                }
                else
                    UpButton(false);
            }

            // The background dims only when goldMoney is below the cost and the stone balance is
            // below the sell price. This check uses goldMoney even when the cost comes from the
            // diamond table.
            if (goldMoney < practiceCheck && sell_store_ston < ston_idx + buy1_add_relice)
            {
                sprite_bg.spriteName = "POP-up-copy_42";
            }
            else
            {
                sprite_bg.spriteName = "POP-up-copy_45";
            }

            // Levels under 10 show the normal caption and the stone sprite, replacing any diamond
            // sprite chosen above. Levels 11 and up show a level-up caption until RelicsMaxLevel,
            // then the max state. Level 10 offers EvolutionLevelUpNoti when BoolEvolution is true
            // and the max state otherwise. These tags overwrite the tag UpButton set just above.
            if (rebirthLevel < rankLock)
            {
                //강화버튼
                upBtnSpr.spriteName = "rebirthbuttonspr";
                upBtnSpr.MakePixelPerfect();
                upgrade_price[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[323];
                upgrade_price[0].text = practiceCheck.ToString();
                sprite_maxbg[0].spriteName = "POP-up-copy_34";
                sprite_maxbg[1].spriteName = "POP-up-copy_34";
                sprite_maxFeather[0].alpha = 0f;
                sprite_maxFeather[1].alpha = 0f;
            }
            else if (rebirthLevel >= rankLock + 1)
            {
                if (rebirthLevel < GameDatabase.GetInstance().gInfoValue.RelicsMaxLevel)
                {
                    upgrade_price[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[322];
                    upgrade_price[0].text = practiceCheck.ToString();
                    rIb.rebirthB = RebirthButtonTag.EvolutionLevelUpNoti;
                    sprite_maxFeather[0].alpha = 0f;
                    sprite_maxFeather[1].alpha = 0f;
                }
                else
                {
                    ReliceMaxLevel();
                }
            }
            else if (boolEvolutionCheck)
            {
                rIb.rebirthB = RebirthButtonTag.EvolutionLevelUpNoti;
                upgrade_price[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[324];
                upgrade_price[0].text = practiceCheck.ToString();
                sprite_maxFeather[0].alpha = 0f;
                sprite_maxFeather[1].alpha = 0f;
            }
            else
            {
                ReliceMaxLevel();
            }
        }
        else
        {
            rIb_Sell.rebirthB = RebirthButtonTag.None;
            //획득전의 유물의 이름 출력.
            label_rebirth[0].text = rebirthName;
            sprite_maxbg[0].spriteName = "POP-up-copy_34";
            sprite_maxbg[1].spriteName = "POP-up-copy_34";
            sprite_bg.spriteName = "POP-up-copy_42";
            sprite_maxFeather[0].alpha = 0f;
            sprite_maxFeather[1].alpha = 0f;
            spruite_lvUp[0].spriteName = "No";
            spruite_lvUp[1].alpha = 0f;
            sell_spr[0].spriteName = "No";
            sell_spr[1].alpha = 0f;
            upgrade_price[0].text = string.Empty;
            upgrade_price[1].text = string.Empty;
            sell_price[0].text = string.Empty;
            sell_price[1].text = string.Empty;
        }

        // Any nonzero level passes level, index and the chosen cost to the upgrade button; level 0
        // skips this call.
        if (rebirthLevel != 0)
        {
            rIb.RebirthState(rebirthLevel, idx, practiceCheck);
        }

        // Bonus for this relic; each case below formats it differently.
        float rebithValue = GameDatabase.GetInstance().rDataReturn.rebrithValue[idx + 0];
        //수치. 유물 설명 idx 0부터 시작.
        //이 부분에서 유물의 설명들을 출력하게 됩니다. 각 유물의 성질에 따라 % 로 출력 또는 +2 혹은 같은 출력 문구
        if (boolCheck)
        {
            sprite_icon.color = Color.white;
            label_rebirth[3].color = color_upcnt[2];
            string readPer = string.Empty;
            string nowString = string.Empty;
            string backString = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("rebirth_info")[idx + 1]
                .Replace("\\n", "\n");
            GameManager.StringBuilderRemove();

            switch (idx)
            {
                // The value is scaled by 100 and truncated, and the relic level is scaled by 10. A
                // value of 0.25 at level 3 gives " +25%", then the caption, then "30%".
                case 0://Lv .. +5.%[십퍼센트 당 레벨 +1]
                    int field_value = (int)(GameDatabase.GetInstance().rDataReturn.rebrithValue[0] * 100f);
                    int field_value2 = GameDatabase.GetInstance().rDataReturn.mRelicsLevel[0] * 10;
                    string nowString2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[328].Replace("\\n", "\n");

                    label_rebirth[1].text = GameManager.sb.
                        Append(backString).Append(" +").
                        Append(field_value).Append("%").
                        Append(nowString2).Append(field_value2).Append("%").ToString();//Lv .. +5.%[십퍼센트 당 레벨 +1]
                    break;

                // Appends the raw value followed by an etc_string suffix instead of a percent
                // sign.
                case 2://레벨 +2
                    nowString = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[325].Replace("\\n", "\n");
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    readPer = GameManager.sb.Append(backString).Append(" +").Append(rebithValue).Append(nowString).ToString();
                    label_rebirth[1].text = readPer;
                    break;

                // Rounds value × 100 to the nearest integer, so 0.126 shows " +13%".
                case 3:
                    GameManager.StringBuilderRemove();
                    int field_value3 = Mathf.RoundToInt(GameDatabase.GetInstance().rDataReturn.rebrithValue[3] * 100f);
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    readPer = GameManager.sb.Append(backString).Append(" +").Append(field_value3.ToString()).Append("%").ToString();
                    label_rebirth[1].text = readPer;
                    break;

                // Shows value × 10 − 10 with two decimals, so 1.5 gives " +5.00%" and 1.0 gives "
                // +0.00%".
                case 7://10%
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    float field_value7 = rebithValue * 10f - 10f;
                    string converting = field_value7.ToString("N2");

                    nowString = GameManager.sb.Append(" +").Append(converting).Append("%").ToString();//10%
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    readPer = GameManager.sb.Append(backString).Append(nowString).ToString();
                    label_rebirth[1].text = readPer;
                    break;

                // The raw value is shown as a percent without scaling, so 3 gives " +3%".
                case 16://1%

                case 17://1%

                case 18://1%

                case 19://1%

                case 32://1%

                case 33://1%
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    nowString = GameManager.sb.Append(" +").Append(rebithValue).Append("%").ToString();
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    readPer = GameManager.sb.Append(backString).Append(nowString).ToString();
                    label_rebirth[1].text = readPer;
                    break;

                // Scaled by 100 with a space but no plus sign, so a negative value keeps its own
                // sign: −0.105 shows " -10.50%".
                case 20://("rebirth_info")[20] =,.-10.50%

                case 21://("rebirth_info")[21] =,.-10.50%

                case 22://("rebirth_info")[22] =,.-10.50%
                    GameManager.sb.Remove(0, GameManager.sb.Length);

                    nowString = GameManager.sb.Append((rebithValue * 100f).ToString("N2")).Append("%").ToString();// -10.50%

                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    readPer = GameManager.sb.Append(backString).Append(" ").Append(nowString).ToString();
                    label_rebirth[1].text = readPer;
                    break;

                // Scaled by 100 with a plus sign, so 0.5 shows " +50.00%".
                case 29://("rebirth_info")[29] = , 10%증가

                case 30://("rebirth_info")[30] = , 10%증가

                case 31://("rebirth_info")[31] = , 10%증가
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    nowString = GameManager.sb.Append((rebithValue * 100f).ToString("N2")).Append("%").ToString();//50%

                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    readPer = GameManager.sb.Append(backString).Append(" +").Append(nowString).ToString();
                    label_rebirth[1].text = readPer;
                    break;

                // Same format as 29 to 31: value × 100, two decimals and a plus sign.
                default:
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    nowString = GameManager.sb.Append(" +").Append((rebithValue * 100f).ToString("N2")).Append("%").ToString();
                    GameManager.sb.Remove(0, GameManager.sb.Length);
                    readPer = GameManager.sb.Append(backString).
                         Append(nowString).ToString();
                    label_rebirth[1].text = readPer;
                    break;
            }
            // Owned descriptions are 780 wide and unowned ones 1250, to fit the text shown in each
            // case.
            label_rebirth[1].width = 780;

            string evo_stn_txt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[326].Replace("\\n", "\n");
            GameManager.sb.Remove(0, GameManager.sb.Length);
            label_rebirth[3].text = GameManager.sb.Append(evo_stn_txt).ToString();
        }
        else
        {
            // An unowned relic shows a black icon and its general description from "relics_info"
            // instead of a bonus figure.
            sprite_icon.color = Color.black;
            label_rebirth[3].color = color_upcnt[3];
            label_rebirth[1].text =
                GameDatabase.GetInstance().gInfoValue.GetTxtFileData("relics_info")[idx + 1].Replace("\\n", "\n"); //유물 설명 부분
            label_rebirth[1].width = 1250;

            string evo_stn_txt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[326].Replace("\\n", "\n");
            GameManager.sb.Remove(0, GameManager.sb.Length);
            label_rebirth[3].text = GameManager.sb.Append(evo_stn_txt).ToString();
        }
    }

    /// <summary>
    /// 충돌 합체석 판매 스크립트.
    /// </summary>
    /// <param name="ston_all_cnt"></param>
    /// <param name="sell_ston_cnt"></param>
    /// <param name="rbt_lv"></param>
    /// <param name="idx"></param>
    private void SellBtn(int ston_all_cnt, int sell_ston_cnt, int rbt_lv, int idx)
    {
        // Always shows the price and caption. When the balance covers the price, it arms rIb_Sell
        // with the level and index. Otherwise it clears the tag, sets nowLevel and idxxx to -1,
        // and grays everything out.
        sell_spr[1].alpha = 1f;

        GameManager.sb.Remove(0, GameManager.sb.Length);
        sell_price[0].text = GameManager.sb.Append("x").Append(sell_ston_cnt).ToString();
        sell_price[1].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[327];

        if (ston_all_cnt >= sell_ston_cnt)
        {
            rIb_Sell.rebirthB = RebirthButtonTag.RebirthSell;
            rIb_Sell.nowLevel = rbt_lv;
            rIb_Sell.idxxx = idx;
            sell_price[0].color = Color.white;
            sell_price[1].color = Color.white;
            sell_price[0].effectColor = color_upcnt[1];
            sell_price[1].effectColor = color_upcnt[1];
            sell_spr[0].spriteName = "main-copy_60";
            sell_spr[1].color = Color.white;
            sell_price[0].color = Color.white;
            sell_price[1].color = Color.white;
        }
        else
        {
            rIb_Sell.rebirthB = RebirthButtonTag.None;
            rIb_Sell.nowLevel = -1;
            rIb_Sell.idxxx = -1;
            sell_price[0].color = Color.gray;
            sell_price[1].color = Color.grey;
            sell_price[0].effectColor = Color.black;
            sell_price[1].effectColor = Color.black;
            sell_spr[0].spriteName = "main-copy_61";
            sell_spr[1].color = Color.gray;
            sell_price[0].color = Color.gray;
            sell_price[1].color = Color.gray;
        }
    }

    /// <summary>
    /// True arms rIb with RebirthLevelUp and bright colors; false sets the tag to None and grays
    /// the button. SetData may overwrite this tag afterwards in its level-band branch.
    /// </summary>
    private void UpButton(bool boo)
    {
        if (boo)
        {
            rIb.rebirthB = RebirthButtonTag.RebirthLevelUp;
            spruite_lvUp[0].spriteName = "main3_07";
            spruite_lvUp[1].color = Color.white;
            upgrade_price[0].color = Color.white;
            upgrade_price[1].color = Color.white;
            upgrade_price[0].effectColor = color_upcnt[0];
            upgrade_price[1].effectColor = color_upcnt[0];
        }
        else
        {
            rIb.rebirthB = RebirthButtonTag.None;
            spruite_lvUp[0].spriteName = "main-copy_61";
            spruite_lvUp[1].color = Color.gray;
            upgrade_price[0].color = Color.gray;
            upgrade_price[1].color = Color.gray;
            upgrade_price[0].effectColor = Color.black;
            upgrade_price[1].effectColor = Color.black;
        }
    }
}
#endregion //RebirthInit
