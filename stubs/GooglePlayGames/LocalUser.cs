// Stand-in for Unity's local social user (UnityEngine.SocialPlatforms): signed in, its id from GAME_USER_ID (default "local-player").
using System;

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public int authenticateCount;

		public string id
		{
			get { return Environment.GetEnvironmentVariable("GAME_USER_ID") ?? "local-player"; }
		}

		public bool authenticated
		{
			get { return true; }
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticateCount++;
			if (callback != null)
				callback(true);
		}
	}
}
