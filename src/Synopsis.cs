/*
 * Plays a click-through synopsis. Each click advances the sprite to Sinop_ plus the next number
 * and swaps the visible text, and the collider stays off until a two-second Invoke turns it back
 * on with a nudge and fade on the next button. When sinop_number is 3 or more, a click destroys
 * parentObj; that and disabling both clear sinopState.
 */
using UnityEngine;

public class Synopsis : MonoBehaviour {
	
	[SerializeField]
	GameObject parentObj;
	
	
	[SerializeField]
	int sinop_number;
	
	[SerializeField]
	UISprite sprite_sinop;
	
	[SerializeField]
	BoxCollider Box_btn;
	
	[SerializeField]
	TweenAlpha tAlpha;
	
	[SerializeField] 
	GameObject Next;
	
	[SerializeField]
	TweenPosition tPosition;
	
	[SerializeField]
	TweenPosition tPosition_btn;
	
	[SerializeField]
	TweenAlpha tAlpha_btn;
	
	[SerializeField]
	UILabel lastTxt;
	
	[SerializeField]
	GameObject[] TextList;
	
	/// <summary>
	/// Index of the next text to show; it starts at 1, so TextList[0] is the first one hidden.
	/// </summary>
	int txtNum = 1;

	void OnEnable()
	{
		Invoke("InvokeBoxcolliderOn",2);
		
		MainSinopSpriteTweenPosition();
		
		tAlpha.from = 0;
		tAlpha.to = 1;
		tAlpha.ResetToBeginning();
		tAlpha.enabled = true;
		

		
	}
	
	void SinopDestroy () {
		GameDatabase.GetInstance().gInfoValue.sinopState = false;
		Destroy(parentObj);
		
	
	}
	
	//누르면 이미지가 바뀜
	void OnClick()
	{
		
		if(sinop_number >= 3)
		{
			Box_btn.enabled = false;
			SinopDestroy();
			
		}	
		else{
			//시놉시스의두번재에서 누르면 확인텍스트 나오게 처리
			if(sinop_number == 2)
			{
				// A click on page 2 sets the closing text before moving to page 3.
				lastTxt.text = GameDatabase.GetInstance().gInfoValue.GetTxtFileData("etc_string")[451];
			}
			
			
			//텍스트 활성화 비활성화 처리
			if(txtNum > 0)
			{
				NGUITools.SetActive(TextList[txtNum-1],false);
			}
			NGUITools.SetActive(TextList[txtNum],true);
			txtNum++;
			
			
			sinop_number = sinop_number+1;
			GameManager.sb.Remove(0,GameManager.sb.Length);
			sprite_sinop.spriteName = GameManager.sb.Append("Sinop_").Append(sinop_number).ToString();
			sprite_sinop.MakePixelPerfect();
			// Blocks clicks during the two-second wait, so one tap cannot skip a page.
			Box_btn.enabled = false;
			
			NGUITools.SetActive(Next,false);
			
			tAlpha.from = 0.2f;
			tAlpha.to = 1;
			tAlpha.ResetToBeginning();
			tAlpha.enabled = true;
			
			MainSinopSpriteTweenPosition();
			Invoke("InvokeBoxcolliderOn",2);	//2초 뒤 실행
		}
	}
	
	
	void MainSinopSpriteTweenPosition()
	{
		tPosition.from = new Vector3(0.5f,250.5f,0);
		tPosition.to = new Vector3(0.5f,270.5f,0);
		tPosition.ResetToBeginning();
		tPosition.enabled = true;
		
		
		
	}
	
	//버튼 활성화 관련 
	void InvokeBoxcolliderOn()
	{
		
	
		
		tPosition_btn.from = new Vector3(159f,-106f,0);
		tPosition_btn.to = new Vector3(169f,-106f,0);
		tPosition_btn.ResetToBeginning();
		tPosition_btn.enabled = true;
		
		
		tAlpha_btn.from = 0.2f;
		tAlpha_btn.to = 1;
		tAlpha_btn.ResetToBeginning();
		tAlpha_btn.enabled = true;
		
		Box_btn.enabled = true;
		NGUITools.SetActive(Next,true);
	}
	
	void OnDisable()
	{
		GameDatabase.GetInstance().gInfoValue.sinopState = false;
	}
	
}
