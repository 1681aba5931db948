using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Plays the game as the start does: the server stand-in on this machine, the Intro scene, the
// player's clicks, the Game scene. Each test makes its own (a new device, a new server).
sealed class Play : IDisposable
{
	public readonly GameServer.Server Server;
	public readonly string UserId;

	public Play(GameServer.Server server = null, string userId = "tester")
	{
		Server = server ?? new GameServer.Server();
		UserId = userId;
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url ?? Server.Start());
		Environment.SetEnvironmentVariable("GAME_USER_ID", userId);
	}

	// A new player on a new device, signed up and in the Game scene.
	public static Play NewPlayer(string nickname = "Tester")
	{
		Fresh.Launch();
		Play play = new Play();
		play.Enter(nickname);
		return play;
	}

	public static string Scene { get { return SceneManager.GetActiveScene().name; } }

	// Starts the game at its Intro and answers its popups as a new player does, until the Game scene.
	public void Enter(string nickname = "Tester")
	{
		Scenes.Hook();
		EngineLoop.StartScene("Intro");
		for (float t = 0f; t < 60f && Scene != "Game"; t += 0.5f)
		{
			EngineLoop.Advance(0.5f);
			if (GameObject.Find("pop_agree") != null)
				Click(GameObject.Find("btn_agreeOk"));
			else if (GameObject.Find("pop_signUp") != null)
			{
				GameObject.Find("lab_field1").GetComponent<UILabel>().text = nickname;
				Click(GameObject.Find("btn_signUpOk"));
			}
		}
		Assert.Equal("Game", Scene);
		EngineLoop.Advance(1f);
	}

	public static void Wait(float seconds)
	{
		EngineLoop.Advance(seconds);
	}

	// NGUI's camera sends OnClick to the object under the finger, as the start does (Host.Click).
	public static void Click(GameObject go)
	{
		Host.Click(go);
		EngineLoop.Advance(0.5f);
	}

	// A click on a button carrying the tag, as the start's `button` line does (Host.Button), with
	// the numbers and text the code puts on it.
	public static ButtonMng Click(ButtonTag tag, int? etcNumber = null, int? etcNumber2 = null, string etcString = null, GameObject getObject = null)
	{
		ButtonMng button = Host.Button(tag);
		button.etcNumber = etcNumber ?? button.etcNumber;
		button.etcNumber2 = etcNumber2 ?? button.etcNumber2;
		button.etcString = etcString ?? button.etcString;
		button.getObject = getObject ?? button.getObject;
		Click(button.gameObject);
		return button;
	}

	// A click on a shop row of that type selling the product, as the start's `button` line does.
	public static void Click(PurchaseTypeTag type, string product)
	{
		Click(Host.Button(type, product).gameObject);
	}

	// Closes the popups a new player meets (the tutorials), as the player does, and holds back the
	// auto attack (GameManager.AutoAttackInvok) so that what a test counts comes from its own clicks.
	public static void ClosePopups(bool holdAutoAttack = true)
	{
		if (holdAutoAttack)
			GameManager.gm.CancelInvoke("AutoInvokAttack");
		while (GameManager.popupLIST.Count > 0)
			Click(ButtonTag.PopUpCloseNoAction, getObject: GameManager.popupLIST[GameManager.popupLIST.Count - 1]);
	}

	// A field the scene fills (serialized, often private), read as the game's code reads it.
	public static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
	}

	public static string Data(string table, int index)
	{
		return GameDatabase.GetInstance().DictionaryGetData(table, index);
	}

	public void Dispose()
	{
		Server.Stop();
	}
}
