/*
 * Shows on-screen Pause, Jump and Shoot buttons during play and forwards presses to the game and
 * input managers. It removes itself at start unless running on a mobile platform or enabled for
 * the editor.
 */
using UnityEngine;
using MyUtils;

public class MobileInput : MonoBehaviour {
	 
	public bool useInEditor = false;
	public bool useWarpAndRun = true;
    private BaseGameScript m_gameScript;
	public GUISkin guiSkin0;

	void Start () {
        m_gameScript = (BaseGameScript)FindObjectOfType(typeof(BaseGameScript));
        if (!Misc.isMobilePlatform() && !useInEditor)
        {
            Destroy(gameObject);
        }
	}
	void OnGUI(){
		GUI.skin = guiSkin0;
		if (m_gameScript && m_gameScript.isPlayState()) {
				if (GUI.Button (GUIHelper.screenRect (0.75f, 0.1f, 0.2f, 0.1f), "Pause")) {
					BaseGameManager.pauseGame (true);
				}
				if (GUI.Button (GUIHelper.screenRect (0.05f, 0.85f, 0.2f, 0.1f), "Jump")) {
					MobileInputManager.jump ();
				}
				// The Shoot button raises the warp event.
				if (GUI.Button (GUIHelper.screenRect (0.75f, 0.85f, 0.2f, 0.1f), "Shoot")) {
					MobileInputManager.warp ();
				}
		}
	}

}
