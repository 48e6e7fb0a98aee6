using UnityEngine;

/// <summary>
/// Settings shared across scenes, found by object name by the other scripts. premiumApp hides the
/// promotional and social buttons.
/// </summary>
public class GlobalVariables : MonoBehaviour {

	//Class for handling of global Variables like build ids or other App id variables
	//this variables are the same for all apps therefer we handle them extra
	
	public string global_app_query = string.Empty;
	public string global_app_name = string.Empty;
	public string global_app_build_id = string.Empty;
	public string global_postpread = string.Empty;
	
	private string userid;
	
	// empty for free apps, premiumApp for premium apps
	public bool premiumApp;
	
	public bool optimizeAppSlow;
	
	public int optimizeOriginalWidth;
	public int optimizeOriginalHeight;
	public int newResolutionWidth;
	public int newResolutionHeight;
	
	void Awake () {
		// A value of -1 keeps the screen from dimming while the app runs.
		Screen.sleepTimeout = -1;
	}
}
