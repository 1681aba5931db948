using UnityEngine;

/// <summary>
/// An OK button of the Intro scene's popups (GPGSMng's btn_agreeOk, btn_signUpOk): the click goes
/// on to GPGSMng, which knows which popup it closes.
/// </summary>
public class IntroButton : MonoBehaviour
{
	void OnClick()
	{
		GPGSMng.GetInstance.PopUpOk(this);
	}
}
