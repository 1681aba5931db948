// Stand-in for FX Maker's NcCurveAnimation: a curve-driven animation of its object that can be reset and replayed (nothing is drawn).
using UnityEngine;

public class NcCurveAnimation : NcEffectBehaviour
{
	public void ResetAnimation()
	{
		m_fStartTime = Time.time;
	}
}
