using UnityEngine;

//first state the game goes to. it has the title, instructions and play button.
public class BaseInitState : BaseMenuState
{
	public GameObject playGameStateGO; //reference to the play state. it is for the play button to enter play state
	public string titleSTR = "Top Down Shooter";//just names. name of the first state
	public string instructionsSTR ="Kill all the enemies"; //instraction text
	public string[] controls = new string[3]{"WASD: Move","Left mouse button: fire weapon","Escape: Main Menu"}; //just info
	public string[] mobile_controls = new string[3]{"WASD: Move","Left mouse button: fire weapon","Escape: Main Menu"}; //just info
	public string startButtonSTR ="Start!"; //start button text

	//turns this state on so that it will be active right when game starts up
	public void Start()
	{
		base.m_on = true;
	}
	
	/// <summary>
	/// Draws nothing, so the title, instructions and control strings are only stored here.
	/// </summary>
	public override void onGUI()
	{
	}
}
