// Stand-in for the Google Play Games plugin's PlayGamesPlatform: records its set-up; the Social calls go to UnityEngine.Social.
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
		public static bool initialized;
		public static bool activated;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			initialized = true;
		}

		public static PlayGamesPlatform Activate()
		{
			activated = true;
			return Instance;
		}
	}
}
