using UnityEngine;

/// <summary>
/// Pops a random mole that is down every popInterval seconds while m_gameOver is false.
/// </summary>
public class MoleBoard : MonoBehaviour {

	public bool m_gameOver = true;
	public Mole[] moles;
	public float popInterval = 1f;
	float m_nextPop;

	// Puts every mole down and pops the first one at once.
	public void startBoard(){
		foreach(Mole mole in moles){
			mole.goDown();
		}
		m_nextPop = 0f;
	}

	void Update(){
		if(m_gameOver){
			return;
		}
		m_nextPop -= Time.deltaTime;
		if(m_nextPop <= 0f){
			m_nextPop = popInterval;
			Mole mole = moles[Random.Range(0, moles.Length)];
			if(!mole.isUp){
				mole.popUp();
			}
		}
	}
}
