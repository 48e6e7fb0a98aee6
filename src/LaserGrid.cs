/*
 * Draws laser lines between pairs of living enemies and places a damaging trigger along each line.
 * The whole grid is rebuilt whenever the game manager reports an enemy spawning or dying, and only
 * while this component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaserGrid : MonoBehaviour {

	public LineRenderer lineRenderer;

	public float zapDamage = 10f;
	public void OnEnable(){
		BaseGameManager.onEnemySpawn += new BaseGameManager.OnEnemySpawn(onEnemySpawn);
		BaseGameManager.onEnemyDeath += new BaseGameManager.OnEnemyDeath(onEnemyDeath);
	}
	public void OnDisable(){
		BaseGameManager.onEnemySpawn -= new BaseGameManager.OnEnemySpawn(onEnemySpawn);
		BaseGameManager.onEnemyDeath -= new BaseGameManager.OnEnemyDeath(onEnemyDeath);
	}

	private void onEnemySpawn(){
		buildGrid ();
	}
	private void onEnemyDeath(int p){
		buildGrid ();
	}

	/// <summary>
	/// Both the "i_m" and "m_i" keys map to the same zap object, so each unordered pair is built
	/// only once.
	/// </summary>
	private Dictionary<string, GameObject> m_dictionary = new Dictionary<string, GameObject>();
	private void buildGrid(){
		BaseEnemy[] enemies = (BaseEnemy[])FindObjectsOfType (typeof(BaseEnemy));
		foreach(KeyValuePair<string,GameObject> pair in m_dictionary){
			Destroy(pair.Value);
		}

		m_dictionary.Clear ();
		int lrIndex = 0;
		// Reserves room for the worst case of n*n vertices, and the count is trimmed after the
		// loops. With 3 enemies, 9 are reserved, and 3 pairs write 6.
		lineRenderer.SetVertexCount (enemies.Length*enemies.Length);
		for (int j = 0; j < enemies.Length; j++) {
			int i = enemies[j].getIndex();
			Vector3 posi = enemies[j].transform.position;
			for(int k = 0; k<enemies.Length;k++){

				int m = enemies[k].getIndex();
				string im = i+"_"+m;
				string mi = m+"_"+i;


				// Skips self-pairs, dead enemies and pairs already built in the other order, so
				// enemies 1 and 2 yield one segment, not two.
				if( enemies[j].isAlive()&&
					enemies[k].isAlive()&&
				   i!=m && !m_dictionary.ContainsKey(im) && !m_dictionary.ContainsKey(mi)){
					

					Vector3 posm = enemies[k].transform.position;
					lineRenderer.SetPosition(lrIndex++, posi);
					lineRenderer.SetPosition(lrIndex++, posm);
					GameObject go = new GameObject();
                    go.layer = gameObject.layer;
					if(go){
                        LaserZap lz = go.AddComponent<LaserZap>();
                        if(lz){
                            lz.zapDamage = zapDamage;
                            lz.init(posi,posm);
                        }
					}

					m_dictionary[im] = go;
					m_dictionary[mi] = go;
				}
			}
		}
		lineRenderer.SetVertexCount (lrIndex);
	}
}
