/*
 * Shows one evolution skill slot, sk_evoNumber, with its level, damage bonus and upgrade button;
 * name texts exist for slots 10 and 11. GRIGI adds the base level at userData4 6 to the slot level
 * and works out the next price from them. It sets the button to SkillKangTaEvoLevelUp with the
 * slot number only when the matching balance covers that price. OnEnable disables the button for
 * 0.25 seconds, calls GRIGI, and ButtonOn turns the button back on.
 */
using UnityEngine;
public class Evolution_Girgi : MonoBehaviour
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
    /// The button stays disabled until ButtonOn runs 0.25 seconds later, while the labels are
    /// filled right away.
    /// </summary>
    void OnEnable()
    {
        upBtn.enabled = false;
        Invoke("ButtonOn", 0.25f);
        GRIGI();
    }
    void ButtonOn()
    {
        upBtn.enabled = true;
    }
    public void GRIGI()
    {
        int bEvoLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", 6));
        int evoLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", sk_evoNumber));

        // The displayed level and the price lookup use this combined level, while the damage bonus
        // and the cap check use only the slot level.
        int evoAllLevel = bEvoLevel + evoLevel;


        // Five percent per slot level, so level 4 gives 0.2 * 100 = 20.
        int i_damge = (int)(((float)evoLevel * 0.05f) * 100);
        // Below the cap, level 0 costs a fixed 100. Later levels cost twice the "equipSkill_price"
        // entry at the combined level, so an entry of 40 costs 80. At or above the cap lvupCnt is
        // -1, which hides the button below.
        if (evoLevel < GameDatabase.GetInstance().gInfoValue.Equipment_KG_EvoMaxLevel)
        {
            if (evoLevel != 0)
            {
                lvupCnt = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_price")[evoAllLevel]);
                lvupCnt = lvupCnt * 2;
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

        // The price is written before the branch, so the label reads "x-1" when the cap is
        // reached.
        GameManager.StringBuilderRemove();
        sk_up_price.text = GameManager.sb.Append("x").Append(lvupCnt).ToString();
        switch (sk_evoNumber)
        {
            case 10:
                GameManager.StringBuilderRemove();
                sk_name.text = GameManager.sb.Append("Lv").Append(evoAllLevel).Append(", ").Append(GameDatabase.EtcStringLoad("tap_text", 175)).ToString();
                GameManager.StringBuilderRemove();
                sk_abily2.text = GameManager.sb.Append(GameDatabase.EtcStringLoad("etc_string", 383)).Append(i_damge).Append("% ").Append(GameDatabase.EtcStringLoad("etc_string", 384)).ToString();
                break;
            case 11:
                GameManager.StringBuilderRemove();
                sk_name.text = GameManager.sb.Append("Lv").Append(evoAllLevel).Append(", ").Append(GameDatabase.EtcStringLoad("etc_string", 259)).ToString();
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
            // The currency icon follows the combined level: "diamond_small" for the first purchase
            // and "main-copy_39" after that while under 200, then "high_ston" from 200 to 299.
            // From 300 up, the sprite name is left as it was.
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
            // The first purchase is checked against DiamondAll(), and every later level against
            // the balance at userData0 4.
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
            }
            else
            {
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

            // etcNumber carries the slot number so the button knows which skill to raise. -1 with
            // tag None leaves it inert.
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
            GameManager.StringBuilderRemove();
            sk_up_price.text = GameManager.sb.Append("x").Append(lvupCnt).ToString();
        }
    }
}
