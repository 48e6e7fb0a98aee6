using UnityEngine;

public class MoleBoard : MonoBehaviour {

	public bool m_gameOver;
}
