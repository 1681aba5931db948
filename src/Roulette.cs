/*
 * Roulette popup. SetRoulette hides the buttons, picks a weighted random segment, charges the
 * price and starts DoSpin toward that segment's angle. When the spin lands, user info is sent and
 * ButtonOn restores the buttons a second later. rouletteStartCnt limits spins to two per opening
 * and is reset in OnEnable. NetworkManager.DecoRouletteX chooses the price row and label.
 */
using UnityEngine;
using System;
using System.Collections;

public class Roulette : MonoBehaviour 
{
	[SerializeField]
	private GameObject endExplo;
	
	[SerializeField]
	private UILabel roulette_BtnTxt1;
	[SerializeField]
	private UILabel roulette_BtnTxt2;
	[SerializeField]
	private ButtonMng rouletteStart;
	[SerializeField]
	private ButtonMng rouletteClose;
	private int	mRouletteStartCnt;
	private bool rouletteRot;	// 롤렛관련 정보 화면에 뿌려진 플래그
	
	string[] rp = new string[]{"NTA=","MzA=","MTU=","NQ=="};
	string[] rouletteValue = new string[]{"Mg==","Mw==","NA==","NQ=="};
	/// <summary>
	/// Absolute target angle for each of the 15 segment indices; SetRoulette picks from groups 0-4,
	/// 5-9, 10-13 and 14.
	/// </summary>
	float[] rouletteZ = new float[]{1105f,1180f,1250f,1325f,1395f,1080f,1155f,1225f,1300f,1375f,1130f,1205f,1275f,1350f,1060f};	//z크기
	string[] rnd = new string[]{"MA==","MTAw"};	//0,100
	
	Vector2[] closeBtnV3 = {new Vector2(-0.5f,-180.5f ),new Vector2( -60.5f ,-180.5f  ) };
	public AnimationCurve ac;
	public bool spinning;
	private Transform startAngle;
    public RectTransform wheel;
    public void SetRoulette()
    {
		// The count never goes above 2, the limit that ButtonOn and OnEnable check.
		if(rouletteStartCnt<2)rouletteStartCnt++;else rouletteStartCnt=2;
		NGUITools.SetActive(rouletteStart.gameObject,false);
		NGUITools.SetActive(rouletteClose.gameObject,false);
		rouletteRot = false;
		
		int rndMin = int.Parse( GameDatabase.DecodeString(rnd[0]));
		int rndMax = int.Parse( GameDatabase.DecodeString(rnd[1]));
		
		// The integer Random.Range excludes its upper bound.
		int randomN = UnityEngine.Random.Range(rndMin,rndMax);
		int rouletteN = 1;
		int decoroulette = 1;
		// randomN of 50 or more picks index 0-4, 20-49 picks 5-9, 5-19 picks 10-13, and anything
		// lower picks 14; each tier takes its own rouletteValue entry.
		if(randomN >= 50)
		{
			rouletteN =UnityEngine.Random.Range(0,5);
			decoroulette = int.Parse( GameDatabase.DecodeString(rouletteValue[0]));
		}else if(randomN >= 20 && randomN < 50)
		{
			rouletteN =UnityEngine.Random.Range(5,10);
			decoroulette = int.Parse( GameDatabase.DecodeString(rouletteValue[1]));
		}else if(randomN >= 5 && randomN < 20)
		{
			rouletteN =UnityEngine.Random.Range(10,14);
			decoroulette = int.Parse( GameDatabase.DecodeString(rouletteValue[2]));
		}else
		{
			rouletteN =14;
			decoroulette = int.Parse( GameDatabase.DecodeString(rouletteValue[3]));
		}
		
		      
		int aDecoRoulette = NetworkManager.Instance.DecoRouletteX;
		int aNdex = 0;
		// The price row comes from DecoRouletteX before this spin overwrites it: a stored value
		// below 2 uses row 0, otherwise row 1.
		if(!(aDecoRoulette < 2))
		{
			aNdex = 1;
		}
		NetworkManager.Instance.DecoRouletteX = decoroulette;


		int aValue = int.Parse(GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("roulette_price")[aNdex]));
		GameDatabase.GetInstance().gInfoValue.PSD_Counsume(0,0,aValue,0,true);
		
		
		float z = wheel.GetComponentInChildren<RectTransform>().eulerAngles.z;
		// Passes the distance still to turn; at a current z of 40, segment 0 turns 1065 degrees so
		// DoSpin ends at 1105.
		StartCoroutine(DoSpin(5, rouletteZ[rouletteN]-z));
	}
	
	void OnEnable(){
		// Opening resets the wheel and spin count, and RouletteInfo refreshes the price labels.
		wheel.transform.localEulerAngles = Vector3.zero;
		rouletteClose.transform.localPosition = closeBtnV3[1];
		rouletteStartCnt =0;
		RouletteInfo ();
		if(rouletteStartCnt>=2)
		{
			NGUITools.SetActive(rouletteStart.gameObject,false);
		}else
		{
			NGUITools.SetActive(rouletteStart.gameObject,true);
		}
		NGUITools.SetActive(rouletteClose.gameObject,true);
	}
	
	
	
	/// <summary>
	/// Shows the price and text of the row picked by DecoRouletteX and puts the start button back
	/// to its notice tag.
	/// </summary>
	public void RouletteInfo(){
		int aDecoRoulette = NetworkManager.Instance.DecoRouletteX;
		int aNdex = 0;
		if(!(aDecoRoulette < 2))
		{
			aNdex = 1;
		}
		string aRoulette_price = 	GameDatabase.DecodeString(GameDatabase.GetInstance().gInfoValue.GetTxtFileData("roulette_price")[aNdex]);
		GameManager.StringBuilderRemove();
		roulette_BtnTxt1.text = GameManager.sb.Append("x").Append(aRoulette_price).ToString();
		
		roulette_BtnTxt2.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("roulette_text")[aNdex];
		rouletteStart.bt = ButtonTag.JuvenRouletteStartNoti;
		rouletteRot = false;
	}
	
	
	/// <summary>
	/// 롤렛 스핀 카운트
	/// </summary>
	public int rouletteStartCnt{
		get{
			return mRouletteStartCnt;}
		set{
			mRouletteStartCnt = value;}
	}
	
	/// <summary>
	/// Angle follows curve ac at progress timer/rtime times maxAngle. timer advances by frame time
	/// multiplied by wall-clock seconds since the start, so progress speeds up. After the loop the
	/// wheel snaps to the exact final angle.
	/// </summary>
	IEnumerator DoSpin(float rtime, float maxAngle)	{
		DateTime startSpinTime = DateTime.Now;
		
		spinning = true;
        bool effEndExplo=false;
        float timer = 0.0f;

        float startAngle = wheel.GetComponentInChildren<RectTransform>().eulerAngles.z;

        Debug.Log("startAngle :"+ startAngle);
		
		while(timer < rtime)
		{
			float currentTime = (float)(DateTime.Now - startSpinTime).TotalSeconds;
			float acceleration = 1.0f * currentTime;
			
			float angle = ac.Evaluate(timer / rtime) * maxAngle;
		
	        wheel.GetComponentInChildren<RectTransform>().eulerAngles = new Vector3(0, 0, angle + startAngle);
			timer += Time.deltaTime*acceleration;
			// Turns on endExplo once fewer than 1.4 seconds of timer remain.
			if(!effEndExplo && rtime-1.4f < timer)
			{
                NGUITools.SetActive(endExplo, true);
            }
			yield return 0;
		}
		wheel.GetComponentInChildren<RectTransform>().eulerAngles = new Vector3(0, 0, maxAngle + startAngle);
		spinning = false;
		
		// rouletteRot makes the post-spin steps run once until RouletteInfo clears it.
		if(!rouletteRot)
		{
			GameManager.gm.RecoveryInfo();
			rouletteRot = true;
			NetworkManager.Instance.UserInfoSender();
			// ButtonOn runs by name one second later.
			Invoke("ButtonOn",1f);
		}
	}
	
	void ButtonOn()
	{
		
		GameManager._roulette.RouletteInfo();
		spinning = false;
		// After two spins the close button moves to its first position and the start button stays
		// hidden.
		if(rouletteStartCnt>=2)
		{
			rouletteClose.transform.localPosition = closeBtnV3[0];
			NGUITools.SetActive(rouletteStart.gameObject,false);
		}else
		{	
			rouletteClose.transform.localPosition = closeBtnV3[1];
			NGUITools.SetActive(rouletteStart.gameObject,true);
		}
		NGUITools.SetActive(rouletteClose.gameObject,true);
	}
}
