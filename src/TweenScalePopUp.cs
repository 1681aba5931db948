/*
 * Scales the popup from from to to on each enable; Close plays the tween backwards and deactivates
 * the object 0.2 seconds later.
 */
using UnityEngine;

public class TweenScalePopUp : MonoBehaviour {

	public TweenScale tweenscale;
	
	public Vector3 from = new Vector3(0.1f, 0.1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);
	
	void OnEnable () {
		tweenscale.from = from;
		tweenscale.to = to;
		tweenscale.ResetToBeginning();
		tweenscale.enabled = true;
		
	}
	
	public void Close()
	{
		tweenscale.from = to;
		tweenscale.to = from;
		tweenscale.ResetToBeginning();
		tweenscale.enabled = true;
		Invoke("SetAtvFalse", 0.2f);
	}
	
	void SetAtvFalse()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
