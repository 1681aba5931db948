using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The companions standing on the field (prefab object_aFamily): one FamilyMng character for each
/// companion on a field slot (f_use 1-6), and the effect each slot shows when its companion's
/// ability fires. Also keeps the two timed abilities that an ad starts (IDX 5 and 19).
/// </summary>
public class aFamilyCharacterMng : MonoBehaviour
{
	/// <summary>The characters; each is found by its mFamilNumber, the companion's f_idx.</summary>
	[SerializeField]
	private FamilyMng[] fmy_chrt;
	/// <summary>The six field slots, by f_use - 1.</summary>
	[SerializeField]
	private Transform[] slot_pos;
	/// <summary>By slot: stays on while a passive ability of the slot's companion is on.</summary>
	[SerializeField]
	private GameObject[] eff_passive;
	/// <summary>By slot: shown for a moment when an ability of the slot's companion fires.</summary>
	[SerializeField]
	private GameObject[] eff_action;
	[SerializeField]
	private float eff_action_time = 1f;

	public bool bAtv_IDX_5_bool;
	public bool bAtv_IDX_19_bool;
	/// <summary>The values of the running timed abilities, 0 when they are not running.</summary>
	public float atv_IDX_5_value;
	public float atv_IDX_19_value;

	/// <summary>
	/// Shows the characters of the companions on the field at their slots and hides the others; an
	/// empty slot loses its effects.
	/// </summary>
	public void FieldFamilySetting()
	{
		List<int[]> set_list = FamilyClass.SetList();
		bool[] slot_used = new bool[slot_pos.Length];
		for (int s = 0; s < set_list.Count; s++)
		{
			slot_used[set_list[s][0] - 1] = true;
		}
		for (int i = 0; i < fmy_chrt.Length; i++)
		{
			int slot = -1;
			for (int s = 0; s < set_list.Count; s++)
			{
				// SetList entries are {f_use, f_idx, f_p_level, f_level}.
				if (set_list[s][1] == fmy_chrt[i].mFamilNumber)
				{
					slot = set_list[s][0] - 1;
					break;
				}
			}
			if (slot >= 0)
			{
				fmy_chrt[i].transform.localPosition = slot_pos[slot].localPosition;
			}
			NGUITools.SetActive(fmy_chrt[i].gameObject, slot >= 0);
		}
		for (int s = 0; s < slot_used.Length; s++)
		{
			if (!slot_used[s])
			{
				NGUITools.SetActive(eff_passive[s], false);
				NGUITools.SetActive(eff_action[s], false);
			}
		}
	}

	/// <summary>
	/// f_slot is the companion's f_use (1-6). "passive_on" keeps the slot's passive effect on;
	/// "active" and "action" show its action effect for eff_action_time seconds.
	/// </summary>
	public void ActiveEffect(int f_slot, string eff_type)
	{
		int slot = f_slot - 1;
		if (eff_type == "passive_on")
		{
			NGUITools.SetActive(eff_passive[slot], true);
		}
		else
		{
			NGUITools.SetActive(eff_action[slot], true);
			StartCoroutine(ActionEffectOff(slot));
		}
	}

	IEnumerator ActionEffectOff(int slot)
	{
		yield return new WaitForSeconds(eff_action_time);
		NGUITools.SetActive(eff_action[slot], false);
	}

	/// <summary>The passive abilities that grow with the distance, recomputed every 300 m.</summary>
	public void PassiveSlot()
	{
		aFamilyDatabase.Active_IDX_2();
		aFamilyDatabase.Active_IDX_12();
		aFamilyDatabase.Active_IDX_22();
		aFamilyDatabase.Active_IDX_4();
		aFamilyDatabase.Active_IDX_14();
		aFamilyDatabase.Active_IDX_24();
	}

	/// <summary>Ability 5 holds value for time seconds; Active_IDX_5 does not restart it meanwhile.</summary>
	public void IDX5_Start(float value, float time)
	{
		bAtv_IDX_5_bool = true;
		atv_IDX_5_value = value;
		StartCoroutine(AtvEnd(5, time));
	}

	/// <summary>Ability 19 holds value for time seconds, as IDX5_Start.</summary>
	public void IDX19_Start(float value, float time)
	{
		bAtv_IDX_19_bool = true;
		atv_IDX_19_value = value;
		StartCoroutine(AtvEnd(19, time));
	}

	IEnumerator AtvEnd(int idx, float time)
	{
		yield return new WaitForSeconds(time);
		if (idx == 5)
		{
			bAtv_IDX_5_bool = false;
			atv_IDX_5_value = 0f;
		}
		else
		{
			bAtv_IDX_19_bool = false;
			atv_IDX_19_value = 0f;
		}
	}
}
