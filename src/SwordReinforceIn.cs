/*
 * Runs the sword reinforce panel. On enable it first refreshes the potion and stone toggles from
 * saved userData0 slots. If GameDatabase flags a fever, it then starts a timed fever with time
 * scale 1, fever music and a looping animation. Update counts the fever down only while exactly
 * one popup is open, then hands off to FiverTimeOver, which restores the saved time scale and
 * music and clears the flag. ReinforceSton settles the stone mode kept in slot 6, writes labels
 * and GameManager.sDM flags, and ends in InReinforce, which refreshes the button and the price,
 * name and next-rating labels.
 */
using UnityEngine;
using System.Collections.Generic;
using ScottGarland;

public class SwordReinforceIn : MonoBehaviour {
	//임의 강화 버튼
	[SerializeField]
	ButtonMng[] bMng;
	[SerializeField]
	UISprite[] sprite_bMng1;
	[SerializeField]
	UISprite[] sprite_bMng2;

	/// <summary>
	/// Local copy of NowFiver taken in OnEnable; Update counts down only while it is true, and
	/// FiverTimeOver clears it.
	/// </summary>
	bool mFiverTime;
	//피버타임 애니메이션
	[SerializeField]
	Animation fiver_ani;
	
	//터치 이펙트
	[SerializeField]
	GameObject tap;
	/// <summary>
	/// Time.timeScale saved when a fever starts, so FiverTimeOver can put it back after the fever
	/// forces it to 1.
	/// </summary>
	float scal = 1f;
	
	[SerializeField]
	UIProgressBar mFiverProgressBar;
	/// <summary>
	/// Base fever length in seconds, and also the divisor for the progress bar: with a zero set
	/// bonus the bar reads 1 at the start and 0.5 after two seconds.
	/// </summary>
	float fTimeSecon = 4f;
	/// <summary>
	/// Seconds left in the current fever; set to base plus the LoadSetAbility(9) bonus on start and
	/// again at fever end.
	/// </summary>
	float fTime = 4f;
	[SerializeField]
	UILabel mFiverTimeText;
	
	/// <summary>
	/// Update ends a running fever once this reaches 260.
	/// </summary>
	public int on_swordLv;
	//강화 버튼 배경
	[SerializeField]
	UISprite Bgspr_renforceBtn;
	
	/// <summary>
	/// Indexes used here: 1 price or MAX, 2 level and sword name, 3 next rating, 4 potion cost.
	/// </summary>
	[SerializeField]
	UILabel[] label_renforce;
	[SerializeField]
	GameObject obj_nextRatingup;
	[SerializeField]
	ButtonMng bMng_reinforceBtn;
	

		[SerializeField]
	UILabel lab_potionOnOff;//강화포션 사용 유무 라벨
	
	[SerializeField]
	GameObject Pobj_onSprEff;//강화포션 ON시 이펙트
	
	//돌고돌고 돌아가는 하이 스톤 이미지.
	[SerializeField]
	UISprite spr_onoff_h1ston_icon;
	
	//창 ON,OFF,X숫자
	[SerializeField]
	GameObject ItemButtonEffect5;
	
	[SerializeField]
	UILabel label_etc5;
	
	[SerializeField]
	UILabel label_SwordView14;
	
	[SerializeField]
	UILabel label_SwordView3;

	[SerializeField]
	GameObject ItemButtonEffect0;

	bool checkStoneInit;

	[SerializeField]
	UILabel lab_stonOnOff;

	[SerializeField]
	UISprite spr_StonButtonIcon;

	[SerializeField]
	UILabel high1StonOnOff;

	void OnEnable () { 
		OnEnableStart();

		//피버타임 관련
		mFiverTime = GameDatabase.GetInstance().NowFiver;
		if (mFiverTime)
		{
			GameManager.gm.SwordStonePlusPercentCheck("Button-stone-reinforce-lvnodown");
			//타임스케일 초기화
			scal = Time.timeScale;
			// The countdown in Update subtracts deltaTime times timeScale, so with the scale at 1
			// the fever runs in real seconds.
			Time.timeScale = 1;
			//배경음 재생
			SoundMgr.GetInstance.music[0].Stop();
			SoundMgr.GetInstance.music[1].Play();
			
			fiver_ani.Play("fever");
			// Loop mode makes the fever clip repeat instead of stopping after one pass.
			fiver_ani["fever"].wrapMode = WrapMode.Loop;
			fiver_ani["fever"].speed = 1;
			
			NGUITools.SetActive(mFiverProgressBar.gameObject, true);
			// With a bonus of 1.5 from LoadSetAbility(9), the fever lasts 5.5 seconds against the
			// 4-second base.
			fTime = fTimeSecon + aFamilySetDatabase.LoadSetAbility(9);
			mFiverTimeText.text = fTime.ToString("N2");
			
			//합체몬스터 관련
			EncryptedPlayerPrefs.SetInt("FiverMonsterAppear", 3600);

		}
		else
		{
			// Outside a fever the bar stays hidden, and Update does nothing because mFiverTime is
			// false.
			NGUITools.SetActive(mFiverProgressBar.gameObject, false);
		}
	}
	
	
	/// <summary>
	/// Potion state first, then stone state; ReinforceSton ends by calling InReinforce, so this
	/// also refreshes the reinforce button and labels.
	/// </summary>
	public void OnEnableStart()
	{
		//강화 포션 상태 
		ReinforcePotion();
		//스톤강화 상황 체크
		ReinforceSton();
	}

	void Update ()
	{
		//피버타임 관련
		if (mFiverTime && GameManager.popupLIST.Count == 1)
		{
			fTime -= Time.deltaTime * Time.timeScale;
			// Starts above 1 when the set bonus is positive, because fTime begins at fTimeSecon
			// plus the bonus, e.g. 5 / 4 = 1.25.
			mFiverProgressBar.value = fTime/fTimeSecon;
			
			// FiverTimeOver clears mFiverTime, so this branch runs once and the end popup is not
			// shown twice.
			if (fTime < 0)
			{
				//피버타임이 끝나면 결과창으로 간다.
				FiverTimeOver();
				
				GameManager._notic.closeTime = 5;
				GameManager._notic.closeObj.Add(tap);
				
				GameManager.gm.NotiTextPopUp(466, null, ButtonTag.FiverTimeOver, true);
			}
			else if (on_swordLv >= 260)
			{
				// Setting -1 makes the next counting frame take the fever-end branch instead of
				// ending the fever here.
				fTime = -1;
			}
			// On the ending frame FiverTimeOver has already refilled fTime, so the label shows the
			// full duration again; on the 260 cutoff frame it shows -1.00.
			mFiverTimeText.text = fTime.ToString("N2");
		}
	}
	
	
	/// <summary>
	/// Order matters: NowFiver is cleared before SwordReinforceButtonState, so the button falls
	/// back to the money check instead of staying enabled as in a fever.
	/// </summary>
	public void FiverTimeOver()
	{
			Time.timeScale = scal;
			
			//배경음 재생
			SoundMgr.GetInstance.music[0].Play();
			SoundMgr.GetInstance.music[1].Stop();

			mFiverTime = false;
			NGUITools.SetActive(mFiverProgressBar.gameObject, false);
			
			//플래그 값 초기화
			GameDatabase.GetInstance().NowFiver = false;
			
			SwordReinforceButtonState();

			//합체몬스터 관련
			EncryptedPlayerPrefs.SetInt("FiverMonsterAppear", 3600);

			// Refilled to the full duration so the next countdown starts from it.
			fTime = fTimeSecon + aFamilySetDatabase.LoadSetAbility(9);
			
			
			GameDatabase.GetInstance().AnalyticsCustomEvent("Fiver_TimeOver");

			NetworkManager.Instance.UserInfoSender();
	}
	
	/// <summary>
	/// During a fever the button is enabled whatever the money. Otherwise the level in slot 0 sets
	/// the price, and the button is enabled only when total money covers it: 500 money against a
	/// price of 600 gives the _05 sprite and Reinforce_InNone.
	/// </summary>
	void SwordReinforceButtonState()
	{
		if (GameDatabase.GetInstance().NowFiver) // 피버타임시 활성화
		{
			Bgspr_renforceBtn.spriteName = "main-copy2_04";
			bMng_reinforceBtn.bt = ButtonTag.Reinforce_InReinforce;
		}
		else
		{
			int lvCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
			BigInteger mMoney = GameManager.GetAllMoney();
			BigInteger rMoney = (BigInteger)GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(lvCount);

			if (mMoney < rMoney) // 강화할 수 없다.
			{
				Bgspr_renforceBtn.spriteName = "main-copy2_05";
				bMng_reinforceBtn.bt = ButtonTag.Reinforce_InNone;
			}
			else if (mMoney >= rMoney) // 강화가능
			{
				Bgspr_renforceBtn.spriteName = "main-copy2_04";
				bMng_reinforceBtn.bt = ButtonTag.Reinforce_InReinforce;
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the reinforce panel from the level in userData0 slot 0: button state, then price or
	/// MAX, then the rating-tinted name, then the next-rating preview.
	/// </summary>
	public void InReinforce()
	{
		int lvCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 0));
		
		SwordReinforceButtonState();

		if (lvCount >= GameDatabase.GetInstance().gInfoValue.MaxSwordLevel)
		{
			label_renforce[1].text = "MAX";
		}
		else
		{
			label_renforce[1].text = GameManager.ConvertMoneyToString(GameDatabase.GetInstance().gInfoValue.SwordReinforcePrice(lvCount).ToString());
		}
		int mRating = GameDatabase.GetInstance().SwordRating(lvCount);		
		// The sword name list is indexed directly by level, so it needs an entry for every level
		// that can be stored.
		string mName = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("sword")[lvCount];
		Color color_Text = GameManager.gm.color_SwordText[mRating];


		GameManager.sb.Remove(0,GameManager.sb.Length);	
		label_renforce[2].text = GameManager.sb.Append("Lv").Append(lvCount).Append(",").Append(mName).ToString();
		label_renforce[2].color = color_Text;

		if (lvCount < GameDatabase.GetInstance().gInfoValue.MaxSwordLevel)	{ // 강화 레벨이 최대 미만일 경우
			
			// The preview shows at multiples of ten below max, level 0 included: at level 20 it
			// shows the rating after the current one, so color_SwordText needs an entry for
			// rating+1 there.
			if (lvCount % 10 == 0) { //10
				NGUITools.SetActive(obj_nextRatingup, true);
				Color colorNext_Text = GameManager.gm.color_SwordText[mRating+1];
				GameManager.sb.Remove(0,GameManager.sb.Length);	
				label_renforce[3].text = GameManager.sb.Append("[").Append(GameManager.gm.SwordRatingText(mRating+1)).Append("]").ToString();
				label_renforce[3].color = colorNext_Text;
			}else{
				// Deactivated only when active, so an already hidden object is left alone.
				if (obj_nextRatingup.activeSelf) NGUITools.SetActive(obj_nextRatingup, false);
			}
		}else{ // 강화 레벨이 최대일 경우
			NGUITools.SetActive(obj_nextRatingup, false);
		}

	}
	
	//강화포션
	public void ReinforcePotion()
	{
		// The potion is ON only when the toggle in slot 11 is 1 and the gems in slot 3 cover cost
		// index 0; e.g. 30 gems against a cost of 50 turns it off.
		int mMoney = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 3));//젬금액
		int mPoinOnOff = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 11));//강화 포션 on/off 상태 확인.
		int ReinforcePotion = GameDatabase.GetInstance().gInfoValue.SwordReinforcePotionSton()[0];

		if (mMoney >= ReinforcePotion && mPoinOnOff == 1) {
			
			GameManager.sDM.PotionOnOff = true;
			lab_potionOnOff.text = "ON,";
			NGUITools.SetActive(Pobj_onSprEff, true);
		}else{
			// Writing 0 back keeps the potion off after gems run short, even if enough are gained
			// later, until slot 11 is set again.
			GameDatabase.GetInstance().DictionarySetData("userData0", 11, 0.ToString());
			
			GameManager.sDM.PotionOnOff = false;
			lab_potionOnOff.text = "OFF,";
			NGUITools.SetActive(Pobj_onSprEff, false);
		}
		GameManager.StringBuilderRemove();
		// The cost label is refreshed on both branches.
		label_renforce[4].text = GameManager.sb.Append("x").Append(ReinforcePotion).ToString();

	}
	
	//돌고돌고 돌아간다
	void HighStonButtonRef() {
		
		// Grays the high stone icon when the count in slot 26 is below cost index 2, e.g. 1 owned
		// against a cost of 2.
		int[] PotionStonValue = GameDatabase.GetInstance().gInfoValue.SwordReinforcePotionSton();
		int haveHighStoneCount = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 26));//가지고있는 하2스톤
		
		if(haveHighStoneCount < PotionStonValue[2]){
			spr_onoff_h1ston_icon.spriteName = "high_ston_big_size_gray";
		}
		else{
			spr_onoff_h1ston_icon.spriteName = "high_ston_big_size";
		}
	}
	
	//스톤
	public void ReinforceSton() {
		// Stone mode lives in slot 6: 0 is off, 1 is normal stone (count in slot 4, cost index 1),
		// 2 is high stone (count in slot 26, cost index 2).
		int mMoney = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));//스톤금액
		int mStonOnOff = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 6));
		int[] PotionStonValue = GameDatabase.GetInstance().gInfoValue.SwordReinforcePotionSton();
		int ReinforceStone = PotionStonValue[1];
		
		HighStonButtonRef();
		
		// The icon is reset to the normal stone sprite at native size on each call; only the mode
		// 2 paths below swap it to the high stone sprite at 60x70.
		spr_StonButtonIcon.spriteName = "Quest_3";
		spr_StonButtonIcon.MakePixelPerfect();
		//하이스톤 우선 순위 1차적 조건 수정.
		
		if (mStonOnOff == 1) { // 스톤
			mMoney = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
			if (mMoney < PotionStonValue[1]) {//보유 스톤이 강화 스톤보다 작은 경우
				
				// This downgrade is local only; the refresh path below saves 0 to slot 6.
				mStonOnOff = 0;
			}else{

					mStonOnOff = 1;
			}
		}
		else if (mStonOnOff == 2) { // 2차
			// Mode 2 checks the slot 26 count against the high-stone cost; the normal-stone
			// fallback checks slot 4 and saves the mode it settles on.
			mMoney = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 26));
			if (mMoney < PotionStonValue[2]) {
				mMoney = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
				if (mMoney < PotionStonValue[1]) {
					mStonOnOff = 0;
				}else{
					// e.g. 1 high stone against a cost of 2 but 10 stones against a cost of 5
					// settles on mode 1.
					mStonOnOff = 1;
					GameDatabase.GetInstance().DictionarySetData("userData0", 6, 1.ToString());
				}
			}else{
				mStonOnOff = 2;
			}
		}

		string str_Language = string.Empty;

		// Only mode 0 selects the refresh path; modes 1 and 2 leave str_Language empty and are
		// handled after the second switch.
		switch(mStonOnOff)
		{
		case 0:
			str_Language="refresh";
			break;
		}

		string str_Effect = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[224];//강화효과
		string str_swordView_rate = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[223];


		switch(str_Language)
		{
		case "refresh":
			
			float f2 = 0f; // 스톤사용시 강화 증가 수치
			
			float imsi1 = 1f;

			
			// Saves mode 0 and clears StoneOnOff and High1StonOff. The labels show OFF with both
			// stone costs, while the effect label still shows the normal stone bonus.
			if (mStonOnOff == 0) { // 스톤을 사용하지 않을 경우
				GameDatabase.GetInstance().DictionarySetData("userData0", 6, 0.ToString());
				GameManager.sDM.StoneOnOff = false;
				//스톤갯수
				lab_stonOnOff.text= "OFF,";
				GameManager.StringBuilderRemove();
				label_SwordView14.text = GameManager.sb.Append("x").Append(PotionStonValue[1]).ToString();
				
				//스톤 On,OFF시 나타나는 이펙트
				NGUITools.SetActive(ItemButtonEffect0,false);
				
				
				//하이스톤 =================================
				//하이스톤 사용시 나타나는 이펙트
				GameManager.sDM.High1StonOff = false;
				NGUITools.SetActive(ItemButtonEffect5,false);
				
				GameManager.StringBuilderRemove();
				high1StonOnOff.text = GameManager.sb.Append("OFF,x").Append(PotionStonValue[2]).ToString();
				

				f2 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston");
			}
			
			else if (mStonOnOff == 1) { // 스톤을 사용할 경우
				mMoney = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
				// With fewer stones than cost index 1, only the flag, label and effect turn off;
				// slot 6 is not rewritten here.
				if (mMoney < PotionStonValue[1]) { // 보유한 강화 스톤 중 강화에 사용하는 스톤의 수보다 작을 경우
					
					GameManager.sDM.StoneOnOff = false;
					
					lab_stonOnOff.text = "OFF,";
					NGUITools.SetActive(ItemButtonEffect0,false);
				}
				else { 
					GameDatabase.GetInstance().DictionarySetData("userData0", 6, 1.ToString());
					
					GameManager.sDM.StoneOnOff = true;
					
					lab_stonOnOff.text = "ON,";
					NGUITools.SetActive(ItemButtonEffect0,true);
					GameManager.StringBuilderRemove();
					high1StonOnOff.text = GameManager.sb.Append("ON,x").Append(PotionStonValue[2]).ToString();
				}
				
				GameManager.StringBuilderRemove();
				label_SwordView14.text = GameManager.sb.Append("x").Append(PotionStonValue[1]).ToString();		
				
				f2 = GameManager.gm.StonPercent(1);
				GameManager.StringBuilderRemove();
				label_etc5.text = GameManager.sb.Append(str_Effect).Append("+").Append(f2.ToString("N2")).Append("%").ToString();//강화효과
				
				
				//강화 증가
				GameManager.StringBuilderRemove();
				imsi1 = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();
				GameManager.StringBuilderRemove();
				label_SwordView3.text = GameManager.sb.Append(str_swordView_rate).Append(imsi1.ToString("N2")).Append("%").ToString();
				label_SwordView3.applyGradient = false;
				
				
				//하이스톤 =================================
				
				//하이스톤 사용시 나타나는 이펙트
				GameManager.sDM.High1StonOff = false;
				NGUITools.SetActive(ItemButtonEffect5,false);
				GameManager.StringBuilderRemove();
				high1StonOnOff.text = GameManager.sb.Append("OFF,x").Append(PotionStonValue[2]).ToString();
			}
			else if (mStonOnOff == 2) {// 하이 스톤을 사용할 경우
				mMoney = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 26));
				// Falls back from high stone to the normal stone count, writing 0 or 1 into slot
				// 6.
				if (mMoney < PotionStonValue[2]) { // 보유한 하이강화 스톤 중 강화에 사용하는 스톤의 수보다 작을 경우
					GameDatabase.GetInstance().DictionarySetData("userData0", 6, 0.ToString());
					
					GameManager.sDM.High1StonOff = false;
					
					NGUITools.SetActive(ItemButtonEffect5,false);
					GameManager.StringBuilderRemove();
					high1StonOnOff.text = GameManager.sb.Append("OFF,x").Append(PotionStonValue[2]).ToString();
					

					GameManager.StringBuilderRemove();
					label_SwordView14.text = GameManager.sb.Append("x").Append(ReinforceStone).ToString();
					
					mMoney = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 4));
					if (mMoney < PotionStonValue[1]) { //일반 스톤일 경우 강화 스톤보다 적을 경우
						GameDatabase.GetInstance().DictionarySetData("userData0", 6, 0.ToString());
						GameManager.StringBuilderRemove();
						lab_stonOnOff.text = "OFF,";
						
						GameManager.sDM.StoneOnOff = false;
						NGUITools.SetActive(ItemButtonEffect0,false);
						
					}else{
						GameDatabase.GetInstance().DictionarySetData("userData0", 6, 1.ToString());
						
						f2 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston");
						
						GameManager.StringBuilderRemove();
						
						lab_stonOnOff.text = "ON,";
						GameManager.sDM.StoneOnOff = true;
						NGUITools.SetActive(ItemButtonEffect0,true);
						GameManager.StringBuilderRemove();
					}
				}
				else { // 하이스톤 증가
					GameDatabase.GetInstance().DictionarySetData("userData0", 6, 2.ToString());
					
					f2 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h1ston");
					
					GameManager.StringBuilderRemove();
					label_etc5.text = GameManager.sb.Append(str_Effect).Append("+").Append(f2.ToString("N2")).Append("%").ToString();//강화효과
					GameManager.StringBuilderRemove();
					label_SwordView14.text = GameManager.sb.Append("x").Append(PotionStonValue[2]).ToString();
									
					lab_stonOnOff.text = "ON,";
					GameManager.sDM.High1StonOff = true;
					
					NGUITools.SetActive(ItemButtonEffect0,true);
					NGUITools.SetActive(ItemButtonEffect5,true);
					spr_StonButtonIcon.spriteName = "high_ston_big_size";
					spr_StonButtonIcon.width  = 60;
					spr_StonButtonIcon.height = 70;
					GameManager.StringBuilderRemove();
					high1StonOnOff.text = GameManager.sb.Append("ON,x").Append(PotionStonValue[2]).ToString();
					GameManager.StringBuilderRemove();
				}
			}
			//강화 증가 
			imsi1 = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();
			GameManager.StringBuilderRemove();
			label_etc5.text = GameManager.sb.Append(str_Effect).Append("+").Append(f2.ToString("N2")).Append("%").ToString();
			
			//강화 증가
			GameManager.StringBuilderRemove();
			label_SwordView3.text = GameManager.sb.Append(str_swordView_rate).Append(imsi1.ToString("N2")).Append("%").ToString();
			label_SwordView3.applyGradient = false;
			
			InReinforce();

			// Returning skips the recheck after the switch, which serves modes 1 and 2.
			return;
		case "Button-stone-reinforce-lvnodown":
			//스톤강화
			
			if(mStonOnOff == 0) GameDatabase.GetInstance().DictionarySetData("userData0", 6, 1.ToString()); // 스톤 사용x -> 스톤 사용o
			else GameDatabase.GetInstance().DictionarySetData("userData0", 6, 0.ToString()); //스톤 사용o -> 스톤 사용x 
			
			ReinforceStone = PotionStonValue[1];
			
			if (mMoney >= ReinforceStone) { // 보유한 강화 스톤이 강화하는데 사용하는 스톤 보다 많을 시
				if (checkStoneInit)
				{
					if(mStonOnOff == 0) GameDatabase.GetInstance().DictionarySetData("userData0", 6, 1.ToString());
					else GameDatabase.GetInstance().DictionarySetData("userData0", 6, 0.ToString());
				}
				else
				{
					checkStoneInit = true;
				}
			}else{ // 보유한 강화 스톤이 강화하는데 사용하는 스톤 보다 적을 시
				GameDatabase.GetInstance().DictionarySetData("userData0", 6, 0.ToString());
			}
			break;
		case "High1Ston":
			//하이스톤 
			ReinforceStone = PotionStonValue[2];
			mMoney = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 26));
			if (mMoney < ReinforceStone) { // 보유한 강화스톤 중 강화에 사용하는 스톤의 수보다 작을 경우
				return;
			}
			if(mStonOnOff == 0 || mStonOnOff == 1)	GameDatabase.GetInstance().DictionarySetData("userData0", 6, 2.ToString());//강화 스톤이 꺼져있을시 하이스톤 껐다 키기
			else GameDatabase.GetInstance().DictionarySetData("userData0", 6, 0.ToString());
			break;
		}
		
		// Reloads the mode from slot 6, which now holds the settled value for modes reaching this
		// point.
		mStonOnOff = int.Parse(GameDatabase.GetInstance().DictionaryGetData("userData0", 6));
		// mMoney is the count read last above (slot 4 for mode 1, slot 26 for mode 2), while
		// ReinforceStone is still cost index 1.
		if (mMoney >= ReinforceStone && mStonOnOff > 0) {
			float f2 = 10f;
			
			if (mStonOnOff == 1) { // 스톤
				
				f2 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("ston");
			}
			else if (mStonOnOff == 2) { // 하이
				
				f2 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h1ston");
			}
			else if (mStonOnOff == 3) { // 2차
				f2 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp("h2ston");
			}
			lab_stonOnOff.text = "ON,";
			GameManager.StringBuilderRemove();
			NGUITools.SetActive(ItemButtonEffect0,true);
			
		}else{
			lab_stonOnOff.text = "OFF,";
			NGUITools.SetActive(ItemButtonEffect0,false);
		}
		
		// Picks the cost shown on the stone label and the key for the bonus lookup. It also
		// publishes the mode as three flags on GameManager.sDM, at most one of them true for modes
		// 0 to 2.
		string str_Language1 = "ston";
		if (mStonOnOff == 0) {  //스톤 강화를 거의 사용하지 않았을 경우
			ReinforceStone = PotionStonValue[1];
			str_Language1 = "ston";
			
			GameManager.StringBuilderRemove();
			high1StonOnOff.text = GameManager.sb.Append("OFF,x").Append(PotionStonValue[2]).ToString();
			
			NGUITools.SetActive(ItemButtonEffect5,false);
			
			GameManager.sDM.StoneOnOff = false;		
			GameManager.sDM.High1StonOff = false;
			GameManager.sDM.High2StonOff = false;
		}
		else if (mStonOnOff == 1) {
			ReinforceStone = PotionStonValue[1];
			str_Language1 = "ston";
			
			GameManager.StringBuilderRemove();
			high1StonOnOff.text = GameManager.sb.Append("OFF,x").Append(PotionStonValue[2]).ToString();
			
			NGUITools.SetActive(ItemButtonEffect5,false);
			//하이강화스톤
			
			GameManager.sDM.StoneOnOff = true;
			
			GameManager.sDM.High1StonOff = false;
			
			GameManager.sDM.High2StonOff = false;
			
		}
		else if (mStonOnOff == 2) {
			ReinforceStone = PotionStonValue[2];
			str_Language1 = "h1ston";
			
			spr_StonButtonIcon.spriteName = "high_ston_big_size";
			spr_StonButtonIcon.width  = 60;
			spr_StonButtonIcon.height = 70;
			GameManager.StringBuilderRemove();
			high1StonOnOff.text = GameManager.sb.Append("ON,x").Append(PotionStonValue[2]).ToString();
			
			GameManager.sDM.StoneOnOff = false;			
			GameManager.sDM.High1StonOff = true;
			GameManager.sDM.High2StonOff = false;
			
			NGUITools.SetActive(ItemButtonEffect5,true);
			GameManager.gm.MainStonSpriteCount();
		}
		
		// Key ston or h1ston from the branch above picks the bonus; a bonus of 12.5 makes the
		// label read the effect text followed by +12.50%.
		float strong_1 = GameDatabase.GetInstance().gInfoValue.SwordReinforceStonPercentUp(str_Language1);//장비강화효과 스톤
		str_Effect = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[224];
		GameManager.StringBuilderRemove();
		label_etc5.text = GameManager.sb.Append(str_Effect).Append("+").Append(strong_1.ToString("N2")).Append("%").ToString();//강화효과
		
		
		GameManager.StringBuilderRemove();
		label_SwordView14.text = GameManager.sb.Append("x").Append(ReinforceStone).ToString();

		float reinforcePercent = 1f;
		
		//강화 증가
		reinforcePercent = GameDatabase.GetInstance().gInfoValue.SwordReinforcePercent();
		GameManager.StringBuilderRemove();
		label_SwordView3.text = GameManager.sb.Append(str_swordView_rate).Append(reinforcePercent.ToString("N2")).Append("%").ToString();
		label_SwordView3.applyGradient = false;
		
		// Final refresh of the button and labels, matching the call before the return in the
		// refresh path.
		InReinforce();
	}
}
