/*
 * Animates the loading screen: it spins tr by spd degrees per second and restarts every typewriter
 * effect each time 2 seconds of scaled time pass. In scene "Game" it also calls
 * GameManager.LoadingClose after 3 seconds.
 */
using UnityEngine;

public class Lolading : MonoBehaviour {
	[SerializeField]
	private float spd;
	[SerializeField]
	private TypewriterEffect[] tpteW;
	[SerializeField]
	private Transform tr;
	[SerializeField]
	private string scene;
	[SerializeField]
	private float loadTypeTime=2;
	[SerializeField]
	private float loadingMaxTime=10; // 3초 로딩하면 강제 로드 끄기
	void OnEnable(){
	loadTypeTime = 2;
	if(scene == "Game")
	{
		loadingMaxTime = 3;
		}
	}
	void Update () {
		if(scene == "Game")
		{
		// Scaled by timeScale, so the timeout stops while the game is paused at timeScale 0.
		loadingMaxTime -= Time.deltaTime*Time.timeScale;
			if(loadingMaxTime<=0)
			{
				GameManager.gm.LoadingClose();
			}
		}
		loadTypeTime -= Time.deltaTime*Time.timeScale;
		if(loadTypeTime<0)
		{
			for(int i =0;i<tpteW.Length;i++)
			{
				tpteW[i].ResetToBeginning();
			}
			loadTypeTime =2;
		}
		tr.Rotate(Vector3.back * Time.deltaTime* spd);	
	}
}
