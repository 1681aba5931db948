// Stand-in for the game's server: protocol.php on 127.0.0.1, answering each posted "data" JSON by its CMDG/CMD from what the players sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public class Server
	{
		static readonly Dictionary<string, (Table table, char op)> rowCmds = new Dictionary<string, (Table, char)>();
		static readonly Table Dungeon = Rows(new Table("dungeon", "DungeonList", "dg_idx", "dg_enter_day dg_enter_level"), "DungeonUpdate", "", "DungeonList");
		static readonly Table Mail = Rows(new Table("receive", "ReceiveList", "r_idx", "r_recieve r_title r_name r_insert_date r_type r_num"), "", "", "ReceiveList");
		static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		// How long a construction takes here, in server seconds: a new building or an upgrade is sent
		// with c_build_time "-1" (NetworkManager.CityUpdateSender) and ends this long after.
		public const long BuildSeconds = 5;

		static Server()
		{
			Rows(new Table("city", "CityList", "c_idx", "c_city c_level c_build_time c_time"), "CityInsert CityUpdate", "", "CityList");
			Rows(new Table("quest", "QuestList", "q_idx", "q_value q_reward q_level"), "QuestInsert QuestUpdate", "", "QuestList");
			Rows(new Table("quest/today", "QuestList", "q_idx", "q_value q_reward q_level", true), "QuestInsert QuestUpdate", "", "QuestList");
			Rows(new Table("boss", "BossMapList", "map_idx", "map_num0 map_num1 map_num2 map_num3 map_num4"), "MapInsert MapUpdate", "", "MapList");
			Rows(new Table("relic", "RelicList", "r_idx", "r_level"), "RelicInsert RelicUpdate", "", "RelicList");
			Rows(new Table("aurora", "AuroraList", "a_idx", "a_value"), "AuroraInsert AuroraUpdate", "", "AuroraList");
			foreach (string g in new[] { "item", "item/ingredient", "item/use" })
				Rows(new Table(g, "ItemList", "i_idx", "i_num"), "ItemInsert ItemUpdate", "ItemDelete", "ItemList");
			Rows(new Table("illustrator", "IllustratorList", "i_idx", "i_num i_point i_receive i_relic"), "IlluInsert IlluUpdate", "IlluDelete", "IlluList");
			Rows(new Table("costume", "CostumeList", "c_type c_idx", "c_use c_use_ability c_tolerance c_op1 c_op2 c_op3 c_op4 c_op5 c_num"), "CostumeInsert CostumeUpdate", "", "CostumeList");
			Rows(new Table("family", "FamilyList", "f_idx", "f_level f_p_level f_count f_use"), "FamilyInsert FamilyUpdate", "FamilyDelete", "FamilyList");
			Rows(new Table("nsword", "SwordItemList", "s_idx", "s_level1 s_level2 s_level3 s_level4 s_level5 s_level6 s_level7 s_level8 s_level9 s_level10"), "ItemUpdate", "", "ItemList");
			Rows(new Table("nsword", "SwordState", "ss_level", "ss_slot1 ss_level1 ss_slot2 ss_level2 ss_slot3 ss_level3 ss_slot4 ss_level4 ss_slot5 ss_level5"), "SwordUpdate", "", "SwordState");
			// The old jewel data: nothing writes it any more, so it answers empty.
			Rows(new Table("sword", "SwordItemList", "s_idx", "si_idx si_level si_wear"), "", "", "ItemList");
			Rows(new Table("sword", "SwordState", "ss_level", "ss_slot1 ss_slot2 ss_slot3 ss_slot4 ss_slot5"), "", "", "SwordState");
		}

		static Table Rows(Table t, string writes, string deletes, string list)
		{
			foreach (string c in writes.Split(' ', StringSplitOptions.RemoveEmptyEntries))
				rowCmds[t.Group + ":" + c] = (t, 'W');
			foreach (string c in deletes.Split(' ', StringSplitOptions.RemoveEmptyEntries))
				rowCmds[t.Group + ":" + c] = (t, 'D');
			rowCmds[t.Group + ":" + list] = (t, 'L');
			return t;
		}

		readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
		readonly Dictionary<string, Player> sessions = new Dictionary<string, Player>();
		HttpListener listener;
		bool acceptNext;
		string failing;

		public string Url { get; private set; }

		// When set, the players are read from this file at Start and written to it after each request.
		public string DataFile;

		// Starts listening on 127.0.0.1 (port 0: a free one) and returns the protocol.php URL.
		public string Start(int port = 0)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			if (DataFile != null && File.Exists(DataFile))
				Load();
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(Loop) { IsBackground = true }.Start();
			return Url = "http://127.0.0.1:" + port + "/protocol.php";
		}

		class Saved
		{
			public Dictionary<string, string> Member { get; set; }
			public Dictionary<string, Dictionary<string, string>> Objs { get; set; }
			public Dictionary<string, List<Dictionary<string, string>>> Rows { get; set; }
			public Dictionary<string, string> Rank { get; set; }
			public string LastLogin { get; set; }
			public string TodayDay { get; set; }
			public int Paid { get; set; }
		}

		void Save()
		{
			var all = players.ToDictionary(kv => kv.Key, kv => new Saved { Member = kv.Value.Member, Objs = kv.Value.Objs,
				Rows = kv.Value.Rows.ToDictionary(r => r.Key.Group + "|" + r.Key.List, r => r.Value), Rank = kv.Value.Rank,
				LastLogin = kv.Value.LastLogin, TodayDay = kv.Value.TodayDay, Paid = kv.Value.Paid });
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(DataFile)));
			File.WriteAllText(DataFile, JsonSerializer.Serialize(all));
		}

		void Load()
		{
			var tables = rowCmds.Values.Select(v => v.table).Distinct().ToList();
			foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, Saved>>(File.ReadAllText(DataFile)))
			{
				Player p = new Player(kv.Key, 0);
				foreach (var m in kv.Value.Member) p.Member[m.Key] = m.Value;
				foreach (var o in kv.Value.Objs) p.Objs[o.Key] = o.Value;
				foreach (var r in kv.Value.Rows) p.Rows[tables.First(t => t.Group + "|" + t.List == r.Key)] = r.Value;
				foreach (var k in kv.Value.Rank) p.Rank[k.Key] = k.Value;
				p.LastLogin = kv.Value.LastLogin; p.TodayDay = kv.Value.TodayDay; p.Paid = kv.Value.Paid;
				players[kv.Key] = p;
			}
		}

		public void Stop()
		{
			listener.Close();
		}

		// What the server keeps for a player (null if unknown), for the tests to read.
		public Player PlayerOf(string id)
		{
			lock (players) return players.TryGetValue(id, out Player p) ? p : null;
		}

		// Only a test's own call makes the next receipt check (InappPay step 2) succeed.
		public void AcceptNextPurchaseForTest()
		{
			lock (players) acceptNext = true;
		}

		// Only a test's own call makes the server answer that command ("CMDG:CMD") with an error
		// (result -1) from then on.
		public void FailForTest(string cmd)
		{
			lock (players) failing = cmd;
		}

		void Loop()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { return; }
				// A request cut off by Stop() (its listener closed) ends quietly: an exception that
				// left this thread would end the whole process.
				try
				{
					try { Handle(ctx); }
					catch (Exception) { ctx.Response.StatusCode = 500; }
					ctx.Response.Close();
				}
				catch (Exception) { }
			}
		}

		void Handle(HttpListenerContext ctx)
		{
			string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
			string data = null;
			foreach (string pair in body.Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0 && WebUtility.UrlDecode(pair.Substring(0, eq)) == "data")
					data = WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
			JsonObject reply;
			string newSession = null;
			lock (players)
			{
				reply = data == null ? new JsonObject { ["result"] = -1 } : Answer(Parse(data), ctx.Request.Cookies["PHPSESSID"]?.Value, out newSession);
				if (DataFile != null)
					Save();
			}
			if (newSession != null)
				ctx.Response.Headers.Add("Set-Cookie", "PHPSESSID=" + newSession + "; path=/");
			byte[] bytes = Encoding.UTF8.GetBytes(reply.ToJsonString(JsonOut));
			ctx.Response.ContentType = "text/html; charset=utf-8";
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
		}

		// Every value as text, as the fields come back: numbers without a fraction as whole numbers.
		static Dictionary<string, string> Parse(string json)
		{
			Dictionary<string, string> q = new Dictionary<string, string>();
			using (JsonDocument doc = JsonDocument.Parse(json))
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
					q[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
						: p.Value.ValueKind != JsonValueKind.Number ? p.Value.GetRawText()
						: p.Value.TryGetInt64(out long l) ? l.ToString(CultureInfo.InvariantCulture)
						: Whole(p.Value.GetDouble());
			return q;
		}

		static string Whole(double d)
		{
			return d == Math.Floor(d) && Math.Abs(d) < 9e18 ? ((long)d).ToString(CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture);
		}

		// The game reads server seconds from a 1970-01-01 09:00 base.
		static DateTime Local(long now)
		{
			return new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(now);
		}

		static JsonObject Json(Dictionary<string, string> d)
		{
			return new JsonObject(d.Select(kv => KeyValuePair.Create(kv.Key, (JsonNode)kv.Value)));
		}

		static void Merge(Dictionary<string, string> into, Dictionary<string, string> q)
		{
			foreach (KeyValuePair<string, string> kv in q)
				if (kv.Key != "CMDG" && kv.Key != "CMDGSUB" && kv.Key != "CMD" && kv.Key != "m_id")
					into[kv.Key] = kv.Value;
		}

		// Day-dungeon entries come back one per mi_heart_gap seconds since mi_heart_time, up to mi_heart_max.
		static void Refill(Player p, long now)
		{
			long max = p.Long("mi_heart_max"), num = p.Long("mi_heart_num"), gap = p.Long("mi_heart_gap"), time = p.Long("mi_heart_time");
			long back = gap > 0 && num < max ? Math.Min(max - num, (now - time) / gap) : 0;
			if (back <= 0)
				return;
			p.Member["mi_heart_num"] = (num + back).ToString();
			p.Member["mi_heart_time"] = (time + back * gap).ToString();
		}

		// A pass runs the given days on from its end, or from yesterday when it has none running.
		static string Extend(string to, DateTime today, int days)
		{
			DateTime from = today.AddDays(-1);
			if (to != "0000-00-00" && DateTime.ParseExact(to, "yyyy-MM-dd", CultureInfo.InvariantCulture) >= today)
				from = DateTime.ParseExact(to, "yyyy-MM-dd", CultureInfo.InvariantCulture);
			return from.AddDays(days).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		}

		JsonObject Answer(Dictionary<string, string> q, string session, out string newSession)
		{
			newSession = null;
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			DateTime today = Local(now).Date;
			string todayText = today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			JsonObject r = new JsonObject { ["result"] = 1, ["system_time"] = now };
			q.TryGetValue("CMDGSUB", out string sub);
			q.TryGetValue("m_id", out string id);
			string cmd = q.GetValueOrDefault("CMDG") + (sub != null ? "/" + sub : "") + ":" + q.GetValueOrDefault("CMD");
			Player p;
			if (cmd == failing)
			{
				r["result"] = -1;
				return r;
			}

			switch (cmd)
			{
				case "member:SignUpId":
				case "member:SignUpChange":
					if (string.IsNullOrEmpty(q.GetValueOrDefault("mi_name")))
					{
						r["result"] = -82;
						return r;
					}
					if (!players.TryGetValue(id, out p))
					{
						players[id] = p = new Player(id, players.Count + 1);
						for (int i = 1; i <= 5; i++)
							Dungeon.Write(p.Of(Dungeon), new Dictionary<string, string> { ["dg_idx"] = i.ToString(), ["dg_enter_day"] = "0,1,2,3,4,5,6", ["dg_enter_level"] = "1" });
					}
					p.Member["mi_name"] = q["mi_name"];
					p.Member["m_introducer"] = q.GetValueOrDefault("m_introducer", "");
					return r;
				case "member:SigninId":
					if (id == null || !players.TryGetValue(id, out p))
					{
						r["result"] = -90;
						return r;
					}
					Refill(p, now);
					r["memberData"] = Json(p.Member);
					r["lastLogin"] = p.LastLogin;
					p.LastLogin = Local(now).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
					newSession = Guid.NewGuid().ToString("N");
					sessions[newSession] = p;
					return r;
			}

			if (session == null || !sessions.TryGetValue(session, out p))
			{
				r["result"] = -90;
				return r;
			}

			if (rowCmds.TryGetValue(cmd, out (Table table, char op) row))
			{
				List<Dictionary<string, string>> rows = p.Of(row.table);
				if (row.table.Daily && p.TodayDay != todayText)
				{
					rows.Clear();
					p.TodayDay = todayText;
				}
				if (cmd == "city:CityUpdate" && q.GetValueOrDefault("c_build_time") == "-1")
					q["c_build_time"] = (now + BuildSeconds).ToString();
				if (row.op == 'W')
					r["result"] = row.table.Write(rows, q);
				else if (row.op == 'D')
					row.table.Delete(rows, q);
				r[row.table.List] = row.table.Json(rows);
				return r;
			}

			switch (cmd)
			{
				case "member:ProfileChange":
					Merge(p.Member, q);
					break;
				case "member:IntroducerInsert":
					// A referral code is kept once (-85 after), and only another player's nickname (-86 else).
					string code = q.GetValueOrDefault("m_introducer", "");
					if (p.Member.GetValueOrDefault("m_introducer", "") != "")
						r["result"] = -85;
					else if (code == "" || !players.Values.Any(o => o != p && o.Member.GetValueOrDefault("mi_name") == code))
						r["result"] = -86;
					else
						p.Member["m_introducer"] = code;
					break;
				case "member:SkillUpdate":
					Merge(p.Obj("skill"), q);
					break;
				case "member:SkillInfo":
					for (int i = 0; i < 13; i++)
						p.Obj("skill").TryAdd("data" + i, "0");
					r["SkillInfo"] = Json(p.Obj("skill"));
					break;
				case "member:StatUpdate":
					Merge(p.Obj("stat"), q);
					break;
				case "member:StatInfo":
					// The game reads the stats under the same name as the skills.
					r["SkillInfo"] = Json(p.Obj("stat"));
					break;
				case "member:MapUpdate":
					Merge(p.Obj("map"), q);
					break;
				case "member:MapInfo":
					r["MapInfo"] = Json(p.Obj("map"));
					break;
				case "member:FingerPay":
					// A finger period ("magic", "mind") runs the hours paid from now, to the second.
					p.Member["mi_" + q["type"] + "_finger_to"] = Local(now).AddHours(long.Parse(q["hour"])).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
					break;
				case "member:FamilyPick":
					// One free pick per 10800 s; otherwise the seconds still to wait.
					long wait = p.Long("mi_pick_family") + 10800 - now;
					if (wait > 0)
					{
						r["result"] = -1;
						r["pick_time"] = wait;
					}
					else
						p.Member["mi_pick_family"] = now.ToString();
					break;
				case "member:WeekReceiveReg":
					p.Member["mi_week_receive_to"] = Extend(p.Member["mi_week_receive_to"], today, 7);
					p.Member["mi_week_receive_get"] = todayText;
					break;
				case "member:MonthReceiveReg":
					p.Member["mi_week_receive_m_to"] = Extend(p.Member["mi_week_receive_m_to"], today, 30);
					p.Member["mi_week_receive_m_get"] = todayText;
					break;
				case "member:WeekReceiveCheck":
					if (string.CompareOrdinal(p.Member["mi_week_receive_to"], todayText) >= 0)
						p.Member["mi_week_receive_get"] = todayText;
					if (string.CompareOrdinal(p.Member["mi_week_receive_m_to"], todayText) >= 0)
						p.Member["mi_week_receive_m_get"] = todayText;
					break;
				case "dungeon:DungeonEnter":
					Refill(p, now);
					if (p.Long("mi_heart_num") <= 0)
					{
						r["result"] = -501;
						break;
					}
					if (p.Long("mi_heart_num") >= p.Long("mi_heart_max"))
						p.Member["mi_heart_time"] = now.ToString();
					p.Member["mi_heart_num"] = (p.Long("mi_heart_num") - 1).ToString();
					break;
				case "receive:ReceiveGet":
					r["result"] = Mail.Delete(p.Of(Mail), q) ? 1 : -1;
					break;
				case "event:EventAccess":
					r["eventCheck"] = new JsonArray();
					break;
				case "level:LevelInfo":
					break;
				case "coupon:CouponCheck":
					// No coupons are held, so every code is one the server does not know.
					r["result"] = -200;
					break;
				case "sword:ItemChooseList":
					// One offer of each of the five jewels at level 1. The change time is kept: type 2
					// (the paid refresh) starts a new hour now, type 1 (sign-in, free change, the
					// timer's end) answers the kept one until it has passed.
					Dictionary<string, string> list = p.Obj("item_choose_list");
					if (q.GetValueOrDefault("type") == "2" || long.Parse(list.GetValueOrDefault("ic_change_time", "0")) <= now)
						list["ic_change_time"] = (now + 3600).ToString();
					JsonObject offer = new JsonObject { ["ic_change_time"] = list["ic_change_time"] };
					for (int i = 1; i <= 5; i++)
					{
						offer["ic_idx" + i] = (i - 1).ToString();
						offer["ic_level" + i] = "1";
					}
					r["item_choose_list"] = offer;
					break;
				case "inapp:InappPay":
					string step = q.GetValueOrDefault("idx");
					if (step == "1")
						r["payload"] = Guid.NewGuid().ToString("N");
					else if (step == "2")
					{
						r["result"] = acceptNext ? 1 : -1;
						if (acceptNext)
							p.Paid++;
						acceptNext = false;
					}
					break;
				case "inapp:InappPayLog":
				case "inapp:InappPayCheck":
					r["pay_num"] = p.Paid.ToString();
					break;
				case "rank:RankEnd":
					p.Rank[q.GetValueOrDefault("CO", "")] = q.GetValueOrDefault("r_score", "0");
					break;
				case "rank:RankStart":
					break;
				case "rank:RankList":
					string co = q.GetValueOrDefault("CO", "");
					int rank = 0;
					r["RankList"] = new JsonArray(players.Values.Where(o => o.Rank.ContainsKey(co)).OrderByDescending(o => long.Parse(o.Rank[co])).Take(100)
						.Select(o => (JsonNode)new JsonObject { ["r_rank"] = (++rank).ToString(), ["m_idx"] = o.Member["m_idx"], ["mi_name"] = o.Member["mi_name"], ["r_score"] = o.Rank[co] }).ToArray());
					break;
				default:
					r["result"] = -1;
					break;
			}
			return r;
		}
	}
}
