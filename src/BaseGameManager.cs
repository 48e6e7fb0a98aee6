using UnityEngine;

public class BaseGameManager : MonoBehaviour {

	public delegate void OnGameOver(bool vic);
	public delegate void OnEnemySpawn();
	public delegate void OnEnemyDeath(int points);

	public static event OnGameOver onGameOver;
	public static event OnEnemySpawn onEnemySpawn;
	public static event OnEnemyDeath onEnemyDeath;

	public static void startGame(){
		throw new System.NotImplementedException();
	}

	public static void pauseGame(bool pause){
		throw new System.NotImplementedException();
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
