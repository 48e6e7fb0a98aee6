/*
 * The state pauseGame(true) finds; unapuseGame resumes time and the play state.
 */
using UnityEngine;

public class BasePauseState : BaseMenuState
{
	public void unapuseGame()
	{
		BaseGameManager.pauseGame(false);
	}
}
