/*
 * Fills one scroll-list row for an everlasting stat, where the index 0 to 8 picks the row's value
 * text, icon and upgrade button. SetData reads the stored level from "userData16" and the cap from
 * EverMaxLv, then writes the value, effect and name labels. It then either lays out the max-level
 * state or looks up the upgrade price in a per-index table and passes the held balance and the
 * price to UpInfo, which enables or greys the button. RefreshData runs SetData again for the
 * stored index and repeats the max/price step, using maxRef so that it applies its own max-level
 * layout only once per instance. Index 7 gets its own atlas, icon, rotation, level caption and
 * button tag throughout, and all text goes through the shared GameManager.sb, cleared before each
 * use.
 */
using UnityEngine;
using System;
public class EverlastingStatsInfo : cUIScrollListBase
{
    [SerializeField]
    private UIAtlas atlas_sword_day;
    [SerializeField]
    private UIAtlas atlas1;
    [SerializeField]
    int idxx;
    [SerializeField]
    UISprite spr_Icon;
    [SerializeField]
    UISprite spr_Icon_bg;
    [SerializeField]
    UILabel lab_icon_text;
    [SerializeField]
    UILabel[] lab_info;
    [SerializeField]
    UISprite spr_bg0;
    [SerializeField]
    UISprite[] spr_max;

    /// <summary>
    /// Euler angles for spr_Icon: element 0 (no rotation) is applied for every index except 7, and
    /// element 1 (45 degrees about z) tilts the index 7 icon.
    /// </summary>
    private Vector3[] icon_eur = { Vector3.zero, new Vector3(0f, 0f, 45f) };

    [SerializeField]
    EquipmentInfoButton eiButton;
    [SerializeField]
    UISprite[] spr_Button;
    [SerializeField]
    Color[] text_color;
    private long khc_hp;
    /// <summary>
    /// Set to true by RefreshData once it has applied its max-level layout. Nothing in this class
    /// sets it back, so later RefreshData calls at the cap skip that block.
    /// </summary>
    bool maxRef;
    /// <summary>
    /// Stores idx in idxx so RefreshData can rebuild the same row later. The level string is parsed
    /// with int.Parse, so a non-numeric stored value throws before any label changes.
    /// </summary>
    public void SetData(int idx)
    {
        idxx = idx;
        // Current level of this stat. Besides the labels, it indexes the price and buff tables
        // below, so those tables need an entry at every level the row can show.
        int userdataSet = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", idx));
        int everlastingMaxLv = GameDatabase.GetInstance().gInfoValue.EverMaxLv(idx);
        GameManager.StringBuilderRemove();
        // The first switch writes only lab_info[1], the current total of the stat.
        switch (idx)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 8:
                {
                    // mEverlastingStat holds a fraction that is scaled to a percent, so 0.25 shows
                    // "+25%" and 0.125 shows "+12.5%", because the float is appended unformatted.
                    float uiDataSet = (GameDatabase.GetInstance().gInfoValue.mEverlastingStat[idx]) * 100;
                    lab_info[1].text = GameManager.sb.Append("+").Append(uiDataSet).Append("%").ToString();
                }
                break;
            case 6:
                {
                    // Index 6 shows an absolute health amount from GetKhcHp, formatted by
                    // ConvertMoneyToString, instead of a percent.
                    long hpSet = GameDatabase.GetInstance().gInfoValue.GetKhcHp();
                    lab_info[1].text = GameManager.ConvertMoneyToString(hpSet.ToString());
                }
                break;
            case 7:
                {
                    // Index 7 shows a damage range: the sword minimum and maximum for argument 1,
                    // each raised by mDamagePoint.
                    long dgSwordMinDmg = GameDatabase.GetInstance().gInfoValue.GetSwordMinDmg(1) + GameDatabase.GetInstance().gInfoValue.mDamagePoint;
                    long dgSwordMaxDmg = GameDatabase.GetInstance().gInfoValue.GetSwordMaxDmg(1) + GameDatabase.GetInstance().gInfoValue.mDamagePoint;
                    String dgMinDmgSet = GameManager.ConvertMoneyToString(dgSwordMinDmg.ToString());
                    String dgMaxDmgSet = GameManager.ConvertMoneyToString(dgSwordMaxDmg.ToString());
                    String dgmin = "0";
                    String dgmax = "0";

                    // Each formatted bound longer than nine characters is cut to its first nine
                    // characters followed by "...", so a 12-character value is shown as 9
                    // characters plus the dots.
                    if (dgMinDmgSet.Length > 9)
                    {
                        GameManager.StringBuilderRemove();
                        dgmin = GameManager.sb.Append(dgMinDmgSet.Substring(0, 9)).Append("...").ToString();
                    }
                    else
                    {
                        dgmin = dgMinDmgSet;
                    }
                    if (dgMaxDmgSet.Length > 9)
                    {
                        GameManager.StringBuilderRemove();
                        dgmax = GameManager.sb.Append(dgMaxDmgSet.Substring(0, 9)).Append("...").ToString();
                    }
                    else
                    {
                        dgmax = dgMaxDmgSet;
                    }
                    // Prefix text placed before the "min~max" range in the final label.
                    string dgPrice = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[358];


                    GameManager.StringBuilderRemove();
                    lab_info[1].text = GameManager.sb.Append(dgPrice).Append(dgmin).Append("~").Append(dgmax).ToString();
                }
                break;
        }
        GameManager.StringBuilderRemove();
        // Display name of this stat, used in lab_info[0] by both branches of the next switch.
        String itemName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("everl_name")[idx];
        // The atlas has to be chosen before the sprite name is set below, because index 7's sword
        // sprites come from atlas_sword_day and every other icon from atlas1.
        if (idx == 7)
        {
            spr_Icon.atlas = atlas_sword_day;
        }
        else
        {
            spr_Icon.atlas = atlas1;
        }
        switch (idx)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 8:
                // Only index 6 uses lab_info[5] as an extra white, outlined caption at 0.4 scale.
                // Its full style is set here because index 7 gives the same label black text, no
                // effect and 0.28 scale.
                if (idx == 6)
                {
                    lab_info[5].transform.localScale = (Vector3.one) * 0.4f;
                    lab_info[5].text = GameDatabase.EtcStringLoad("etc_string",457);
                    lab_info[5].color = Color.white;
                    lab_info[5].effectStyle = UILabel.Effect.Outline8;
                    lab_info[5].effectColor = Color.black;
                }
                else
                {
                    lab_info[5].text = string.Empty;
                }
                // The icon background is "No" for every index except 7, which gets a real
                // background sprite.
                spr_Icon_bg.spriteName = "No";
                GameManager.StringBuilderRemove();
                // The sprite name is "everlasting_" followed by the index, for example
                // "everlasting_3". MakePixelPerfect then resizes the sprite to the new image.
                spr_Icon.spriteName = GameManager.sb.Append("everlasting_").Append(idx).ToString();
                spr_Icon.MakePixelPerfect();
                string iconText1 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[356];
                string iconText2 = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[357];
                GameManager.StringBuilderRemove();
                // mEverlastingDmg is also a fraction. "N0" rounds it to a whole percent with group
                // separators, so 0.456 becomes 45.6 and is shown as "46", wrapped between two
                // fixed text pieces.
                float uiDataSet = (GameDatabase.GetInstance().gInfoValue.mEverlastingDmg[idx]) * 100;
                lab_info[2].text = GameManager.sb.Append(iconText1).Append(uiDataSet.ToString("N0")).Append(iconText2).ToString();

                // The rotation is reset here because index 7 tilts the same icon by 45 degrees.
                spr_Icon.transform.eulerAngles = icon_eur[0];

                GameManager.StringBuilderRemove();
                // For example, level 12 gives "Lv12, " followed by the name.
                lab_info[0].text = GameManager.sb.Append("Lv").Append(userdataSet).Append(", ").Append(itemName).ToString();
                break;
            // For index 7, the level goes into the small black caption lab_info[5] instead of the
            // name line.
            case 7:
                GameManager.StringBuilderRemove();
                lab_info[5].text = GameManager.sb.Append("Lv").Append(userdataSet).ToString();
                lab_info[5].color = Color.black;
                lab_info[5].effectStyle = UILabel.Effect.None;
                lab_info[5].transform.localScale = (Vector3.one)*0.28f;
                spr_Icon_bg.spriteName = "dg_sword_upbg";
                bool dgNum = false;
                // doegi is the sword stage: one stage per ten levels, with exact multiples of ten
                // kept in the lower stage. Level 9 gives 0+1 = 1, level 10 gives 1+1-1 = 1, level
                // 11 gives 1+1 = 2, and level 0 gives stage 0.
                if (userdataSet % 10 == 0)
                {
                    dgNum = true;
                }
                int doegi = ((int)Math.Truncate(userdataSet * 0.1f)) + 1;
                if (dgNum)
                {
                    doegi--;
                }


                GameManager.StringBuilderRemove();
                // The stage picks both the icon, for example "dg_sword_2", and the ability text
                // read from the "dg_sword" table on the next lines.
                spr_Icon.spriteName = GameManager.sb.Append("dg_sword_").Append(doegi).ToString();
                spr_Icon.transform.eulerAngles = icon_eur[1];
                lab_info[2].text = string.Empty;
                string swordAbility = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("dg_sword")[doegi];


                GameManager.StringBuilderRemove();
                lab_info[0].text = GameManager.sb.Append(itemName).Append(" LV").Append(userdataSet).Append(",").Append(swordAbility).ToString();
                // The buff for the exact current level is parsed as a float and formatted with two
                // decimals, so "1.5" becomes "1.50". StringChangeInput then substitutes it into a
                // text template to form the effect line.
                string[] txtAry = { float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("dg_sword_buf")[userdataSet]).ToString("N2") };
                string[] b = {
                                 GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[164]
                             };
                string mStrChangeTxt = GameDatabase.GetInstance().StringChangeInput(b[0], txtAry);
                lab_info[2].text = mStrChangeTxt;
                break;
        }
        // At or above the cap, rows other than 7 lose their button: the tag becomes None,
        // etcNumber -1, the max markers are shown and the button sprites are blanked. Index 7
        // instead keeps an active InventoryEverlastingDgSword button even at the cap.
        if (userdataSet >= everlastingMaxLv)
        {
            if (idx != 7)
            {
                eiButton.equipB = EquipButtonTag.None;
                spr_max[0].alpha = 1f;
                spr_max[1].alpha = 1f;
                spr_bg0.spriteName = "POP-up-copy_45";
                eiButton.etcNumber = -1;
                spr_Button[0].spriteName = "No";
                spr_Button[1].spriteName = "No";
                lab_icon_text.text = string.Empty;
                lab_info[3].text = string.Empty;
                lab_info[4].text = string.Empty;
            }
            else if (idx == 7)
            {
                lab_info[3].text = string.Empty;
                lab_info[4].text = string.Empty;
                spr_Button[0].spriteName = "main3_07";
                spr_Button[1].spriteName = "dg_sword_icon";
                lab_icon_text.text = GameDatabase.EtcStringLoad("tap_text",328);
                eiButton.equipB = EquipButtonTag.InventoryEverlastingDgSword;
                spr_Button[1].MakePixelPerfect();
            }
        }
        else
        {
            // Below the cap, the max markers are hidden and the balance and price are read for the
            // affordability check in UpInfo.
            spr_max[0].alpha = 0f;
            spr_max[1].alpha = 0f;
            // For index 7 both values stay 0, so UpInfo's 0 >= 0 check always passes and its
            // button is always enabled.
            long allPoint = 0;
            int price = 0;
            switch (idx)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 6:
                    {
                        lab_icon_text.text = string.Empty;
                        // Indices 0 to 4 and 6 spend the balance stored at userData0 28 against
                        // "everlasting_up_point", indexed by the current level. For example, level
                        // 3 reads entry 3, the price of the next upgrade.
                        allPoint = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 28));
                        price = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("everlasting_up_point")[userdataSet]);
                        GameManager.StringBuilderRemove();
                        // The price is shown as "x" followed by the amount, for example "x150".
                        lab_info[3].text = GameManager.sb.Append("x").Append(price).ToString();

                        lab_info[4].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[358];
                        spr_Button[1].spriteName = "decoration";
                    }
                    break;
                case 5:
                    {
                        lab_icon_text.text = string.Empty;
                        // Index 5 uses a different balance, userData0 3, and its own price table.
                        allPoint = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
                        price = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("everlasting_up_point5")[userdataSet]);
                        GameManager.StringBuilderRemove();
                        lab_info[3].text = GameManager.sb.Append("x").Append(price).ToString();

                        lab_info[4].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[358];
                        spr_Button[1].spriteName = "potion";
                    }
                    break;
                case 7:
                    lab_info[3].text = string.Empty;
                    lab_info[4].text = string.Empty;
                    spr_Button[1].spriteName = "dg_sword_icon";
                    lab_icon_text.text = GameDatabase.EtcStringLoad("tap_text", 328);
                    break;
                case 8:
                    {
                        lab_icon_text.text = string.Empty;
                        // Index 8 shares the balance at userData0 28 with the first group but
                        // takes its price from "s_exp_stat8_p".
                        allPoint = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 28));
                        price = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("s_exp_stat8_p")[userdataSet]);
                        GameManager.StringBuilderRemove();
                        lab_info[3].text = GameManager.sb.Append("x").Append(price).ToString();

                        lab_info[4].text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[358];
                        spr_Button[1].spriteName = "decoration";
                    }
                    break;
            }
            // The icon is resized after its sprite name was changed in the switch.
            spr_Button[1].MakePixelPerfect();
            UpInfo(allPoint, price, idx);
        }
    }
    /// <summary>
    /// Equality counts as affordable, so 50 points against a price of 50 enables the button. When
    /// enabled, etcNumber carries the stat index so the button knows which row it acts on. When not
    /// affordable, it gets tag None and etcNumber -1, and the labels and icon turn gray.
    /// </summary>
    private void UpInfo(long allPoint, long price, int idx)
    {
        if (allPoint >= price)
        {
            eiButton.etcNumber = idx;
            if (idx != 7)
            {
                eiButton.equipB = EquipButtonTag.InventoryEverlastingUp;
            }
            else if (idx == 7)
            {
                eiButton.equipB = EquipButtonTag.InventoryEverlastingDgSword;
            }
            spr_bg0.spriteName = "POP-up-copy_45";
            lab_info[3].color = Color.white;
            lab_info[4].color = Color.white;
            // text_color supplies the outline colour for the enabled (element 0) and disabled
            // (element 1) states, so it needs at least two entries.
            lab_info[4].effectColor = text_color[0];
            spr_Button[0].spriteName = "main3_07";
            spr_Button[1].color = Color.white;

        }
        else
        {
            eiButton.etcNumber = -1; eiButton.equipB = EquipButtonTag.None;
            spr_bg0.spriteName = "POP-up-copy_42";
            lab_info[3].color = Color.gray;
            lab_info[4].color = Color.gray;
            lab_info[4].effectColor = text_color[1];
            spr_Button[0].spriteName = "main-copy_61";
            spr_Button[1].color = Color.gray;
        }
    }
    /// <summary>
    /// SetData already rebuilds every label and the button state. The check after it repeats the
    /// max/price decision without touching lab_icon_text, and its max-level block runs only while
    /// maxRef is false.
    /// </summary>
    public void RefreshData()
    {
        SetData(idxx);
        int userdataSet = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", idxx));

        int everlastingMaxLv = GameDatabase.GetInstance().gInfoValue.EverMaxLv(idxx);
        // The level and cap are read again here instead of being returned by SetData.
        if (userdataSet >= everlastingMaxLv)
        {
            if (!maxRef)
            {
                if (idxx != 7)
                {
                    eiButton.equipB = EquipButtonTag.None;
                    spr_max[0].alpha = 1f;
                    spr_max[1].alpha = 1f;
                    spr_bg0.spriteName = "POP-up-copy_45";
                    eiButton.etcNumber = -1;
                    spr_Button[0].spriteName = "No";
                    spr_Button[1].spriteName = "No";
                    lab_info[3].text = string.Empty;
                    lab_info[4].text = string.Empty;
                }
                else if (idxx == 7)
                {

                    lab_info[3].text = string.Empty;
                    lab_info[4].text = string.Empty;
                    spr_Button[0].spriteName = "main3_07";
                    spr_Button[1].spriteName = "dg_sword_icon";
                    eiButton.equipB = EquipButtonTag.InventoryEverlastingDgSword;
                    spr_Button[1].MakePixelPerfect();
                }
                maxRef = true;
            }

        }
        else
        {
            spr_max[0].alpha = 0f;
            spr_max[1].alpha = 0f;
            long allPoint = 0;
            int price = 0;
            // These are the same balance and price tables per index as in SetData, so the two
            // methods reach the same affordability result.
            switch (idxx)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                case 6:
                    {
                        allPoint = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 28));
                        price = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("everlasting_up_point")[userdataSet]);
                    }
                    break;
                case 5:
                    {
                        allPoint = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
                        price = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("everlasting_up_point5")[userdataSet]);
                    }
                    break;
                case 7:
                    lab_info[3].text = string.Empty;
                    lab_info[4].text = string.Empty;
                    spr_Button[1].spriteName = "dg_sword_icon";
                    break;
                case 8:
                    {
                        allPoint = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 28));
                        price = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("s_exp_stat8_p")[userdataSet]);
                    }
                    break;
            }
            // Index 7 passes 0 and 0 here as well, which always enables its button.
            UpInfo(allPoint, price, idxx);
        }
    }
}
