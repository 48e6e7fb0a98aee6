/*
 * Turns its object into a trigger box that lies along the segment between two points, and damages
 * the player when an object with the player's name enters it.
 */
using UnityEngine;

public class LaserZap : MonoBehaviour {

	public string playerName = "Player";
	public float zapDamage = 10f;
	public void init(Vector3 p1, Vector3 p2){
		BoxCollider col = gameObject.AddComponent<BoxCollider>();
		if(col){
			col.isTrigger = true;
		}

		Vector3 v = p1-p2;
		Vector3 offset = p1-v.normalized*v.magnitude*0.5f;
		transform.position = p1-v.normalized*v.magnitude*0.5f;
		transform.LookAt(p2);


		Vector3 v2 = offset-p2;
		Vector3 scale = new Vector3(10,10,10);

		// Depth is twice the distance from the midpoint to the end, which is the full segment
		// length.
		scale.z = v2.magnitude*2;
		transform.localScale = scale;
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.name.Equals (playerName)) {
			BaseGameManager.damagePlayer(zapDamage);
		}
	}
}
