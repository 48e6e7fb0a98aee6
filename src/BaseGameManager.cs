using UnityEngine;

public class BaseGameManager : MonoBehaviour {

	public delegate void OnGameOver(bool vic);
	public delegate void OnEnemySpawn();
	public delegate void OnEnemyDeath(int points);

	public static event OnGameOver onGameOver;
	public static event OnEnemySpawn onEnemySpawn;
	public static event OnEnemyDeath onEnemyDeath;

	public static bool m_playing;
	public static bool m_paused;

	// Starts a game unless one is running: time runs again.
	public static void startGame(){
		if(m_playing){
			return;
		}
		m_playing = true;
		pauseGame(false);
	}

	// Pausing stops time and enters the pause state; unpausing lets time run again.
	public static void pauseGame(bool pause){
		m_paused = pause;
		Time.timeScale = pause ? 0f : 1f;
		BasePauseState pauseState = (BasePauseState)FindObjectOfType(typeof(BasePauseState));
		if(pause && pauseState){
			MenuStateManager.enterState(pauseState.m_stateID);
		}
	}

	public static void addPoints(int points){
		throw new System.NotImplementedException();
	}

	public static void damagePlayer(float damage){
		throw new System.NotImplementedException();
	}

	public static void spawnBoss(GameObject boss){
		throw new System.NotImplementedException();
	}

	public static void bossDie(GameObject boss){
		throw new System.NotImplementedException();
	}
}
