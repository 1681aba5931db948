using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// What the server stand-in kept for the signed-in player, and the popups a new player meets.
static class Kept
{
	public static GameServer.Player Player(Play play)
	{
		return play.Server.PlayerOf(NetworkManager.Instance.UserId());
	}

	// The rows of one kind the player keeps on the server (by its group: "aurora", "city" …).
	public static List<Dictionary<string, string>> Rows(Play play, string group)
	{
		return Player(play).Rows.Where(kv => kv.Key.Group == group).SelectMany(kv => kv.Value).ToList();
	}

	// The live list of one kind of rows, made as the server makes it on the kind's first use.
	public static List<Dictionary<string, string>> Table(Play play, string group)
	{
		return Player(play).Rows.First(kv => kv.Key.Group == group).Value;
	}

	public static Dictionary<string, string> Row(Play play, string group, string key, string value)
	{
		return Rows(play, group).Single(r => r.TryGetValue(key, out string v) && v == value);
	}
}
