// Stand-in for Unity's Handheld activity indicator: keeps the style set and whether the indicator is running.
namespace UnityEngine
{
	public static class Handheld
	{
		public static AndroidActivityIndicatorStyle activityIndicatorStyle;
		public static bool activityIndicatorRunning;

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
		{
			activityIndicatorStyle = style;
		}

		public static void StartActivityIndicator()
		{
			activityIndicatorRunning = true;
		}

		public static void StopActivityIndicator()
		{
			activityIndicatorRunning = false;
		}
	}
}
