// Stand-in for NGUI's AnimatedAlpha: applies its alpha to the widget and panel on its object every frame.
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;

	void LateUpdate()
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = alpha;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.alpha = alpha;
	}
}
