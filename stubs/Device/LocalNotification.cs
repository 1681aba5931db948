// Stand-in for the Android local notification plugin (LocalNotification): records what was scheduled and cancelled.
using System.Collections.Generic;
using UnityEngine;

public class LocalNotification
{
	public enum NotificationExecuteMode
	{
		Inexact
	}

	public class Sent
	{
		public int id;
		public long delay;
		public string title;
		public string message;
	}

	// What the game asked, in order.
	public static readonly List<Sent> sent = new List<Sent>();
	public static readonly List<int> cancelled = new List<int>();

	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact)
	{
		sent.Add(new Sent { id = id, delay = delay, title = title, message = message });
	}

	public static void CancelNotification(int id)
	{
		cancelled.Add(id);
	}
}
