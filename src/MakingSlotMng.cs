/*
 * Detail panel for the crafting recipe chosen by idx. MakingImteList compares owned ingredient
 * counts, money and stones against the recipe's requirements and shows each in white or gray. Only
 * when every check passes does it arm the start button with Making_Start and the recipe index. An
 * idx of -1 clears the panel instead, and OnEnable refreshes it only once the userData12 entry
 * exists.
 */
using UnityEngine;
using System.Collections.Generic;
using ScottGarland;

public class MakingSlotMng : MonoBehaviour
{
	#region Variable
	[SerializeField] UISprite Making_Icon;
	[SerializeField] UISprite[] Slot_Item;
	[SerializeField] UILabel[] Slot_Item_Num;

	[SerializeField] UILabel Making_Price;
	[SerializeField] UILabel Making_Name;
	[SerializeField] UILabel Making_Explanation;
	[SerializeField] ButtonMng MakingButton;
	[SerializeField] UISprite MakingBTNSpr;
	public int idx = -1;

	[SerializeField] List<int> itemCnt = new List<int>();

	[SerializeField] GameObject onEffect;

	[SerializeField] UILabel Makin_Price_ston;

	[SerializeField] UISprite Making_StonSpr;
	[SerializeField] UISprite Making_MoneySpr;

	[SerializeField] UILabel Making_ResultPercent;
	#endregion

	void OnEnable()
	{
		if(GameDatabase.GetInstance().userDicData.ContainsKey("userData12"))
		{
			MakingImteList();
		}
	}

	/// <summary>
	/// Scales ingredient icons after MakePixelPerfect. Every slot except slot ONE is shrunk to 0.3;
	/// slot ONE is shrunk only for recipe ZERO or FOUR and otherwise keeps full size.
	/// </summary>
	void SlotItemIconSize(int oorNum, int sprNum)
	{
		Slot_Item[sprNum].MakePixelPerfect();
		if(sprNum != GameManager.ONE)
		{
			Slot_Item[sprNum].transform.localScale = Vector3.one * 0.3f;
		}
		else
		{
			switch (oorNum) 
			{
			case GameManager.ZERO:
			case GameManager.FOUR:
				Slot_Item[sprNum].transform.localScale = Vector3.one * 0.3f;
				break;
			default:
				Slot_Item[sprNum].transform.localScale = Vector3.one;
				break;
			}
		}
	}

	public void MakingImteList()
	{
		if(idx != -1)
		{
			itemCnt.Clear();
			bool is_making_check = true;

			GameManager.StringBuilderRemove();
			string str = GameManager.sb.Append("mkSpr_").Append(idx).ToString();
			Making_Icon.spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(str)[0];
			Making_Icon.MakePixelPerfect();

			string str_making = GameDatabase.GetInstance().LoadMakingDicData(idx);
			string[] making_str = GameDatabase.GetInstance().MakingStringChangeArray(str_making);
			// Field 0 of the saved entry is skipped here. Later fields that are empty or "-1" are
			// dropped, so itemCnt holds only ingredient counts, and its entry i lines up with
			// requirement i + ONE in the mk_ row.
			for(int i=1; i<making_str.Length; i++)
			{
				if(making_str[i] != string.Empty && making_str[i] != "-1")
				{
					itemCnt.Add(int.Parse(making_str[i]));
				}
			}

			int rank = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_rt")[idx]);

			// The shown chance is the base mk_percent value plus the rebirth bonus for this rank,
			// with two decimals; for example, 40 plus 2.5 shows 42.50%.
			float now_resultPercent = float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_percent")[idx]);
			now_resultPercent += GameDatabase.GetInstance().rDataReturn.RebirthMakingPlusPercent(rank);
			
			string plusPersentString =  GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[350];
			
			GameManager.StringBuilderRemove();
			Making_ResultPercent.text = GameManager.sb.Append(plusPersentString).Append(now_resultPercent.ToString("N2")).Append("%").ToString();
			
			for(int i=0; i<Slot_Item_Num.Length; i++)
			{
				if(i < itemCnt.Count)
				{
					GameManager.StringBuilderRemove();
					string need_cnt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(GameManager.sb.Append("mk_").Append(idx).ToString())[i+GameManager.ONE];
					
					GameManager.StringBuilderRemove();
					Slot_Item_Num[i].text = GameManager.sb.Append(itemCnt[i]).Append("/").Append(need_cnt).ToString();
					
					GameManager.StringBuilderRemove();
					string str_Spr = GameManager.sb.Append("mkSpr_").Append(idx).ToString();
					Slot_Item[i].spriteName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(str_Spr)[i + GameManager.ONE];
					SlotItemIconSize(idx, i);
					// Any one short ingredient clears is_making_check, which keeps the start
					// button disarmed. A count equal to the need passes.
					if(itemCnt[i] < int.Parse(need_cnt))
					{
						if(is_making_check)
						{
							is_making_check = false;
						}
						Slot_Item_Num[i].color = Color.gray;
					}
					else
					{
						Slot_Item_Num[i].color = Color.white;
					}
				}
				else
				{
					Slot_Item_Num[i].text = string.Empty;
					Slot_Item[i].spriteName = "No";
				}
			}//end for
			
			Making_Explanation.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_el")[idx].Replace("\\n","\n");
			
			// Money is held as BigInteger values and compared with <, so a price exactly equal to
			// the total money passes.
			BigInteger allMoney = GameManager.GetAllMoney();
			BigInteger makingMoney = GameManager.ConvertBigIntegerMoney(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_price")[idx]);
			
			bool Money_check = false;
			bool Ston_check = false;
			bool Enter_check = false;
			
			Making_Price.text = GameManager.ConvertMoneyToString(makingMoney.ToString());
			
			if(allMoney < makingMoney)
			{
				Making_Price.color = Color.gray;
			}
			else
			{
				Money_check = true;
				Making_Price.color = Color.white;
			}
			
			// Enter_check requires field ONE of the saved entry to be above zero.
			if(int.Parse(making_str[GameManager.ONE]) > GameManager.ZERO)
			{
				Enter_check = true;
			}
			
			int ston_price = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_price_ston")[idx]);
			// Owned stones are read from field FOUR of the userData0 entry and parsed as an int.
			int player_Ston = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", GameManager.FOUR));
			
			GameManager.StringBuilderRemove();
			Makin_Price_ston.text = GameManager.sb.Append("x").Append(ston_price).ToString();
			
			if(player_Ston < ston_price)
			{
				Makin_Price_ston.color = Color.gray;
			}
			else
			{
				Ston_check = true;
				Makin_Price_ston.color = Color.white;
			}

			string enterString = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[351];
			GameManager.StringBuilderRemove();
			Making_Name.text = GameManager.sb.Append(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_na")[idx]).Append(enterString).ToString();

			// All four checks must pass: ingredients, money, stones and the field ONE count.
			// Otherwise the tag becomes None, etcNumber becomes -1, and the name and button turn
			// gray.
			if(is_making_check && Money_check && Ston_check && Enter_check)
			{
				NGUITools.SetActive(onEffect, true);
				MakingButton.bt = ButtonTag.Making_Start;
				MakingButton.etcNumber = idx;
				Making_Name.color = GameManager.making_popup.rating_color[rank];
				MakingBTNSpr.spriteName = "making_start_bg";
			}
			else
			{
				NGUITools.SetActive(onEffect, false);
				MakingButton.etcNumber = -1;
				MakingButton.bt = ButtonTag.None;
				Making_Name.color = Color.gray;
				MakingBTNSpr.spriteName = "making_start_bg_gray";
				
			}
			
			Making_StonSpr.spriteName = "main-copy_39";
			Making_MoneySpr.spriteName = "main-copy_32";
		}//end if idx != -1
		else if(idx == -1)
		{
			NGUITools.SetActive(onEffect, false);
			MakingButton.bt = ButtonTag.None;
			Making_Price.text = string.Empty;
			Makin_Price_ston.text = string.Empty;
			Making_Name.text = string.Empty;
			MakingBTNSpr.spriteName = "making_start_bg_gray";
			Making_Icon.spriteName = "No";
			Making_ResultPercent.text = string.Empty;
			
			Making_Explanation.text = string.Empty;
			Making_StonSpr.spriteName = string.Empty;
			Making_MoneySpr.spriteName = string.Empty;
			
			for(int i=0; i<Slot_Item_Num.Length; i++)
			{
				Slot_Item_Num[i].text = string.Empty;
				Slot_Item[i].spriteName = "No";
			}//end for
		}
	}
}
