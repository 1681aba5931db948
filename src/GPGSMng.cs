using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Prime31;

/// <summary>
/// The Intro scene's manager. Its start signs the player in (Google Play Games) and logs in to the
/// game's server; NetworkManager's replies come back here: the agreement popup, the sign-up popup
/// (SignTextFieldPanel: lab_field1 the nickname, lab_field2 the introducer's code), the loading
/// text, and SceneLoad into "Game". In the Game scene (made there on first use) it gives the
/// leaderboard, sharing, push registration, the removal of the device's save, and uADMng, the ads.
/// </summary>
public class GPGSMng : Singleton<GPGSMng>
{
	// Loading steps of the Intro, as intro_text indexes.
	public enum ManufactureService
	{
		SWORD,
		DUNGEON
	}

	public uADMng uADMng = new uADMng();

	public UILabel user_id;
	[SerializeField] UILabel lab_loading;

	[SerializeField] GameObject pop_agree;
	public IntroButton btn_agreeOk;
	[SerializeField] SignTextFieldPanel pop_signUp;
	public IntroButton btn_signUpOk;

	// The Google project number push messages come from (the app's own, not known here).
	const string GcmSenderId = "";

	void Awake()
	{
		// The tables and saves write decimals with '.', so numbers are read the same on a device whose
		// language writes them with ','.
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		GoogleCloudMessagingManager.registrationSucceededEvent += PushRegistered;
	}

	void OnDestroy()
	{
		GoogleCloudMessagingManager.registrationSucceededEvent -= PushRegistered;
	}

	void Start()
	{
		if (SceneManager.GetActiveScene().name != "Intro")
			return;

		PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
		PlayGamesPlatform.Activate();
		// Signed in or not the login goes out; LoginRecv keeps a device id for a player not signed in.
		Social.localUser.Authenticate(success => NetworkManager.Instance.LoginSender(NetworkManager.Instance.UserId()));
	}

	public void InformationAgreePopUp()
	{
		NGUITools.SetActive(pop_agree, true);
	}

	public void SignUpPopUp()
	{
		NGUITools.SetActive(pop_signUp.gameObject, true);
	}

	public void PopUpOk(IntroButton button)
	{
		if (button == btn_agreeOk)
		{
			// Agreed: the login again, whose next "not signed up" reply sets the new player's data.
			NGUITools.SetActive(pop_agree, false);
			NetworkManager.Instance.LoginSender(NetworkManager.Instance.UserId());
		}
		else if (button == btn_signUpOk)
		{
			NGUITools.SetActive(pop_signUp.gameObject, false);
			NetworkManager.Instance.SignUpSender(NetworkManager.Instance.UserId(), pop_signUp.lab_field1.text, pop_signUp.lab_field2.text);
		}
	}

	public void IntroLoadDataText(string text)
	{
		lab_loading.text = text;
	}

	public void SceneLoad()
	{
		SceneManager.LoadScene("Game");
	}

	public void ClickShowLeaderBoard()
	{
		Social.ShowLeaderboardUI();
	}

	// The game's store page, shared with friends.
	public void ShareUrl()
	{
		Application.OpenURL(StoreUrl());
	}

	public void ShareMessage()
	{
		Application.OpenURL("sms:?body=" + Uri.EscapeDataString(Application.productName + " " + StoreUrl()));
	}

	static string StoreUrl()
	{
		return "https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier;
	}

	// While the push option is on, registers for the server's push messages; the id goes to the
	// server with the next login (m_push_key).
	public void GCMPush()
	{
		if (PlayerPrefs.GetInt("option_push") == (int)PushOption.Push)
			GoogleCloudMessaging.register(GcmSenderId);
	}

	void PushRegistered(string registrationId)
	{
		PlayerPrefs.SetString("registrationId", registrationId);
	}

	// Signed out: the data saved on this device goes, so the next sign-in loads from the server.
	public void ClaDataDelete()
	{
		EncryptedPlayerPrefs.SetString("userId", string.Empty);
		EncryptedPlayerPrefs.SetString(GameDatabase.SaveKey, string.Empty);
		EncryptedPlayerPrefs.SetString("DayDungeonItem", string.Empty);
		EncryptedPlayerPrefs.SetString("DayDungeonCurrent", string.Empty);
	}
}
