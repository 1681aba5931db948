// Stand-in for FX Maker's NcParticleSystem: a particle emitter whose emission can be restarted (nothing is drawn).
using UnityEngine;

public class NcParticleSystem : NcEffectBehaviour
{
	public void ResetParticleEmit(bool bRecursively)
	{
		m_fStartTime = Time.time;
	}
}
