using UnityEngine;

/// <summary>The equipment tab's skill page: the skill evolution panels.</summary>
public class EquipmentTapSkillInit : MonoBehaviour
{
	[SerializeField]
	private Evolution_KangTa[] evo_kangta;
	[SerializeField]
	private Evolution_Girgi[] evo_girgi;

	/// <summary>Refreshes every evolution panel's level, price and button.</summary>
	public void EquipTapSkillRefresh()
	{
		for (int i = 0; i < evo_kangta.Length; i++)
		{
			evo_kangta[i].KANGTA();
		}
		for (int i = 0; i < evo_girgi.Length; i++)
		{
			evo_girgi[i].GRIGI();
		}
	}
}
