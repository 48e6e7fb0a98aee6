/*
 * Base spawner whose spawn returns null unless a subclass overrides it.
 */
using UnityEngine;

public class SpawnBase : MonoBehaviour
{
	
	public virtual GameObject spawn(GameObject enemyPrefab)
	{
		return null;
	}
	
}
