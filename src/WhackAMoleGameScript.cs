using UnityEngine;

/// <summary>
/// The mole game: myStart comes every frame of the mole round and starts the board once; the board's
/// game over readies the next start.
/// </summary>
public class WhackAMoleGameScript : BaseGameScript
{
	public MoleBoard board;
	bool m_started;

	public void myStart()
	{
		if(m_started)
		{
			return;
		}
		m_started = true;
		board.startBoard();
	}

	void Update()
	{
		if(board.m_gameOver)
		{
			m_started = false;
		}
	}
}
