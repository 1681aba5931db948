using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's ad manager (Unity Ads), held by GPGSMng. ShowAd plays a rewarded video and, when it
/// is watched to the end, pays its reward through GameManager.ShowAdsFinished(name). VideoAdsCheck
/// allows a video while the ad service has one ready.
/// </summary>
public class uADMng
{
	const string Placement = "rewardedVideo";

	// Set while an ad or a purchase has the screen, so the pause it causes is not taken for a
	// quit; GameManager.OnApplicationPause clears it on resume.
	public bool ShowAdView;

	public void ShowAd(string name)
	{
		ShowAdView = true;
		ShowOptions options = new ShowOptions();
		options.resultCallback = result => AdResult(name, result);
		Advertisement.Show(Placement, options);
	}

	// A skipped or failed video pays nothing.
	void AdResult(string name, ShowResult result)
	{
		if (result != ShowResult.Finished)
			return;

		GameManager.gm.ShowAdsFinished(name);
	}

	public bool VideoAdsCheck()
	{
		return Advertisement.IsReady(Placement);
	}

	public long DateTimeToUnixTimestamp(DateTime dateTime)
	{
		return (long)(dateTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}
}
