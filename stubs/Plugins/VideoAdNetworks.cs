// Stand-in for the video ad networks' Unity plug-ins: Applifier Impact, AdColony, Vungle and Viewster.
// Plain stand-ins: a network has an ad once it is initialised, and showing one goes through AdScreen
// (the app pauses, resumes) and calls the network's callbacks.
using System;
using UnityEngine;

public class ApplifierImpactMobile : MonoBehaviour
{
	public string gameId;

	static Action s_close, s_open, s_started;
	static Action<string, bool> s_completed;

	// Initialised when the Impact component is in the scene with its game id: campaigns are available.
	public static void setCampaignsAvailableDelegate(Action handler)
	{
		var impact = FindObjectOfType(typeof(ApplifierImpactMobile)) as ApplifierImpactMobile;
		if (impact != null && !string.IsNullOrEmpty(impact.gameId)) handler();
	}

	public static void setCloseDelegate(Action handler) { s_close = handler; }
	public static void setOpenDelegate(Action handler) { s_open = handler; }
	public static void setCampaignsFetchFailedDelegate(Action handler) { }
	public static void setVideoCompletedDelegate(Action<string, bool> handler) { s_completed = handler; }
	public static void setVideoStartedDelegate(Action handler) { s_started = handler; }

	public static void showImpact()
	{
		AdScreen.Show(0f, () => { s_open?.Invoke(); s_started?.Invoke(); }, () => { s_completed?.Invoke("", false); s_close?.Invoke(); });
	}
}

public class AdColony
{
	public delegate void VideoStartedDelegate();

	public static VideoStartedDelegate OnVideoStarted;

	static string[] s_zones = new string[0];

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		s_zones = zoneIds;
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return Array.IndexOf(s_zones, zoneId) >= 0;
	}

	public static void ShowVideoAd()
	{
		AdScreen.Show(0f, () => { if (OnVideoStarted != null) OnVideoStarted(); }, null);
	}
}

public class VungleWarpper
{
	public enum Gender
	{
		GENDER_MALE,
		GENDER_FEMALE
	}

	string m_appId;

	public void init(string appId)
	{
		m_appId = appId;
	}

	public void init(string appId, int age, Gender gender)
	{
		m_appId = appId;
	}

	public bool isVideoAvailable()
	{
		return m_appId != null;
	}

	public void displayAdvert()
	{
		AdScreen.Show(0f, null, null);
	}
}

public class ViewsterAdPlayer : MonoBehaviour
{
	public Action AdStarted;
	public Action AdClicked;
	public Action AdCompleted;

	public void ShowAd()
	{
		AdScreen.Show(0f, () => { if (AdStarted != null) AdStarted(); }, () => { if (AdCompleted != null) AdCompleted(); });
	}
}
