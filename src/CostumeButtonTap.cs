using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// The selected costume piece's two pages (info and option abilities, switched by the arrows) and
/// the popup that shows a piece's options after a reroll or a level up. The option page is open
/// only for an owned piece. An option is "key,value": row key-1 of the type's cho_ability table
/// is "name,base*10,total index", and the option gives base/10 * value percent.
/// </summary>
public class CostumeButtonTap : MonoBehaviour
{
	/// <summary>The flash over each option line, played when the line is rerolled.</summary>
	public UITweener[] choRefreshWhiteEff;
	[SerializeField]
	private GameObject page_info;
	[SerializeField]
	private GameObject page_ability;
	/// <summary>The arrow to the option page, shown for an owned piece.</summary>
	[SerializeField]
	private GameObject arrow_ability;
	[SerializeField]
	private UILabel[] lab_ability;
	[SerializeField]
	private GameObject popup_ability;
	[SerializeField]
	private UILabel[] lab_popup_ability;

	int sel_tap;
	int sel_number;
	bool abilityPage;

	/// <summary>The selection changed (tap is 0-based, number 1-based); an unowned piece shows the info page.</summary>
	public void CostumeButtonLeftRight(int tap, int number, bool buyState, int rating)
	{
		sel_tap = tap;
		sel_number = number;
		NGUITools.SetActive(arrow_ability, buyState);
		if (!buyState)
		{
			abilityPage = false;
		}
		ShowPage();
	}

	public void CostumeButtonTapChange(CostumeTag tag)
	{
		abilityPage = tag == CostumeTag.TapArrowAbility;
		ShowPage();
	}

	void ShowPage()
	{
		NGUITools.SetActive(page_info, !abilityPage);
		NGUITools.SetActive(page_ability, abilityPage);
		if (abilityPage)
		{
			AbilityText(lab_ability, sel_tap + 1, sel_number);
		}
	}

	/// <summary>Fills the popup with the options of piece cIdx of type cType (1-based) and opens it when open.</summary>
	public void NewAbilityPopUpTextInfo(int cType, int cIdx, bool open, int cRating)
	{
		AbilityText(lab_popup_ability, cType, cIdx);
		if (open)
		{
			GameManager.gm.POPUP_OPEN(popup_ability);
		}
		if (abilityPage)
		{
			ShowPage();
		}
	}

	/// <summary>A level up gave the piece the option value; it is shown in the popup.</summary>
	public void ChoCostumeLvUpRandomAbilityAdd(int cType, int cIdx, int cRating, string value)
	{
		NewAbilityPopUpTextInfo(cType, cIdx, true, cRating);
	}

	/// <summary>The server took a piece's level up: the option totals and the tab are refreshed.</summary>
	public void ChoCostumeAbilityAdd()
	{
		CostumeData.ChoCostumeAbility(false);
		GameManager.gm.mCostumeTapInfo.SelectInfo();
	}

	/// <summary>The level-up popup was closed with its confirm button.</summary>
	public void ChoCostumeAddAbility()
	{
		GameManager.gm.mCostumeTapInfo.SelectInfo();
		ShowPage();
	}

	void AbilityText(UILabel[] labs, int cType, int cIdx)
	{
		JSONObject c_info = CostumeData.ChoData(cType, cIdx);
		for (int a = 0; a < labs.Length; a++)
		{
			labs[a].text = string.Empty;
			if (c_info == null)
			{
				continue;
			}
			string[] op = c_info["c_op" + (a + 1)].Str.Split(',');
			int key = int.Parse(op[0]);
			if (key <= 0)
			{
				continue;
			}
			string[] row = GameDatabase.GetInstance().gInfoValue.GetTxtFileData(CostumeData.choAbilityTxt[cType - 1])[key - 1].Split(',');
			float perc = float.Parse(GameDatabase.DecodeString(row[1])) / 10 * int.Parse(op[1]);
			GameManager.StringBuilderRemove();
			labs[a].text = GameManager.sb.Append(row[0]).Append(" +").Append(perc.ToString("N2")).Append("%").ToString();
		}
	}
}
