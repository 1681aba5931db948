// Stand-in for the Tnk offerwall SDK's TnkAd.EventHandler: the name of the station whose reward is being granted.
namespace TnkAd
{
	public class EventHandler
	{
		public static string stationsName = string.Empty;
	}
}
