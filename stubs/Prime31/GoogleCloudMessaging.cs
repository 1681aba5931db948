// Stand-in for Prime31's GoogleCloudMessaging (push messages): records registrations, answers each with an id, counts the cancelAll calls.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GoogleCloudMessaging
	{
		public static readonly List<string> registered = new List<string>();
		public static int cancelAllCount;

		public static void register(string senderId)
		{
			registered.Add(senderId);
			GoogleCloudMessagingManager.OnRegistered("registration-" + registered.Count);
		}

		public static void cancelAll()
		{
			cancelAllCount++;
		}
	}

	public static class GoogleCloudMessagingManager
	{
		public static event Action<string> registrationSucceededEvent;

		internal static void OnRegistered(string registrationId)
		{
			if (registrationSucceededEvent != null)
				registrationSucceededEvent(registrationId);
		}
	}
}
