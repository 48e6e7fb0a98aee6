/*
 * Once the global variables object exists with optimizeAppSlow false, explodes this object's mesh,
 * then destroys the object.
 */
using UnityEngine;

public class KCExplode : MonoBehaviour {
	void Update () {
		if (GameObject.Find("_KC Global Variable - do not destroy") && !GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().optimizeAppSlow) {
			gameObject.GetComponent<MeshExploder>().Explode();
			if (gameObject)
				Destroy(gameObject);
		}
	}
}
