// Stand-in helper for the ad plug-ins: a full-screen ad shown over the app, as an Android ad activity
// would be. It pauses the app (OnApplicationPause(true)), keeps the screen for the ad's time in real
// seconds (at least one frame), then resumes the app (OnApplicationPause(false)). The network's
// callbacks are called when the ad shows and when it closes, just before the app resumes.
using System;
using System.Collections;
using UnityEngine;

public class AdScreen : MonoBehaviour
{
	internal static void Show(float seconds, Action shown, Action closed)
	{
		var go = new GameObject("Ad Screen");
		DontDestroyOnLoad(go);
		AdScreen screen = go.AddComponent<AdScreen>();
		screen.StartCoroutine(screen.Play(seconds, shown, closed));
	}

	IEnumerator Play(float seconds, Action shown, Action closed)
	{
		float end = Time.realtimeSinceStartup + seconds;
		Host.Pause(true);
		if (shown != null) shown();
		do yield return null; while (Time.realtimeSinceStartup < end);
		if (closed != null) closed();
		Destroy(gameObject);
		Host.Pause(false);
	}
}
