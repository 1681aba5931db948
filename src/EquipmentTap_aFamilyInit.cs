/*
 * Drives the family tab of the equipment screen: it fills a reusable scroll list with the owned
 * families in a chosen order, shows raffle prices, progress and ticket counts, and runs the
 * raffle, level-up and deploy actions. Family records live in the shared
 * FamilyClass.json_sv_data_family array. Every action edits that array and sends changes through
 * NetworkManager. It then rebuilds the list with InitSetData, or refreshes single rows through
 * temp_dic. The two raffle coroutines and the two level-up-all coroutines open the loading overlay
 * while they run and close it at the end.
 */
using Boomlagoon.JSON;
using ScottGarland;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentTap_aFamilyInit : MonoBehaviour
{
	[SerializeField]
	private UIDraggablePanel2 ud_panel2;

	[SerializeField]
	private GameObject NoFamily;

	[SerializeField]
	private GameObject ListSortButtonRoot;

	[SerializeField]
	private ButtonMng b_sort_rating;

	[SerializeField]
	private UILabel b_l_sort_rating;

	[SerializeField]
	private ButtonMng b_sort_wear;

	[SerializeField]
	private UILabel b_l_sort_wear;

	[SerializeField]
	private UILabel family_allDmg;

	[SerializeField]
	private GameObject ps_raffle;

	[SerializeField]
	private GameObject dia_raffle;

	[SerializeField]
	private GameObject b_ticket;

	[SerializeField]
	private GameObject p_ticket;

	[SerializeField]
	private UILabel b_ticket_cnt;

	[SerializeField]
	private UILabel p_ticket_cnt;

	public bool et_FamilyOpenBool;

	[SerializeField]
	private UIProgressBar rfl_presBar;

	[SerializeField]
	private UILabel rfl_presBarCnt;

	[SerializeField]
	private ButtonMng b_raffle_ps;

	[SerializeField]
	private ButtonMng b_raffle_d;

	[SerializeField]
	private UILabel l_raffle_p;

	[SerializeField]
	private UILabel l_raffle_s;

	[SerializeField]
	private UILabel l_raffle_x1dia;

	[SerializeField]
	private UILabel l_raffle_d;

	[SerializeField]
	private UILabel l_no_fmy_raffle_p;

	[SerializeField]
	private UILabel l_no_fmy_raffle_s;

	[SerializeField]
	private UILabel l_no_fmy_raffle_x1dia;

	[SerializeField]
	private UILabel l_no_fmy_raffle_d;

	[SerializeField]
	private UISprite[] l_raffle_icon;

	public bool raffle_state;

	/// <summary>
	/// Result popup component and the detail popup below are created on first use and then reused
	/// for later raffles and detail views.
	/// </summary>
	private aFamilyRaffleResult afr_r;

	private GameObject raffle_result;

	private GameObject dtl_obj;

	private aFamilyDetail af_d;

	[SerializeField]
	private ButtonMng allup_bm;

	[SerializeField]
	private UISprite allup_bg;

	[SerializeField]
	private UILabel allup_txt;

	[SerializeField]
	private ButtonMng Deployed_all_bm;

	[SerializeField]
	private UISprite Deployed_all_bg;

	[SerializeField]
	private UILabel Deployed_all_txt;

	/// <summary>
	/// Maps a family's position in the server array to the list row that last displayed it. The
	/// panel reuses row objects, so each bind overwrites the entry, and a stale entry can point at
	/// a row now showing another family.
	/// </summary>
	private Dictionary<int, EquipmentTap_aFamilyInfo> temp_dic = new Dictionary<int, EquipmentTap_aFamilyInfo>();

	/// <summary>
	/// Sort mode of the last list build, reused by OnEnable and SortBeforeInit so the list keeps
	/// its order.
	/// </summary>
	[SerializeField]
	private string before_sort = string.Empty;

	/// <summary>
	/// The sort each button applies on its next press, not the sort now shown; RatingSortText sets
	/// both after each build.
	/// </summary>
	[SerializeField]
	private string s_sort_rating_type = string.Empty;

	[SerializeField]
	private string s_sort_wear_type = string.Empty;

	/// <summary>
	/// Seconds of scaled time left before Update calls AllDamageLabel again.
	/// </summary>
	private float refTime = 1f;

	public List<EquipmentTapFamilyInfo> temp = new List<EquipmentTapFamilyInfo>();

	/// <summary>
	/// Lets OnEnable skip the rebuild on the object's first activation.
	/// </summary>
	private bool first = true;

	/// <summary>
	/// Refreshes only the row bound to this array position; nothing happens when no row has
	/// displayed it yet.
	/// </summary>
	public void RefreshInit(int key)
	{
		if (temp_dic.ContainsKey(key))
		{
			temp_dic[key].SetDataRefresh();
		}
	}

	public void SortRatingInit()
	{
		InitSetData(s_sort_rating_type, true);
	}

	public void SortWearInit()
	{
		InitSetData(s_sort_wear_type, true);
	}

	public void SortBeforeInit(bool repos_ref = false)
	{
		InitSetData(before_sort, repos_ref);
	}

	private void Start()
	{
		ud_panel2.ResetPosition();
	}

	private void Raffle_Ticket()
	{
		// A count of zero or below shows the paid raffle button in place of the ticket button. The
		// bronze count (b) drives raffle 1 and the p count drives raffle 2, matching the checks in
		// Raffle1 and Raffle2.
		int mi_fmy_ticket_b = NetworkManager.Instance.mi_fmy_ticket_b;
		int mi_fmy_ticket_p = NetworkManager.Instance.mi_fmy_ticket_p;
		GameManager.StringBuilderRemove();
		b_ticket_cnt.text = GameManager.sb.Append("x").Append(mi_fmy_ticket_b).ToString();
		GameManager.StringBuilderRemove();
		p_ticket_cnt.text = GameManager.sb.Append("x").Append(mi_fmy_ticket_p).ToString();
		if (mi_fmy_ticket_b <= 0)
		{
			NGUITools.SetActive(ps_raffle, true);
			NGUITools.SetActive(b_ticket, false);
		}
		else
		{
			NGUITools.SetActive(ps_raffle, false);
			NGUITools.SetActive(b_ticket, true);
		}
		if (mi_fmy_ticket_p <= 0)
		{
			NGUITools.SetActive(dia_raffle, true);
			NGUITools.SetActive(p_ticket, false);
		}
		else
		{
			NGUITools.SetActive(dia_raffle, false);
			NGUITools.SetActive(p_ticket, true);
		}
	}

	private void Update()
	{
		// Scaling by Time.timeScale means the countdown halts while the game is paused (timeScale
		// 0), so the label is not refreshed then.
		refTime -= Time.timeScale * Time.deltaTime;
		if (refTime < 0f)
		{
			AllDamageLabel();
			refTime = 1f;
		}
	}

	/// <summary>
	/// Call order matters: damage is recomputed before the label and rows read it, and
	/// RatingSortText flips the buttons' next sort before the list is built.
	/// </summary>
	public void InitSetData(string sort_type = "high_rating", bool reset_position = false)
	{
		GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
		Raffle_Ticket();
		before_sort = sort_type;
		RatingSortText(sort_type);
		AllDamageLabel();
		// One row more than the families, because the first list row is always bound to position
		// -1 (see sort_list below). A count of 1 means no families are owned, so the empty notice
		// replaces the sort buttons.
		int listCount = FamilyClass.json_sv_data_family.Length + 1;
		if (listCount == 1)
		{
			NGUITools.SetActive(NoFamily, true);
			NGUITools.SetActive(ListSortButtonRoot, false);
		}
		else
		{
			NGUITools.SetActive(NoFamily, false);
			NGUITools.SetActive(ListSortButtonRoot, true);
		}
		int arrayLen = FamilyClass.json_sv_data_family.Length;
		List<int> sort_list = new List<int>();
		// Index 0 of sort_list is -1 and the family positions follow. Example with 3 families:
		// high_rating gives [-1, 2, 1, 0], low_rating [-1, 0, 1, 2].
		sort_list.Add(-1);
		switch (sort_type)
		{
		case "high_rating":
			for (int i = arrayLen - 1; i >= 0; i--)
			{
				sort_list.Add(i);
			}
			break;
		case "low_rating":
			for (int j = 0; j < arrayLen; j++)
			{
				sort_list.Add(j);
			}
			break;
		// Deployed families (f_use not 0) come first in array order, then the rest. Example with
		// f_use values [0, 1, 1]: [-1, 1, 2, 0]. no_wear gives the reverse grouping: [-1, 0, 1,
		// 2].
		case "ok_wear":
		{
			List<int> use_list = new List<int>();
			List<int> unuse_list = new List<int>();
			for (int k = 0; k < arrayLen; k++)
			{
				int f_use = int.Parse(FamilyClass.json_sv_data_family[k].Obj["f_use"].Str);
				if (f_use != 0)
				{
					use_list.Add(k);
				}
				else
				{
					unuse_list.Add(k);
				}
			}
			for (int l = 0; l < use_list.Count; l++)
			{
				sort_list.Add(use_list[l]);
			}
			for (int m = 0; m < unuse_list.Count; m++)
			{
				sort_list.Add(unuse_list[m]);
			}
			break;
		}
		case "no_wear":
		{
			List<int> unuse_list = new List<int>();
			List<int> use_list = new List<int>();
			for (int n = 0; n < arrayLen; n++)
			{
				int f_use = int.Parse(FamilyClass.json_sv_data_family[n].Obj["f_use"].Str);
				if (f_use == 0)
				{
					unuse_list.Add(n);
				}
				else
				{
					use_list.Add(n);
				}
			}
			for (int p = 0; p < unuse_list.Count; p++)
			{
				sort_list.Add(unuse_list[p]);
			}
			for (int q = 0; q < use_list.Count; q++)
			{
				sort_list.Add(use_list[q]);
			}
			break;
		}
		// Any other string, including "rating", lists the families in high_rating order.
		default:
			for (int r = arrayLen - 1; r >= 0; r--)
			{
				sort_list.Add(r);
			}
			break;
		}
		// Callback runs each time the panel binds a row to a list index. It maps the index through
		// sort_list and records the row in temp_dic so later refreshes can reach it.
		ud_panel2.Init(listCount, delegate(UIListItem item, int index)
		{
			EquipmentTap_aFamilyInfo componenet = item.Target.GetComponent<EquipmentTap_aFamilyInfo>();
			int f_pos = sort_list[index];
			componenet.SetData(f_pos);
			if (temp_dic.ContainsKey(f_pos))
			{
				temp_dic[f_pos] = componenet;
			}
			else
			{
				temp_dic.Add(f_pos, componenet);
			}
		});
		RaffleInit();
		ud_panel2.ResetPosition();
	}

	public void AllDamageLabel()
	{
	}

	/// <summary>
	/// On the first enable the list is not built here. After that, each re-enable rebuilds with the
	/// last sort, so changes made while the tab was hidden show up, and rechecks the level-up-all
	/// buttons.
	/// </summary>
	private void OnEnable()
	{
		if (first)
		{
			first = false;
		}
		else
		{
			InitSetData(before_sort);
			FamilyAllLevelUpCheck();
		}
	}

	/// <summary>
	/// Charges the price of the current level, then raises the level by one with a cap of 200.
	/// Example: level 199 pays mUpPrice(199) and becomes 200; at 200 the price of level 200 is
	/// still charged and the level stays 200.
	/// </summary>
	public void MoneyLevelUp(int indx, int fIdx, EquipmentTap_aFamilyInfo af = null)
	{
		// indx is the position in the server array, not the family's f_idx.
		JSONObject f_obj = FamilyClass.json_sv_data_family[indx].Obj;
		int f_level = int.Parse(f_obj["f_level"].Str);
		BigInteger price = FamilyClass.mUpPrice(f_level);
		GameManager.gm.CalculationMoneySave(price.ToString(), -1, false);
		f_level++;
		if (f_level >= 200)
		{
			f_level = 200;
		}
		FamilyClass.json_sv_data_family[indx].Obj["f_level"] = f_level.ToString();
		GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
	}

	public void RaffleInit()
	{
		int rfl_count = NetworkManager.Instance.mi_f_raffle1;
		int[] raffle_ps = FamilyClass.Raffle1_prc();
		int price_p = raffle_ps[0];
		int price_s = raffle_ps[1];
		int price_d = FamilyClass.Raffle2_prc();
		// The bar shows progress inside the current block of 10 paid raffle 1 draws. A completed
		// block shows full rather than empty: 23 draws give 3/10, 20 give 10/10, and only zero
		// draws show 0/10.
		if (rfl_count == 0)
		{
			rfl_presBar.value = 0f;
			rfl_presBarCnt.text = "0/10";
		}
		else
		{
			int bar_count = rfl_count % 10;
			if (bar_count == 0)
			{
				bar_count = 10;
			}
			rfl_presBar.value = (float)bar_count / 10f;
			GameManager.StringBuilderRemove();
			rfl_presBarCnt.text = GameManager.sb.Append(bar_count).Append("/10").ToString();
		}
		// Each price string goes to the matching label in both the normal panel and the no-family
		// panel, so both show the same prices.
		GameManager.StringBuilderRemove();
		string p_text = GameManager.sb.Append("x").Append(price_p).ToString();
		l_raffle_p.text = p_text;
		l_no_fmy_raffle_p.text = p_text;
		GameManager.StringBuilderRemove();
		string s_text = GameManager.sb.Append("x").Append(price_s).ToString();
		l_raffle_s.text = s_text;
		l_no_fmy_raffle_s.text = s_text;
		GameManager.StringBuilderRemove();
		string d_text = GameManager.sb.Append("x").Append(price_d).ToString();
		l_raffle_d.text = d_text;
		l_no_fmy_raffle_d.text = d_text;
		// Once the raffle 1 count reaches FamilyClass.rfl_chng_hs_1, the second cost icon switches
		// to a different sprite. RaffleResultView charges the stone cost through a different
		// argument of PSD_Counsume from the same point.
		if (rfl_count >= FamilyClass.rfl_chng_hs_1)
		{
			l_raffle_icon[0].spriteName = "main-copy_06";
			l_raffle_icon[1].spriteName = "high_ston";
		}
		else
		{
			l_raffle_icon[0].spriteName = "main-copy_06";
			l_raffle_icon[1].spriteName = "main-copy_39";
		}
		l_raffle_icon[0].MakePixelPerfect();
		l_raffle_icon[1].MakePixelPerfect();
	}

	/// <summary>
	/// raffle_state stays true while RaffleResultView runs, so a second press during a draw is
	/// ignored.
	/// </summary>
	public void Raffle1(string raf_type)
	{
		if (!raffle_state)
		{
			// An empty result list shows notice 504 and nothing is drawn or charged.
			List<int> result_list = FamilyClass.RaffleResultList(0);
			if (result_list.Count == 0)
			{
				GameManager.gm.NotiTextPopUp(504, null, ButtonTag.PopUpCloseNoAction);
			}
			else if (raf_type == "cash")
			{
				int[] raffle_ps = FamilyClass.Raffle1_prc();
				int price_p = raffle_ps[0];
				int price_s = raffle_ps[1];
				int potion = GameDatabase.GetInstance().gInfoValue.PotionAll();
				int ston = GameDatabase.GetInstance().gInfoValue.StonAll();
				int diamond = GameDatabase.GetInstance().gInfoValue.DiamondAll();
				// When FamilyClass reports the h1_ston type, the stone check compares against the
				// high-stone total instead of the normal one.
				if (FamilyClass.Raffle_StonType() == "h1_ston")
				{
					ston = GameDatabase.GetInstance().gInfoValue.HighStonAll();
				}
				// Every resource must cover its cost, and at least one diamond is needed. When a
				// check fails, only the first shortfall in the order potion, stone, diamond is
				// reported.
				if (potion >= price_p && ston >= price_s && diamond >= 1)
				{
					GameManager.gm.POPUP_CLOSE(GameManager.OBJ_Notic, 0);
					StartCoroutine(RaffleResultView("raffle1", result_list, "cash"));
				}
				else if (potion < price_p)
				{
					GameManager.gm.NotiTextPopUp(103, null, ButtonTag.PotionBuyTapMove);
				}
				else if (ston < price_s)
				{
					GameManager.gm.NotiTextPopUp(104, null, ButtonTag.StonBuyTapMove);
				}
				else if (diamond < 1)
				{
					GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove);
				}
			}
			else if (raf_type == "ticket")
			{
				if (NetworkManager.Instance.mi_fmy_ticket_b <= 0)
				{
					GameManager.gm.NotiTextPopUp(517, null, ButtonTag.PopUpCloseNoAction);
				}
				else
				{
					StartCoroutine(RaffleResultView("raffle1", result_list, "ticket"));
				}
			}
			else if (raf_type == "free")
			{
				StartCoroutine(RaffleResultView("raffle1", result_list, "free"));
			}
		}
	}

	/// <summary>
	/// Raffle 2 works like Raffle1 but draws list type 2, costs only diamonds and uses the p ticket
	/// count.
	/// </summary>
	public void Raffle2(string raf_type)
	{
		if (!raffle_state)
		{
			List<int> result_list = FamilyClass.RaffleResultList(2);
			if (result_list.Count == 0)
			{
				GameManager.gm.NotiTextPopUp(504, null, ButtonTag.PopUpCloseNoAction);
			}
			else if (raf_type == "cash")
			{
				int price_d = FamilyClass.Raffle2_prc();
				int diamond = GameDatabase.GetInstance().gInfoValue.DiamondAll();
				if (diamond >= price_d)
				{
					GameManager.gm.POPUP_CLOSE(GameManager.OBJ_Notic, 0);
					StartCoroutine(RaffleResultView("raffle2", result_list, "cash"));
				}
				else
				{
					GameManager.gm.NotiTextPopUp(73, null, ButtonTag.DiamondBuyTapMove);
				}
			}
			else if (raf_type == "ticket")
			{
				if (NetworkManager.Instance.mi_fmy_ticket_p <= 0)
				{
					GameManager.gm.NotiTextPopUp(517, null, ButtonTag.PopUpCloseNoAction);
				}
				else
				{
					StartCoroutine(RaffleResultView("raffle2", result_list, "ticket"));
				}
			}
		}
	}

	/// <summary>
	/// raf_type chooses which raffle's cost is charged at the end, and cash_ticket chooses whether
	/// to charge resources, spend a ticket or make the free call. Each entry of the result list is
	/// object[4]: family index, "New" or "Old", ever-up status, and the ever level reached (0 when
	/// there is no ever-up).
	/// </summary>
	private IEnumerator RaffleResultView(string raf_type, List<int> raffle_f_idx, string cash_ticket)
	{
		raffle_state = true;
		GameManager.gm.LoadingOpen("null");
		List<object[]> raf_result = new List<object[]>();
		for (int idx = 0; idx < raffle_f_idx.Count; idx++)
		{
			object[] raf_result_obj = new object[4];
			JSONObject sv_obj = new JSONObject();
			bool insert = true;
			// Searches the owned families for the drawn f_idx. A match adds to that family's
			// count; no match leaves insert true and the family is treated as new.
			for (int j = 0; j < FamilyClass.json_sv_data_family.Length; j++)
			{
				int f_idx = int.Parse(FamilyClass.json_sv_data_family[j].Obj["f_idx"].Str);
				if (f_idx == raffle_f_idx[idx])
				{
					insert = false;
					int f_count = int.Parse(FamilyClass.json_sv_data_family[j].Obj["f_count"].Str);
					f_count++;
					FamilyClass.json_sv_data_family[j].Obj["f_count"] = f_count.ToString();
					JSONObject data_obj = FamilyClass.FamilyInfo(raffle_f_idx[idx]);
					int f_rating = int.Parse(data_obj["f_rating"].Str);
					int now_ever_lv = int.Parse(FamilyClass.json_sv_data_family[j].Obj["f_p_level"].Str);
					// The ever-up threshold is the sum of ever_up_count[rating, k] for every k
					// below the current ever level, up to 10 terms. Example: ever level 2 with
					// counts 1 and 3 gives 4, so a count that reaches 4 raises the ever level to
					// 3.
					int n_f_count = 0;
					for (int k = 0; k < 10; k++)
					{
						if (k < now_ever_lv)
						{
							n_f_count += FamilyClass.ever_up_count[f_rating, k];
							continue;
						}
						break;
					}
					if (f_count >= n_f_count)
					{
						now_ever_lv++;
						raf_result_obj[2] = "ever_up_ok";
						raf_result_obj[3] = now_ever_lv;
						// Reaching ever level 5 passes a familyEver5_ key built from the family
						// index to IllustType.
						if (now_ever_lv == 5)
						{
							GameManager.StringBuilderRemove();
							string ever5_fIlst_key = GameManager.sb.Append("familyEver5_").Append(f_idx).ToString();
							GameManager.gm.IllustType(ever5_fIlst_key, false);
						}
						// Clamped to 10 after the ever-5 check, so the value stored in the result
						// entry is the raised value before clamping.
						if (now_ever_lv >= 10)
						{
							now_ever_lv = 10;
						}
						FamilyClass.json_sv_data_family[j].Obj["f_p_level"] = now_ever_lv.ToString();
					}
					else
					{
						raf_result_obj[2] = "ever_up_no";
						raf_result_obj[3] = 0;
					}
					sv_obj = FamilyClass.json_sv_data_family[j].Obj;
					break;
				}
			}
			// A drawn index of -100 adds no entry data and sends nothing. Its result entry stays
			// all null but is still added to raf_result.
			int frl_f_idx = raffle_f_idx[idx];
			if (insert)
			{
				if (frl_f_idx != -100)
				{
					int t_f_p_level = 1;
					raf_result_obj[0] = frl_f_idx;
					raf_result_obj[1] = "New";
					NetworkManager.Instance.aFamilyInsertSender(frl_f_idx, t_f_p_level);
					// Waits 0.3 seconds after each new-family insert before the next draw is
					// processed.
					yield return new WaitForSeconds(0.3f);
				}
			}
			else
			{
				raf_result_obj[0] = frl_f_idx;
				if (raf_result_obj[1] == null)
				{
					raf_result_obj[1] = "Old";
				}
				// For a family that was already owned, the whole updated record (ever level,
				// count, deployed flag) is sent.
				int f_p_level = int.Parse(sv_obj["f_p_level"].Str);
				int f_count = int.Parse(sv_obj["f_count"].Str);
				int f_use = int.Parse(sv_obj["f_use"].Str);
				NetworkManager.Instance.aFamilyUpdateSender(frl_f_idx, f_p_level, f_count, f_use);
			}
			raf_result.Add(raf_result_obj);
		}
		if (raf_type == "raffle1")
		{
			// Raffle 1 cost is charged only after every draw is handled. Past rfl_chng_hs_1 draws,
			// the stone price moves from the second argument of PSD_Counsume to the fourth,
			// matching the icon swap in RaffleInit. Only paid draws advance mi_f_raffle1.
			if (cash_ticket == "cash")
			{
				int rfl_count = NetworkManager.Instance.mi_f_raffle1;
				int[] raffle_ps = FamilyClass.Raffle1_prc();
				int price_p = raffle_ps[0];
				int price_s = raffle_ps[1];
				if (rfl_count >= FamilyClass.rfl_chng_hs_1)
				{
					GameDatabase.GetInstance().gInfoValue.PSD_Counsume(price_p, 0, 1, price_s);
				}
				else
				{
					GameDatabase.GetInstance().gInfoValue.PSD_Counsume(price_p, price_s, 1, 0);
				}
				NetworkManager.Instance.mi_f_raffle1++;
			}
			else if (cash_ticket == "ticket")
			{
				NetworkManager.Instance.mi_fmy_ticket_b--;
			}
			else if (cash_ticket == "free")
			{
				NetworkManager.Instance.GetFamilyPick();
			}
		}
		else if (raf_type == "raffle2")
		{
			if (cash_ticket == "cash")
			{
				int price_d = FamilyClass.Raffle2_prc();
				GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, price_d, 0);
			}
			else if (cash_ticket == "ticket")
			{
				NetworkManager.Instance.mi_fmy_ticket_p--;
			}
		}
		NetworkManager.Instance.UserInfoSender();
		// The result popup is built from its prefab the first time and reused after that. The flag
		// is cleared and the list rebuilt only after SetData, so the rows show the new counts and
		// levels.
		if (raffle_result == null)
		{
			GameObject inst_af_result = UnityEngine.Object.Instantiate(GameDatabase.LoadResourcesPrefab("popup_afamily_raffle_result"));
			inst_af_result.transform.parent = GameManager.swordUIBoxPopUpParent.transform;
			GameManager.PrefabCreatePRSDefalt(inst_af_result);
			raffle_result = inst_af_result;
			afr_r = inst_af_result.GetComponent<aFamilyRaffleResult>();
		}
		GameManager.gm.POPUP_OPEN(raffle_result);
		afr_r.SetData(raf_result);
		raffle_state = false;
		GameManager.gm.LoadingClose();
		SortBeforeInit(true);
	}

	/// <summary>
	/// idx is a position in the server array. When ever_up_5ok is passed, it is also used to index
	/// IllustratorClass.fEver5_dKey, and that illustration opens together with the detail popup.
	/// </summary>
	public void DetailInfoView(int idx, string ever_up_5ok)
	{
		if (dtl_obj == null)
		{
			GameObject inst_detail = UnityEngine.Object.Instantiate(GameDatabase.LoadResourcesPrefab("popup_afamily_detail"));
			inst_detail.transform.parent = GameManager.swordUIBoxPopUpParent.transform;
			GameManager.PrefabCreatePRSDefalt(inst_detail);
			dtl_obj = inst_detail;
			af_d = inst_detail.GetComponent<aFamilyDetail>();
		}
		GameManager.gm.POPUP_OPEN(dtl_obj);
		if (ever_up_5ok == "ever_up_5ok")
		{
			int[] fEver5_dKey = IllustratorClass.fEver5_dKey;
			int illust_idx = fEver5_dKey[idx];
			GameManager.gm.IllustTapOpen(illust_idx, false, true);
		}
		af_d.SetData(idx);
	}

	/// <summary>
	/// Only the counts 1, 15 and 30 trigger an illustration call; any other array length does
	/// nothing.
	/// </summary>
	public void IllustSummons()
	{
		int f_len = FamilyClass.json_sv_data_family.Length;
		switch (f_len)
		{
		case 15:
			GameManager.gm.IllustType("family_15", true);
			break;
		case 30:
			GameManager.gm.IllustType("family_30", true);
			break;
		case 1:
			GameManager.gm.IllustType("family_frist", true);
			break;
		}
	}

	/// <summary>
	/// Converts a family index into its array position for the detail popup. A family that is not
	/// owned shows notice 499 with its name, and the popup keeps its current contents. This uses
	/// af_d, so the detail popup must have been opened at least once.
	/// </summary>
	public void DetailChangeInfo(int get_f_idx)
	{
		bool found = false;
		JSONArray f_arr = FamilyClass.json_sv_data_family;
		for (int i = 0; i < f_arr.Length; i++)
		{
			int f_idx = int.Parse(f_arr[i].Obj["f_idx"].Str);
			if (f_idx == get_f_idx)
			{
				af_d.SetData(i);
				found = true;
				break;
			}
		}
		if (!found)
		{
			JSONObject f_info = FamilyClass.FamilyInfo(get_f_idx);
			string f_name = f_info["f_name"].Str;
			string[] str_arr = new string[1]
			{
				f_name
			};
			GameManager.gm.NotiTextPopUp(499, str_arr, ButtonTag.PopUpCloseNoAction);
		}
	}

	public void SetFieldFamily(int idx, GameObject af_dtl_obj)
	{
		// Flag 0 true means the change is applied and the display refreshed. Flag 0 false with
		// flag 1 true means refresh only. Both false shows notice 494 with the family name and
		// changes nothing.
		bool[] set_field = FamilyClass.BoolSetField(idx);
		bool refresh = false;
		JSONObject f_obj = FamilyClass.json_sv_data_family[idx].Obj;
		int f_idx = int.Parse(f_obj["f_idx"].Str);
		bool apply = false;
		if (!set_field[0])
		{
			if (set_field[1])
			{
				refresh = true;
			}
			else
			{
				refresh = false;
				JSONObject f_info = FamilyClass.FamilyInfo(f_idx);
				string f_name = f_info["f_name"].Str;
				string[] str_arr = new string[1]
				{
					f_name
				};
				GameManager.gm.NotiTextPopUp(494, str_arr, ButtonTag.PopUpCloseNoAction);
			}
		}
		else
		{
			refresh = true;
			apply = true;
		}
		if (apply)
		{
			aFamilyDatabase.DflReset(f_idx);
			aFamilyDatabase.FmyApplyData(f_idx);
		}
		if (refresh)
		{
			aFamilyDatabase.AbilitySetting();
			// The row refresh is skipped while the raffle result popup is showing; SortBeforeInit
			// rebuilds the list after each raffle anyway.
			if (raffle_result != null)
			{
				if (!raffle_result.activeSelf)
				{
					GameManager.equipInit_family.RefreshInit(idx);
				}
			}
			else
			{
				GameManager.equipInit_family.RefreshInit(idx);
			}
			GameManager.aFmy_chrt_mng.FieldFamilySetting();
			AllDamageLabel();
			if (af_dtl_obj != null)
			{
				af_dtl_obj.GetComponent<aFamilyDetail>().SetData(idx);
			}
		}
	}

	public void FamilyDeployedAll()
	{
		StartCoroutine(FamilyDeployedAllLevelUp());
	}

	/// <summary>
	/// Raises the level of deployed families only (f_use not 0). Money is tracked in a local copy
	/// and the summed cost is charged once after the loops. The short wait first lets the loading
	/// overlay appear before the loops run.
	/// </summary>
	private IEnumerator FamilyDeployedAllLevelUp()
	{
		GameManager.gm.LoadingOpen("null");
		yield return new WaitForSeconds(0.01f);
		BigInteger temp_allMoney = GameManager.GetAllMoney();
		BigInteger temp_allUpPrice = 0;
		int fCount = FamilyClass.json_sv_data_family.Length;
		// In pass idx a family is upgraded only when idx is at least its stored level and the
		// remaining local money covers the price. Within each pass families are visited from the
		// last array position to the first. The stored level is read again on every pass.
		for (int idx = 0; idx < 200; idx++)
		{
			for (int j = fCount - 1; j >= 0; j--)
			{
				JSONObject f_obj = FamilyClass.json_sv_data_family[j].Obj;
				int f_use = int.Parse(f_obj["f_use"].Str);
				if (f_use != 0)
				{
					int f_idx = int.Parse(f_obj["f_idx"].Str);
					int f_level = int.Parse(f_obj["f_level"].Str);
					if (idx >= f_level)
					{
						BigInteger price = FamilyClass.mUpPrice(f_level);
						if (temp_allMoney >= price)
						{
							temp_allMoney -= price;
							temp_allUpPrice += price;
							FamilyClass.UpMoneyLevel(j, f_idx, "all");
							f_level++;
							// Reaching level 100 or level 200 calls IllustType with a key built
							// from the family index.
							if (f_level == 100)
							{
								GameManager.sb.Remove(0, GameManager.sb.Length);
								GameManager.gm.IllustType(GameManager.sb.Append("100Level_family_").Append(f_idx).ToString(), false);
							}
							else if (f_level == 200)
							{
								GameManager.sb.Remove(0, GameManager.sb.Length);
								GameManager.gm.IllustType(GameManager.sb.Append("maxLevel_family_").Append(f_idx).ToString(), false);
							}
							GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(13);
						}
					}
				}
			}
		}
		GameManager.gm.CalculationMoneySave(temp_allUpPrice.ToString(), -1, true);
		yield return new WaitForSeconds(0.1f);
		GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
		GameManager.aFmy_chrt_mng.FieldFamilySetting();
		// Steps the rating button's next sort after the rebuild. High goes to low, low goes to
		// "rating" (which InitSetData treats as high order), and the wear modes swap.
		switch (s_sort_rating_type)
		{
		case "high_rating":
			s_sort_rating_type = "low_rating";
			break;
		case "low_rating":
			s_sort_rating_type = "rating";
			break;
		case "ok_wear":
			s_sort_rating_type = "no_wear";
			break;
		case "no_wear":
			s_sort_rating_type = "ok_wear";
			break;
		}
		SortBeforeInit();
		FamilyAllLevelUpCheck();
		FamilyClass.MoneyLevelCla_SaveAll();
		aFamilyDatabase.AbilitySetting();
		GameManager.gm.LoadingClose();
	}

	public void FamilyAll()
	{
		StartCoroutine(FamilyAllLevelUp());
	}

	/// <summary>
	/// Same as FamilyDeployedAllLevelUp, but every family is considered whether deployed or not.
	/// </summary>
	private IEnumerator FamilyAllLevelUp()
	{
		GameManager.gm.LoadingOpen("null");
		yield return new WaitForSeconds(0.01f);
		BigInteger temp_allMoney = GameManager.GetAllMoney();
		BigInteger temp_allUpPrice = 0;
		int fCount = FamilyClass.json_sv_data_family.Length;
		for (int idx = 0; idx < 200; idx++)
		{
			for (int j = fCount - 1; j >= 0; j--)
			{
				JSONObject f_obj = FamilyClass.json_sv_data_family[j].Obj;
				int f_idx = int.Parse(f_obj["f_idx"].Str);
				int f_level = int.Parse(f_obj["f_level"].Str);
				if (idx >= f_level)
				{
					BigInteger price = FamilyClass.mUpPrice(f_level);
					if (temp_allMoney >= price)
					{
						temp_allMoney -= price;
						temp_allUpPrice += price;
						FamilyClass.UpMoneyLevel(j, f_idx, "all");
						f_level++;
						if (f_level == 100)
						{
							GameManager.sb.Remove(0, GameManager.sb.Length);
							GameManager.gm.IllustType(GameManager.sb.Append("100Level_family_").Append(f_idx).ToString(), false);
						}
						else if (f_level == 200)
						{
							GameManager.sb.Remove(0, GameManager.sb.Length);
							GameManager.gm.IllustType(GameManager.sb.Append("maxLevel_family_").Append(f_idx).ToString(), false);
						}
						GameDatabase.GetInstance().gInfoValue.SetQuestCountAdd(13);
					}
				}
			}
		}
		GameManager.gm.CalculationMoneySave(temp_allUpPrice.ToString(), -1, true);
		yield return new WaitForSeconds(0.1f);
		GameDatabase.GetInstance().gInfoValue.SettingFamilyDamage();
		GameManager.aFmy_chrt_mng.FieldFamilySetting();
		switch (s_sort_rating_type)
		{
		case "high_rating":
			s_sort_rating_type = "low_rating";
			break;
		case "low_rating":
			s_sort_rating_type = "rating";
			break;
		case "ok_wear":
			s_sort_rating_type = "no_wear";
			break;
		case "no_wear":
			s_sort_rating_type = "ok_wear";
			break;
		}
		SortBeforeInit();
		FamilyAllLevelUpCheck();
		FamilyClass.MoneyLevelCla_SaveAll();
		aFamilyDatabase.AbilitySetting();
		GameManager.gm.LoadingClose();
	}

	/// <summary>
	/// Enables each level-up-all button only when at least one family qualifies: below level 200,
	/// and the current money covers the price of its next level. The first button counts deployed
	/// families only, the second counts all families, and each search stops at the first hit. An
	/// enabled button also refreshes every cached row.
	/// </summary>
	public void FamilyAllLevelUpCheck()
	{
		BigInteger temp_allMoney = GameManager.GetAllMoney();
		int deployed_cnt = 0;
		int length = FamilyClass.json_sv_data_family.Length;
		for (int i = 0; i < length; i++)
		{
			int f_use = int.Parse(FamilyClass.json_sv_data_family[i].Obj["f_use"].Str);
			if (f_use != 0)
			{
				for (int j = 0; j < 200; j++)
				{
					int f_level = int.Parse(FamilyClass.json_sv_data_family[i].Obj["f_level"].Str);
					if (f_level < 200)
					{
						BigInteger price = FamilyClass.mUpPrice(f_level);
						if (temp_allMoney >= price)
						{
							deployed_cnt++;
							break;
						}
					}
					else if (f_level == 200)
					{
						break;
					}
				}
			}
			if (deployed_cnt >= 1)
			{
				break;
			}
		}
		if (deployed_cnt >= 1)
		{
			// A disabled button keeps its object but gets ButtonTag.None, a gray sprite and gray
			// text.
			Deployed_all_bm.bt = ButtonTag.FamilyDeployedAllUp;
			Deployed_all_bg.spriteName = "cost_ability2";
			Deployed_all_txt.color = Color.white;
			NowRefresh();
		}
		else
		{
			Deployed_all_bm.bt = ButtonTag.None;
			Deployed_all_bg.spriteName = "cost_ability_gray";
			Deployed_all_txt.color = Color.gray;
		}
		int all_cnt = 0;
		int length2 = FamilyClass.json_sv_data_family.Length;
		for (int k = 0; k < length2; k++)
		{
			for (int l = 0; l < 200; l++)
			{
				int f_level = int.Parse(FamilyClass.json_sv_data_family[k].Obj["f_level"].Str);
				if (f_level < 200)
				{
					BigInteger price2 = FamilyClass.mUpPrice(f_level);
					if (temp_allMoney >= price2)
					{
						all_cnt++;
						break;
					}
				}
				else if (f_level == 200)
				{
					break;
				}
			}
			if (all_cnt >= 1)
			{
				break;
			}
		}
		if (all_cnt >= 1)
		{
			allup_bm.bt = ButtonTag.FamilyAllUp;
			allup_bg.spriteName = "cost_ability1";
			allup_txt.color = Color.white;
			NowRefresh();
		}
		else
		{
			allup_bm.bt = ButtonTag.None;
			allup_bg.spriteName = "cost_ability_gray";
			allup_txt.color = Color.gray;
		}
	}

	/// <summary>
	/// Only row keys 0 through 36 are visited, and keys with no row or a null row are skipped.
	/// </summary>
	public void NowRefresh()
	{
		for (int i = 0; i < 37; i++)
		{
			if (temp_dic.ContainsKey(i) && temp_dic[i] != null)
			{
				temp_dic[i].SetDataRefresh();
			}
		}
	}

	/// <summary>
	/// The pressed button's next sort becomes the opposite of the one just applied, and its label
	/// changes with it. The other button resets to its default next sort (high_rating or ok_wear).
	/// Any other sort string leaves both buttons unchanged.
	/// </summary>
	private void RatingSortText(string sort_type)
	{
		if (sort_type == "high_rating" || sort_type == "low_rating")
		{
			if (sort_type == "high_rating")
			{
				s_sort_rating_type = "low_rating";
				b_l_sort_rating.text = GameDatabase.EtcStringLoad("etc_string", 501);
			}
			else
			{
				s_sort_rating_type = "high_rating";
				b_l_sort_rating.text = GameDatabase.EtcStringLoad("etc_string", 500);
			}
			b_l_sort_wear.text = GameDatabase.EtcStringLoad("etc_string", 502);
			s_sort_wear_type = "ok_wear";
		}
		else if (sort_type == "ok_wear" || sort_type == "no_wear")
		{
			if (sort_type == "ok_wear")
			{
				s_sort_wear_type = "no_wear";
				b_l_sort_wear.text = GameDatabase.EtcStringLoad("etc_string", 503);
			}
			else
			{
				s_sort_wear_type = "ok_wear";
				b_l_sort_wear.text = GameDatabase.EtcStringLoad("etc_string", 502);
			}
			b_l_sort_rating.text = GameDatabase.EtcStringLoad("etc_string", 500);
			s_sort_rating_type = "high_rating";
		}
	}
}
