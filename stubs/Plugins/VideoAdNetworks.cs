// Stand-in for the video ad networks' Unity plug-ins: Applifier Impact, AdColony, Vungle and Viewster.
using System;
using UnityEngine;

public class ApplifierImpactMobile : MonoBehaviour
{
	public string gameId;

	public static void setCampaignsAvailableDelegate(Action handler)
	{
		throw new NotImplementedException();
	}

	public static void setCloseDelegate(Action handler)
	{
		throw new NotImplementedException();
	}

	public static void setOpenDelegate(Action handler)
	{
		throw new NotImplementedException();
	}

	public static void setCampaignsFetchFailedDelegate(Action handler)
	{
		throw new NotImplementedException();
	}

	public static void setVideoCompletedDelegate(Action<string, bool> handler)
	{
		throw new NotImplementedException();
	}

	public static void setVideoStartedDelegate(Action handler)
	{
		throw new NotImplementedException();
	}

	public static void showImpact()
	{
		throw new NotImplementedException();
	}
}

public class AdColony
{
	public delegate void VideoStartedDelegate();

	public static VideoStartedDelegate OnVideoStarted;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		throw new NotImplementedException();
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		throw new NotImplementedException();
	}

	public static void ShowVideoAd()
	{
		throw new NotImplementedException();
	}
}

public class VungleWarpper
{
	public enum Gender
	{
		GENDER_MALE,
		GENDER_FEMALE
	}

	public void init(string appId)
	{
		throw new NotImplementedException();
	}

	public void init(string appId, int age, Gender gender)
	{
		throw new NotImplementedException();
	}

	public bool isVideoAvailable()
	{
		throw new NotImplementedException();
	}

	public void displayAdvert()
	{
		throw new NotImplementedException();
	}
}

public class ViewsterAdPlayer : MonoBehaviour
{
	public Action AdStarted;
	public Action AdClicked;
	public Action AdCompleted;

	public void ShowAd()
	{
		throw new NotImplementedException();
	}
}
