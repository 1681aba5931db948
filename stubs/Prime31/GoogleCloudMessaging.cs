// Stand-in for Prime31's GoogleCloudMessaging (push messages): counts the cancelAll calls.
namespace Prime31
{
	public static class GoogleCloudMessaging
	{
		public static int cancelAllCount;

		public static void cancelAll()
		{
			cancelAllCount++;
		}
	}
}
