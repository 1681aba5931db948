/*
 * Fills one mail's reward row. SetData looks up the mail at idx in MailBoxList, shows its
 * localized title, then walks up to 10 slots. Each slot gets its atlas, sprite, depth, scale and
 * an "x<amount>" label from the matching entries of the comma-separated r_type and r_num lists,
 * with the type string split on '_'.
 */
using UnityEngine;
using Boomlagoon.JSON;

/*
 * 우편 보상 
 * */
public class MailReward : MonoBehaviour {
	
	[SerializeField]
	private UILabel lab_subtitle;
	[SerializeField]
	private UISprite[] spr_reward;
	[SerializeField]
	private UILabel[] lab_reward;

	[SerializeField]
	private ButtonMng bm;
	
	[SerializeField]
	private UIAtlas[] atlas_list;	
	private int mail_SlotMax=10;
	
	public void SetData(int idx,int r_idx){
		// The reward index is kept on the button so its click handler knows which mail to claim.
		bm.etcNumber = r_idx;
		JSONObject aMailData = MailBoxList.getInstance().GetMailBoxList()[idx];
		string aCountry = NetworkManager.Instance.AppCountry();
		string[] aType = aMailData["r_type"].Str.Split(',');
		string[] aNum = aMailData["r_num"].Str.Split(',');
		string aTitle =string.Empty;
		// The localized title is encoded so it can be compared with a fixed encoded key; a match
		// shows etc_string 0, otherwise the title is decoded back.
		string aMail_Title = GameDatabase.EncodeString(GameManager.gm.MailInitObjece().MailTitle(aCountry,aMailData["r_title"].Str));
		
		switch(aMail_Title)
		{
		case "7KCR7IaN67O07IOBIQ==":
			aTitle =GameDatabase.EtcStringLoad("etc_string",0);
		break;
		default:
			aTitle = GameDatabase.DecodeString(aMail_Title);
		break;
		}
		GameManager.StringBuilderRemove();
		lab_subtitle.text =GameManager.sb.Append(aTitle).Append("!").ToString();
		
		// Slots past the end of the list or with an empty type get the "No" sprite and an empty
		// label, overwriting any earlier mail's data.
		for(int i =0;i<mail_SlotMax;i++)	
		{
			if(i < aType.Length && aType[i] !=string.Empty)
			{
				// Position is reset on every slot because the costume branch moves the sprite.
				spr_reward[i].transform.localPosition =Vector3.zero;
				GameManager.StringBuilderRemove();
				// aNum is indexed by the same i, so r_num needs at least as many entries as
				// r_type.
				lab_reward[i].text = GameManager.sb.Append("x").Append(aNum[i]).ToString();
				string[] aSplitType = aType[i].Split('_');
				// "jry_3_2" becomes sprite "jewelry_3_2" at 0.65 scale.
				if(aSplitType[0] == "jry")
				{
					spr_reward[i].atlas = atlas_list[(int)InGameEtc.SpriteIndex.jewel];
					spr_reward[i].depth = 40;
					int aIdx = int.Parse(aSplitType[1]);
					int aType_Idx = int.Parse(aSplitType[2]);
					GameManager.StringBuilderRemove();
					spr_reward[i].spriteName = GameManager.sb.Append("jewelry_").Append(aIdx).Append("_").Append(aType_Idx).ToString();
					spr_reward[i].MakePixelPerfect();
					spr_reward[i].transform.localScale = new Vector2(0.65f,0.65f);
				}else if(aSplitType[0] == "mbox")
				{
					spr_reward[i].atlas = atlas_list[(int)InGameEtc.SpriteIndex.etc_item ];
					spr_reward[i].depth = 30;
					int aIdx = int.Parse(aSplitType[1]);
					GameManager.StringBuilderRemove();
					spr_reward[i].spriteName = GameManager.sb.Append("materialbox_").Append(aIdx).ToString();
					spr_reward[i].MakePixelPerfect();
					spr_reward[i].transform.localScale = new Vector2(0.8f,0.8f);
				}
				else if(aSplitType[0] == "dbox")
				{
					spr_reward[i].atlas = atlas_list[(int)InGameEtc.SpriteIndex.etc_item ];
					spr_reward[i].depth = 50;
					spr_reward[i].spriteName = "diabox";
					spr_reward[i].MakePixelPerfect();
					spr_reward[i].transform.localScale = new Vector2(0.55f,0.55f);
				}else if(aSplitType[0] == "cost")
				{
					// The second part picks the prefix, so "cost_1_5" becomes "cost_armor_5" and
					// is moved to (-5,7).
					string[] aStr = {"cost_head_","cost_armor_","cost_gloves_","cost_shoes_"};
					int aType_num = int.Parse(aSplitType[1]);
					int aNum_Num = int.Parse(aSplitType[2]);
					
					spr_reward[i].atlas = atlas_list[(int)InGameEtc.SpriteIndex.Costumename];
					spr_reward[i].depth = 60;
					GameManager.StringBuilderRemove();
					spr_reward[i].spriteName = GameManager.sb.Append(aStr[aType_num]).Append(aNum_Num).ToString();
					spr_reward[i].MakePixelPerfect();
					switch(aType_num)
					{
					case 0:
					break;
					case 1:
						spr_reward[i].transform.localPosition = new Vector2(-5f,7);
					break;
					case 2:
						spr_reward[i].transform.localPosition = new Vector2(0,-8f);
					break;
					case 3:
						spr_reward[i].transform.localPosition = new Vector2(0,-5f);
					break;
					}
					spr_reward[i].transform.localScale =Vector3.one;
					// Pixel-perfect sizing is applied again after the scale reset, so the sprite
					// keeps its native size.
					spr_reward[i].MakePixelPerfect();
				}else
				{
					spr_reward[i].atlas = atlas_list[(int)InGameEtc.SpriteIndex.icon];
					spr_reward[i].depth = 20;
					GameManager.StringBuilderRemove();
					// Other types use the whole type string, for example "gold" becomes
					// "mail_reward_gold".
					spr_reward[i].spriteName = GameManager.sb.Append("mail_reward_").Append(aType[i]).ToString();
					spr_reward[i].MakePixelPerfect();
					spr_reward[i].transform.localScale =Vector2.one;
				}
			
			}else
			{
				spr_reward[i].spriteName = "No";
				lab_reward[i].text = string.Empty;
				spr_reward[i].atlas = atlas_list[(int)InGameEtc.SpriteIndex.icon];
				spr_reward[i].depth = 20;
			}
			
		}
	}
}
