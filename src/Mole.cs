using UnityEngine;

/// <summary>
/// A mole rises popHeight out of its hole and goes back down after upTime seconds.
/// </summary>
public class Mole : MonoBehaviour {

	public float popHeight = 1f;
	public float upTime = 1f;
	public bool isUp;
	Vector3 m_downPos;
	float m_timeLeft;

	void Awake(){
		m_downPos = transform.localPosition;
	}

	// Only a mole that is up can be tapped: its collider is off while it is down.
	public void popUp(){
		isUp = true;
		collider.enabled = true;
		m_timeLeft = upTime;
		transform.localPosition = m_downPos + Vector3.up * popHeight;
	}

	public void goDown(){
		isUp = false;
		collider.enabled = false;
		transform.localPosition = m_downPos;
	}

	void Update(){
		if(isUp){
			m_timeLeft -= Time.deltaTime;
			if(m_timeLeft <= 0f){
				goDown();
			}
		}
	}
}
