/*
 * One row of the high-stone crafting list. It reads the row's two costs from mk_ston_mate1 and
 * mk_ston_mate2 and compares them with the user's counts in userData0 slots 36 and 4. It then
 * either enables the craft button with this row's index or greys it out with index -1.
 */
using UnityEngine;

public class MakingHihgStonInfo : cUIScrollListBase {

    public UISprite uSpr_Icon;

    [SerializeField]
    UISprite ancient_icon;
    [SerializeField]
    UISprite mk_all_bg;

    [SerializeField]
    UILabel ulab_name;
    [SerializeField]
    UILabel uLab_ancient_cnt;
    [SerializeField]
    UILabel uLab_ston_cnt;
    [SerializeField]
    ButtonMng b_Mng;
    [SerializeField]
    UISprite b_Mng_bg;
    [SerializeField]
    UILabel b_Mng_text;
    [SerializeField]
    Color[] b_Mng_text_Effcolor;

    [SerializeField]
    Transform material_root;
    [SerializeField]
    Vector3[] material_root_v3;

    [SerializeField]
    Transform material_ancientItem;


    public Animation up_ani;

	[SerializeField]
	UILabel l_icon_count;
    public void SetData(int idx)
    {
		// The slot-4 count is parsed as a long and the slot-36 count as an int; non-numeric stored
		// text throws FormatException.
		long Ston = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
        int AncientCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 36));
        int mk_cnt01 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_ston_mate1")[idx]);
        int mk_cnt02 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_ston_mate2")[idx]);

		string name =(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_high_ston_cnt")[idx]);
        ulab_name.text = name;
        uSpr_Icon.spriteName = "high_ston_big_size";
		uSpr_Icon.MakePixelPerfect();

        // Only rows 0–3 set the coin sprite and the mk_ston_mate1 cost label; rows 4 and 5 leave
        // them untouched. The affordability check below still uses mk_cnt01 for every row.
        switch (idx)
		{
			case 0:
			case 1:
			case 2:
			case 3:
                ancient_icon.spriteName = "ancient_coin";
                GameManager.StringBuilderRemove();
                uLab_ancient_cnt.text = GameManager.sb.Append("x").Append(mk_cnt01).ToString();
				break;
			case 4:
				break;
			case 5:
				break;
		}
        
            GameManager.StringBuilderRemove();
		int totalCnt = mk_cnt02;
        uLab_ston_cnt.text = GameManager.sb.Append("x").Append(totalCnt).ToString();
		GameManager.StringBuilderRemove();
		l_icon_count.text = GameManager.sb.Append("x").Append(GameDatabase.GetInstance().returnIntCheckStr(name)).ToString();
		// Both costs must be covered. With 500 in slot 4 and 3 in slot 36, a row costing 400 and 5
		// is disabled because 5 > 3. The disabled state sets the tag to None and etcNumber to -1,
		// so the button no longer names a recipe.
		if (mk_cnt02 <= Ston && mk_cnt01 <= AncientCount)
   		{

			b_Mng.bt = ButtonTag.MakingHighSton;
			b_Mng_bg.spriteName = "main3_07";
			b_Mng_text.color = Color.white;
			// b_Mng_text_Effcolor needs at least two entries: entry 0 for the enabled state and
			// entry 1 for the disabled state.
			b_Mng_text.effectColor = b_Mng_text_Effcolor[0];
            mk_all_bg.spriteName = "POP-up-copy_45";
            b_Mng.etcNumber = idx;
		}
		else
		{
			b_Mng.bt = ButtonTag.None;
			b_Mng_bg.spriteName = "main-copy_61";
			b_Mng_text.color = Color.gray;
			b_Mng_text.effectColor = b_Mng_text_Effcolor[1];
            mk_all_bg.spriteName = "POP-up-copy_42";
            b_Mng.etcNumber = -1;

		}


    }

}
