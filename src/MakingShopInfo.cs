/*
 * One design row of the making shop. For type "design" it shows sprite "design_<idx>", the price
 * from mk_design_buycnt, and the name with its amount. It enables the buy button only when the
 * price is at most the user's slot-3 value. Any other type leaves the row unchanged.
 */
using UnityEngine;

public class MakingShopInfo : cUIScrollListBase {
    [SerializeField]
    UISprite spr_icon;
	[SerializeField]
	UISprite spr_bg;
    [SerializeField]
    ButtonMng bm;
	[SerializeField]
	UISprite bm_bg;
	[SerializeField]
	UISprite bm_icon;
    [SerializeField]
    UILabel lab_name;
    [SerializeField]
    UILabel lab_buy_decoCnt;
	public Animation ani_buy;

    public void SetData(int idx,string type)
    {   
		if(type == "design")
		{

			int pot = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
            GameManager.StringBuilderRemove();
            spr_icon.spriteName = GameManager.sb.Append("design_").Append(idx).ToString();
			spr_icon.MakePixelPerfect();

		string buy_deco_count = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_design_buycnt")[idx];
        GameManager.StringBuilderRemove();
        lab_buy_decoCnt.text = GameManager.sb.Append("x").Append(buy_deco_count).ToString();
		string name = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_na")[idx];
		string getCount = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_design_getcnt")[idx];
		string strIjs = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[334];
        GameManager.StringBuilderRemove();
        // The name text is the mk_na name, then etc_string label 334, then " x" and the
        // mk_design_getcnt amount.
        lab_name.text = GameManager.sb.Append(name).Append(strIjs).Append(" x").Append(getCount).ToString();

		// For example, a price of 50 with 60 in slot 3 enables the button, which carries idx and
		// the price 50. A price of 70 sets the tag to None and both numbers to -1 and greys out
		// the label and icon.
		if (int.Parse(buy_deco_count) <= pot)
		{
			bm.bt = ButtonTag.BuyMakingDesign;
			bm.etcNumber = idx;
		    bm.etcNumber2 = int.Parse(buy_deco_count);
			bm_bg.spriteName = "main3_07";
			lab_buy_decoCnt.color = Color.white;
			bm_icon.color = Color.white;
		}
		else
		{
			bm.bt = ButtonTag.None;
			bm.etcNumber = -1;
			bm.etcNumber2 = -1;
			bm_bg.spriteName = "main-copy_61";
			lab_buy_decoCnt.color = Color.gray;
			bm_icon.color = Color.gray;
		}
		}
		else if(type == "item")
		{

		}
    }

}
