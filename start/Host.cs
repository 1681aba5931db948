using System;
using System.Collections.Generic;
using UnityEngine;

// What the typed lines touch on the phone's screen, for the start and the tests: the button a
// tag names, a page shown as NGUI's tab buttons (wired in the editor) show it, and the app's end.
public static class Host
{
	static readonly Dictionary<Enum, Component> made = new Dictionary<Enum, Component>();

	// The button on the screen carrying the tag, else one made for it (as a button carrying the tag
	// would be) and put in the popup on top, the one such a button would sit in: its close closes it.
	public static ButtonMng Button(ButtonTag tag) { return Button<ButtonMng>(tag, b => b.bt == tag, b => b.bt = tag); }

	public static CityButtonMng Button(CityButtonTag tag) { return Button<CityButtonMng>(tag, b => b.city_bt == tag, b => b.city_bt = tag); }

	public static JewelryButtonMng Button(JewelryButtonTag tag) { return Button<JewelryButtonMng>(tag, b => b.jb_tag == tag, b => b.jb_tag = tag); }

	// A shop row (ButtonInAppBuy) of that purchase type selling the product.
	public static ButtonInAppBuy Button(PurchaseTypeTag type, string product)
	{
		ButtonInAppBuy row = Button<ButtonInAppBuy>(type, b => b.purcTypeTag == type && b.productName == product, b => b.purcTypeTag = type);
		row.productName = product;
		return row;
	}

	static T Button<T>(Enum tag, Predicate<T> carries, Action<T> give) where T : Component
	{
		Component c;
		T button = made.TryGetValue(tag, out c) && c != null ? (T)c : null;
		foreach (GameObject root in EngineLoop.Roots)
			foreach (T b in root.GetComponentsInChildren<T>())
				if (b != button && carries(b))
					return b;
		if (button == null)
		{
			GameObject go = new GameObject("button " + tag);
			go.SetActive(false);
			made[tag] = button = go.AddComponent<T>();
			give(button);
			Scenes.Fill(button);
			go.SetActive(true);
		}
		List<GameObject> open = GameManager.popupLIST.Count > 0 ? GameManager.popupLIST : GameManager.popup_Tap_LIST;
		button.transform.SetParent(open.Count > 0 ? open[open.Count - 1].transform : null, false);
		return button;
	}

	// NGUI's camera sends OnClick to the object under the finger, one whose collider is on: a click
	// on an object whose collider is off (Synopsis locks its own for 2 s after a slide) hits nothing.
	public static bool Click(GameObject go)
	{
		Collider box = go.GetComponent<Collider>();
		if (box != null && !box.enabled)
			return false;
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	// The active object at that path, as GameObject.Find finds it, where a name#n is the n-th (from
	// 0) of the active objects of that name beside each other: the rows of a list are all named
	// TemplateObject (UIDraggablePanel2), so `TemplateObject#2/rIb` is the third row's rIb.
	public static GameObject Find(string path)
	{
		if (!path.Contains("#"))
			return GameObject.Find(path);
		string[] parts = path.Split('/');
		foreach (GameObject root in EngineLoop.Roots)
			foreach (Transform first in root.GetComponentsInChildren<Transform>())
			{
				if (first.parent == null ? first.name != parts[0] : Nth(first.parent, parts[0]) != first)
					continue;
				Transform t = first;
				for (int i = 1; t != null && i < parts.Length; i++)
					t = Nth(t, parts[i]);
				if (t != null)
					return t.gameObject;
			}
		return null;
	}

	// The active child that a name#n (the n-th of that name) or a name (the first) names.
	static Transform Nth(Transform parent, string part)
	{
		string[] name = part.Split('#');
		int n = 0;
		if (name.Length == 1 || int.TryParse(name[1], out n))
			foreach (Transform t in parent)
				if (t.gameObject.activeSelf && t.name == name[0] && n-- == 0)
					return t;
		return null;
	}

	// Shows the page of that name (an object of an open screen, shown or not) and hides the other
	// pages beside it (its siblings with a UIPanel), as its tab button does; null if there is none.
	public static GameObject Show(string page)
	{
		foreach (GameObject root in EngineLoop.Roots)
			foreach (Transform t in root.activeSelf ? root.GetComponentsInChildren<Transform>(true) : new Transform[0])
				if (t.name == page && t.parent != null)
				{
					foreach (Transform other in t.parent)
						if (other != t && other.GetComponent<UIPanel>() != null)
							NGUITools.SetActive(other.gameObject, false);
					NGUITools.SetActive(t.gameObject, true);
					return t.gameObject;
				}
		return null;
	}

	// The phone ends the app: it puts it in the background first (unless it is there), and what
	// OnApplicationPause sends the server reaches it in a frame, before OnApplicationQuit.
	public static void Quit(bool inBackground = false)
	{
		if (!inBackground)
			EngineLoop.Pause(true);
		EngineLoop.Frame();
		EngineLoop.Quit();
	}
}
