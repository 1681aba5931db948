using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// The jewels. nJewelryData is the inventory from the server: one entry per jewel kind s_idx 0-4
/// with the count of each level in "s_level1" … "s_level10" (jewel level lv, 0-based, is key
/// s_level(lv+1)). nJewelryData_Sword holds the sockets of each sword level ss_level 1-130:
/// "ss_slotN" is the jewel kind worn in socket N (1-5) or -1 while the socket is shut, "ss_levelN"
/// its level + 1, 0 when the socket is empty. The inventory holds jry_invenLv * 7 stacks (kind and
/// level).
/// </summary>
public static class NewJewelryDataBase
{
	public static JSONArray nJewelryData = new JSONArray();
	public static JSONArray nJewelryData_Sword = new JSONArray();

	const int MaxLevel = 10;
	// Jewels of one level a combination takes to make one of the next level.
	const int CombineCount = 3;

	static JSONObject JewelRow(int idx)
	{
		for (int i = 0; i < nJewelryData.Length; i++)
		{
			if (int.Parse(nJewelryData[i].Obj["s_idx"].Str) == idx)
				return nJewelryData[i].Obj;
		}
		return null;
	}

	static int Count(int idx, int lv)
	{
		JSONObject row = JewelRow(idx);
		if (row == null)
			return 0;
		return int.Parse(row["s_level" + (lv + 1)].Str);
	}

	static void AddCount(int idx, int lv, int cnt)
	{
		JSONObject row = JewelRow(idx);
		row["s_level" + (lv + 1)] = (Count(idx, lv) + cnt).ToString();
	}

	/// <summary>The sockets of sword level swordLv, null when there is no row for it.</summary>
	public static JSONObject NowSwordSlotInfo(int swordLv)
	{
		for (int i = 0; i < nJewelryData_Sword.Length; i++)
		{
			if (int.Parse(nJewelryData_Sword[i].Obj["ss_level"].Str) == swordLv)
				return nJewelryData_Sword[i].Obj;
		}
		return null;
	}

	/// <summary>The next shut socket (1-5) of the sword, -1 when all are open.</summary>
	public static int SwordSlotOpenNumber(int swordLv)
	{
		JSONObject row = NowSwordSlotInfo(swordLv);
		if (row == null)
			return -1;
		for (int n = 1; n <= 5; n++)
		{
			if (row["ss_slot" + n].Str == "-1")
				return n;
		}
		return -1;
	}

	/// <summary>
	/// Whether cnt jewels of kind idx and level lv fit: they join their stack, or need one free
	/// stack.
	/// </summary>
	public static bool InJewelryInventoryCount(int idx, int lv, int cnt)
	{
		if (Count(idx, lv) > 0)
			return true;
		int stacks = 0;
		for (int i = 0; i < nJewelryData.Length; i++)
		{
			for (int l = 1; l <= MaxLevel; l++)
			{
				if (int.Parse(nJewelryData[i].Obj["s_level" + l].Str) > 0)
					stacks++;
			}
		}
		return stacks < NetworkManager.Instance.jry_invenLv * 7;
	}

	/// <summary>
	/// Combines the jewels chosen in the combination tab: CombineCount of a level make one of the
	/// next. Type 1 combines once, any other type as often as the stack allows.
	/// </summary>
	public static void JewelryCombinNotic(int type)
	{
		int idx = GameManager.jryCombInit.SelectIdx;
		int lv = GameManager.jryCombInit.SelectLv;
		if (idx == -1 || lv + 1 >= MaxLevel)
			return;

		int times = Count(idx, lv) / CombineCount;
		if (type == 1 && times > 1)
			times = 1;
		if (times == 0)
			return;

		if (!InJewelryInventoryCount(idx, lv + 1, times))
		{
			GameManager.gm.NotiTextPopUp(133, null, ButtonTag.PopUpCloseNoAction, false);
			return;
		}

		AddCount(idx, lv, -times * CombineCount);
		AddCount(idx, lv + 1, times);
		NetworkManager.Instance.NewJewelryUpdateSender(idx);

		GameManager.jryCombInit.SelectCnt = Count(idx, lv);
		GameManager.jryCombInit.SelectJewelryInfo();
	}

	/// <summary>The day dungeon's reward: cnt jewels of kind dungeonType at level lv.</summary>
	public static void DayDungeonGetJewelryAdd(int dungeonType, int lv, int cnt)
	{
		AddCount(dungeonType, lv, cnt);
		NetworkManager.Instance.NewJewelryUpdateSender(dungeonType);
	}

	/// <summary>Jewels claimed from the mail: {kind, level + 1, count} each.</summary>
	public static void MailGetSendJewelry(List<int[]> jewels)
	{
		List<int> changed = new List<int>();
		foreach (int[] jewel in jewels)
		{
			AddCount(jewel[0], jewel[1] - 1, jewel[2]);
			if (!changed.Contains(jewel[0]))
				changed.Add(jewel[0]);
		}
		foreach (int idx in changed)
		{
			NetworkManager.Instance.NewJewelryUpdateSender(idx);
		}
	}

	/// <summary>
	/// Sets the jewel chosen in the list into the first empty socket (from socket startSlot + 1)
	/// of the chosen sword; with none empty, offers to open a socket or to take a jewel off.
	/// </summary>
	public static void SwordJewelryAdd(int startSlot)
	{
		int sword = GameManager.Jry_Sword_Init.SelectSwordNumber;
		int idx = GameManager.jryInit.SelectIdx;
		int lv = GameManager.jryInit.SelectLv;
		JSONObject row = NowSwordSlotInfo(sword);
		if (row == null || idx == -1 || Count(idx, lv) <= 0)
			return;

		int socket = -1;
		for (int n = startSlot + 1; n <= 5; n++)
		{
			if (row["ss_slot" + n].Str != "-1" && row["ss_level" + n].Str == "0")
			{
				socket = n;
				break;
			}
		}
		if (socket == -1)
		{
			if (SwordSlotOpenNumber(sword) != -1)
				GameManager.gm.SwordJewelryZeroHole();
			else
				GameManager.gm.SwordJewelryHoleVacate();
			return;
		}

		row["ss_slot" + socket] = idx.ToString();
		row["ss_level" + socket] = (lv + 1).ToString();
		AddCount(idx, lv, -1);
		NetworkManager.Instance.NewJewelryUpdateSender(idx);
		NetworkManager.Instance.NewJewelrySwordUpdateSender(sword);

		GameManager.gm.POPUP_CLOSE(GameManager.Jry_Sword_Wearing, 0);
		GameManager.jryInit.JewelryListRefresh();
		GameManager.gm.ViewInfoRefresh();
	}

	/// <summary>Takes the jewel in the chosen socket off the chosen sword, back into the inventory.</summary>
	public static void SwordJewelryVacate()
	{
		int sword = GameManager.Jry_Sword_Init.SelectSwordNumber;
		int socket = GameManager.Jry_Sword_Init.VacateSlotNumber + 1;
		JSONObject row = NowSwordSlotInfo(sword);
		if (row == null)
			return;

		int idx = int.Parse(row["ss_slot" + socket].Str);
		int lv = int.Parse(row["ss_level" + socket].Str) - 1;
		if (idx < 0 || lv < 0)
			return;
		if (!InJewelryInventoryCount(idx, lv, 1))
		{
			GameManager.gm.NotiTextPopUp(133, null, ButtonTag.PopUpCloseNoAction, false);
			return;
		}

		row["ss_slot" + socket] = "0";
		row["ss_level" + socket] = "0";
		AddCount(idx, lv, 1);
		NetworkManager.Instance.NewJewelryUpdateSender(idx);
		NetworkManager.Instance.NewJewelrySwordUpdateSender(sword);

		GameManager.Jry_Sword_Init.VacateSlotNumber = -1;
		GameManager.gm.POPUP_CLOSE(GameManager.Jry_Sword_Vacate.gameObject, 0);
		GameManager.jryInit.JewelryListRefresh();
		GameManager.gm.ViewInfoRefresh();
	}
}
