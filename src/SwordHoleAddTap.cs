using UnityEngine;

/// <summary>
/// The popup to open a shut jewel socket of the sword (popup_jewelry_sword_zero_hole): opening it
/// shows the choice between diamonds and an item (obj_selectpopupl), which the item's button
/// hides again.
/// </summary>
public class SwordHoleAddTap : MonoBehaviour
{
	public GameObject obj_selectpopupl;

	void OnEnable()
	{
		NGUITools.SetActive(obj_selectpopupl, true);
	}
}
