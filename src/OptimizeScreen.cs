using UnityEngine;

/// <summary>
/// Lowers the screen resolution so its longer side is at most maxSide, keeping the aspect. The
/// sizes are kept on the global variables object.
/// </summary>
public class OptimizeScreen : MonoBehaviour {

	const int maxSide = 1280;

	GlobalVariables globals () {
		return GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>();
	}

	// The start-up check: keeps the screen's own size, then optimizes.
	public void calculateOptimization () {
		GlobalVariables global = globals();
		global.optimizeOriginalWidth = Screen.width;
		global.optimizeOriginalHeight = Screen.height;
		optimizeScreenResolutionNow();
	}

	public void optimizeScreenResolutionNow () {
		GlobalVariables global = globals();
		if (global.optimizeOriginalWidth == 0) {
			global.optimizeOriginalWidth = Screen.width;
			global.optimizeOriginalHeight = Screen.height;
		}
		float scale = Mathf.Min(1f, (float)maxSide / Mathf.Max(global.optimizeOriginalWidth, global.optimizeOriginalHeight));
		global.newResolutionWidth = (int)(global.optimizeOriginalWidth * scale);
		global.newResolutionHeight = (int)(global.optimizeOriginalHeight * scale);
		Screen.SetResolution(global.newResolutionWidth, global.newResolutionHeight, true);
	}
}
