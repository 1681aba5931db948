using UnityEngine;

/// <summary>
/// The buy button of an everlasting stat row (EverlastingStatsInfo) and of a skill evolution panel
/// (Evolution_KangTa, Evolution_Girgi). The rows set equipB and etcNumber (the stat or the skill
/// slot) only when the price is covered; a disabled button ignores taps.
/// </summary>
public class EquipmentInfoButton : MonoBehaviour
{
	public EquipButtonTag equipB;
	public int etcNumber;

	void OnClick()
	{
		if (!enabled)
			return;

		switch (equipB)
		{
		case EquipButtonTag.InventoryEverlastingUp:
			EverlastingUp(etcNumber);
			break;
		case EquipButtonTag.InventoryEverlastingDgSword:
			GameManager.gm.DungeonSwordUpgrade();
			break;
		case EquipButtonTag.SkillKangTaEvoLevelUp:
			SkillEvoLevelUp(etcNumber);
			break;
		}
	}

	/// <summary>
	/// Raises everlasting stat idx (userData16) one level for the price EverlastingStatsInfo shows:
	/// stat 5 in potions (userData0 key 3), the others in decoration points (key 28).
	/// </summary>
	void EverlastingUp(int idx)
	{
		int level = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData16", idx));
		if (level >= GameDatabase.GetInstance().gInfoValue.EverMaxLv(idx))
			return;

		int key = 28;
		string table = "everlasting_up_point";
		if (idx == 5)
		{
			key = 3;
			table = "everlasting_up_point5";
		}
		else if (idx == 8)
		{
			table = "s_exp_stat8_p";
		}
		long price = long.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData(table)[level]);
		long have = long.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", key));
		if (have < price)
			return;

		GameDatabase.GetInstance().DictionarySetData("userData0", key, (have - price).ToString());
		GameDatabase.GetInstance().DictionarySetData("userData16", idx, (level + 1).ToString());
		NetworkManager.Instance.StatUpdateSender();
		NetworkManager.Instance.UserInfoSender();
		GameManager.gm.ViewInfoRefresh();
		GameManager.equipInit_everl.EquipTapEverlastingRefresh();
	}

	/// <summary>
	/// Raises skill evolution slot n (userData4) one level for the price its panel shows: the first
	/// level 100 diamonds, later ones stones (userData0 key 4) from equipSkill_price at the
	/// combined level, doubled for Evolution_Girgi's slots 10 and 11.
	/// </summary>
	void SkillEvoLevelUp(int n)
	{
		// Slots 8 and 9 add to base slot 4, slots 10 and 11 to base slot 6.
		int baseSlot = n < 10 ? 4 : 6;
		int evoLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", n));
		if (evoLevel >= GameDatabase.GetInstance().gInfoValue.Equipment_KG_EvoMaxLevel)
			return;

		if (evoLevel == 0)
		{
			if (GameDatabase.GetInstance().gInfoValue.DiamondAll() < 100)
				return;
			GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0, 0, 100, 0, true);
		}
		else
		{
			int allLevel = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData4", baseSlot)) + evoLevel;
			int price = int.Parse(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("equipSkill_price")[allLevel]);
			if (n >= 10)
			{
				price *= 2;
			}
			int ston = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
			if (ston < price)
				return;
			GameDatabase.GetInstance().DictionarySetData("userData0", 4, (ston - price).ToString());
		}
		GameDatabase.GetInstance().DictionarySetData("userData4", n, (evoLevel + 1).ToString());
		NetworkManager.Instance.SkillUpdateSender();
		NetworkManager.Instance.UserInfoSender();
		GameManager.gm.ViewInfoRefresh();
		GameManager.equipInit_skill.EquipTapSkillRefresh();
	}
}
