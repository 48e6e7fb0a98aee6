using UnityEngine;

public class BasePauseState : BaseMenuState
{
	public void unapuseGame()
	{
		throw new System.NotImplementedException();
	}
}
