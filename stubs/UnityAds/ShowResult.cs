// Stand-in for Unity Ads' ShowResult: how a shown ad ended.
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}
}
