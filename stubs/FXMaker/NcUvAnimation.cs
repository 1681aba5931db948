// Stand-in for FX Maker's NcUvAnimation: a texture-offset animation that can be reset and replayed (nothing is drawn).
using UnityEngine;

public class NcUvAnimation : NcEffectBehaviour
{
	public void ResetAnimation()
	{
		m_fStartTime = Time.time;
	}
}
