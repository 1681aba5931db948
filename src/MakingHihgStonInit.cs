/*
 * Drives the high-stone crafting screen. It builds a four-row list of MakingHihgStonInfo rows and
 * keeps each bound row in mk_pref by its index. A craft request passes the stone cost to
 * PSD_Counsume, adds the crafted amount to userData0 slot 26, and lowers slot 36 by the coin cost.
 * It then refreshes the totals and rows, sends user info, and opens the result popup. Start builds
 * the list; OnEnable skips its first call and refreshes on later activations.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakingHihgStonInit : MonoBehaviour {

    [SerializeField]
    UIDraggablePanel2 ud_panel2;
    [SerializeField]
    UILabel Ancient_AllCnt;
    [SerializeField]
    UILabel Ston_AllCnt;
    [SerializeField]
    UILabel HighSton_AllCnt;

    [SerializeField]
    GameObject MakingSton_result;
    [SerializeField]
    UILabel MakingSton_resultLabel;

	public AttackSpriteEffect ase_setEffect_h1ston;
	public AttackSpriteEffect ase_setEffect_ancient;

    [SerializeField]
    GameObject AncientNoti;
    [SerializeField]
    UISprite ancientIcon;
    [SerializeField]
    UILabel AncientCount;
    [SerializeField]
    UILabel AncientName;
    [SerializeField]
    UILabel AncientInfo;

    [SerializeField]
    List<MakingHihgStonInfo> mk_pref = new List<MakingHihgStonInfo>();


    bool first = false;
    bool StartFirst = false;
    
    /// <summary>
    /// mk_pref gets four empty slots so the list callback can assign rows by index. ListSetData and
    /// the craft animation need all four slots bound before they run.
    /// </summary>
    void Awake()
    {
        for (int i = 0,j = 4;i<j;i++)
        {
            mk_pref.Add(null);
        }
    }

	/// <summary>
	/// The tutorial shows only while slot 23 is 0. The slot is set to "1" before the popup opens,
	/// so the tutorial appears once.
	/// </summary>
	void TutoCheck()
	{
		int tCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 23));
		if (tCnt == 0)
		{
			GameDatabase.GetInstance().DictionarySetData("userData0", 23, "1");
			GameObject POPUP_tutoIn = (GameObject)Instantiate(GameDatabase.LoadResourcesPrefab("tutorial_first_in_making"));
			POPUP_tutoIn.transform.parent = GameManager.swordUIBoxPopUpParent.transform;
			GameManager.PrefabCreatePRSDefalt(POPUP_tutoIn);
			GameManager.gm.POPUP_OPEN(POPUP_tutoIn);
		}
	}
    /// <summary>
    /// The notice is hidden, filled, then shown again. The number 1000 is substituted into
    /// etc_string template 127, and literal "\n" sequences are turned into real line breaks.
    /// </summary>
    public void AncientNotiInfo()
    {
        NGUITools.SetActive(AncientNoti, false);

        ancientIcon.spriteName = "ancient_coin";
        ancientIcon.MakePixelPerfect();
        AncientName.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[123];
        int ancient_cnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 36));

        AncientCount.text = ancient_cnt.ToString();

        string str = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[127];
        string[] strParse = new string[] { 1000.ToString()};

        AncientInfo.text = GameDatabase.GetInstance().StringChangeInput(str, strParse).Replace("\\n","\n");
        NGUITools.SetActive(AncientNoti, true);
    }
    // Use this for initialization
    void Start () {
		// Order matters: the list is built before StartFirst is set, so later OnEnable calls know
		// that rows exist to refresh.
		TutoCheck();
        MakingHighSton();
        StartFirst = true;
        MakingHighResultStonRef();
        AncientRef();
        BasicStonRef();
	}
    /// <summary>
    /// Unity calls OnEnable before Start when the object first activates, so the first call returns
    /// early and Start does the initial refresh. Later activations refresh the three totals, and
    /// also the rows once Start has run.
    /// </summary>
    void OnEnable()
    {
        if (!first)
        {
            first = true;
            return;
        }
        MakingHighResultStonRef();
        AncientRef();
        BasicStonRef();
        if (StartFirst)
        {
            ListSetData();
        }
    }
    /// <summary>
    /// The list has four rows. The callback stores each bound row so ListSetData and the craft
    /// result can reach it by index.
    /// </summary>
    public void MakingHighSton() // 리스트 그리기
    {
        int mateCnt = 4;
        ud_panel2.Init(mateCnt, delegate(UIListItem item, int index)
        {
            MakingHihgStonInfo msi = item.Target.GetComponent<MakingHihgStonInfo>();
            msi.SetData(index);
            mk_pref[index] = msi;
        });
    }

    /// <summary>
    /// Nothing happens unless StonAll() covers the row's mk_ston_mate2 cost. The row's button only
    /// carries this index when both costs were affordable at its last SetData.
    /// </summary>
    public void MakingHighStonResult(int idx)
    {
        long Ston = GameDatabase.GetInstance().gInfoValue.StonAll();
        string resStonCnt = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_high_ston_cnt")[idx];
        MakingSton_resultLabel.text = resStonCnt;
		int pstoneCost = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 26));
		int mk_cnt02 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_ston_mate2")[idx]);
        int mk_cnt04;
		if (Ston >= mk_cnt02)
		{
			GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, mk_cnt02, 0, 0, true);
		
			mk_pref[idx].up_ani.Play("lvup_eff_list");
		switch (idx)
		{
			case 0:
			case 1:
			case 2:
			case 3:
				// The crafted amount is the stone cost divided by 15 with integer division. For
				// example, a cost of 300 adds 20 to slot 26, and a cost of 40 adds 2. Slot 36 then
				// drops by the row's mk_ston_mate1 value.
				GameDatabase.GetInstance().DictionarySetData("userData0", 26, ((mk_cnt02/15) + pstoneCost).ToString());
					mk_cnt04 = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("mk_ston_mate1")[idx]);
					int ancientCnt = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 36));
					int ancientCnt2 = ancientCnt - mk_cnt04;
					GameDatabase.GetInstance().DictionarySetData("userData0", 36, ancientCnt2.ToString());
				break;
		}
		// The currency view, totals and rows are refreshed before the user info is sent and the
		// result popup opens, so the popup appears over updated numbers.
		GameManager.gm.MoneyViewRefresh("ston", false);
		BasicStonRef();
		MakingHighResultStonRef();
			AncientRef();
		ListSetData();

		NetworkManager.Instance.UserInfoSender();
		GameManager.gm.POPUP_OPEN(MakingSton_result);
		}
    }
	/// <summary>
	/// Every mk_pref entry must be bound; a slot still empty from Awake makes SetData throw.
	/// </summary>
	public void ListSetData()
	{
		for (int i = 0, j = 4; i < j; i++)
		{
			mk_pref[i].SetData(i);
		}
	}
    public void MakingHighResultStonRef()
    {
        int m = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 26));
        GameManager.StringBuilderRemove();
        HighSton_AllCnt.text = GameManager.sb.Append("x").Append(m).ToString();
    }
    public void AncientRef()
    {
        int m = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 36));
        GameManager.StringBuilderRemove();
        Ancient_AllCnt.text = GameManager.sb.Append("x").Append(m).ToString();
    }
    public void BasicStonRef()
    {
        long s = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
        GameManager.StringBuilderRemove();
        Ston_AllCnt.text = GameManager.sb.Append("x").Append(s).ToString();
    }
}
