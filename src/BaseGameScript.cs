using UnityEngine;

/// <summary>
/// The game's script: it knows whether the play state is on and words the result of the game.
/// </summary>
public class BaseGameScript : MonoBehaviour
{
	bool m_victory;

	void OnEnable()
	{
		BaseGameManager.onGameOver += onGameOver;
	}

	void OnDisable()
	{
		BaseGameManager.onGameOver -= onGameOver;
	}

	void onGameOver(bool vic)
	{
		m_victory = vic;
	}

	public bool isPlayState()
	{
		BasePlayState playState = (BasePlayState)FindObjectOfType(typeof(BasePlayState));
		return playState && playState.m_on;
	}

	public string getResultGameString()
	{
		return (m_victory ? "You win!" : "You lose!") + "\nPoints: " + BaseGameManager.m_points;
	}
}
