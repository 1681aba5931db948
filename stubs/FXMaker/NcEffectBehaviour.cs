// Stand-in for FX Maker's NcEffectBehaviour: the base of its effect scripts, remembering when the effect was last (re)started (nothing is drawn).
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
	protected bool m_bReplayState;
	protected float m_fStartTime;

	// Marks the effect as one that is replayed rather than played once.
	public virtual void OnSetReplayState()
	{
		m_bReplayState = true;
	}

	// Puts the effect back to its start, ready to play again.
	public virtual void OnResetReplayStage(bool bClearOldParticle)
	{
		m_fStartTime = Time.time;
	}
}
