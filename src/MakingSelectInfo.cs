/*
 * Represents one selectable crafting slot in a grid. SetData fills it from the saved count of one
 * recipe and highlights it if that recipe sits in an equipped select slot, and NoData blanks it. A
 * click on a filled slot writes the choice into the shared MakingSelectInit panel and refreshes
 * that panel's release and select buttons. IDXd is the recipe index plus one, so 0 stands for no
 * recipe.
 */
using UnityEngine;

public enum MakingSelInfoBTN
{
	NONE,
	Select,
}

public class MakingSelectInfo : MonoBehaviour
{
	public MakingSelectInit ms_init;
	
	[SerializeField] MakingSelInfoBTN btn;
	[SerializeField] UISprite sprite_Icon;
	[SerializeField] UISprite sprite_IconLine;
	[SerializeField] UISprite sprite_slot_bg;
	[SerializeField] UISprite sprite_slot_bg2;
	[SerializeField] UILabel label_Cnt;
	[SerializeField] int IDXd;

	public void SetData(int idx)
	{
		// Stored one-based so it can be compared directly with the values from OoraSelect() and
		// now_mSelectNum; for example, idx 2 gives IDXd 3.
		IDXd = idx + 1;

		string str = GameDatabase.GetInstance().LoadMakingDicData(idx);
		string[] str_oora = GameDatabase.GetInstance().MakingStringChangeArray(str);

		// The first field of the saved entry is the owned count, and a count of zero leaves the
		// slot unclickable.
		int cnt = int.Parse(str_oora[GameManager.ZERO]);
		if(cnt != GameManager.ZERO)
		{
			btn = MakingSelInfoBTN.Select;
			GameManager.StringBuilderRemove();
			sprite_Icon.spriteName = GameManager.sb.Append("ms_").Append(idx).Append("_0").ToString();
			sprite_Icon.MakePixelPerfect();
			GameManager.StringBuilderRemove();
			label_Cnt.text = GameManager.sb.Append("x").Append(cnt).ToString();
		}
		else
		{
			btn = MakingSelInfoBTN.NONE;
			sprite_Icon.spriteName = "No";
			label_Cnt.text = string.Empty;
		}

		bool is_bg = false;
		// Stops at the first select slot holding this recipe and puts that slot's number into the
		// background sprite name. If no slot matches, the last pass leaves the plain background.
		for(int j=0; j<GameDatabase.GetInstance().gInfoValue.MaxOoraSelect; j++)
		{
			if(GameManager.gm.making_InDt.OoraSelect()[j] == IDXd)
			{
				GameManager.StringBuilderRemove();
				sprite_slot_bg.spriteName = GameManager.sb.Append("oora_bg_property").Append(j).ToString();
				sprite_slot_bg.SetDimensions(60,62);
				sprite_slot_bg2.spriteName = "oora_bg_high";
				break;
			}
			else
			{
				sprite_slot_bg.spriteName = "making_bg8";
				sprite_slot_bg.SetDimensions(50,52);
				sprite_slot_bg2.spriteName = "No";
			}
		}

		// The outline is cleared only when another recipe is the current choice; the selected
		// recipe keeps its outline across refreshes.
		if(IDXd != GameManager.making_popup.ms_init.now_mSelectNum)
		{
			sprite_IconLine.spriteName = "No";
		}
	}

	public void NoData()
	{
		sprite_Icon.spriteName = "No";
		sprite_IconLine.spriteName = "No";
		label_Cnt.text = string.Empty;
		sprite_slot_bg.spriteName = "making_bg8";
		sprite_slot_bg.SetDimensions(50,52);
		sprite_slot_bg2.spriteName = "No";
		btn = MakingSelInfoBTN.NONE;
	}

	void OnClick()
	{
		switch (btn) 
		{
		case MakingSelInfoBTN.NONE:
			break;
		case MakingSelInfoBTN.Select:

			// Turns off the previously chosen slot's outline before this slot becomes the one
			// stored in ms_init.
			if(ms_init.sprite_NowIconLine != null)
			{
				ms_init.sprite_NowIconLine.spriteName = "No";
			}
			ms_init.now_mSelectNum = IDXd;

			GameManager.StringBuilderRemove();
			string str = GameManager.sb.Append("mkSpr_").Append(IDXd - 1).ToString();
			ms_init.sprite_SelectIcon.spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(str)[0];
			ms_init.sprite_SelectIcon.MakePixelPerfect();

			GameManager.StringBuilderRemove();

			ms_init.label_SelectName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_na")[IDXd - 1];
			// The rank from mk_rt picks the name color, the outline sprite number (rank + 2) and
			// the outline width below.
			int rank = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_rt")[IDXd - 1]);
			ms_init.label_SelectName.color = GameManager.making_popup.rating_color[rank];
			ms_init.label_SelectInfo.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_el")[IDXd - 1].Replace("\\n","\n");
			sprite_IconLine.spriteName = "making_bg7";
			ms_init.sprite_NowIconLine = sprite_IconLine;

			GameManager.StringBuilderRemove();
			ms_init.sprite_oora_boxline.spriteName = GameManager.sb.Append("illust_outline").Append(rank + 2).ToString();

			// The width defaults to 220: rank 0 gives 206, rank 3 gives 224, and any other rank
			// keeps 220.
			int x_pos = 220;
			switch (rank) 
			{
			case 0:
				x_pos = 206;
				break;
			case 1:
				x_pos = 220;
				break;
			case 2:
				x_pos = 220;
				break;
			case 3:
				x_pos = 224;
				break;
			}//end switch

			ms_init.sprite_oora_boxline.SetDimensions(x_pos,59);

			GameManager.making_popup.ms_init.ReleaseOrSelectButton(IDXd);
			break;
		}//end switch
	}
}
