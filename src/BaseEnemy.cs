using UnityEngine;

/// <summary>
/// An enemy: it finds the player by name, announces its spawn and death, and each frame thinks with
/// the way to its target and the distance.
/// </summary>
public class BaseEnemy : MonoBehaviour {

	public GameObject m_target;
	public Vector3 m_targetPos;
	public float attackRange;
	public float agroRange;
	public string playerName = "Player";
	public Damagable m_damagable;
	public int points = 10;

	void Start(){
		if(!m_target){
			m_target = GameObject.Find(playerName);
		}
		if(!m_damagable){
			m_damagable = GetComponent<Damagable>();
		}
		BaseGameManager.enemySpawned();
	}

	void Update(){
		preThink();
		if(m_target){
			Vector3 vec = m_targetPos - transform.position;
			think(vec, vec.magnitude, Time.deltaTime);
		}
	}

	void onDeath(Damagable dam){
		BaseGameManager.enemyDied(points);
	}

	public virtual void preThink(){
	}

	public virtual void think(Vector3 vec, float distance, float dt){
	}

	public void stop(){
		if(rigidbody){
			rigidbody.velocity = Vector3.zero;
		}
	}

	public int getIndex(){
		return GetInstanceID();
	}

	public bool isAlive(){
		return !m_damagable || m_damagable.isAlive();
	}
}
