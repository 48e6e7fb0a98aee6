// Stand-in for the AdMob Android plug-in (prime31): banners and interstitials with their manager's
// events. A plain stand-in: the banner is kept as state (publisher id, format, placement, hidden) for
// whoever runs the app to read; an interstitial is received as soon as it is requested, and showing
// it goes through AdScreen (the app pauses and resumes) with the manager's events.
using System;
using UnityEngine;

public enum AdMobAndroidAd
{
	phone320x50,
	tablet300x250,
	tablet468x60,
	tablet728x90,
	smartBanner
}

public enum AdMobAdPlacement
{
	BottomCenter
}

public class AdMobAndroid
{
	public static string publisherId;
	public static AdMobAndroidAd? banner;
	public static AdMobAdPlacement placement;
	public static bool bannerHidden;
	static bool s_interstitialReady;

	public static void init(string publisherId)
	{
		AdMobAndroid.publisherId = publisherId;
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		banner = type;
		AdMobAndroid.placement = placement;
	}

	public static void hideBanner(bool shouldHide)
	{
		bannerHidden = shouldHide;
	}

	public static void requestInterstital(string publisherId)
	{
		s_interstitialReady = true;
		AdMobAndroidManager.Raise("received");
	}

	public static void displayInterstital()
	{
		if (!s_interstitialReady) return;
		s_interstitialReady = false;
		AdScreen.Show(0f, () => AdMobAndroidManager.Raise("presenting"), () => AdMobAndroidManager.Raise("dismissing"));
	}
}

public class AdMobAndroidManager : MonoBehaviour
{
	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static event Action interstitialPresentingScreenEvent;
	public static event Action interstitialDismissingScreenEvent;
	public static event Action interstitialLeavingApplicationEvent;

	internal static void Raise(string what)
	{
		Action e = what == "received" ? interstitialReceivedAdEvent : what == "presenting" ? interstitialPresentingScreenEvent : interstitialDismissingScreenEvent;
		if (e != null) e();
	}
}
