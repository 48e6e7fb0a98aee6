// Stand-in for the AdMob Android plug-in (prime31): banners and interstitials with their manager's events.
using System;
using UnityEngine;

public enum AdMobAndroidAd
{
	BANNER_320x50,
	IAB_MRECT,
	IAB_BANNER,
	IAB_LEADERBOARD,
	SMART_BANNER
}

public enum AdMobAdPlacement
{
	BOTTOM_CENTER
}

public class AdMobAndroid
{
	public static void init(string publisherId)
	{
		throw new NotImplementedException();
	}

	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		throw new NotImplementedException();
	}

	public static void hideBanner(bool shouldHide)
	{
		throw new NotImplementedException();
	}

	public static void requestInterstital(string publisherId)
	{
		throw new NotImplementedException();
	}

	public static void displayInterstital()
	{
		throw new NotImplementedException();
	}
}

public class AdMobAndroidManager : MonoBehaviour
{
	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static event Action interstitialPresentingScreenEvent;
	public static event Action interstitialDismissingScreenEvent;
	public static event Action interstitialLeavingApplicationEvent;
}
