using UnityEngine;

public class BaseEnemy : MonoBehaviour {

	public GameObject m_target;
	public Vector3 m_targetPos;
	public float attackRange;
	public float agroRange;
	public string playerName = "Player";
	public Damagable m_damagable;

	public virtual void preThink(){
	}

	public virtual void think(Vector3 vec, float d0, float dt){
	}

	public void stop(){
		throw new System.NotImplementedException();
	}

	public int getIndex(){
		throw new System.NotImplementedException();
	}

	public bool isAlive(){
		throw new System.NotImplementedException();
	}
}
