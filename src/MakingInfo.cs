/*
 * Fills one row of the crafting list for a design key. It shows the icon, the name and a held/max
 * count, and tags the row's button with that key. The row is grayed out when nothing is held.
 */
using UnityEngine;

public class MakingInfo : cUIScrollListBase {

    [SerializeField]
    private UISprite item_Icon;
    [SerializeField]
    private UILabel item_Text;
    [SerializeField]
    private UILabel item_Cnt;

    public UISprite[] item_bg;

    [SerializeField]
    private ButtonMng bm;

    [SerializeField]
    private string[] datassss;

    public void SetData(int idx)
    {
        GameManager.StringBuilderRemove();
        // Picks the icon by a sprite name built from the key, for example design_3.
        item_Icon.spriteName = GameManager.sb.Append("design_").Append(idx).ToString();
        item_Text.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_na")[idx];

        string loadingData = GameDatabase.GetInstance().LoadMakingDicData(idx);
        string[] dataArr_get = GameDatabase.GetInstance().MakingStringChangeArray(loadingData);

        GameManager.StringBuilderRemove();
        // The maximum comes from the first line of the text entry named by the key, such as mk_3.
        // The held amount is field [1] of the record, so the row shows, for example, 3/10.
        string mk_max_cnt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(GameManager.sb.Append("mk_").Append(idx).ToString())[0];
        
        GameManager.StringBuilderRemove();
        item_Cnt.text = GameManager.sb.Append(dataArr_get[1]).Append("/").Append(mk_max_cnt).ToString();

        datassss = new string[dataArr_get.Length];
        datassss = dataArr_get;



        // The button carries the design key, so a click on the row tells which design was chosen.
        bm.etcNumber = idx;
        bm.bt = ButtonTag.MakingInfo_Choice;

        // A count of zero or below grays the row out.
        if(int.Parse(dataArr_get[1]) > 0)
        {
            item_Text.color = Color.white;
            item_Icon.color = Color.white;
            item_Cnt.color = Color.white;
        }
        else
        {
            item_Text.color = Color.gray;
            item_Icon.color = Color.gray;
            item_Cnt.color = Color.gray;
        }
    }

}
