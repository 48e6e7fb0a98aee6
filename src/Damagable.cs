using UnityEngine;

/// <summary>
/// Something that can die: killSelf tells the object's scripts through onDeath and removes it.
/// </summary>
public class Damagable : MonoBehaviour {

	bool m_dead;

	public bool isAlive(){
		return !m_dead;
	}

	public void killSelf(){
		if(m_dead){
			return;
		}
		m_dead = true;
		SendMessage("onDeath", this, SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
