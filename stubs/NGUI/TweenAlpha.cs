// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on its object from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float f)
	{
		float a = Mathf.Lerp(from, to, f);
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
		{
			w.alpha = a;
			return;
		}
		UIPanel p = GetComponent<UIPanel>();
		if (p != null)
			p.alpha = a;
	}
}
