/*
 * Builds and drives the crafting selection panel. Awake creates one slot object per Transform
 * under slot_bg_pnt, Start lays those objects out in rows of seven and fills them, and later
 * enables refill them through MakingListStart. The current choice lives in now_mSelectNum, which
 * MakingSelectInfo writes on click. ReleaseOrSelectButton enables or grays the release and select
 * buttons depending on whether that choice is already in an equipped slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakingSelectInit : MonoBehaviour
{
	#region Variable
	[SerializeField] UIDraggablePanel2 ud_panel2;

	public MakingSlotMaxChange MSM_Change;

	public int now_mSelectNum;

	[SerializeField] Transform slot_bg_pnt;

	[SerializeField] Dictionary<int, MakingSelectInfo> making_sel_info = new Dictionary<int, MakingSelectInfo>();
	[SerializeField] GameObject ms_prefab;
	[SerializeField] List<GameObject> ms_obj = new List<GameObject>();
	float[] xx = new float[] {-180f, -120f, -60f, 0f, 60f, 120f, 180f};
	float[] yy = new float[] {80f, 20f, -40f, -100f, -160f, -220f, -280f};

	List<int> mking_sel_Cnt = new List<int>();

	bool Init;

	public UISprite sprite_NowIconLine;
	public UISprite sprite_SelectIcon;
	public UILabel label_SelectName;
	public UILabel label_SelectInfo;

	[SerializeField] ButtonMng btn_Release;
	[SerializeField] UISprite[] spr_Release = null;

	[SerializeField] ButtonMng btn_Select;
	[SerializeField] UISprite[] spr_Select = null;

	public UISprite sprite_oora_boxline;

	public GameObject oora_SlotChangePopUp;

	[SerializeField] UILabel text_release;
	[SerializeField] UILabel text_select;

	#endregion

	/// <summary>
	/// release_click ends true only if IDXd appears among the first MaxOoraSelect entries of
	/// OoraSelect(); otherwise select_click is true. Passing "release" as the second argument grays
	/// the select button regardless.
	/// </summary>
	public void ReleaseOrSelectButton(int IDXd, string str_release = "null")
	{
		int[] bt_select = GameManager.gm.making_InDt.OoraSelect();
		bool release_click = false;
		bool select_click = false;
		for(int i=0; i<GameDatabase.GetInstance().gInfoValue.MaxOoraSelect; i++)
		{
			if(bt_select[i] == IDXd)
			{
				release_click = true;
				select_click = false;
				break;
			}
			else
			{
				release_click = false;
				select_click = true;
			}
		}
		
		// An IDXd of 0 means nothing is chosen, so release stays off even if an empty slot value
		// matches it.
		if(release_click && IDXd != 0)
		{
			btn_Release.bt = ButtonTag.Oora_Release;
			for(int j=0; j<spr_Release.Length; j++)
			{
				spr_Release[j].color = Color.white;
			}
			text_release.color = Color.white;
		}
		else
		{
			btn_Release.bt = ButtonTag.None;
			for(int j=0; j<spr_Release.Length; j++)
			{
				spr_Release[j].color = Color.gray;
			}
			text_release.color = Color.gray;
		}
		
		if(select_click && str_release != "release")
		{
			btn_Select.bt = ButtonTag.Oora_Select;
			for(int j=0; j<spr_Select.Length; j++)
			{
				spr_Select[j].color = Color.white;
			}
			text_select.color = Color.white;
		}
		else
		{
			btn_Select.bt = ButtonTag.None;
			for(int j=0; j<spr_Select.Length; j++)
			{
				spr_Select[j].color = Color.gray;
			}
			text_select.color = Color.gray;
		}
	}
	
	void Awake()
	{
		now_mSelectNum = 0;
		label_SelectName.text = string.Empty;
		label_SelectInfo.text = string.Empty;
		sprite_SelectIcon.spriteName = "No";
		sprite_oora_boxline.spriteName = "No";

		// GetComponentsInChildren also returns slot_bg_pnt's own Transform, so the count less ONE
		// is used as the number of slots.
		for(int i=0; i<slot_bg_pnt.GetComponentsInChildren<Transform>().Length-GameManager.ONE; i++)
		{
			GameObject ms_o = Instantiate(ms_prefab) as GameObject;
			ms_o.transform.parent = this.gameObject.transform;
			ms_o.transform.localPosition = Vector3.zero;
			ms_o.transform.localScale = Vector3.one;
			ms_obj.Add(ms_o);
		}
	}

	void OnEnable()
	{
		// The first refill runs from Start, after the slot dictionary exists; Init stops OnEnable
		// from running it before then.
		if(Init)
		{
			MakingListStart();
		}
	}

	void Start()
	{
		int slotCnt = GameManager.ZERO;
		int x_Cnt = GameManager.ZERO;
		int y_Cnt = GameManager.ZERO;

		for(int i=0; i<ms_obj.Count; i++)
		{
			making_sel_info.Add(i, ms_obj[i].GetComponent<MakingSelectInfo>());
			making_sel_info[i].ms_init = this;
			// Slot i sits at column i mod 7 and row i / 7. For example, slot 9 lands at xx[2],
			// yy[1], which is (-60, 20). The position tables hold seven columns and seven rows.
			ms_obj[i].transform.localPosition = new Vector3(xx[x_Cnt], yy[y_Cnt], GameManager.ZERO);
			x_Cnt ++;
			slotCnt ++;
			if(x_Cnt == 7)
			{
				x_Cnt = GameManager.ZERO;
				y_Cnt ++;
			}
		}
		MakingListStart();
		Init = true;
	}

	public void MakingListStart()
	{
		mking_sel_Cnt.Clear();
		int setCnt = GameManager.ZERO;
		// Only recipes 0 to 3 are scanned. Those with a non-zero owned count are packed into the
		// first slots in order, and every remaining slot is blanked.
		for(int i=0; i<4; i++)
		{
			string str = GameDatabase.GetInstance().LoadMakingDicData(i);
			string[] str_oora = GameDatabase.GetInstance().MakingStringChangeArray(str);

			int cnt = int.Parse(str_oora[GameManager.ZERO]);
			if(cnt != GameManager.ZERO)
			{
				mking_sel_Cnt.Add(i);
			}
		}

		for(int i=0; i<slot_bg_pnt.GetComponentsInChildren<Transform>().Length-GameManager.ONE; i++)
		{
			if(i < mking_sel_Cnt.Count)
			{
				making_sel_info[i].SetData(mking_sel_Cnt[i]);
				setCnt ++;
			}
			else
			{
				making_sel_info[i].NoData();
			}
		}

		// With no choice, the detail area is cleared and both buttons get the None tag and gray
		// sprites.
		if(now_mSelectNum == GameManager.ZERO)
		{
			now_mSelectNum = GameManager.ZERO;
			label_SelectName.text = string.Empty;
			label_SelectInfo.text = string.Empty;
			sprite_SelectIcon.spriteName = "No";
			sprite_oora_boxline.spriteName = "No";
		}

		if(now_mSelectNum == GameManager.ZERO)
		{
			btn_Release.bt = ButtonTag.None;
			btn_Select.bt = ButtonTag.None;
			for(int j=0; j<spr_Release.Length; j++)
			{
				spr_Release[j].color = Color.gray;
			}
			for(int j=0; j<spr_Select.Length; j++)
			{
				spr_Select[j].color = Color.gray;
			}
		}

	}
	#region OoraSlot
	public void OoraMaxSlotChange()
	{
		GameManager.gm.POPUP_OPEN(oora_SlotChangePopUp);
	}

	#endregion
}
