/*
 * Replays an effect each time the object is enabled. In Corutin mode it only waits objfalseTime
 * and then deactivates the object. Otherwise it resets every curve, particle, UV and duplicator
 * component and scale tween assigned in the inspector, then schedules deactivation after
 * objfalseTime when that is positive.
 */
using UnityEngine;
using System.Collections;

public class NcResetParticle : MonoBehaviour {
	[SerializeField]
	private ParticleOffType pcl_aName;
	public NcCurveAnimation[] NcA  ;
	public NcParticleSystem[] NcPcleSystem ;
	public NcUvAnimation[] NcUvAni ;
	public NcDuplicator[] NcDuplic ;

	public TweenAlpha [] ta;
	public TweenScale [] ts;
	public TweenRotation [] tr;
	public TweenPosition [] tp;
	public float objfalseTime;
	
	[SerializeField]
	private Vector3 tsStart_vector3 = Vector3.zero;
	[SerializeField]
	private Vector3 tsEnd_vector3 = Vector3.zero;
	
	
	void OnEnable(){
		// In coroutine mode none of the components are reset.
		if(pcl_aName == ParticleOffType.Corutin)
		{
			StartCoroutine(SwordUpAction());
		}
		else
		{
			
			NCAnumation();
			NCSystem();
			NCUvAni();
			NCDuplic();
			TweenScaleInit();
			
			if(objfalseTime>0)
			{
				// Invoke looks up SetFalse by name, so the method must keep that name.
				Invoke("SetFalse", objfalseTime);
			}
		}
		
	}
	
	
	IEnumerator SwordUpAction()
	{
		yield return new WaitForSeconds(objfalseTime);
		NGUITools.SetActive(gameObject,false);	
	}
	
	public void TweenScaleInit(){	
		// The loop runs only when the array is non-empty and its first element is assigned.
		if(ts.Length > 0 && ts[0] != null){
			for(int i0 = 0;i0<ts.Length;i0++){
			ts[i0].from = tsStart_vector3;
			ts[i0].to = tsEnd_vector3;
			ts[i0].ResetToBeginning();
			ts[i0].enabled=true;
			}
		}
		
	}
	public void NCAnumation(){
		if(NcA.Length>0&& NcA[0]!=null)
		{
			for(int i0 = 0;i0<NcA.Length;i0++){
				NcA[i0].OnResetReplayStage(true);
				NcA[i0].ResetAnimation();
				// Every curve-animated child starts again at a fixed 0.4 scale.
				NcA[i0].transform.localScale =Vector3.one*0.4f;
			}
		}
	
	}
	
	public void NCSystem(){
		if(NcPcleSystem.Length>0 && NcPcleSystem[0]!=null)
		{
			for(int i0 = 0;i0<NcPcleSystem.Length;i0++){
				NcPcleSystem[i0].ResetParticleEmit(true) ;

			}
		}
	}
	
	public void NCUvAni(){
		if(NcUvAni.Length > 0 && NcUvAni[0] != null)
		{
			for(int i0 = 0;i0<NcUvAni.Length;i0++){
				NcUvAni[i0].OnResetReplayStage(true);
				NcUvAni[i0].ResetAnimation();
				NcUvAni[i0].OnSetReplayState();
			}
		}
	}
	
	public void NCDuplic(){
		if(NcDuplic.Length>0 && NcDuplic[0]!=null)
		{
			for(int i0 = 0;i0<NcDuplic.Length;i0++){
				NcDuplic[i0].OnResetReplayStage(true);
				NcDuplic[i0].OnSetReplayState();
			}
		}
	}
	
	
	void SetFalse()
	{
		NGUITools.SetActive(gameObject,false);			
	}
}
