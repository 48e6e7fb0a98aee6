/*
 * Draws the same debug menu as StartTest, with the same a-key shortcut. The difference is that its
 * scene button loads build index 1 instead of 3.
 */
using UnityEngine;

public class twoTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}


	void OnGUI()
	{	
		if (GUI.Button( new Rect(5, 75, 150, 100),"--Start Page-- Click to Reload PreAd"))
		{
			StartPreAd();
		}
		
		if (GUI.Button( new Rect(215, 125, 150, 150), "video ad"))
		{
			Application.LoadLevelAsync("VideoAd");
		}
		
		if (GUI.Button( new Rect(365, 125, 150, 150), "resize screen resolution"))
		{
			GameObject.Find("Optimize Screen Resolution").GetComponent<OptimizeScreen>().optimizeScreenResolutionNow();
		}
		
		
		if (GUI.Button ( new Rect(365,0,100,100), "reload site"))
		{	 
			Application.LoadLevelAsync(Application.loadedLevel);
		}
		if (GUI.Button( new Rect(165, 0, 100, 100), "scene1"))
		{
			// Asynchronous load, so the current scene keeps running until the load finishes.
			Application.LoadLevelAsync(1);
		}
	}
	
	void StartPreAd()
	{
		Application.LoadLevelAsync(0);
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp ("a"))
		{
			// Fires once per key release, not while the key is held.
			GameObject.Find("Optimize Screen Resolution").GetComponent<OptimizeScreen>().optimizeScreenResolutionNow();
		}
	}
}
