/*
 * Places each spawned prefab on a horizontal circle centred on world x and z of zero, with a
 * random radius and height per call, then advances the angle so successive spawns step around the
 * ring.
 */
using UnityEngine;

public class SpawnCircle : SpawnBase
{
	public float radius = 50f;
	public float maxRadius = 50f;
	public float yMinHeight;
	public float yMaxHeight;
	public float angleChangePerSpawn = 15f;
	
	private float m_angle = 0;
	
	public override GameObject spawn(GameObject enemyPrefab)
	{
		float randomRadius = Random.Range(radius, maxRadius);
		float randomHeight = Random.Range(yMinHeight, yMaxHeight);
		
		Vector3 spawnPoint = transform.position;
		spawnPoint.x = Mathf.Cos(m_angle * Mathf.Deg2Rad) * randomRadius;
		spawnPoint.z = Mathf.Sin(m_angle * Mathf.Deg2Rad) * randomRadius;
		spawnPoint.y = randomHeight;
		
		GameObject newInstance  = (GameObject)Instantiate(enemyPrefab, spawnPoint, Quaternion.identity);
		// The angle never wraps; at 15 degrees per step, the fourth spawn sits at 45 degrees.
		m_angle += angleChangePerSpawn;
		
		return newInstance;
	}
}
