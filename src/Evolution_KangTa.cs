/*
 * Shows one evolution skill slot, sk_evoNumber, with its level, damage bonus and upgrade button;
 * name texts exist for slots 8 and 9. KANGTA adds the base level at userData4 4 to the slot level
 * and reads the next price, then arms the button with SkillKangTaEvoLevelUp only if the matching
 * balance covers it. On enable the button is disabled for 0.25 seconds while the texts are filled,
 * and ButtonOn turns it back on.
 */
using UnityEngine;
public class Evolution_KangTa : MonoBehaviour
{
    [SerializeField]
    private int sk_evoNumber;
    [SerializeField]
    UILabel sk_name;
    [SerializeField]
    UILabel sk_abily1;
    [SerializeField]
    UILabel sk_abily2;
    [SerializeField]
    UISprite sk_up_BtnSpr1;
    [SerializeField]
    UISprite sk_up_BtnSpr2;
    [SerializeField]
    UILabel sk_up_price;
    [SerializeField]
    UILabel sk_up_text;

    [SerializeField]
    EquipmentInfoButton upBtn;

    [SerializeField]
    UISprite icon;
    int lvupCnt;
    /// <summary>
    /// The labels are built right away, but the button ignores input until ButtonOn runs 0.25
    /// seconds later.
    /// </summary>
    void OnEnable()
    {
        upBtn.enabled = false;
        Invoke("ButtonOn", 0.25f);
        KANGTA();
    }
    void ButtonOn()
    {
        upBtn.enabled = true;
    }
    public void KANGTA()
    {
        int bEvoLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4",4));
        int evoLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", sk_evoNumber));

        // The level text and the price index use the combined level, while the bonus and the cap
        // test use only the slot's own level.
        int evoAllLevel = bEvoLevel + evoLevel;


        // Five percent per slot level, so level 6 gives 0.3 * 100 = 30.
        int i_damge = (int)(((float)evoLevel * 0.05f) * 100);
        // Below the cap, the first level costs a fixed 100 and later levels cost the
        // "equipSkill_price" entry at the combined level, used as stored. At the cap the price is
        // -1, which hides the button.
        if (evoLevel < GameDatabase.GetInstance().gInfoValue.Equipment_KG_EvoMaxLevel)
        {
            if (evoLevel != 0)
            {
                lvupCnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_price")[evoAllLevel]);
            }
            else if (evoLevel == 0)
            {
                lvupCnt = 100;
            }

        }
        else
        {
            lvupCnt = -1;
        }

        switch (sk_evoNumber)
        {
            case 8:
                GameManager.StringBuilderRemove();
                sk_name.text = GameManager.sb.Append("Lv").Append(evoAllLevel).Append(", ").Append(GameDatabase.EtcStringLoad("tap_text", 170)).ToString();
                GameManager.StringBuilderRemove();
                sk_abily2.text = GameManager.sb.Append(GameDatabase.EtcStringLoad("etc_string", 383)).Append(i_damge).Append("% ").Append(GameDatabase.EtcStringLoad("etc_string", 384)).ToString();
                break;
            case 9:
                GameManager.StringBuilderRemove();
                sk_name.text = GameManager.sb.Append("Lv").Append(evoAllLevel).Append(", ").Append(GameDatabase.EtcStringLoad("tap_text", 172)).ToString();
                GameManager.StringBuilderRemove();
                sk_abily2.text = GameManager.sb.Append(GameDatabase.EtcStringLoad("etc_string", 385)).Append(i_damge).Append("% ").Append(GameDatabase.EtcStringLoad("etc_string", 384)).ToString();
                break;
        }

        sk_abily1.text = GameDatabase.EtcStringLoad("etc_string", 386);


        if (lvupCnt == -1)
        {
            NGUITools.SetActive(upBtn.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(upBtn.gameObject, true);
            // Icon by combined level: "diamond_small" for the first purchase and "main-copy_39"
            // after it under 200, then "high_ston" for 200 to 299. At 300 and above, the icon
            // keeps its previous sprite.
            if (evoAllLevel < 200)
            {
                if (evoLevel == 0)
                {
                    icon.spriteName = "diamond_small";
                }
                else
                {
                    icon.spriteName = "main-copy_39";
                }
            }
            else if (evoAllLevel < 300)
            {
                icon.spriteName = "high_ston";
            }
            icon.MakePixelPerfect();
            bool checksetOb = false;
            // The first level is paid from DiamondAll(), and every later level from the balance at
            // userData0 4, so each case compares against its own currency.
            if (evoLevel == 0)
            {
                int dia = GameDatabase.GetInstance().gInfoValue.DiamondAll();
                if (dia >= lvupCnt)
                {
                    checksetOb = true;
                    sk_up_BtnSpr1.spriteName = "main3_07";
                }
                else
                {
                    sk_up_BtnSpr1.spriteName = "main-copy_61";
                }
            }else{
                int dia = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
                if (dia >= lvupCnt)
                {
                    checksetOb = true;
                    sk_up_BtnSpr1.spriteName = "main3_07";
                }
                else
                {
                    sk_up_BtnSpr1.spriteName = "main-copy_61";
                }
            }

            // The button gets the slot number and the level-up tag only when affordable. Otherwise
            // etcNumber -1 and tag None leave it without an action.
            if (checksetOb)
            {
                upBtn.etcNumber = sk_evoNumber;
                upBtn.equipB = EquipButtonTag.SkillKangTaEvoLevelUp;
            }
            else
            {
                upBtn.etcNumber = -1;
                upBtn.equipB = EquipButtonTag.None;
            }
            // Unlike in the lower branch, the price label is written only when the button is
            // shown.
            GameManager.StringBuilderRemove();
            sk_up_price.text = GameManager.sb.Append("x").Append(lvupCnt).ToString();

        }
    }
}
