using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

// The objects the game's scenes hold, made as Unity makes them when it loads a scene: the scene's
// components on objects named as the code finds them, and every reference the scene would fill
// (a serialized field of a Unity object type, or an array or List of them, still null) filled with
// a blank object, the blank components' own references too, down to MaxDepth; the placeholder
// prefabs get the children the code looks up in their copies. All of it is read from the game's
// sources. No scene or prefab is written: what a blank object lacks shows up where the code reads it.
public static class Scenes
{
	// How many levels of blank components get their own references filled.
	public static int MaxDepth = 3;

	// The components the scene holds once (GameManager, SoundMgr, ...): a field of their type
	// points at that one.
	static readonly Dictionary<Type, Component> held = new Dictionary<Type, Component>();
	static readonly Action<Scene, LoadSceneMode> onLoaded = (scene, mode) => Build(scene.name);
	static Dictionary<string, int> arrayLengths;
	static Dictionary<string, bool> opened;
	static HashSet<string> ownerLinks;
	static Dictionary<string, List<string[]>> walked;
	static readonly HashSet<string> sizing = new HashSet<string>();
	static Dictionary<string, string> sources;
	static string all;
	static readonly Dictionary<Type, string> ofClass = new Dictionary<Type, string>();
	static readonly Dictionary<string, List<string>> facts = new Dictionary<string, List<string>>();

	// GameManager's popups that POPUP_CLOSE goes on by name (GameManager.PopupsAndCrafting.cs:53-66): the boss
	// time's fail popup (GameManager.Attack.cs:413, RanksAndDayDungeon.cs:596) and its success popup (BossKillSuccessPopUp).
	static readonly Dictionary<string, string> sceneNames = new Dictionary<string, string> {
		{ "ETC_GAMEOBJECT[5]", "bossattacktime_fail" },
		{ "ETC_GAMEOBJECT[" + (int)ENUM_ETC_OBJ.BossKillRebPopGame + "]", "bossattacktime_success" },
	};

	// Builds each scene SceneManager loads ("Intro", "Game"). Call again after EngineLoop.Reset.
	public static void Hook()
	{
		SceneManager.sceneLoaded -= onLoaded;
		SceneManager.sceneLoaded += onLoaded;
	}

	public static void Build(string scene)
	{
		if (scene == "Intro")
			BuildIntro();
		else if (scene == "Game")
			BuildGame();
	}

	// The Intro scene: GPGSMng, which signs in and leads on to the Game scene.
	public static GPGSMng BuildIntro()
	{
		held.Clear();
		FillPrefabs(false);
		return Place<GPGSMng>("GPGSMng");
	}

	// The Game scene: the objects the code finds by name (with the component it takes from them),
	// under NGUI's UI Root (the code reaches a found object's parent), SoundMgr, and GameManager.
	public static GameManager BuildGame()
	{
		held.Clear();
		FillPrefabs(true);
		Transform ui = new GameObject("UI Root").transform;
		foreach (Match m in Regex.Matches(AllSources(), "GameObject\\.Find\\(\"([^\"]+)\"\\)(?:\\.GetComponent<(\\w+)>\\(\\))?"))
		{
			GameObject go = GameObject.Find(m.Groups[1].Value);
			if (go == null)
			{
				go = new GameObject(m.Groups[1].Value);
				go.transform.SetParent(ui, false);
			}
			Type t = m.Groups[2].Success ? FindType(m.Groups[2].Value) : null;
			if (t != null && go.GetComponent(t) == null)
			{
				go.SetActive(false);
				Fill(go.AddComponent(t), 0);
				go.SetActive(true);
			}
		}
		Place<SoundMgr>("SoundMgr");
		return Place<GameManager>("GameManager");
	}

	// A root object holding T, held once in the scene, its references filled; woken when the
	// scene's objects wake (or at once outside a scene load).
	public static T Place<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		held[typeof(T)] = c;
		Fill(c, 0);
		go.SetActive(true);
		return c;
	}

	// Fills the component's null references as the scene would, and the empty slots of an array
	// the code gives a size (new UILabel[3]).
	public static void Fill(Component c)
	{
		Fill(c, 0);
	}

	static void Fill(Component c, int depth)
	{
		// The aura slot-change popup (MakingSelectInit.cs:226 opens it) carries MakingSlotMaxChange,
		// which closes its own object as that popup (MakingSlotMaxChange.cs:95).
		MakingSelectInit making = c as MakingSelectInit;
		if (making != null && making.MSM_Change == null)
		{
			making.oora_SlotChangePopUp = making.oora_SlotChangePopUp ?? (GameObject)Blank(typeof(GameObject), "oora_SlotChangePopUp", c, depth);
			Fill(making.MSM_Change = making.oora_SlotChangePopUp.AddComponent<MakingSlotMaxChange>(), depth + 1);
		}
		for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine" && t != typeof(object); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (Serialized(f) && !SetToOwner(f))
				{
					object v = f.GetValue(c);
					Array slots = v as Array;
					Enum tag;
					if (v == null && (v = Value(f.FieldType, f.Name, c, depth)) != null)
						f.SetValue(c, v);
					else if (slots != null && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType.GetElementType()))
						for (int i = 0; i < slots.Length; i++)
							if (slots.GetValue(i) == null)
								slots.SetValue(Blank(f.FieldType.GetElementType(), f.Name + "[" + i + "]", c, depth), i);
					if (v != null && fieldTags.TryGetValue(t.Name + "." + f.Name, out tag))
						foreach (FieldInfo carries in v.GetType().GetFields())
							if (carries.FieldType == tag.GetType())
								carries.SetValue(v, tag);
				}
		// Floor i's button selects floor i (CityButtonMng.cs:150, CityFloorSelect(city_idx)); its
		// production's icon, shown once it is ready (CityState.cs:211), collects floor i's (:159-190).
		CityManager city = c as CityManager;
		for (int i = 0; city != null && i < city.city_bMng.Length; i++)
		{
			city.city_bMng[i].city_bt = CityButtonTag.CityIdx;
			city.city_bMng[i].city_idx = i;
			GameObject icon = city.city_bMng[i].GetComponent<CityState>().fp_reward_obj;
			CityButtonMng get = icon.GetComponent<CityButtonMng>() ?? icon.AddComponent<CityButtonMng>();
			get.city_bt = CityButtonTag.CityFreeItemGet;
			get.city_idx = i;
		}
		// The aura panel's cells (MakingSelectInit.cs:119-126): a copy of ms_prefab, which carries
		// MakingSelectInfo (:151), for each child of slot_bg_pnt, one a record MakingListStart checks (:172).
		if (making != null)
		{
			BindingFlags own = BindingFlags.Instance | BindingFlags.NonPublic;
			Transform slots = (Transform)typeof(MakingSelectInit).GetField("slot_bg_pnt", own).GetValue(making);
			GameObject cell = (GameObject)typeof(MakingSelectInit).GetField("ms_prefab", own).GetValue(making);
			for (int i = slots.childCount; i < 4; i++)
				new GameObject("slot_bg" + i).transform.SetParent(slots, false);
			if (cell.GetComponent<MakingSelectInfo>() == null)
				Fill(cell.AddComponent<MakingSelectInfo>(), depth + 1);
		}
		// The costume tab's list holds a cell a costume of the longest type (CostumeTapInfo.cs:285-333,
		// CostumeData.CosutmeListCnt).
		CostumeTapInfo costumes = c as CostumeTapInfo;
		if (costumes != null)
		{
			List<CostumeListInfo> cells = (List<CostumeListInfo>)typeof(CostumeTapInfo).GetField("cost_object_info", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(c);
			for (int t = 0; t < costumes.constDataName.Length; t++)
				for (int i = cells.Count; i < CostumeData.CosutmeListCnt(t); i++)
					cells.Add((CostumeListInfo)Blank(typeof(CostumeListInfo), "cost_object_info[" + i + "]", c, depth));
		}
	}

	// The tags the code shows on the buttons a component holds (Class.field): a mail row's claim
	// button, given the row's numbers (MailInfo.cs:199-200), opens the reward popup, whose button,
	// given r_idx (MailReward.cs:28), sends the claim (ButtonMng.cs:545-551); the costume tab's
	// buttons carry the tag their field names (CostumeButton.cs:63-117; the hide button's the code
	// sets, CostumeTapInfo.cs:849-862).
	static readonly Dictionary<string, Enum> fieldTags = new Dictionary<string, Enum> {
		{ "MailInfo.bm_GetReward", ButtonTag.MailGetRewardPopUp }, { "MailReward.bm", ButtonTag.MailGetRewardSender },
		{ "CostumeTapInfo.cost_wear_Button", CostumeTag.Wear }, { "CostumeTapInfo.cost_release_Button", CostumeTag.Release },
		{ "CostumeTapInfo.cost_buy1_button", CostumeTag.Buy1 }, { "CostumeTapInfo.cost_buy2_button", CostumeTag.Buy2 },
		{ "CostumeTapInfo.costumeOkBtn", CostumeTag.BuyOk },
	};

	static bool Serialized(FieldInfo f)
	{
		if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
			return false;
		return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
	}

	// A reference the code points at its owner at run time (aInfo[i].owner = this, on a field of
	// the owner's, an array, List or Dictionary of them) is left empty: the owner sets it, a blank
	// there would be a stray second owner. So is one it takes from a copy it makes
	// (illust_init = t.GetComponentInChildren<IllustrationInit>(), GameManager.SkillsAndBuffs.cs:594).
	static bool SetToOwner(FieldInfo f)
	{
		if (ownerLinks == null)
		{
			ownerLinks = new HashSet<string>();
			BindingFlags b = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (KeyValuePair<string, string> s in Sources())
			{
				Type owner = FindType(Regex.Match(s.Key, "^\\w+").Value);
				foreach (Match m in Regex.Matches(s.Value, "(\\w+)(?:\\[[^\\]]*\\])?\\.(\\w+)\\s*=\\s*this\\s*;"))
				{
					FieldInfo holder = owner == null ? null : owner.GetField(m.Groups[1].Value, b);
					Type[] args = holder == null ? null : holder.FieldType.GetGenericArguments();
					Type t = holder == null ? null : holder.FieldType.IsArray ? holder.FieldType.GetElementType() : args.Length > 0 ? args[args.Length - 1] : holder.FieldType;
					FieldInfo link = t == null ? null : t.GetField(m.Groups[2].Value, b);
					if (link != null)
						ownerLinks.Add(link.DeclaringType.FullName + "." + link.Name);
				}
				foreach (Match m in Regex.Matches(s.Value, "(?<![\\w.])(\\w+)\\s*=\\s*\\w+\\.GetComponentInChildren<\\w+>\\(\\)\\s*;"))
				{
					FieldInfo taken = owner == null ? null : owner.GetField(m.Groups[1].Value, b);
					if (taken != null)
						ownerLinks.Add(taken.DeclaringType.FullName + "." + taken.Name);
				}
			}
		}
		return ownerLinks.Contains(f.DeclaringType.FullName + "." + f.Name);
	}

	// What Unity puts in a serialized field left empty: a blank object for a reference, "" for a
	// string, an array or List (see ArrayLength), a linear curve.
	static object Value(Type type, string name, Component owner, int depth)
	{
		if (type == typeof(string))
			return "";
		if (type == typeof(AnimationCurve))
			return AnimationCurve.Linear(0f, 0f, 1f, 1f);
		if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			return Blank(type, name, owner, depth);
		Type element = type.IsArray ? type.GetElementType()
			: type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
		if (element != null)
		{
			bool reference = typeof(UnityEngine.Object).IsAssignableFrom(element);
			int n = reference || type.IsArray ? Math.Max(ArrayLength(name, reference ? 1 : 0), LoopLength(name, owner)) : 0;
			FieldInfo number;
			List<int> cases = Cases(element, out number);
			n = Math.Max(n, cases.Count);
			IList list = type.IsArray ? Array.CreateInstance(element, n) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < n; i++)
			{
				object e = reference ? Blank(element, name + "[" + i + "]", owner, depth) : element == typeof(string) ? "" : null;
				if (i < cases.Count)
					number.SetValue(e, cases[i]);
				if (!type.IsArray)
					list.Add(e);
				else if (e != null)
					list[i] = e;
			}
			return list;
		}
		return null;
	}

	// The numbers the copies of a component carry where its class switches on a serialized int of
	// its own that no code sets (switch (sk_evoNumber) { case 8: … case 9: … }): one copy a case.
	static List<int> Cases(Type t, out FieldInfo number)
	{
		number = null;
		List<int> found = new List<int>();
		foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			Match on = f.FieldType != typeof(int) || !Serialized(f) ? Match.Empty : Regex.Match(SourceOf(t), "switch\\s*\\(\\s*" + f.Name + "\\s*\\)\\s*\\{");
			if (on.Success && !Regex.IsMatch(AllSources(), "\\b" + f.Name + "\\s*=[^=]"))
			{
				number = f;
				foreach (Match c in Regex.Matches(SourceOf(t).Substring(on.Index, BlockEnd(SourceOf(t), on.Index + on.Length) - on.Index), "case\\s+(\\d+)\\s*:"))
					found.Add(int.Parse(c.Groups[1].Value));
			}
		}
		return found;
	}

	// A blank object for a reference of that type, made under the owner's object: a GameObject, a
	// Transform, a component on its own object (or the one the scene holds once), or an asset.
	// The object also carries what the owner's code takes from it (city_bMng[i].GetComponent<CityState>()).
	static UnityEngine.Object Blank(Type type, string name, Component owner, int depth)
	{
		if (type.IsAbstract || type.ContainsGenericParameters || type == typeof(UnityEngine.Object) || type == typeof(Component)
			|| type == typeof(Behaviour) || type == typeof(MonoBehaviour))
			return null;
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
		{
			UnityEngine.Object asset = type == typeof(Material) ? new Material((Shader)null)
				: type.GetConstructor(Type.EmptyTypes) != null ? (UnityEngine.Object)Activator.CreateInstance(type) : null;
			if (asset != null)
				asset.name = name;
			return asset;
		}
		if (typeof(Component).IsAssignableFrom(type) && HeldOnce(type))
			return Held(type);
		string named;
		GameObject go = new GameObject(owner is GameManager && sceneNames.TryGetValue(name, out named) ? named : name);
		go.SetActive(false);
		go.transform.SetParent(owner.transform, false);
		UnityEngine.Object result = go;
		if (type == typeof(Transform))
			result = go.transform;
		else if (type != typeof(GameObject))
		{
			Component c = go.AddComponent(type);
			result = c;
			if (c is UIDraggablePanel2 panel)
				MakeTemplate(panel, owner.GetType(), depth + 1);
			if (depth + 1 <= MaxDepth)
				Fill(c, depth + 1);
		}
		foreach (string taken in Facts(owner.GetType(), "\\b(?<key>\\w+)\\s*(?:\\[[^\\]]*\\])?(?:\\.gameObject|\\.transform)?\\.GetComponent<(?<value>\\w+)>", Regex.Match(name, "^\\w+").Value))
		{
			Type t = FindType(taken);
			if (t != null && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && go.GetComponent(t) == null && depth + 1 <= MaxDepth)
				Fill(go.AddComponent(t), depth + 1);
		}
		// GoogleIABEventListener switches ETC_GAMEOBJECT[13] on to send a paid purchase's receipt
		// (NetworkManager.ShopMapIllustrations.cs:287): it carries InappPaySender2 and starts off.
		bool sender = owner is GameManager && name == "ETC_GAMEOBJECT[13]";
		if (sender)
			go.AddComponent<InappPaySender2>();
		go.SetActive(!sender && !StartsClosed(name));
		return result;
	}

	// A type the scene holds once: one already made or placed, one the code reaches through a
	// static field of its own type (GameManager.gm, SoundMgr.GetInstance, NetworkManager.Instance),
	// or a Singleton.
	static bool HeldOnce(Type type)
	{
		if (held.ContainsKey(type))
			return true;
		for (Type b = type.BaseType; b != null; b = b.BaseType)
			if (b.IsGenericType && (b.GetGenericTypeDefinition() == typeof(Singleton<>) || b.GetGenericTypeDefinition() == typeof(MonoSingletonBase<>)))
				return true;
		foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			if (f.FieldType == type)
				return true;
		return false;
	}

	static Component Held(Type type)
	{
		Component c;
		if (held.TryGetValue(type, out c) && c != null)
			return c;
		c = (Component)UnityEngine.Object.FindObjectOfType(type);
		if (c == null)
		{
			GameObject go = new GameObject(type.Name);
			go.SetActive(false);
			c = go.AddComponent(type);
			held[type] = c;
			Fill(c, 0);
			go.SetActive(true);
		}
		held[type] = c;
		return c;
	}

	// The row a scroll list copies: an inactive object with the row components its owner takes
	// from the list's items (item.Target.GetComponent<MailInfo>() ...).
	static void MakeTemplate(UIDraggablePanel2 panel, Type owner, int depth)
	{
		GameObject row = new GameObject("TemplateObject");
		row.SetActive(false);
		row.transform.SetParent(panel.transform, false);
		panel.TemplateObject = row;
		foreach (Type t in RowTypes(owner))
			Fill(row.AddComponent(t), depth);
	}

	public static List<Type> RowTypes(Type owner)
	{
		List<Type> rows = new List<Type>();
		foreach (Match m in Regex.Matches(SourceOf(owner), "Target\\.GetComponent<(\\w+)>"))
		{
			Type t = FindType(m.Groups[1].Value);
			if (t != null && typeof(Component).IsAssignableFrom(t) && !rows.Contains(t))
				rows.Add(t);
		}
		return rows;
	}

	// A popup starts closed: one the code opens with POPUP_OPEN(…) (or POPUP_TapList_OPEN), or one
	// named as a popup that the code opens with SetActive(…, true). An array's element is judged
	// by itself (field[5]) when the code opens it by a constant index.
	public static bool StartsClosed(string name)
	{
		if (opened == null)
		{
			opened = new Dictionary<string, bool>();
			string all = AllSources();
			string target = "(?:[\\w.]*?\\.)?(?!gameObject\\b)(\\w+)(?:\\s*\\[([^\\]]*)\\])?(?:\\.gameObject)?";
			foreach (Match m in Regex.Matches(all, "SetActive\\s*\\(\\s*" + target + "\\s*,\\s*true\\s*\\)"))
				Opened(m, false);
			foreach (Match m in Regex.Matches(all, "(\\w+)(?:\\s*\\[([^\\]]*)\\])?(?:\\.gameObject)?\\.SetActive\\s*\\(\\s*true\\s*\\)"))
				Opened(m, false);
			foreach (Match m in Regex.Matches(all, "POPUP_\\w*OPEN\\s*\\(\\s*" + target + "\\s*[,)]"))
				Opened(m, true);
		}
		bool byPopupOpen;
		if (!opened.TryGetValue(name, out byPopupOpen))
			return false;
		return byPopupOpen || name.IndexOf("pop", StringComparison.OrdinalIgnoreCase) >= 0;
	}

	static void Opened(Match m, bool byPopupOpen)
	{
		string key = m.Groups[1].Value;
		if (m.Groups[2].Success)
		{
			int i = Index(m.Groups[2].Value);
			if (i < 0)
				return;
			key += "[" + i + "]";
		}
		bool old;
		opened[key] = byPopupOpen || (opened.TryGetValue(key, out old) && old);
	}

	// The length of an array the scene fills: the highest constant index the code reads on a
	// field of that name, plus one (name[3], name[(int)SomeEnum.Value]); else 1 for an array of
	// references, 0 for one of values.
	public static int ArrayLength(string name, int otherwise)
	{
		if (arrayLengths == null)
		{
			arrayLengths = new Dictionary<string, int>();
			foreach (Match m in Regex.Matches(AllSources(), "\\b(\\w+)\\s*\\[([^\\[\\]]+)\\]"))
			{
				int i = Index(m.Groups[2].Value);
				int old;
				if (i >= 0 && (!arrayLengths.TryGetValue(m.Groups[1].Value, out old) || old < i + 1))
					arrayLengths[m.Groups[1].Value] = i + 1;
			}
			// Arrays indexed by the rows of the game's tables: a map a field map (GameManager.PetsAndAutoAttack.cs:860 by
			// userData1's map, named by map_name's rows after the first, GameManager.BossAndTabUnlocks.cs:54) and a day
			// dungeon (GameManager.PetsAndAutoAttack.cs:876 by DayDg_Type, a row of the dayDg tables), a picture a page of
			// the story's chapters (StoryToonMng.cs:104, StoryToonData.StorySpriteIdx), a label a
			// material of the largest recipe (MakingSlotMng.cs:113, the rows of mk_<recipe> after the first).
			arrayLengths["mapTxtList"] = arrayLengths["mapTileTxtList"] = Rows("map_name") - 1;
			arrayLengths["map_day_dungeon"] = arrayLengths["map_tile_day_dungeon"] = Rows("dayDg_name");
			arrayLengths["storyList"] = arrayLengths["Slot_Item_Num"] = 0;
			arrayLengths["TextList"] = 4;	// Synopsis's slide texts: txtNum - 1 and txtNum, txtNum 1 to 3 (Synopsis.cs:90-94)
			// The costume tab's type tabs, one a type (CostumeButton.cs:49 takes the type from the tab;
			// their backgrounds, CostumeTapInfo.cs:245), its name colours, one a rating 1 to 6 as its
			// widths (cRatingSizeX, :429-432), and its icon positions, one a costume of the type
			// (:271-274, CostumeData.CosutmeListCnt).
			string[] costumePos = { "c_head_pos", "c_armor_pos", "c_gloves_pos", "c_shoes_pos" };
			arrayLengths["costButton"] = costumePos.Length;
			arrayLengths["nameColor"] = 6;
			// The jewels' effect colours, one a kind (GameManager.BossAndTabUnlocks.cs:1049, the tables jewelry_<kind>).
			for (int k = 0; Rows("jewelry_" + k) > 0; k++)
				arrayLengths["main_eff_jry_color"] = k + 1;
			for (int t = 0; t < costumePos.Length; t++)
				arrayLengths[costumePos[t]] = CostumeData.CosutmeListCnt(t);
			for (int c = 1; Rows("story_" + c) > 0; c++)
				arrayLengths["storyList"] += Rows("story_" + c);
			for (int r = 0; Rows("mk_" + r) > 0; r++)
				arrayLengths["Slot_Item_Num"] = Math.Max(arrayLengths["Slot_Item_Num"], Rows("mk_" + r) - 1);
		}
		int n;
		return arrayLengths.TryGetValue(name, out n) ? n : otherwise;
	}

	// The rows of one of the game's text tables, as the game reads them; 0 if none.
	static int Rows(string table)
	{
		return GameDatabase.GetInstance().gInfoValue.GetTextFieldValueLenth(table);
	}

	// The length of an array the code walks in a loop (for (int i = 0; i < n; i++) … name[i] …,
	// or i <= n … name[i - 1]) or indexes by a value it caps (if (lv >= n) lv = n; … name[lv]):
	// n is a number the code writes or reaches (16, GameDatabase.GetInstance().gInfoValue.
	// MaxOoraSelect), or in the owner's own code one of its fields (unLockMeter.Length, or the
	// length that field is given, if not filled yet); an array the owner sizes from this one
	// (city_state = new CityState[city_bMng.Length]) counts too. -1 if none.
	static int LoopLength(string name, Component owner)
	{
		if (walked == null)
		{
			walked = new Dictionary<string, List<string[]>>();
			foreach (KeyValuePair<string, string> s in Sources())
			{
				string text = s.Value;
				List<string[]> spans = new List<string[]>();
				foreach (Match m in Regex.Matches(text, "for\\s*\\(\\s*int\\s+(\\w+)\\s*=[^;]+;\\s*\\1\\s*(<=?)\\s*([^;]+?)\\s*;[^)]*\\)\\s*"))
				{
					int start = m.Index + m.Length;
					int end = start < text.Length && text[start] == '{' ? BlockEnd(text, start + 1) : text.IndexOf(';', start);
					spans.Add(new[] { m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, text.Substring(start, Math.Max(end, start) - start) });
				}
				foreach (Match m in Regex.Matches(text, "if\\s*\\(\\s*(\\w+)\\s*>=?\\s*((?:[\\w.]|\\(\\))+)\\s*\\)\\s*\\{?\\s*\\1\\s*=\\s*\\2\\s*;"))
					spans.Add(new[] { m.Groups[1].Value, "<=", m.Groups[2].Value, text });
				// A counter wrapped at n (if (atk_snd_num >= 20) atk_snd_num = 0;) indexes below n.
				foreach (Match m in Regex.Matches(text, "if\\s*\\(\\s*(\\w+)\\s*>=\\s*((?:[\\w.]|\\(\\))+)\\s*\\)\\s*\\{?\\s*\\1\\s*=\\s*0\\s*;"))
					spans.Add(new[] { m.Groups[1].Value, "<", m.Groups[2].Value, text });
				// An index a method is given reads the arrays it indexes alike (CityFloorSelect(int
				// sel_cIdx): city_state[sel_cIdx], city_floor[sel_cIdx]): they are as long as each other.
				foreach (Match m in Regex.Matches(text, "\\b(?!for\\b|foreach\\b|if\\b|while\\b|switch\\b|using\\b|catch\\b)\\w+\\s*\\(([^()]*)\\)\\s*\\{"))
					foreach (Match p in Regex.Matches(m.Groups[1].Value, "\\bint\\s+(\\w+)"))
					{
						string body = text.Substring(m.Index + m.Length, BlockEnd(text, m.Index + m.Length) - m.Index - m.Length);
						foreach (Match other in Regex.Matches(body, "\\b(\\w+)\\s*\\[\\s*" + p.Groups[1].Value + "\\s*\\]"))
							spans.Add(new[] { p.Groups[1].Value, "<", other.Groups[1].Value + ".Length", body });
					}
				foreach (string[] span in spans)
				{
					// A field given the loop's index (list[j].moveposNum = j) indexes arrays elsewhere
					// (idlePos[this.moveposNum]): they are walked as far.
					foreach (Match field in Regex.Matches(span[3], "\\.(\\w+)\\s*=\\s*" + span[0] + "\\s*;"))
						foreach (string t in Sources().Values)
							foreach (Match index in Regex.Matches(t, "\\b(\\w+)\\s*\\[\\s*(?:this\\.)?" + field.Groups[1].Value + "\\s*\\]"))
							{
								List<string[]> uses;
								if (!walked.TryGetValue(index.Groups[1].Value, out uses))
									walked[index.Groups[1].Value] = uses = new List<string[]>();
								uses.Add(new[] { Regex.Match(s.Key, "^\\w+").Value, span[2], span[1] == "<=" ? "1" : "0" });
							}
					foreach (Match index in Regex.Matches(span[3], "\\b(\\w+)\\s*\\[\\s*" + span[0] + "\\s*(?:([-+])\\s*(\\d+)\\s*)?\\]"))
					{
						int offset = !index.Groups[2].Success ? 0 : int.Parse(index.Groups[3].Value) * (index.Groups[2].Value == "-" ? -1 : 1);
						List<string[]> uses;
						if (!walked.TryGetValue(index.Groups[1].Value, out uses))
							walked[index.Groups[1].Value] = uses = new List<string[]>();
						uses.Add(new[] { Regex.Match(s.Key, "^\\w+").Value, span[2], (offset + (span[1] == "<=" ? 1 : 0)).ToString() });
					}
				}
			}
		}
		int n = -1;
		foreach (string sized in Facts(owner.GetType(), "\\b(?<value>\\w+)\\s*=\\s*new\\s+[\\w.]+\\s*\\[\\s*(?:this\\.)?(?<key>\\w+)\\.Length\\s*\\]", name))
			if (sized != name)
				n = Math.Max(n, Math.Max(ArrayLength(sized, -1), LoopLength(sized, owner)));
		List<string[]> found;
		if (walked.TryGetValue(name, out found))
			foreach (string[] use in found)
			{
				Match own = Regex.Match(use[1], "^(?:this\\.)?(\\w+)(?:\\.(Length|Count))?$");
				// Or the length of an array of the owner reached through another object (making_popup.panel_making.Length).
				Match other = Regex.Match(use[1], "^\\w+\\.(\\w+)\\.(Length|Count)$");
				FieldInfo f = use[0] == owner.GetType().Name && own.Success && own.Groups[1].Value != name
					? owner.GetType().GetField(own.Groups[1].Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					: other.Success && other.Groups[1].Value != name ? owner.GetType().GetField(other.Groups[1].Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
				object v = f == null ? null : f.GetValue(owner);
				int bound = v is int ? (int)v : v is ICollection ? ((ICollection)v).Count : f == null ? Evaluate(use[1]) : -1;
				if (v == null && f != null && f.FieldType.IsArray && sizing.Add(f.Name))
				{
					bound = Math.Max(ArrayLength(f.Name, -1), LoopLength(f.Name, owner));
					sizing.Remove(f.Name);
				}
				if (bound >= 0)
					n = Math.Max(n, bound + int.Parse(use[2]));
			}
		return n;
	}

	// A constant index: a number, or (int)SomeEnum.Value; -1 for anything else.
	static int Index(string text)
	{
		int i;
		text = text.Trim();
		if (int.TryParse(text, out i))
			return i;
		Match m = Regex.Match(text, "^\\(int\\)\\s*([\\w.]+)\\.(\\w+)$");
		if (!m.Success)
			return -1;
		Type t = FindType(m.Groups[1].Value);
		if (t == null || !t.IsEnum || !Enum.IsDefined(t, m.Groups[2].Value))
			return -1;
		return Convert.ToInt32(Enum.Parse(t, m.Groups[2].Value));
	}

	// The placeholder prefabs GameDatabase makes for the game's components get their references
	// filled too, as a prefab holds them; copies of them then carry their own. In the Game scene
	// each prefab also gets the children the code looks up in its copies (PrefabChildren).
	static void FillPrefabs(bool children)
	{
		FieldInfo f = typeof(GameDatabase).GetField("prefabComponent", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		IDictionary map = f == null ? null : f.GetValue(null) as IDictionary;
		if (map != null)
			foreach (string name in map.Keys)
				foreach (Component c in GameDatabase.LoadResourcesPrefab(name).GetComponents<Component>())
					if (!(c is Transform))
						Fill(c, 0);
		if (!children)
			return;
		foreach (KeyValuePair<string, List<Child>> p in PrefabChildren())
		{
			Transform prefab = GameDatabase.LoadResourcesPrefab(p.Key).transform;
			foreach (Child c in p.Value)
			{
				if (c.InCopy && (c.Types.Count == 0 || prefab.GetComponent(c.Types[0]) != null))
					continue;
				int from = Math.Max(c.From, 0), to = c.From < 0 ? 1 : Math.Max(from + 1, Count(c));
				for (int i = from; i < to; i++)
				{
					string name = c.From < 0 ? c.Name : c.Name + i;
					Transform t = prefab.Find(name);
					if (t == null)
					{
						t = new GameObject(name).transform;
						t.SetParent(prefab, false);
					}
					foreach (Type type in c.Types)
						if (t.GetComponent(type) == null)
							Fill(t.gameObject.AddComponent(type), 1);
				}
			}
		}
		foreach (KeyValuePair<string, ButtonTag> tag in prefabTags)
		{
			string[] path = tag.Key.Split(new[] { '/' }, 2);
			Transform prefab = GameDatabase.LoadResourcesPrefab(path[0]).transform;
			(path.Length > 1 ? prefab.Find(path[1]) : prefab).GetComponent<ButtonMng>().bt = tag.Value;
		}
		// The auras [Poison]Oora_n, oora_ppty_apply[n] (MakingInData.cs:85-93), are the slots' aura
		// n + 1 (:128): they carry that number (AurasNum, one-based, OoraPropertyApply.cs:42-43).
		foreach (OoraPropertyApply aura in GameDatabase.LoadResourcesPrefab("AurasPropertyApply").GetComponentsInChildren<OoraPropertyApply>(true))
			aura.AurasNum = int.Parse(aura.name.Substring("[Poison]Oora_".Length)) + 1;
		// The synopsis popup (GameManager.SceneObjects.cs:169) is what Synopsis is tapped on: it destroys the
		// popup after the last slide (parentObj, Synopsis.cs:64). Its tap area is the popup's own
		// collider (Box_btn), off until 2 s after it shows and after each slide (Synopsis.cs:47-49, 106-114).
		GameObject synopsisPopup = GameDatabase.LoadResourcesPrefab("popup_synopsis");
		if (synopsisPopup.GetComponent<Synopsis>() == null)
		{
			Synopsis synopsis = synopsisPopup.AddComponent<Synopsis>();
			typeof(Synopsis).GetField("parentObj", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(synopsis, synopsisPopup);
			BoxCollider box = synopsisPopup.AddComponent<BoxCollider>();
			box.enabled = false;
			typeof(Synopsis).GetField("Box_btn", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(synopsis, box);
			Fill(synopsis, 1);
		}
		// The treasure drop (GameManager.SceneObjects.cs:735) carries its flights, one a count (RewardPSG's
		// startNumber: 0 potions, 1 stones, 2 gold); the gold one's end hides the drop (rootTrn).
		Transform drop = GameDatabase.LoadResourcesPrefab("object_drop_psg").transform;
		for (int i = drop.GetComponentsInChildren<RewardPSG>(true).Length; i < 3; i++)
		{
			GameObject go = new GameObject("RewardPSG" + i);
			go.transform.SetParent(drop, false);
			RewardPSG flight = go.AddComponent<RewardPSG>();
			typeof(RewardPSG).GetField("startNumber", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(flight, i);
			typeof(RewardPSG).GetField("rootTrn", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(flight, i == 2 ? drop : null);
			Fill(flight, 1);
		}
		// The options' story list (GameManager.DropsAndDayDungeonEnd.cs:842) holds a row a chapter, whose button replays
		// it by the distance it opens at (OptionMeterStoryChoiceView, StoryToonData.StoryMeterCheck).
		Transform chapters = GameDatabase.LoadResourcesPrefab("popup_story_choice_view").transform;
		int[] meters = StoryToonData.GetInstance().StoryMeterCheck;
		for (int i = chapters.GetComponentsInChildren<ButtonMng>(true).Length; i < meters.Length; i++)
		{
			GameObject go = new GameObject("chapter" + (i + 1));
			go.transform.SetParent(chapters, false);
			ButtonMng row = go.AddComponent<ButtonMng>();
			row.bt = ButtonTag.OptionMeterStoryChoiceView;
			row.etcNumber = meters[i];
			Fill(row, 1);
		}
	}

	// The tags the code shows on prefab buttons: the offline reward's button carries the amount in
	// its getObject's name (GameManager.TimeRewardAndShop.cs:86), which only LongTimeReward reads; the relic sale
	// notice's OK the relic's level (GameManager.PopupsAndCrafting.cs:640), which ReliceSellSuccess reads; the day
	// dungeon reward's close, enabled once the reward shows (GameManager.DropsAndDayDungeonEnd.cs:1086), is the OK that
	// ends the dungeon (POPUP_CLOSE's confirm, GameManager.PopupsAndCrafting.cs:35).
	static readonly Dictionary<string, ButtonTag> prefabTags = new Dictionary<string, ButtonTag> {
		{ "popup_longtimereward", ButtonTag.LongTimeReward },
		{ "popup_Recovery_notice/Button-ok", ButtonTag.ReliceSellSuccess },
		{ "popup_day_dungeon_reward/Button-close", ButtonTag.CloseOkOneButton },
	};

	// A child the code looks up in a prefab's copy: by its name, or numbered (Name + From, Name +
	// From + 1 ... as a counter steps through them, as many as the array it fills holds), with
	// the components the code takes from it; or one holding the component the code takes from
	// anywhere in the copy (InCopy, named after it, unless the prefab itself has it). Children
	// are active: the code's lookups (GetComponentsInChildren) see only active ones.
	class Child
	{
		public string Name, Target, Limit, Loop;
		public int From = -1;
		public bool InCopy;
		public List<Type> Types = new List<Type>();
	}

	static Dictionary<string, List<Child>> prefabChildren;

	// Each load of a prefab (GameDatabase.LoadResourcesPrefab("name"), LoadPrefab, LoadMapPrefab
	// ...) is followed, in the block holding it and until the next load, by the lookups of its
	// copy's children: x.name == "child", x.name.Contains("child"), or "child" + counter; the child
	// carries what the code takes from x there (x.GetComponent<T>(), the type a foreach walks),
	// and a copy.GetComponentInChildren<T>() gets a child carrying T.
	static Dictionary<string, List<Child>> PrefabChildren()
	{
		if (prefabChildren != null)
			return prefabChildren;
		prefabChildren = new Dictionary<string, List<Child>>();
		Dictionary<string, string> named = new Dictionary<string, string>();
		foreach (Match m in Regex.Matches(SourceOf(typeof(GameDatabase)), "GameObject (\\w+)\\(\\)\\s*\\{\\s*return LoadResourcesPrefab\\(\"([^\"]+)\"\\)"))
			named[m.Groups[1].Value] = m.Groups[2].Value;
		foreach (string text in Sources().Values)
		{
			List<Match> loads = new List<Match>();
			foreach (Match m in Regex.Matches(text, "(?:(\\w+)\\s*=[^;=]*?)?GameDatabase\\.(Load\\w*)\\(\\s*(?:\"([^\"]+)\")?\\s*\\)"))
				if (m.Groups[3].Success || named.ContainsKey(m.Groups[2].Value))
					loads.Add(m);
			for (int l = 0; l < loads.Count; l++)
			{
				Match load = loads[l];
				string prefab = load.Groups[3].Success ? load.Groups[3].Value : named[load.Groups[2].Value];
				int end = Math.Min(BlockEnd(text, load.Index), l + 1 < loads.Count ? loads[l + 1].Index : text.Length);
				string scope = text.Substring(load.Index, end - load.Index);
				List<Child> list;
				if (!prefabChildren.TryGetValue(prefab, out list))
					prefabChildren[prefab] = list = new List<Child>();
				if (load.Groups[1].Success)
					foreach (Match m in Regex.Matches(scope, "\\b" + load.Groups[1].Value + "\\.GetComponentInChildren<(\\w+)>"))
						Add(list, m.Groups[1].Value, -1, m.Groups[1].Value).InCopy = true;
				MatchCollection checks = Regex.Matches(scope, "\\b(\\w+)(?:\\[\\w+\\])?\\.name(?:\\s*==\\s*|\\.Contains\\(\\s*)(?:[\\w.]*\\bsb\\.Append\\(\\s*)?\"([^\"]+)\"\\s*\\)?\\s*(?:(?:\\+|\\.Append\\()\\s*(\\w+))?");
				for (int k = 0; k < checks.Count; k++)
				{
					Match check = checks[k];
					string x = check.Groups[1].Value, counter = check.Groups[3].Value;
					int bodyEnd = Math.Min(check.Index + BlockEnd(scope.Substring(check.Index), 0), k + 1 < checks.Count ? checks[k + 1].Index : scope.Length);
					string body = scope.Substring(check.Index, bodyEnd - check.Index);
					Match from = Regex.Match(scope, "\\bint\\s+" + counter + "\\s*=\\s*(\\d+)");
					Child c = Add(list, check.Groups[2].Value, counter == "" ? -1 : from.Success ? int.Parse(from.Groups[1].Value) : 0, null);
					if (counter != "")
					{
						Match target = Regex.Match(body, "(\\w+)\\s*(?:\\[\\s*" + counter + "\\s*\\]\\s*=[^=]|\\.Add\\()");
						Match limit = Regex.Match(body, "\\b" + counter + "\\s*>=\\s*(\\w+)");
						c.Target = target.Success ? target.Groups[1].Value : null;
						c.Limit = limit.Success ? limit.Groups[1].Value : null;
						foreach (Match loop in Regex.Matches(scope.Substring(0, check.Index), "for\\s*\\(\\s*int\\s+(\\w+)\\s*=\\s*\\d+\\s*;\\s*\\1\\s*<\\s*(\\d+)\\s*;[^)]*\\)\\s*\\{"))
							if (BlockEnd(scope, loop.Index + loop.Length) > check.Index)
								c.Loop = loop.Groups[2].Value;
					}
					foreach (Match m in Regex.Matches(body, "\\b" + x + "(?:\\[\\w+\\])?\\.GetComponent(?:InChildren)?<(\\w+)>"))
						Add(list, c.Name, c.From, m.Groups[1].Value);
					Match each = Regex.Match(scope, "foreach\\s*\\(\\s*(\\w+)\\s+" + x + "\\s+in\\b");
					if (each.Success)
						Add(list, c.Name, c.From, each.Groups[1].Value);
				}
			}
		}
		return prefabChildren;
	}

	// The child of that name in the list (made if new), with the component type of that name added.
	static Child Add(List<Child> list, string name, int from, string type)
	{
		Child c = list.Find(e => e.Name == name && e.From == from);
		if (c == null)
			list.Add(c = new Child { Name = name, From = from });
		Type t = type == null ? null : FindType(type);
		if (t != null && typeof(Component).IsAssignableFrom(t) && t != typeof(Transform) && !t.IsAbstract && !c.Types.Contains(t))
			c.Types.Add(t);
		return c;
	}

	// How many numbered children a counter steps through: the length the code gives the array it
	// fills (new T[n], or a count read through the game's objects: GameDatabase.GetInstance()...),
	// else the highest index read on it plus one, or the turns of the loop it steps in; no more
	// than where the code stops the counter.
	static int Count(Child c)
	{
		int n = c.From + 1;
		Match made = c.Target == null ? Match.Empty : Regex.Match(AllSources(), "\\b" + c.Target + "\\s*=\\s*new\\s+[\\w.]+\\s*\\[([^\\]]+)\\]");
		if (made.Success)
			n = Evaluate(made.Groups[1].Value);
		else
			n = Math.Max(c.Target == null ? n : ArrayLength(c.Target, n), c.Loop == null ? n : Evaluate(c.Loop));
		if (c.Limit != null)
			n = Math.Min(n, Evaluate(c.Limit));
		return n;
	}

	// A number the code writes (5), or reads through a chain of static and instance members
	// without arguments (GameDatabase.GetInstance().gInfoValue.TreasureCnt); -1 for anything else.
	static int Evaluate(string text)
	{
		int n;
		string[] parts = text.Trim().Split('.');
		if (int.TryParse(parts[0], out n))
			return parts.Length == 1 ? n : -1;
		object o = null;
		Type t = FindType(parts[0]);
		for (int i = 1; i < parts.Length && t != null; i++)
		{
			string name = parts[i].Trim();
			BindingFlags b = (o == null ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
			FieldInfo f = t.GetField(name, b);
			PropertyInfo p = t.GetProperty(name, b);
			MethodInfo m = name.EndsWith("()") ? t.GetMethod(name.Substring(0, name.Length - 2).Trim(), b, null, Type.EmptyTypes, null) : null;
			o = f != null ? f.GetValue(o) : p != null ? p.GetValue(o) : m != null ? m.Invoke(o, null) : null;
			t = o == null ? null : o.GetType();
		}
		return o is int ? (int)o : -1;
	}

	// The end of the block holding the text at that index.
	static int BlockEnd(string text, int index)
	{
		int depth = 0;
		for (int i = index; i < text.Length; i++)
			if (text[i] == '{')
				depth++;
			else if (text[i] == '}' && --depth < 0)
				return i;
		return text.Length;
	}

	// A type of the game or of the stand-ins by its name, or its dotted path (GameManager.Kind).
	static Type FindType(string path)
	{
		Type found = null;
		foreach (Assembly a in new[] { typeof(GameManager).Assembly, typeof(GameObject).Assembly })
			foreach (Type t in a.GetTypes())
			{
				string full = t.FullName.Replace('+', '.');
				if (full == path)
					return t;
				if (found == null && full.EndsWith("." + path))
					found = t;
			}
		return found;
	}

	// The game's sources, embedded at build time (src/*.cs).
	static Dictionary<string, string> Sources()
	{
		if (sources == null)
		{
			sources = new Dictionary<string, string>();
			Assembly a = typeof(Scenes).Assembly;
			foreach (string res in a.GetManifestResourceNames())
				if (res.StartsWith("src/"))
					using (StreamReader r = new StreamReader(a.GetManifestResourceStream(res)))
						sources[res.Substring(4)] = r.ReadToEnd();
		}
		return sources;
	}

	static string AllSources()
	{
		return all ?? (all = string.Join("\n", Sources().Values));
	}

	// The files of a class: Name.cs and its parts Name.Part.cs.
	static string SourceOf(Type t)
	{
		string text;
		if (!ofClass.TryGetValue(t, out text))
		{
			text = "";
			foreach (KeyValuePair<string, string> s in Sources())
				if (s.Key == t.Name + ".cs" || (s.Key.StartsWith(t.Name + ".") && Regex.IsMatch(s.Key.Substring(t.Name.Length), "^\\.\\w+\\.cs$")))
					text += s.Value + "\n";
			ofClass[t] = text;
		}
		return text;
	}

	// What a class's own code says of a name: each "value" a pattern finds with that "key"
	// (name.GetComponent<T>() gives T), read once per class and pattern.
	static List<string> Facts(Type t, string pattern, string key)
	{
		string at = t.FullName + "\n" + pattern + "\n";
		List<string> found;
		if (!facts.ContainsKey(at))
		{
			facts[at] = null;
			foreach (Match m in Regex.Matches(SourceOf(t), pattern))
			{
				if (!facts.TryGetValue(at + m.Groups["key"].Value, out found))
					facts[at + m.Groups["key"].Value] = found = new List<string>();
				found.Add(m.Groups["value"].Value);
			}
		}
		return facts.TryGetValue(at + key, out found) ? found : new List<string>();
	}
}
