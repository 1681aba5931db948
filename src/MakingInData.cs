/*
 * Tracks which auras the player has placed in selection slots, randomly switches one of them on,
 * and keeps crafting stock counts and aura records up to date locally and on the server. Awake
 * builds the shared OoraPercent state: eight activation chances, the hidden aura objects and four
 * screen positions with sprite depths. OnEnable then reads each slot's aura number from
 * EncryptedPlayerPrefs. OoraActive and OoraOffActive share nowOoraAtv, so only one activation can
 * happen until the active aura is switched off. After a successful craft, MakingSuccessItemIn must
 * run before MakingSuccessIn2, which updates the record one key below.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakingInData : MonoBehaviour {
	//데이터 입력시 출력될 아이템, 코인

	public GameObject[] oora_OnEffect;
	
	[SerializeField]
	private UISprite[] oora_slot_bg;
	[SerializeField]
	private UISprite[] oora_slot_icon;
	[SerializeField]
	private UISprite[] oora_slot_number;
	[SerializeField]
	private int[] NowSlotOoraNum;
	[SerializeField]
	private string[] OoraSlotName;

	public OoraPercent op = new OoraPercent();
	
	bool ooraWear;
	bool frist;
	[SerializeField]
	bool nowOoraAtv;
	
	[SerializeField]
	private List<string> making_all_data = new List<string>();
	[SerializeField]
	private List<string> making_all_data2 = new List<string>();
	
	string data_get = string.Empty;
	string data_set = string.Empty;
	
	string[] dataArr_get;
	string[] dataArr_set;
	
	int auradataSerkey = -1;

	/// <summary>
	/// Awake runs before OnEnable, so the slot arrays allocated here exist by the time OnEnable
	/// fills them.
	/// </summary>
	void Awake()
	{
		op.oora_percent = new List<int>();
		op.oora_ppty_apply = new List<OoraPropertyApply>();
		op.oora_on = new List<OoraPropertyApply>();
		
		op.oora_on_position = new Vector3[4];
		op.oora_spr_depth = new int[4];
		
		op.oora_on_position[0] = new Vector3(0f,0f,0f);
		op.oora_on_position[1] = new Vector3(-20f,0f,0f);
		op.oora_on_position[2] = new Vector3(-40f,0f,0f);
		op.oora_on_position[3] = new Vector3(-60f,0f,0f);
		
		op.oora_spr_depth[0] = 1;
		op.oora_spr_depth[1] = 2;
		op.oora_spr_depth[2] = 3;
		op.oora_spr_depth[3] = 4;

		oora_OnEffect = new GameObject[GameDatabase.GetInstance().gInfoValue.MaxOoraProperty];
		for(int o=0; o<8; o++) {
			// A text value of 0.25 becomes 25, which is compared with a roll from 0 to 99 in
			// OoraActive, giving a 25 percent chance.
			int per = (int)(float.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_atvPerc")[o]) * 100f);
			op.oora_percent.Add(per);
		}
		GameObject vi = GameObject.Find("VIEW_BG");
		GameObject popbg = Instantiate(GameDatabase.LoadResourcesPrefab("AurasPropertyApply")) as GameObject;
		popbg.transform.parent = vi.transform;
		
		GameManager.PrefabCreatePRSDefalt(popbg);
		
		Transform[] trs = popbg.GetComponentsInChildren<Transform>();
		int ppNum=0;
		// The children are found in suffix order, Oora_0 to Oora_7, so an aura's list index
		// matches its suffix. If a name is missing, ppNum stops advancing and no later name is
		// found. Each one starts hidden until OoraActive shows it.
		for(int i=0; i<8; i++) {
			for(int l=0; l<trs.Length; l++) {
				GameManager.StringBuilderRemove();
				if(trs[l].name == GameManager.sb.Append("[Poison]Oora_").Append(ppNum).ToString()) {
					op.oora_ppty_apply.Add(trs[l].GetComponent<OoraPropertyApply>());
					NGUITools.SetActive(trs[l].gameObject, false);
					ppNum++;
					break;
				}
			}
		}
		
		NowSlotOoraNum = new int[GameDatabase.GetInstance().gInfoValue.MaxOoraSelect];
		OoraSlotName = new string[GameDatabase.GetInstance().gInfoValue.MaxOoraSelect];
		

	}
	void Start () {

		GameDatabase.GetInstance().MakingCountRefresh();
	}
	void OnEnable() {
		for(int i=0; i<GameDatabase.GetInstance().gInfoValue.MaxOoraSelect; i++) {
			GameManager.StringBuilderRemove();
			string slotName = GameManager.sb.Append("OoraSlot").Append(i).ToString();
			OoraSlotName[i] = slotName;
			// A slot value is a 1-based aura number, and 0 means the slot is empty.
			NowSlotOoraNum[i] =EncryptedPlayerPrefs.GetInt(slotName);
		}
	}
	/// <summary>
	/// Does nothing while the first slot is empty or an aura is already on. One roll is shared by
	/// every slot, and slot i uses the chance at index i. Example: with a roll of 30 and chances 25
	/// and 40, slot 0 fails and slot 1 succeeds.
	/// </summary>
	public void OoraActive()
	{
		if(NowSlotOoraNum[0] <= 0 || nowOoraAtv) {
			return;
		}

		int mk_per = Random.Range(0, 100);
		for(int i=0; i<NowSlotOoraNum.Length; i++) {
			// Turns the 1-based slot value into an index in oora_ppty_apply, so an empty slot
			// gives -1 and is skipped.
			int actNum = NowSlotOoraNum[i]-1;
			if(actNum>-1 && mk_per < op.oora_percent[i]) {
				if(!op.oora_ppty_apply[actNum].gameObject.activeSelf) {
					op.oora_ppty_apply[actNum].onNum = actNum;
					op.oora_on.Add(op.oora_ppty_apply[actNum]);
					NGUITools.SetActive(op.oora_ppty_apply[actNum].gameObject, true);
					OoraOnActive();
					nowOoraAtv = true;
					// The loop stops after the first aura it shows, so at most one aura turns on
					// per call.
					break;
				}
			} 
		}
	}
	/// <summary>
	/// Places the active auras in list order at x offsets 0, -20, -40 and -60 with depths 1 to 4.
	/// Because both arrays have four entries, oora_on must hold no more than four auras.
	/// </summary>
	void OoraOnActive() {
		int ooraCnt=0;
		for(int e=0; e<op.oora_on.Count; e++) {
			op.oora_on[e].transform.localPosition = op.oora_on_position[ooraCnt];
			op.oora_on[e].AuraSpr.depth = op.oora_spr_depth[ooraCnt];
			ooraCnt++;
		}
	}
	
	/// <summary>
	/// Takes out the entry whose onNum matches, lays out the rest again and clears nowOoraAtv so
	/// OoraActive can roll again.
	/// </summary>
	public void OoraOffActive(int o_num) {
		for(int i=0; i<op.oora_on.Count; i++) {
			if(op.oora_on[i].onNum == o_num) {
				op.oora_on.RemoveAt(i);
				op.oora_on.Sort();
				OoraOnActive();
				break;
			}
		}
		int ooraCnt=0;
		int onListCnt=0;
		
		for(int i=0; i<op.oora_on.Count; i++) {
			switch(op.oora_on[i].onNum) {
			case 0:
			case 1:
			case 2:
			case 3:
				ooraCnt++;
				break;
			}
		}
		
		nowOoraAtv = false;
	}

	/// <summary>
	/// Reads the aura number in the chosen slot before OoraSlotSelect overwrites it with the
	/// current selection.
	/// </summary>
	public void OoraSlotMaxChange(int selSlot) {
		int ooraNum = GameManager.gm.making_InDt.NowSlotOoraNum[selSlot]-1;
		GameManager.gm.making_InDt.op.oora_ppty_apply[ooraNum].mAtnCnt = 10;
		int selNum = GameManager.making_popup.ms_init.now_mSelectNum;
		for(int i=0; i<GameDatabase.GetInstance().gInfoValue.MaxOoraSelect; i++) {
			GameManager.making_popup.ms_init.MSM_Change.button_OoraSlot[i].bt = ButtonTag.None;
		}
		OoraSlotSelect(selSlot);
		GameManager.making_popup.ms_init.MSM_Change.SlotOoraChange(selSlot);
	}

	int OoraActivePercent(int o_num) {
		return op.oora_percent[o_num];
	}

	public int[] OoraSelect()
	{
		for(int i=0; i<GameDatabase.GetInstance().gInfoValue.MaxOoraSelect; i++) {
			NowSlotOoraNum[i] = EncryptedPlayerPrefs.GetInt(OoraSlotName[i]);
		}
		return NowSlotOoraNum;
	}
	public void OoraCountZeroCheck(int mk_ooraNum) {//적용시킨 오라가 있을때 그 오라를 0개가 되면 자동으로 해제시키는 함수
		// OoraSelect reads the slots from prefs again, so the loop sees any slot cleared in an
		// earlier pass.
		for(int i =0; i<OoraSelect().Length;i++) {
			switch(mk_ooraNum) {
			case 1:
			case 2:
			case 3:
			case 5:
			case 6:
			case 7:
			case 9:
			case 10:
			case 11:
				int selNum = OoraSelect()[i];
				// An aura number is 1-based, so its record is stored one key lower.
				string loadingData = GameDatabase.GetInstance().LoadMakingDicData(mk_ooraNum-1);
				string[] dataArr_get = GameDatabase.GetInstance().MakingStringChangeArray(loadingData);
				// Only when the record's first field has dropped to zero or below, and this slot
				// holds the aura, is the slot cleared, the selection and icons reset and the list
				// rebuilt.
				if(int.Parse(dataArr_get[0])<=0) {
					if(NowSlotOoraNum[i] == mk_ooraNum) {
						op.oora_ppty_apply[mk_ooraNum-1].mAtnCnt = 10;
					EncryptedPlayerPrefs.SetInt(OoraSlotName[i], 0);
					NowSlotOoraNum[i] = 0;
					GameManager.making_popup.ms_init.now_mSelectNum = 0;
					if(GameManager.making_popup.ms_init.sprite_NowIconLine != null)
						GameManager.making_popup.ms_init.sprite_NowIconLine.spriteName = "No";
					GameManager.making_popup.ms_init.sprite_SelectIcon.spriteName = "No";
					GameManager.making_popup.ms_init.MakingListStart();
					}
					
				}
				break;
			}
		}
	}
	public void OoraSlotSelect(int slotNum) {
		// Stores the current list selection in the slot, both in prefs and in memory, then
		// rebuilds the list.
		EncryptedPlayerPrefs.SetInt(OoraSlotName[slotNum], GameManager.making_popup.ms_init.now_mSelectNum);
		NowSlotOoraNum[slotNum] = GameManager.making_popup.ms_init.now_mSelectNum;
		GameManager.making_popup.ms_init.MakingListStart();
		GameManager.making_popup.ms_init.ReleaseOrSelectButton(GameManager.making_popup.ms_init.now_mSelectNum, "null");
	}


	/// <summary>
	/// Adds saveCnt to the userData13 count at key mkItemNum-1 when inOut is 1, or subtracts it
	/// when inOut is -1. Example: a stored 3 minus 5 gives -2, which is saved as 0. Any other inOut
	/// changes nothing, but the counts are still refreshed.
	/// </summary>
	public void MakingItemDropIn (int mkItemNum, int saveCnt, int inOut) {// 제작던전에 들어갔을때 소모
		int dicKey = mkItemNum-1;
		
		int nowDicValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13",dicKey));

		if(inOut == 1) {
			GameDatabase.GetInstance().DictionarySetData("userData13", dicKey , (nowDicValue+saveCnt).ToString());
		} 
		else if(inOut == -1) {
			GameDatabase.GetInstance().DictionarySetData("userData13", dicKey , (nowDicValue-saveCnt).ToString());
			long getNum = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13",dicKey));

			if(getNum <= 0) {
				GameDatabase.GetInstance().DictionarySetData("userData13", dicKey , "0");
			}
		}

		GameDatabase.GetInstance().MakingCountRefresh();
	}
	/// <summary>
	/// Adds saveCnt to field [1] of the record at key mkDesignNum. Unlike MakingItemDropIn, this
	/// key is not shifted by one.
	/// </summary>
	public void MakingDesignDropIn (int mkDesignNum, int saveCnt) {// 제작에서 소모
		string loadingData = GameDatabase.GetInstance().LoadMakingDicData(mkDesignNum);
		string[] dataArr_get = GameDatabase.GetInstance().MakingStringChangeArray(loadingData);
		int keepData = int.Parse(dataArr_get[1]);
		
		dataArr_get[1] = (keepData+saveCnt).ToString();
		GameDatabase.GetInstance().SaveMakingDataArr(dataArr_get, mkDesignNum);
	}

	/// <summary>
	/// mk_ItemNum is 1-based, and a literal backslash-n in the text becomes a real line break. Any
	/// type other than design or item returns an empty string.
	/// </summary>
	public string MakingItemDropType(int mk_ItemNum, string type) {
		string makingSTR = string.Empty;
		if(type == "design") {
			makingSTR = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_design_drop")[mk_ItemNum-1].Replace(@"\n", "\n");
		} else if(type == "item") {
			makingSTR = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_item_drop")[mk_ItemNum-1].Replace(@"\n", "\n");
		}
		return makingSTR;
	}

	// 던전 종료(도망)시 아이템 재고량 제작소 재고량에서 소비하게 
	public void MinusMakingItemNumber (int ooraNum, int consumCnt, int u12_itemArrNum) {
		int dicKey = -1;
		
		// 새로운 오라 추가될 시 u13의 dicarrnum을 설정해줄 수 있는 것
		switch(ooraNum) {
		case 0:
			switch(u12_itemArrNum) {
			case 2:
				dicKey = 0;
				break;
			case 3:
				dicKey = 1;
				break;
			case 4:
				dicKey = 2;
				break;
			case 5:
				dicKey = 3;
				break;
			}
			break;
		case 1:
			switch(u12_itemArrNum) {
			case 3:
				dicKey = 4;
				break;
			case 4:
				dicKey = 5;
				break;
			case 5:
				dicKey = 6;
				break;
			case 6:
				dicKey = 7;
				break;
			}
			break;
		case 2:
			switch(u12_itemArrNum) {
			case 3:
				dicKey = 8;
				break;
			case 4:
				dicKey = 9;
				break;
			case 5:
				dicKey = 10;
				break;
			case 6:
				dicKey = 11;
				break;
			}
			break;
		case 3:
			switch(u12_itemArrNum) {
			case 3:
				dicKey = 12;
				break;
			case 4:
				dicKey = 13;
				break;
			case 5:
				dicKey = 14;
				break;
			case 6:
				dicKey = 15;
				break;
			}
			break;
		}
		
		if(dicKey != -1) {
			int nowDicValue = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData13",dicKey));
			int resultValue = nowDicValue - consumCnt;
			
			// The server is updated when the result is zero or more, but the local value is
			// always stored, even if it is negative.
			if(resultValue >= 0) {
				NetworkManager.Instance.FieldItemUpdateSender(dicKey, resultValue);
			}
			GameDatabase.GetInstance().DictionarySetData("userData13", dicKey , resultValue.ToString());
		}
	}

	/// <summary>
	/// Saves the crafted record, keeps its parsed fields in dataArr_set for MakingSuccessIn2, sends
	/// it with flag 1 and remembers its key.
	/// </summary>
	public void MakingSuccessItemIn(string[] arrStr , int serKey) {
		GameDatabase.GetInstance().SaveMakingDataArr(arrStr, serKey);
		
		data_set = GameDatabase.GetInstance().LoadMakingDicData(serKey);
		dataArr_set = GameDatabase.GetInstance().MakingStringChangeArray(data_set);
		NetworkManager.Instance.AuroraInsertSender(serKey, data_set, 1);
		auradataSerkey = serKey;
		
		GameManager.gm.LoadingClose();
	}

	public void MakingSuccessIn2() {
		if(auradataSerkey == -1)
			return;
		
		// Only keys that do not start a group have a lower record at key-1. Its field [0] is set
		// from field [2] of the record just saved, so MakingSuccessItemIn must run first to fill
		// dataArr_set.
		if(auradataSerkey >0 && !MakingBasicRating(auradataSerkey)) {
			data_get = GameDatabase.GetInstance().LoadMakingDicData(auradataSerkey-1);
			dataArr_get = GameDatabase.GetInstance().MakingStringChangeArray(data_get);
			dataArr_get[0] = dataArr_set[2];//이전의 상위 오라 k1로 클리어
			
			GameDatabase.GetInstance().SaveMakingDataArr(dataArr_get,auradataSerkey-1);
			string savedData = GameDatabase.GetInstance().LoadMakingDicData(auradataSerkey-1);
			NetworkManager.Instance.AuroraInsertSender(auradataSerkey-1, savedData, 2);
			
			// The aura number passed here equals auradataSerkey, whose record is key
			// auradataSerkey-1, the one just lowered, so that slot is cleared if the record's
			// first field is now zero.
			OoraCountZeroCheck(auradataSerkey);
			
			// The key is cleared only on this branch, so a group-start key stays stored after the
			// call returns.
			auradataSerkey = -1;
			
		} else {
			return;
		}
	}

	public void MakingPastComplete() {
		// The records are copied into a list first, so each record reads its lower neighbour as it
		// was before this pass.
		making_all_data.Clear();
		for(int i=0; i<GameDatabase.GetInstance().UserDicCount("userData12"); i++) {
			making_all_data.Add(GameDatabase.GetInstance().LoadMakingDicData(i));
		}
		
		making_all_data2.Clear();
		for(int i=0; i<making_all_data.Count; i++) {
			if(MakingBasicRating(i)) {
				string[] testArr = GameDatabase.GetInstance().MakingStringChangeArray(making_all_data[0]);
				GameDatabase.GetInstance().SaveMakingDataArr(testArr, 0);
				making_all_data2.Add(GameDatabase.GetInstance().LoadMakingDicData(0));
			} else {
				// For a key that does not start a group, field [2] is set from field [0] of the
				// key below. The record is then saved and its saved form collected in
				// making_all_data2.
				string[] keepOora = GameDatabase.GetInstance().MakingStringChangeArray(making_all_data[i-1]);
				string[] getOora = GameDatabase.GetInstance().MakingStringChangeArray(making_all_data[i]);
				getOora[2] = keepOora[0];
				GameDatabase.GetInstance().SaveMakingDataArr(getOora, i);
				making_all_data2.Add(GameDatabase.GetInstance().LoadMakingDicData(i));
			}
		}
	}

	/// <summary>
	/// True for keys 0, 4, 8 and 12, the first key of each four-key group used in
	/// MinusMakingItemNumber.
	/// </summary>
	bool MakingBasicRating(int ooraNum) {
		switch(ooraNum) {
		case 0:
		case 4:
		case 8:
		case 12:
			return true;
		default :
			return false;
		}
	}


}
