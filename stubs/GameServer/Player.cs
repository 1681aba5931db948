// Stand-in for the game's server: what it keeps for one player (member data, rows, scores).
using System.Collections.Generic;

namespace GameServer
{
	public class Player
	{
		// Starting member data: zero counts, one day-dungeon entry refilled every 1800 s (the
		// values the game sends when its buildings are gone), the inventory minimum 2, no passes
		// or finger periods.
		const string StartData = "mi_meter=0 mi_roulette=0 mi_f_raffle1=0 mi_heart_num=1 mi_heart_max=1 mi_heart_gap=1800 mi_heart_time=0 "
			+ "mi_cho_sword=0 mi_sword_item_slot=2 mi_box_num=0 mi_dia_box=0 mi_mat_box_c=0 mi_mat_box_b=0 mi_mat_box_a=0 mi_mat_box_s=0 "
			+ "mi_mat_box_ss=0 mi_fmy_ticket_b=0 mi_fmy_ticket_p=0 mi_rejuvenation_check=0 mi_pick_family=0 mi_sword_limit=0 "
			+ "mi_week_receive_to=0000-00-00 mi_week_receive_get=0000-00-00 mi_week_receive_m_to=0000-00-00 mi_week_receive_m_get=0000-00-00 "
			+ "mi_magic_finger_to=0000-00-00 mi_mind_finger_to=0000-00-00";

		public readonly Dictionary<string, string> Member = new Dictionary<string, string>();
		// SkillUpdate, StatUpdate and MapUpdate data, by name.
		public readonly Dictionary<string, Dictionary<string, string>> Objs = new Dictionary<string, Dictionary<string, string>>();
		public readonly Dictionary<Table, List<Dictionary<string, string>>> Rows = new Dictionary<Table, List<Dictionary<string, string>>>();
		// Rank score last sent (RankEnd), by country (CO).
		public readonly Dictionary<string, string> Rank = new Dictionary<string, string>();
		public string LastLogin = "0000-00-00 00:00:00";
		public string TodayDay;
		public int Paid;

		public Player(string id, int idx)
		{
			Member["m_id"] = id;
			Member["m_idx"] = idx.ToString();
			foreach (string pair in StartData.Split(' '))
				Member[pair.Split('=')[0]] = pair.Split('=')[1];
		}

		public List<Dictionary<string, string>> Of(Table t)
		{
			if (!Rows.TryGetValue(t, out List<Dictionary<string, string>> rows))
				Rows[t] = rows = new List<Dictionary<string, string>>();
			return rows;
		}

		public Dictionary<string, string> Obj(string name)
		{
			if (!Objs.TryGetValue(name, out Dictionary<string, string> o))
				Objs[name] = o = new Dictionary<string, string>();
			return o;
		}

		public long Long(string field)
		{
			return long.Parse(Member[field]);
		}
	}
}
