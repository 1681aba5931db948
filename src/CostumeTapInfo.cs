/*
 * Drives a four-tab costume screen in which the selected tab indexes all parallel per-tab arrays.
 * OnStart builds the ordered list of item numbers in getCostOX from the save dictionary and then
 * calls SelectInfo. SelectInfo pushes that list into the pooled list slots, sets the preview icon
 * and calls the summary, name and button refresh methods in turn. NowCostumeWearButton picks one
 * of three button layouts (worn, not owned, owned) and checks materials and currency for the two
 * purchase paths. The last three methods only send wear, buy and release changes through
 * NetworkManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ScottGarland;

public class CostumeTapInfo : MonoBehaviour
{
	/// <summary>
	/// Receives the tab, item number, owned state and rating at the end of every
	/// NowCostumeWearButton call.
	/// </summary>
	public CostumeButtonTap cbt;
	/// <summary>
	/// Zero-based tab from 0 to 3; it indexes constDataName, frontName_str, costumeRating,
	/// costumeName_str, resCostumeAtlasPref and spr_costButtonBg.
	/// </summary>
	public int nowSelectTap;
	/// <summary>
	/// One-based item number within the tab; 0 means nothing is selected, and most lookups subtract
	/// 1 from it.
	/// </summary>
	public int nowSelectNumber;
	public int nowSelectRating;
	
	/// <summary>
	/// Pooled list rows; only the first getCostOX.Count rows are shown, and the rest get number -1
	/// and are hidden.
	/// </summary>
	[SerializeField] private List<CostumeListInfo> cost_object_info = new List<CostumeListInfo>();

	[SerializeField] private UISprite spr_selectIcon;

    [SerializeField] private GameObject choCostumeUseBg;
	public GameObject cho_up_stateBox;
	
	public CostumeButton[] costButton;
    public UISprite[] spr_costButtonBg;

	/// <summary>
	/// Save dictionary name per tab; key 0 is read as the worn item number, and keys 1 to n as
	/// per-item flags where "1" counts as owned and "0" as not owned.
	/// </summary>
	public string[] constDataName = {"userData17", "userData18", "userData19", "userData20"};
	/// <summary>
	/// Display order of item numbers for the current tab, rebuilt by OnStart; row i of
	/// cost_object_info shows entry i.
	/// </summary>
	public List<int> getCostOX = new List<int>();
	public string[] frontName_str = {"cost_head_", "cost_armor_", "cost_gloves_", "cost_shoes_"};
	
	public string[] costumeName_str = {"costume_head_name", "costume_amor_name", "costume_gloves_name", "costume_shoes_name"};
	public string[] costumeAbility_str = {"costume_head_ability", "costume_amor_ability", "costume_gloves_ability", "costume_shoes_ability"};
	
	public string[] costumeRating = {"costume_head_rating", "costume_amor_rating", "costume_gloves_rating", "costume_shoes_rating"};
	
	[SerializeField] private Transform tr_icon;
	[SerializeField] private Vector2[] c_head_pos;
	[SerializeField] private Vector2[] c_armor_pos;
	[SerializeField] private Vector2[] c_gloves_pos;
	[SerializeField] private Vector2[] c_shoes_pos;
	
	public Vector2[] c_head_listPos;
	public Vector2[] c_armor_listPos;
	public Vector2[] c_gloves_listPos;
	public Vector2[] c_shoes_listPos;
	
	[SerializeField] private CostumeButton cost_release_Button;
	[SerializeField] private CostumeButton cost_hide_Button;
	[SerializeField] private CostumeButton cost_wear_Button;
	
	
	[SerializeField] private CostumeButton cost_buy1_button;
	[SerializeField] private UILabel cost_buy1_label1;
	[SerializeField] private UISprite[] Making_itemSpr;
	[SerializeField] private UILabel[] Making_itemCnt;
	[SerializeField] private UILabel[] Making_itemLackCnt;
	[SerializeField] private UILabel mk_money_buyErr;
	[SerializeField] private UILabel ston_buyErr;
	
	[SerializeField] private CostumeButton cost_buy2_button;
	[SerializeField] private UISprite cost_buy2_icon;
	[SerializeField] private UILabel cost_buy2_label;
    
    public GameObject costumeBuyPopUp;//구매창
    public CostumeButton costumeOkBtn;//구매창 확인버튼
    public UILabel costumeBuyText;//구매 확인창 레이블

    [SerializeField] private UISprite costBuy1_spr;
    [SerializeField] private UISprite costBuy2_spr;
	
	[SerializeField] private UISprite costHide_spr;

	[SerializeField] private UILabel costGetAllCnt;
	[SerializeField] private UILabel costAllAbility;
	
	[SerializeField] private UILabel costName;
	public UILabel costInfo;
	[SerializeField] private UILabel costAllInfoText;
	[SerializeField] private UISprite costRating;
	public UIDraggablePanel2 ud_panel2;
	
	[SerializeField] private Transform BuyButtonParent;
	
	public Color[] nameColor;
	
	/// <summary>
	/// Width of the rating outline sprite, indexed by rating minus 1, so ratings must lie between 1
	/// and 6.
	/// </summary>
	private int[] cRatingSizeX = {244, 240, 254, 254, 258, 258};
	
	public CostumeListInfo costListSelectInfo;
	
	[HideInInspector]
	public UIAtlas[] resCostumeAtlasPref = new UIAtlas[4];
	
	/// <summary>
	/// Outer key is the zero-based item index and inner key is a material index from 0 to 23,
	/// mapped to the required count; it is replaced on each unowned selection.
	/// </summary>
	public Dictionary<int, Dictionary<int, long>> getMkKeyValue = new Dictionary<int, Dictionary<int, long>>();
	public Transform choUseTransEff;//costAbilityUse
	
	/// <summary>
	/// Shows or hides the lock box over the upgrade state panel; the matching Off method below
	/// undoes it.
	/// </summary>
	public void ChoCostumeUpStateLockBoxOn()
	{
		NGUITools.SetActive(cho_up_stateBox, true);
	}

	public void ChoCostumeUpStateLockBoxOff()
	{
		NGUITools.SetActive(cho_up_stateBox, false);
	}
	
	[SerializeField] private GameObject objCbtObjectParent;
	public bool buy1Bool = false;
	private bool buy2Bool = false;
	/// <summary>
	/// Rebuilds getCostOX for the current tab and refreshes the whole view; nowSelectTap must
	/// already be set before the call.
	/// </summary>
	public void OnStart()
	{
		string db = constDataName[nowSelectTap];
		
		bool costumeUserDataInsert = false;
		
		// When key 30 of userData17 reads 0, the one-time tutorial path runs: it marks item 30
		// owned, writes key 31 of userData0 as "0", equips the hat, opens the tutorial popup and
		// sends the insert.
		int tutorialCheck = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData17", 30));
		if(tutorialCheck == 0)
		{
			nowSelectNumber = 30;//tutorial_first_in_costume에 쓰이는 데이터
			nowSelectRating = 2;//tutorial_first_in_costume에 쓰이는 데이터

			GameDatabase.GetInstance().DictionarySetData("userData17", 30, "1");
			GameDatabase.GetInstance().DictionarySetData("userData0", 31, "0");
			GameManager.gm.pEquipment.SetEquipmentWear("hat");

			GameObject ob = UnityEngine.Object.Instantiate(GameDatabase.LoadResourcesPrefab("tutorial_first_in_costume")) as GameObject;
			ob.transform.parent = GameManager.swordUIBoxPopUpParent.transform;
			GameManager.PrefabCreatePRSDefalt(ob);
			GameManager.gm.POPUP_OPEN(ob);

			NetworkManager.Instance.CostumeInsertSender(1, 30, 1);

			costumeUserDataInsert = true;
		}		
		// Resets the scroll panel before the list contents change.
		ud_panel2.ResetPosition();		
		// The selection is reset to the worn item of this tab, so a fresh open always starts on
		// what is worn (0 if nothing is).
		nowSelectNumber = int.Parse( GameDatabase.GetInstance().DictionaryGetData(db,0) );

		getCostOX.Clear();
		int aa = CostumeData.CosutmeListCnt( nowSelectTap );
		
		// In the tutorial pass, item 30 is placed first so it heads the list.
		if( costumeUserDataInsert )				getCostOX.Add(30);
		int now = int.Parse( GameDatabase.GetInstance().DictionaryGetData(db,0));

		//착용상태 체크
		for (int i = 1; i <= aa; i++)
		{
			int numCheck = int.Parse( GameDatabase.GetInstance().DictionaryGetData(db,i) );
			if (numCheck == 1 && i == now)
			{
				getCostOX.Add(i);
				break;
			}
		}
			
		//높은등급 체크
		int cCHighRating = 6;
		int setRating    = 6;
		for (int r_count = cCHighRating ; r_count > 0; r_count--)
		{
			for(int i = 1; i <= aa; i++)
			{
				int numRating = int.Parse( GameDatabase.GetInstance().gInfoValue.GetTxtFileData(costumeRating[nowSelectTap])[i-1]);
				
				if( numRating == setRating
				   && GameDatabase.GetInstance().DictionaryGetData(db,i) == "1"
				   && i != now )
				{
					getCostOX.Add(i);
				}
			}
			
			if( setRating > 0 )
				setRating--;
		}
		
		//높은등급 개척 체크 
		int cCHighRating2 = 6;
		int setRating2    = 6;
		for (int r_count = cCHighRating2 ; r_count > 0; r_count--)
		{
			for(int i = 1; i <= aa; i++)
			{
				int numRating = int.Parse( GameDatabase.GetInstance().gInfoValue.GetTxtFileData(costumeRating[nowSelectTap])[i-1]);
				
				if( numRating == setRating2
				   && GameDatabase.GetInstance().DictionaryGetData(db,i) == "0" )
				{
					getCostOX.Add(i);
				}
			}
			
			if( setRating2 > 0 )
				setRating2--;
		}
		
		// Item 30 was both put at the front and added again by the rating passes; scanning from
		// the end removes the later copy and keeps the one at the front.
		if(costumeUserDataInsert)
		{
			for(int i= getCostOX.Count-1; i > 0; i--)
			{
				if( getCostOX[i] == 30 )
				{
					getCostOX.RemoveAt(i);
					break;
				}
			}
		}

		if(int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData17", 36)) != 1) // 투명모자는 운영자나 테스터만 착용가능합니다.
		{
			for(int i = 0 ; i < getCostOX.Count; i++)
			{
				if(getCostOX[i] == 36)
				{
					getCostOX.RemoveAt(i);
					break;
				}
			}
		}
		
		SelectInfo();
	}
	
	/// <summary>
	/// Paints the current tab and selection from getCostOX, nowSelectTap and nowSelectNumber
	/// without rebuilding the list, so it can be called on its own after the selection changes.
	/// </summary>
	public void SelectInfo()
	{    
		// Tab numbers here are one-based, hence the +1; the result is compared with item numbers
		// to find the row that gets the use effect.
		int costAbilityWearIdx = CostumeData.ChoAbilityWearIdx(nowSelectTap+1);//스탯 어빌리티반영된 의상 번호 
		
		bool costumeCheckOx = false;
		
		for(int i = 0; i < 4; i++)
		{
			if(i == nowSelectTap)
			{
				spr_costButtonBg[i].color = Color.white;
			}
			else
			{
				spr_costButtonBg[i].color = Color.black;
			}
		}
	
		spr_selectIcon.atlas = resCostumeAtlasPref[nowSelectTap];
		// Number 0 shows the "No" sprite and hides the detail group; otherwise the position arrays
		// and sprite suffix use number minus 1.
		if(nowSelectNumber == 0)
		{
			spr_selectIcon.spriteName = "No";
			NGUITools.SetActive(objCbtObjectParent, false);
		}
		else
		{
			NGUITools.SetActive(objCbtObjectParent, true);
			
			switch(nowSelectTap)
			{
			case 0: tr_icon.localPosition = c_head_pos[nowSelectNumber-1];    break;
			case 1: tr_icon.localPosition = c_armor_pos[nowSelectNumber-1];   break;
			case 2: tr_icon.localPosition = c_gloves_pos[nowSelectNumber-1];  break;
			case 3: tr_icon.localPosition = c_shoes_pos[nowSelectNumber-1];   break;
			}

			GameManager.StringBuilderRemove();
			// The sprite name is the tab prefix plus the zero-based index, for example tab 1 with
			// number 5 gives "cost_armor_4". The prefix is read through
			// GameManager.gm.mCostumeTapInfo rather than this instance.
			spr_selectIcon.spriteName = GameManager.sb.Append(GameManager.gm.mCostumeTapInfo.frontName_str[nowSelectTap]).Append(nowSelectNumber-1).ToString();
			spr_selectIcon.MakePixelPerfect();
		}
		
		ChoCostumeBg();
		string db = constDataName[nowSelectTap];
		for (int i = 0; i < cost_object_info.Count; i++)
		{
			int aa = CostumeData.CosutmeListCnt( nowSelectTap );
			
			if (i < getCostOX.Count)
			{
				cost_object_info[i].number = getCostOX[i];
				
				// Once the ability-worn row is found, costumeCheckOx stays true for every later
				// row in this pass, and the effect transform is moved under that row.
				if (costAbilityWearIdx == getCostOX[i])
				{
					costumeCheckOx = true;
					
					choUseTransEff.parent = cost_object_info[i].transform;
					choUseTransEff.localPosition = Vector3.zero;
					NGUITools.SetActive(choUseTransEff.gameObject, true);
				}
				
				if(cost_object_info[i].number == nowSelectNumber)
				{
					costListSelectInfo = cost_object_info[i];
					costListSelectInfo.SetData(costumeCheckOx,null);
				}
				
				if(int.Parse(GameDatabase.GetInstance().DictionaryGetData(db,getCostOX[i])) == 0)
				{
					cost_object_info[i].costumeDataOX = false;
				}
				else
				{
					cost_object_info[i].costumeDataOX = true;
				}
				
				NGUITools.SetActive(cost_object_info[i].gameObject, true);
			}
			else
			{
				cost_object_info[i].number = -1;
				cost_object_info[i].costumeDataOX = false;
				
				NGUITools.SetActive(cost_object_info[i].gameObject, false);
			}
			
			// Every row, hidden ones included, gets the tab's item count and a SetData call.
			cost_object_info[i].maxCnt = aa;
			
			cost_object_info[i].SetData(costumeCheckOx, this.resCostumeAtlasPref[nowSelectTap] );
		}
		
		bool buyState = CostumeData.CheckingCostumeBuy(nowSelectTap,nowSelectNumber);
		
		AllAbilityAllCount();
		
		// The button layout is only refreshed for a real selection, because NowCostumeWearButton
		// indexes rating data with number minus 1.
		if(nowSelectNumber != 0)
		{
			NowCostumeWearButton(buyState);
		}
		// No row matched the ability-worn item, so the effect left over from an earlier refresh is
		// hidden.
		if( costumeCheckOx == false )
		{
			NGUITools.SetActive(choUseTransEff.gameObject,false);
		}
		
		
	}
	
	/// <summary>
	/// 코스튬 사용효과 BG추가
	/// </summary>
	public void ChoCostumeBg()
	{
		// The background is shown only when the lookup returns exactly 1.
		int wearIndex = CostumeData.ChoCostumeUseAbility(nowSelectTap + 1, nowSelectNumber);
		
		if(wearIndex == 1)
		{
			NGUITools.SetActive(choCostumeUseBg, true);
		}
		else
		{
			NGUITools.SetActive(choCostumeUseBg, false);
		}
	}
	
	/// <summary>
	/// Fills the summary labels: the owned count, the tab's total ability, and the name, rating
	/// frame, color and ability of the selected item.
	/// </summary>
	public void AllAbilityAllCount()
	{
		int getCostCnt = 0;
		// Counts "1" flags over keys 1 to 49 whatever the tab's real item count; the total comes
		// from CosutmeListCnt, for example "12/30".
		for (int i = 1; i <= 49; i++)
		{
			if (GameDatabase.GetInstance().DictionaryGetData(constDataName[nowSelectTap], i) == "1")
			{
				getCostCnt++;
			}
		}
		
		int costCnt = CostumeData.CosutmeListCnt( nowSelectTap );
		
		GameManager.StringBuilderRemove();
		costGetAllCnt.text = GameManager.sb.Append(getCostCnt).Append("/").Append(costCnt).ToString();
		
		
		string tmpCostumeName_str = "";
		switch(nowSelectTap)
		{
		case 0:
			tmpCostumeName_str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[338];
			
			break;
			
		case 1:
			tmpCostumeName_str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[339];
			break;
			
		case 2:
			tmpCostumeName_str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[340];
			break;
			
		case 3:
			tmpCostumeName_str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[341];
			break;
			
		}
		
		float[] ab = CostumeData.CostumeGetAbility(nowSelectTap);
		GameManager.StringBuilderRemove();
		costAllAbility.text = GameManager.sb.Append(tmpCostumeName_str).Append((ab[0]+ab[1]).ToString("N2")).Append("%").ToString();
		
		if (nowSelectNumber > 0)
		{
			GameManager.StringBuilderRemove();
			// The rating from the text table picks both the "illust_outlineN" sprite and, through
			// rating minus 1, the width and the name color.
			int isRating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(costumeRating[nowSelectTap])[nowSelectNumber - 1]);
			costRating.spriteName = GameManager.sb.Append("illust_outline").Append(isRating).ToString();
			costRating.width = cRatingSizeX[isRating - 1];
			CostumeName();
			
			costName.color = nameColor[isRating-1];
			
			GameManager.StringBuilderRemove();
			costInfo.text = GameManager.sb.Append(tmpCostumeName_str).Append((ab[2]).ToString("N2")).Append("%").ToString();
			
		}
		else
		{
			// With nothing selected, only the name is cleared; the rating sprite and costInfo keep
			// their earlier values.
			costName.text = string.Empty;
		}
		
		NoWearCostumeHihg2Text();
	}
	
	public void CostumeName()
	{	
		// Literal backslash-n sequences in the table text become real line breaks.
		string str_costumeN = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(costumeName_str[nowSelectTap])[nowSelectNumber-1].Replace("\\n","\n");
		
		int costmType = nowSelectTap;
		int costmNum = nowSelectNumber;
		costmNum -= 1;
		int cmakeSuccessNum = CostumeData.CostumeMakingSuccessCount(costmType, costmNum);
		int choCostLevel = CostumeData.ChoCostumeLevel(costmType,costmNum);
		
		
		// The level prefix is added when the level is at least 1 or the item has been made at
		// least once, for example level 3 gives "Lv3, " followed by the name; otherwise the plain
		// name is shown.
		if(choCostLevel >= 1 || cmakeSuccessNum > 0)
		{
			GameManager.StringBuilderRemove();
			string costTmpLevelName = GameManager.sb.Append("Lv").Append(choCostLevel).Append(", ").Append(str_costumeN).ToString();
			
			costName.text = costTmpLevelName;
		}
		else
		{
			costName.text = str_costumeN;
		}
	}
	
	void NoWearCostumeHihg2Text()
	{	
		float[] ab = CostumeData.CostumeGetAbility(nowSelectTap);
		string tmpHaveStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[342];
		string tmpWearStr = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[343];
		
		GameManager.StringBuilderRemove();
		costAllInfoText.text = GameManager.sb.Append(tmpHaveStr).Append(ab[0].ToString("N2")).Append("% + ").Append(tmpWearStr).Append(ab[1].ToString("N2")).Append("%").ToString();
	}

	/// <summary>
	/// Maps the tab and zero-based item index to a layout: 2 shows only buy2 and moves the parent
	/// to x -65, 1 shows only buy1 at x 42, and the default -1 shows both centred.
	/// </summary>
	void CostumeBuyTypeButton()
	{
		int buttonType = 0;
		switch(nowSelectTap)
		{
		case 0: 
			switch(nowSelectNumber-1)
			{
			case 23: case 33: case 34: case 38: case 39: case 40: case 41: case 43: case 44: case 46: case 47: case 48:
				buttonType = 2;
				break;
				
			case 36: case 37: case 42: case 45:
				buttonType = 1;
				break;
				
			// Index 35 of tab 0 is the only case giving 0, which hides both buy buttons and leaves
			// the parent position as it was.
			case 35:
				buttonType = 0;
				break;
				
			default:
				buttonType = -1;
				break;
			}
			break;
			
		case 1:
			switch(nowSelectNumber-1)
			{	            
			case 15: case 16: case 19: case 20: case 21: case 22: case 24: case 25: case 27: case 28: case 29:
				buttonType = 2;
				break;
				
			case 17: case 18: case 23: case 26:
				buttonType = 1;
				break;
				
				
			default:
				buttonType = -1;
				break;
			}
			break;
		case 2:
			switch(nowSelectNumber-1)
			{
			case 15: case 16: case 19: case 20: case 21: case 22: case 24: case 25: case 27: case 28: case 29:
				buttonType = 2;
				break;
				
			case 17: case 18: case 23: case 26:
				buttonType = 1;
				break;
			default:
				buttonType = -1;
				break;
			}
			break;
			
		case 3:
			switch(nowSelectNumber-1)
			{
				
				
			case 15: case 16: case 19: case 20: case 21: case 22: case 24: case 25: case 27: case 28: case 29:
				buttonType = 2;
				break;
				
			case 17: case 18: case 23: case 26:
				buttonType = 1;
				break;
			default:
				buttonType = -1;
				break;
			}
			break;
		}
		switch(buttonType)
		{
		case 0:
			NGUITools.SetActive(cost_buy1_button.gameObject,false);
			NGUITools.SetActive(cost_buy2_button.gameObject,false);
			break;
			
		case 1:
			BuyButtonParent.transform.localPosition = new Vector3(42.0f, 0.0f, 0.0f);
			NGUITools.SetActive(cost_buy1_button.gameObject,true);
			NGUITools.SetActive(cost_buy2_button.gameObject,false);
			
			break;
			
		case 2:
			BuyButtonParent.transform.localPosition = new Vector3(-65.0f, 0.0f, 0.0f);
			NGUITools.SetActive(cost_buy1_button.gameObject,false);
			NGUITools.SetActive(cost_buy2_button.gameObject,true);
			
			break;
			
		default:
			BuyButtonParent.transform.localPosition = Vector3.zero;
			NGUITools.SetActive(cost_buy1_button.gameObject,true);
			NGUITools.SetActive(cost_buy2_button.gameObject,true);
			
			break;
		}
	}
	
	/// <summary>
	/// Sets the button layout for the selection: worn shows release, hide and wear all switched on;
	/// not owned shows purchase details; owned shows the three buttons with only wear switched on.
	/// </summary>
	public void NowCostumeWearButton(bool buyState)
	{
		int MKcheckCnt = 0;
		// Both purchase flags start false on every call, so in the worn and owned branches Type2
		// at the end always shows the gray, unavailable state.
		buy1Bool = false;
		buy2Bool = false;
		
		int nowWearNum = int.Parse(GameDatabase.GetInstance().DictionaryGetData(constDataName[nowSelectTap], 0));
		
		int isRating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(costumeRating[nowSelectTap])[nowSelectNumber-1]);
		nowSelectRating = isRating;
		
		object[] costObjectArray = CostumeData.CostumeBuyTypeCnt(nowSelectTap, isRating, nowSelectNumber-1);
		
		if( nowWearNum == nowSelectNumber )//착용중
		{
			cost_release_Button.ButtonOn();
			cost_hide_Button.ButtonOn();
			cost_wear_Button.ButtonOn();
			
			NGUITools.SetActive(cost_buy1_button.gameObject,false);
			NGUITools.SetActive(cost_buy2_button.gameObject,false);
			
			NGUITools.SetActive(cost_release_Button.gameObject,true);
			NGUITools.SetActive(cost_hide_Button.gameObject,true);
			NGUITools.SetActive(cost_wear_Button.gameObject,true);
		}
		else if( !buyState )//가지고있지않은상태
		{
			NGUITools.SetActive(cost_release_Button.gameObject,false);
			NGUITools.SetActive(cost_hide_Button.gameObject,false);
			NGUITools.SetActive(cost_wear_Button.gameObject,false);
			
			BigInteger helmBuyGold = CostumeData.SRating_BuyGold(nowSelectTap, nowSelectNumber, isRating);
			
			cost_buy1_label1.text = GameManager.ConvertMoneyToString(helmBuyGold.ToString()); 
			
			
			cost_buy2_label.text = costObjectArray[1].ToString();
			getMkKeyValue = CostumeData.CostumeBuyHeadMakingItem(nowSelectTap, nowSelectNumber-1);
			
			int mkSprCount = 0;
			
			// Each nonzero entry among the 24 material keys fills the next display slot, and the
			// same key in userData13 is read as the held count.
			if( getMkKeyValue != null && getMkKeyValue[nowSelectNumber-1] != null)
			{
				for(int i=0; i < 24; i++)
				{
					if(getMkKeyValue[nowSelectNumber-1][i] != 0)
					{   
						string sprMakingName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mkSpr_list")[i];
						Making_itemSpr[mkSprCount].spriteName = sprMakingName;
						Making_itemSpr[mkSprCount].MakePixelPerfect();
						
						long mkCnt = getMkKeyValue[nowSelectNumber-1][i];
						
						GameManager.StringBuilderRemove();
						Making_itemCnt[mkSprCount].text = GameManager.sb.Append("x").Append(mkCnt).ToString();
						
						long ivntNum = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13",i));
						
						// Covered materials count toward MKcheckCnt; otherwise the shortfall is
						// shown, for example 5 needed with 3 held gives "-2".
						if(getMkKeyValue[nowSelectNumber-1][i] <= ivntNum)
						{
							NGUITools.SetActive(Making_itemLackCnt[mkSprCount].gameObject, false);
							MKcheckCnt++;
						}
						else
						{
							long mkNumnn = getMkKeyValue[nowSelectNumber-1][i] - ivntNum;
							
							GameManager.StringBuilderRemove();
							Making_itemLackCnt[mkSprCount].text = GameManager.sb.Append("-").Append(mkNumnn).ToString();
							NGUITools.SetActive(Making_itemLackCnt[mkSprCount].gameObject, true);
						}
						
						mkSprCount++;
					}
				}
			}
			
			// Buy1 materials count as met when every listed material is covered, which includes
			// the case of no materials listed (0 == 0).
			if(mkSprCount == MKcheckCnt)
			{
				buy1Bool = true;
				mk_money_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[345];
			}
			else
			{
				mk_money_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[346];
			}
			
			// Unused slots are cleared only when fewer than four were filled.
			if(mkSprCount < 4)
			{
				for(int i = mkSprCount ; i < Making_itemSpr.Length ; i++)
				{
					Making_itemSpr[i].spriteName = "No";
					Making_itemCnt[i].text = string.Empty;
					NGUITools.SetActive(Making_itemLackCnt[i].gameObject, false);
				}
			}
			
			// The layout must be applied before the Type1 state, which then overwrites the
			// mk_money_buyErr text set just above with the money check.
			CostumeBuyTypeButton();
			CostumeBuyButton((int)CostumeBuyButtonChange.Type1,buy1Bool);
			
			// Held amount of the buy2 currency; if the name matches none of the three branches it
			// stays 0, so buy2 is allowed only for a price of 0 or less.
			long buy2GoodsCnt = 0;//userData0's key 
			
			if((string) costObjectArray[0] == "costume_buy_ston")
			{
				cost_buy2_icon.spriteName = "Quest_3";
				buy2GoodsCnt = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
			}
			else if((string) costObjectArray[0] == "costume_buy_diamond")
			{
				cost_buy2_icon.spriteName = "diamond";
				buy2GoodsCnt = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 44));
			}
			else if((string) costObjectArray[0] == "costume_buy_potion")
			{
				cost_buy2_icon.spriteName = "main-copy_06";
				buy2GoodsCnt = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));
			}
			
			cost_buy2_icon.MakePixelPerfect();
			int buy2GoodsConst = (int) costObjectArray[1];
			
			if( buy2GoodsCnt >= buy2GoodsConst)
			{
				buy2Bool = true;
			}
		}
		else if( buyState )//가지고 있는상태
		{
			// An owned state with number 0 switches the three action buttons off without changing
			// whether they are shown.
			if( nowSelectNumber == 0)
			{
				NGUITools.SetActive(cost_buy1_button.gameObject,false);
				NGUITools.SetActive(cost_buy2_button.gameObject,false);
				
				cost_release_Button.ButtonOff();
				cost_hide_Button.ButtonOff();
				cost_wear_Button.ButtonOff();
			}
			else
			{
				NGUITools.SetActive(cost_buy1_button.gameObject,false);
				NGUITools.SetActive(cost_buy2_button.gameObject,false);
				
				cost_release_Button.ButtonOff();
				cost_hide_Button.ButtonOff();
				cost_wear_Button.ButtonOn();
				
				NGUITools.SetActive(cost_release_Button.gameObject,true);
				NGUITools.SetActive(cost_hide_Button.gameObject,true);
				NGUITools.SetActive(cost_wear_Button.gameObject,true);
			}
		}
		
		// Runs for all three states, after the branch has set the buttons.
		cbt.CostumeButtonLeftRight(nowSelectTap, nowSelectNumber, buyState, isRating);
		CostumeBuyButton((int)CostumeBuyButtonChange.Type2,buy2Bool);
		CostumeHide();
	}
	
	/// <summary>
	/// Sets the status text and sprite of one purchase button; Type1 also needs the money check,
	/// which Type2 leaves to its caller.
	/// </summary>
	void CostumeBuyButton(int b_type,bool buyBool)
	{
		switch(b_type)
		{
		case (int)CostumeBuyButtonChange.Type1:
			ScottGarland.BigInteger aa = GameManager.GetAllMoney();
			
			int isRating = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(costumeRating[nowSelectTap])[nowSelectNumber-1]);
			nowSelectRating = isRating;
			
			ScottGarland.BigInteger helmBuyGold = CostumeData.SRating_BuyGold(nowSelectTap, nowSelectNumber, isRating);
			if( buyBool == true)
			{
				
				
				// With materials met, the outcome depends only on whether total money covers the
				// gold price: text 345 with the active sprite, or 347 with the gray sprite.
				if( aa >= helmBuyGold )
				{
					mk_money_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[345];
					costBuy1_spr.spriteName = "main-copy2_04";
				}
				else
				{
					mk_money_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[347];
					costBuy1_spr.spriteName = "main-copy2_05";
				}
			}
			else
			{
				mk_money_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[346];
				costBuy1_spr.spriteName = "main-copy2_05";
			}
			break;
			
		case (int)CostumeBuyButtonChange.Type2:
			if( buyBool == true)
			{
				ston_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[348];
				costBuy2_spr.spriteName = "costume_buy2";
			}
			else
			{
				ston_buyErr.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[349];
				costBuy2_spr.spriteName = "costume_buy2_gray";
			}
			break;
		}
	}
	
	[SerializeField] private UILabel text_costumeHide;
	/// <summary>
	/// Sets the hide button's tag and label from the tab's hide flag in userData0 (keys 31 to 34
	/// for tabs 0 to 3), only when the selection is the worn item.
	/// </summary>
	void CostumeHide()
	{
		int nowHead = int.Parse(GameDatabase.GetInstance().DictionaryGetData(constDataName[nowSelectTap], 0));
		
		int aHide = 0;
		switch(nowSelectTap)
		{
		case 0:
			aHide = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 31));
			break;
			
		case 1:
			aHide = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 32));
			break;
			
		case 2:
			aHide = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 33));
			break;
			
		case 3:
			aHide = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 34));
			break;			
		}
		if (nowHead == nowSelectNumber)
		{
			// Flag 0 gives HideOn and flag 1 gives HideOff; any other value leaves the tag, sprite
			// and text as they were.
			if(aHide == 0)
			{
				cost_hide_Button.costumTag = CostumeTag.HideOn;
				costHide_spr.spriteName = "costume_hide_0";
				text_costumeHide.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[288];
			}
			else if(aHide == 1)
			{
				cost_hide_Button.costumTag = CostumeTag.HideOff;
				costHide_spr.spriteName = "costume_hide_1";
				text_costumeHide.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[287];
			}
		}
		else
		{
			// An item that is not worn gets the None tag, with its sprite and text left unchanged.
			cost_hide_Button.costumTag = CostumeTag.None;
		}
	}
	//구매 처리 
	public void CostumeBuyInfoRef(int nowWearNum, int buyOk_nowType, int buyOk_number)
	{
		GameManager.gm.LoadingOpen("null");
		
		//장비를 사기 전에 코스튬을 비활성화 시켜 줌 
		NetworkManager.Instance.InsertCount = 0;
		NetworkManager.Instance.CostumeUpdateSender(buyOk_nowType, nowWearNum, 0);
		NetworkManager.Instance.CostumeInsertSender(buyOk_nowType, buyOk_number, 1);
		NetworkManager.Instance.UserInfoSender();
	}
	
	/// <summary>
	/// When another item is worn, it is flagged 0 before the new one is flagged 1, for example worn
	/// 4 and new 7 send (cType, 4, 0) then (cType, 7, 1); if nothing is worn, or the same item is
	/// chosen, only the wear flag is sent.
	/// </summary>
	public void CostumeWearUpdate(int cType, int cIdx, int now_cIdx)
	{
		if(now_cIdx != 0 && cIdx != now_cIdx)
		{
			NetworkManager.Instance.CostumeUpdateSender(cType, now_cIdx, 0);
			NetworkManager.Instance.CostumeUpdateSender(cType, cIdx, 1);
		}
		else
		{
			NetworkManager.Instance.CostumeUpdateSender(cType, cIdx, 1);
		}
	}
	/// <summary>
	/// Sends the item's wear flag as 0; the local dictionary is not changed here.
	/// </summary>
	public void CostumeReleaseInfoUpdate(int cType, int cIdx)
	{
		NetworkManager.Instance.CostumeUpdateSender(cType, cIdx, 0);
	}
}
