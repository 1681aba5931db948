using UnityEngine;

/// <summary>
/// The option popup. DamageTextOnOff marks the damage text setting that is saved in
/// "DamateTxt_Auto_On_Off" (0 automatic, 1 always on, 2 off).
/// </summary>
public class OptionTap : MonoBehaviour
{
	[SerializeField] GameObject[] obj_dmgTxtCheck;

	void OnEnable()
	{
		DamageTextOnOff();
	}

	public void DamageTextOnOff()
	{
		int state = PlayerPrefs.GetInt("DamateTxt_Auto_On_Off");
		for (int i = 0; i < obj_dmgTxtCheck.Length; i++)
		{
			NGUITools.SetActive(obj_dmgTxtCheck[i], i == state);
		}
	}
}
