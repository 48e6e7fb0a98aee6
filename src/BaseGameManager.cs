using UnityEngine;

/// <summary>
/// The game kit's static hub: game start, pause, points, the player's health and the boss; it raises
/// the game over, enemy spawn and enemy death events.
/// </summary>
public class BaseGameManager : MonoBehaviour {

	public delegate void OnGameOver(bool vic);
	public delegate void OnEnemySpawn();
	public delegate void OnEnemyDeath(int points);

	public static event OnGameOver onGameOver;
	public static event OnEnemySpawn onEnemySpawn;
	public static event OnEnemyDeath onEnemyDeath;

	public static bool m_playing;
	public static bool m_paused;
	public static int m_points;
	public static float m_playerHealth = 100f;
	public static GameObject m_boss;

	// Starts a game unless one is running: points and health start over and time runs.
	public static void startGame(){
		if(m_playing){
			return;
		}
		m_playing = true;
		m_points = 0;
		m_playerHealth = 100f;
		pauseGame(false);
	}

	// Pausing stops time and enters the pause state; unpausing lets time run again in the play state.
	public static void pauseGame(bool pause){
		m_paused = pause;
		Time.timeScale = pause ? 0f : 1f;
		BaseMenuState state = (BaseMenuState)FindObjectOfType(pause ? typeof(BasePauseState) : typeof(BasePlayState));
		if(state){
			MenuStateManager.enterState(state.m_stateID);
		}
	}

	public static void addPoints(int points){
		m_points += points;
	}

	// The game is lost when the player's health runs out.
	public static void damagePlayer(float damage){
		m_playerHealth -= damage;
		if(m_playerHealth <= 0f){
			gameOver(false);
		}
	}

	public static void spawnBoss(GameObject boss){
		m_boss = boss;
	}

	// The game is won when the boss dies.
	public static void bossDie(GameObject boss){
		if(boss == m_boss){
			m_boss = null;
			gameOver(true);
		}
	}

	// A game ends once: game over is raised only while one is being played.
	public static void gameOver(bool vic){
		if(!m_playing){
			return;
		}
		m_playing = false;
		if(onGameOver != null){
			onGameOver(vic);
		}
	}

	public static void enemySpawned(){
		if(onEnemySpawn != null){
			onEnemySpawn();
		}
	}

	public static void enemyDied(int points){
		addPoints(points);
		if(onEnemyDeath != null){
			onEnemyDeath(points);
		}
	}
}
