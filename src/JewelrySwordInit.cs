using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// The popup that sets the chosen jewel into the sword (popup_jewelry_select_wearing): the jewel
/// (SelectJewelry, lab_jry_name, filled by GameManager.JewelrySelectWearing) and the sockets of
/// the sword worn now (SelectSwordNumber: its grade, the sword row of
/// NewJewelryDataBase.nJewelryData_Sword). VacateSlotNumber is the socket chosen to empty, -1 none.
/// </summary>
public class JewelrySwordInit : MonoBehaviour
{
	public UISprite SelectJewelry;
	public UILabel lab_jry_name;

	public int SelectSwordNumber;
	public int VacateSlotNumber = -1;

	[SerializeField] UISprite[] spr_slot;

	void OnEnable()
	{
		SwordNumberRefresh();
		SlotView(spr_slot);
	}

	/// <summary>The sword worn now, as GameManager.SwordJewelryMainIcon finds it.</summary>
	public void SwordNumberRefresh()
	{
		int sword_no = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		SelectSwordNumber = GameDatabase.GetInstance().SsSwordLvAtlasLv(sword_no);
		if (GameManager.gm.gType == GameType.DayDungeon)
		{
			SelectSwordNumber = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", 7));
		}
	}

	/// <summary>The sword's five sockets: shut "slot_no", empty "No", else the jewel in it.</summary>
	public void SlotView(UISprite[] spr)
	{
		JSONObject row = NewJewelryDataBase.NowSwordSlotInfo(SelectSwordNumber);
		if (row == null)
		{
			return;
		}
		for (int k = 1; k <= spr.Length; k++)
		{
			int slot = int.Parse(row["ss_slot" + k].Str);
			int lv = int.Parse(row["ss_level" + k].Str);
			if (slot == -1)
			{
				spr[k - 1].spriteName = "slot_no";
			}
			else if (lv <= 0)
			{
				spr[k - 1].spriteName = "No";
			}
			else
			{
				spr[k - 1].spriteName = "jewelry_" + slot + "_" + (lv - 1);
			}
		}
	}
}
