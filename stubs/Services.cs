// Stand-ins for the ad, analytics and sharing services: there is no ad network, analytics server or
// share sheet here, so each prints what it was asked.
using System;
using UnityEngine;

public enum eAdsLoop { MAINMENU, GAMEOVER }

public class AdvertisementManager : MonoBehaviour
{
	public bool firstSessionPlayed;
	Action rewarded;

	public static AdvertisementManager Instance
	{
		get { return FindObjectOfType<AdvertisementManager>() ?? new GameObject("AdvertisementManager").AddComponent<AdvertisementManager>(); }
	}

	public void ShowBannerAd() { Debug.Log("Ad: banner shown"); }
	public void HideBannerAd() { Debug.Log("Ad: banner hidden"); }
	public void ShowAd(eAdsLoop loop) { Debug.Log("Ad: interstitial " + loop); }

	/// <summary>No ad network answers here, so the video never completes on its own.</summary>
	public void ShowRewardedVideo(Action onCompleted)
	{
		rewarded = onCompleted;
		Debug.Log("Ad: rewarded video asked for; no ad network here");
	}

	/// <summary>Only a test calls this, as the ad network would on a watched video.</summary>
	public void CompleteRewardedVideo()
	{
		if (rewarded != null)
			rewarded();
		rewarded = null;
	}
}

namespace ChartboostSDK
{
	public static class Chartboost
	{
		public static bool isImpressionVisible() { return false; }
	}
}

public static class GoogleAnalytics
{
	public static void LogScreenView(string name) { Debug.Log("Screen view: " + name); }
}

public class NativeShare
{
	public static NativeShare Instance = new NativeShare();
	public void ShareScreenshotWithText(string text) { Debug.Log("Share: " + text); }
}
