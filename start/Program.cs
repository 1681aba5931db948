using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host's part of the game, as Unity plays it on a phone: the server stand-in on this machine,
// the Intro scene's objects, the engine loop, the Game scene's objects when the code loads it, and
// the player's clicks as typed lines. After each line the labels whose text changed are printed.
static class Program
{
	const string Help = "lines: click <object> (name#n: the n-th of that name, a list's rows) | button <ButtonTag> [etcNumber [etcNumber2 [etcString]]] | button <CityButtonTag> [floor [building [level]]] | button <JewelryButtonTag> [jb_idx] | button <PurchaseTypeTag> <product> | show <page> | type <object or ButtonTag> <text> | wait <seconds> | hold <seconds> | away <seconds> | back | labels | quit";

	static readonly Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();
	static string scene = "";
	// The app is in the background: a click opened a link, as the phone then leaves the game.
	static bool left;

	// The first argument, if any, is the nickname a new player signs up with.
	static void Main(string[] args)
	{
		string nickname = args.Length > 0 ? args[0] : "Player";
		if (Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") == null)
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", System.IO.Path.GetFullPath("PlayerData"));
		if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null)
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", new GameServer.Server { DataFile = System.IO.Path.Combine(Application.persistentDataPath, "Server.json") }.Start());
		Console.WriteLine("server: " + Environment.GetEnvironmentVariable("GAME_SERVER_URL"));
		Console.WriteLine("player data: " + Application.persistentDataPath);

		Scenes.Hook();
		EngineLoop.StartScene("Intro");
		StartUp(nickname);
		Console.WriteLine(Help);

		string line;
		while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length > 0 && !line.StartsWith("#") && !Run(line))
				break;
		}
		Host.Quit(left);
	}

	// The Intro until the Game scene (a minute of game time at most), answering its popups as a
	// new player does: the agreement, then the sign-up with a nickname; then a few seconds of Game.
	static void StartUp(string nickname)
	{
		for (float t = 0f; t < 60f && scene != "Game" && !EngineLoop.QuitRequested; t += 0.5f)
		{
			Step(0.5f);
			if (GameObject.Find("pop_agree") != null)
				Run("click btn_agreeOk");
			else if (GameObject.Find("pop_signUp") != null)
			{
				Run("type lab_field1 " + nickname);
				Run("click btn_signUpOk");
			}
		}
		Step(3f);
	}

	// One typed line; false for quit.
	static bool Run(string line)
	{
		Console.WriteLine("> " + line);
		string[] w = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		string rest = w.Length > 1 ? w[1].Trim() : "";
		string command = w[0].ToLowerInvariant();
		float seconds;
		if (left && command != "away")
			Away(0f);
		switch (command)
		{
			case "click":
				GameObject go = Host.Find(rest);
				if (go == null)
					Console.WriteLine("  no active object named " + rest);
				else
					Click(go);
				break;
			case "button":
				Button(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries));
				break;
			case "type":
				string[] nt = rest.Split(' ', 2);
				ButtonTag sender;
				GameObject field = Host.Find(nt[0]) ?? (Named(nt, out sender) ? Host.Button(sender).getObject : null);
				UILabel label = field == null ? null : field.GetComponent<UILabel>();
				if (label == null)
					Console.WriteLine("  no active label named " + nt[0]);
				else
					label.text = nt.Length > 1 ? nt[1] : "";
				Step(0f);
				break;
			case "show":
				if (Host.Show(rest) == null)
					Console.WriteLine("  no page named " + rest);
				Step(0.5f);
				break;
			case "wait":
			case "hold":
			case "away":
				if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					Console.WriteLine("  " + command + " <seconds>");
				else if (command == "away")
					Away(seconds);
				else
				{
					// hold: a finger on the screen meanwhile (Input.GetMouseButton(0), one touch).
					EngineLoop.ScreenHeld = command == "hold";
					Step(seconds);
					EngineLoop.ScreenHeld = false;
				}
				break;
			case "back":
				EngineLoop.PressKey(KeyCode.Escape);
				Step(0.5f);
				break;
			case "labels":
				foreach (UILabel l in Labels())
					Console.WriteLine("  " + Path(l) + ": \"" + l.text + "\"");
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("  " + Help);
				break;
		}
		return true;
	}

	// A click on a button of that tag (Host.Button: one on the screen, else one made for it), with
	// the numbers and text the code puts on such a button; a city button's are its floor, building
	// and level, a jewel button's its slot (jb_idx); a shop row's is its product.
	static void Button(string[] a)
	{
		ButtonTag tag;
		CityButtonTag cityTag;
		JewelryButtonTag jewelTag;
		PurchaseTypeTag purchase;
		if (Named(a, out tag))
		{
			ButtonMng button = Host.Button(tag);
			if (a.Length > 1)
				button.etcNumber = int.Parse(a[1], CultureInfo.InvariantCulture);
			if (a.Length > 2)
				button.etcNumber2 = int.Parse(a[2], CultureInfo.InvariantCulture);
			if (a.Length > 3)
				button.etcString = a[3];
			Click(button.gameObject);
		}
		else if (Named(a, out cityTag))
		{
			CityButtonMng city = Host.Button(cityTag);
			if (a.Length > 1)
				city.city_idx = city.cIdx = int.Parse(a[1], CultureInfo.InvariantCulture);
			if (a.Length > 2)
				city.cCity = int.Parse(a[2], CultureInfo.InvariantCulture);
			if (a.Length > 3)
				city.cLevel = int.Parse(a[3], CultureInfo.InvariantCulture);
			Click(city.gameObject);
		}
		else if (Named(a, out jewelTag))
		{
			JewelryButtonMng jewel = Host.Button(jewelTag);
			if (a.Length > 1)
				jewel.jb_idx = int.Parse(a[1], CultureInfo.InvariantCulture);
			Click(jewel.gameObject);
		}
		else if (Named(a, out purchase))
			Click(Host.Button(purchase, a.Length > 1 ? a[1] : "").gameObject);
		else
			Console.WriteLine("  unknown ButtonTag " + (a.Length > 0 ? a[0] : ""));
	}

	// The tag the line's first word names, if the enum has one of that name (or number); a name two
	// enums share is the later one's with the enum's name before it: JewelryButtonTag.JewelryAddHole.
	static bool Named<T>(string[] a, out T tag) where T : struct, Enum
	{
		string name = a.Length > 0 ? a[0] : "";
		if (name.StartsWith(typeof(T).Name + ".", StringComparison.OrdinalIgnoreCase))
			name = name.Substring(typeof(T).Name.Length + 1);
		return Enum.TryParse(name, true, out tag) && Enum.IsDefined(typeof(T), tag);
	}

	// NGUI's camera sends OnClick to the object under the finger (Host.Click). A click that opens a
	// link leaves the game for it, as the phone does, until the next line (`away` for some seconds first).
	static void Click(GameObject go)
	{
		int links = Application.openedUrls.Count;
		if (!Host.Click(go))
			Console.WriteLine("  " + go.name + "'s collider is off: the click hits nothing");
		if (Application.openedUrls.Count > links)
		{
			Console.WriteLine("  opened " + Application.openedUrls[links] + ": the app is in the background");
			EngineLoop.Pause(true);
			left = true;
			return;
		}
		Step(0.5f);
	}

	// The app in the background for that many real seconds (no game time passes), then back.
	static void Away(float seconds)
	{
		if (!left)
			EngineLoop.Pause(true);
		System.Threading.Thread.Sleep(TimeSpan.FromSeconds(seconds));
		left = false;
		EngineLoop.Pause(false);
		Console.WriteLine("  back in the app");
		Step(0.5f);
	}

	// Lets game time pass, then prints the scene if it changed and the labels whose text changed.
	static void Step(float seconds)
	{
		EngineLoop.Advance(seconds);
		if (seconds <= 0f)
			EngineLoop.Frame();
		string now = SceneManager.GetActiveScene().name;
		if (now != scene)
		{
			scene = now;
			Console.WriteLine("scene: " + scene);
		}
		foreach (UILabel l in Labels())
		{
			string old;
			if (!shown.TryGetValue(l, out old) || old != l.text)
			{
				if (old != null || l.text != "")
					Console.WriteLine("  " + Path(l) + ": \"" + l.text + "\"" + (l.gameObject.activeInHierarchy ? "" : " (hidden)"));
				shown[l] = l.text;
			}
		}
		foreach (UILabel l in new List<UILabel>(shown.Keys))
			if (l == null)
				shown.Remove(l);
		Console.Out.Flush();
	}

	// The labels of the scene and of the kept objects, shown or not (placeholder prefabs aside).
	static List<UILabel> Labels()
	{
		List<UILabel> all = new List<UILabel>();
		foreach (GameObject root in EngineLoop.Roots)
			if (root.activeSelf)
				all.AddRange(root.GetComponentsInChildren<UILabel>(true));
		return all;
	}

	static string Path(Component c)
	{
		string path = c.name;
		for (Transform t = c.transform.parent; t != null; t = t.parent)
			path = t.name + "/" + path;
		return path;
	}
}
