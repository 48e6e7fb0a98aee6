/*
 * Registers this object with the game manager as the boss when it starts, and reports the boss's
 * death when it dies.
 */
using UnityEngine;

public class BossScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
				BaseGameManager.spawnBoss (gameObject);
	}

	public void onDeath(Damagable dam) {
				Debug.Log ("BossDead");
				BaseGameManager.bossDie (gameObject);
	}
}
