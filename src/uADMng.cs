using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The game's ad manager (Unity Ads), held by GPGSMng. ShowAd plays a rewarded video and, when it
/// is watched to the end, pays its reward through GameManager.ShowAdsFinished(name). The day's
/// watched videos are counted in PlayerPrefs ("VideoAdsDay" the day, "VideoAdsCount" the count);
/// VideoAdsCheck allows a video while an ad is ready and fewer than MaxDayVideos were watched today.
/// </summary>
public class uADMng
{
	const string Placement = "rewardedVideo";
	const int MaxDayVideos = 25;	// Unity Ads' default daily cap per player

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

		PlayerPrefs.SetInt("VideoAdsCount", TodayVideos() + 1);
		PlayerPrefs.SetString("VideoAdsDay", Today());
		GameManager.gm.ShowAdsFinished(name);
	}

	public bool VideoAdsCheck()
	{
		return Advertisement.IsReady(Placement) && TodayVideos() < MaxDayVideos;
	}

	int TodayVideos()
	{
		return PlayerPrefs.GetString("VideoAdsDay") == Today() ? PlayerPrefs.GetInt("VideoAdsCount") : 0;
	}

	static string Today()
	{
		return DateTime.Now.ToString("yyyyMMdd");
	}

	public long DateTimeToUnixTimestamp(DateTime dateTime)
	{
		return (long)(dateTime.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}
}
