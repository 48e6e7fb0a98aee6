using UnityEngine;

public class BaseResultState : BaseMenuState
{
	public string str;
	public string gameOverSTR="Gameover!";
	public string restartSTR="Restart";
	public string mainMenuSTR="Main Menu";
	
	private BaseGameScript m_gameScript;
	
	public void Start()
	{
		m_gameScript = (BaseGameScript)FindObjectOfType(typeof(BaseGameScript));
	}
	
	//subscribes to events from BaseGameManager(when the game ends)
	public override void OnEnable ()
	{
		BaseGameManager.onGameOver += onGameOver;
		base.OnEnable ();
	}
	
	//unsubscribes to events from BaseGameManager(when the game ends)
	public override void OnDisable ()
	{
		BaseGameManager.onGameOver -= onGameOver;
		base.OnDisable ();
	}
	
	//BaseGameManager sends this event when the game is over and this state activates.
	private void onGameOver(bool vic)
	{
		// The win flag is ignored here; the result text comes from the game script in onGUI.
		MenuStateManager.enterState(this.m_stateID);
	}
	
	//builds the game over text
	public override void onGUI()
	{
		GUI.skin = this.guiSkin0;
		float x = this.transform.position.x ;
		float y = this.transform.position.y ;
		
		// Rebuilt on every GUI pass, so the text never piles up and follows the current result.
		this.str = this.gameOverSTR +"\n";
		// If no BaseGameScript was found in Start, only the game-over line is shown.
		if(m_gameScript)//add win / lose text to str
		{
			this.str += this.m_gameScript.getResultGameString();
		}
	}
}
