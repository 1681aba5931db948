using UnityEngine;

/// <summary>
/// The effect on the attack item buttons. ItemAttackPowerUpStart shows which power items run
/// (x2, x5 or both, GameManager.sDM) and plays the effect; ItemFpoStart plays it when the speed
/// item starts.
/// </summary>
public class ItemAttackPowerUp : MonoBehaviour
{
	[SerializeField] UILabel lab_power;
	[SerializeField] TweenScale ts_effect;

	public void ItemAttackPowerUpStart()
	{
		bool x2 = GameManager.sDM.ItemAttackPowerUpX2;
		bool x5 = GameManager.sDM.ItemAttackPowerUpX5;
		if (x2 && x5)
		{
			lab_power.text = "x2 x5";
		}
		else if (x2)
		{
			lab_power.text = "x2";
		}
		else if (x5)
		{
			lab_power.text = "x5";
		}
		else
		{
			lab_power.text = string.Empty;
		}
		if (x2 || x5)
		{
			ItemFpoStart();
		}
	}

	public void ItemFpoStart()
	{
		ts_effect.ResetToBeginning();
		ts_effect.enabled = true;
	}
}
