using UnityEngine;

/// <summary>
/// The pop of one damage number (GameManager.attacoDamageAction, one per damage_tween_label):
/// the label shrinks from larger to its size while it rises. type 1 a hit, 2 a critical hit
/// (twice the size), 0 an aura's poison hit.
/// </summary>
public class AttackDamageAction : MonoBehaviour
{
	[SerializeField] TweenScale ts_damage;
	[SerializeField] TweenPosition tp_damage;

	public void DamageTweenScale(int type)
	{
		float size = (type == 2) ? 2f : 1f;
		ts_damage.from = Vector3.one * (size * 1.5f);
		ts_damage.to = Vector3.one * size;
		ts_damage.ResetToBeginning();
		ts_damage.enabled = true;

		tp_damage.ResetToBeginning();
		tp_damage.enabled = true;
	}
}
