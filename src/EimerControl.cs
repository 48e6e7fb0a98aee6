/*
 * Keeps at most one spawned object tagged "Eimer" in the scene. SpawnEimer removes the current
 * tagged object, once anything has been spawned, and creates a fresh one at the spawn point.
 * ResetEimer removes it and zeroes the counter.
 */
using UnityEngine;

public class EimerControl : MonoBehaviour {
	public GameObject EimerSpawnPosition;
	public GameObject EimerPrefabs;
	/// <summary>
	/// Count of spawns since the last reset, not of live objects; any value above zero means one
	/// tagged object is expected to exist.
	/// </summary>
	public int EimerSpawned;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SpawnEimer()
	{
		if(EimerSpawned > 0)
		{
			GameObject EimerToDestroy = GameObject.FindGameObjectWithTag("Eimer"); 
			Destroy(EimerToDestroy.gameObject);
		}
		
		// The new instance copies the spawn point's position and rotation and is tagged so that
		// later calls can find and replace it.
		GameObject newEimer = Instantiate(EimerPrefabs,EimerSpawnPosition.transform.position , EimerSpawnPosition.transform.rotation) as GameObject; 
		newEimer.gameObject.tag = "Eimer";
		EimerSpawned++;
	}
	public void ResetEimer()
	{
		if(EimerSpawned > 0)
		{
			GameObject EimerToDestroy = GameObject.FindGameObjectWithTag("Eimer"); 
			Destroy(EimerToDestroy.gameObject);
			EimerSpawned = 0;
		}
	}
}
