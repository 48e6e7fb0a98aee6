using UnityEngine;

/// <summary>
/// Play state; its GUI only applies the skin.
/// </summary>
public class BasePlayState : BaseMenuState
{
	public GameObject pauseStateGO;
	public string mainMenuSTR="Main Menu";
		
	//all the gui for play state
	public override void onGUI()
	{
		GUI.skin = this.guiSkin0;
		float x = this.transform.position.x ;
		float y = this.transform.position.y;
	}
}
