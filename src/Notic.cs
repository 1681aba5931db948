/*
 * Notice popup with an optional auto-close countdown. The caller sets closeTime and closeObj
 * before enabling it. CloseTimeCount then counts down once per second and closes each closeObj and
 * the popup itself. OnDisable stops the countdown and clears everything for the next use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * 노팁 띄우기
 * */
public class Notic : MonoBehaviour {
	[SerializeField]
	private UILabel closeTimeTxt;
	[SerializeField]
	private UILabel lab_text;	
	[SerializeField]
	private ButtonMng bm_ok;
	public int closeTime = 5;
	public List<GameObject> closeObj  = new List<GameObject>();
	
	void OnDisable(){
        // The coroutine was started by name, so it must also be stopped by name.
        StopCoroutine("CloseTimeCount");
		bm_ok.etcNumber 	= 0;
		bm_ok.etcNumber2 	= 0;
		bm_ok.etcString 	= string.Empty;
		bm_ok.etcString2 	= string.Empty;
		lab_text.text 		= string.Empty;
		closeTime			= 0;
		closeObj.Clear();
	}
	
	void OnEnable(){
		if(closeTime>0){
			// The label always starts at "5", whatever closeTime holds.
			closeTimeTxt.text = "5";
			StartCoroutine("CloseTimeCount");
		}else{
			closeTimeTxt.text =string.Empty;
		}
	}
	
	IEnumerator CloseTimeCount(){
		while(closeTime>0){
			yield return new WaitForSeconds(1f);
			closeTime--;
			closeTimeTxt.text = closeTime.ToString();
		}
		yield return new WaitForSeconds(1f);
		for(int i=0;i<closeObj.Count;i++){
			GameManager.gm.POPUP_CLOSE(closeObj[i],0);
		}
		GameManager.gm.POPUP_CLOSE(gameObject,0);
	}

}
