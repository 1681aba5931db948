// Stand-in for Unity Ads (UnityEngine.Advertisements.Advertisement): always ready; a shown ad finishes at once and reports Finished.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized;

		// The placements shown, in order (null for the default one).
		public static readonly List<string> shownPlacements = new List<string>();

		public static void Initialize(string gameId, bool testMode = false)
		{
			isInitialized = true;
		}

		public static bool IsReady(string placementId = null)
		{
			return true;
		}

		public static void Show(string placementId = null, ShowOptions showOptions = null)
		{
			shownPlacements.Add(placementId);
			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
