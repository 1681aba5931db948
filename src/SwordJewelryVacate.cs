using UnityEngine;

/// <summary>
/// The popup that takes a jewel off the sword (popup_jewelry_sword_vacate): the sword's sockets,
/// the jewel of the socket chosen (SelectVacate, from its socket button), the notice to choose a
/// socket first (slot_no_select) and the question whether to open a shut socket
/// (LockSlotButtonPopUpOpen/Close, its yes button lockSlot_BtnOk).
/// </summary>
public class SwordJewelryVacate : MonoBehaviour
{
	public GameObject slot_no_select;
	public JewelryButtonMng lockSlot_BtnOk;

	[SerializeField] GameObject lockSlotPopUp;
	[SerializeField] UISprite[] spr_slot;
	[SerializeField] UISprite spr_select;
	[SerializeField] UILabel lab_selectName;

	void OnEnable()
	{
		GameManager.Jry_Sword_Init.SwordNumberRefresh();
		GameManager.Jry_Sword_Init.VacateSlotNumber = -1;
		GameManager.Jry_Sword_Init.SlotView(spr_slot);
		spr_select.spriteName = "No";
		lab_selectName.text = string.Empty;
		NGUITools.SetActive(lockSlotPopUp, false);
	}

	/// <summary>Socket slot (1-5) holds jewel kind jIdx at level lv - 1.</summary>
	public void SelectVacate(int slot, int jIdx, int lv)
	{
		JewelryInit.JewelryView(spr_select, lab_selectName, jIdx, lv - 1);
	}

	public void LockSlotButtonPopUpOpen()
	{
		NGUITools.SetActive(lockSlotPopUp, true);
	}

	public void LockSlotButtonPopUpClose()
	{
		NGUITools.SetActive(lockSlotPopUp, false);
	}
}
