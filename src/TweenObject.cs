using UnityEngine;

/// <summary>
/// Plays the tweens of a part of the sword upgrade result again (its background fading in, the
/// sword popping) each time an upgrade starts.
/// </summary>
public class TweenObject : MonoBehaviour
{
	[SerializeField] TweenScale t_scale;
	[SerializeField] TweenAlpha t_alpha;

	public void EnableStart()
	{
		if (t_scale != null)
		{
			t_scale.ResetToBeginning();
			t_scale.enabled = true;
		}
		if (t_alpha != null)
		{
			t_alpha.ResetToBeginning();
			t_alpha.enabled = true;
		}
	}
}
