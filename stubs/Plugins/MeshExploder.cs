// Stand-in for the Mesh Explosion plug-in's MeshExploder: breaks its object's mesh apart.
using UnityEngine;

public class MeshExploder : MonoBehaviour
{
	// Puts eight fragments, one per corner of the object's box, where the object is, flying outward;
	// they go after three seconds.
	public void Explode()
	{
		GameObject exploded = new GameObject(name + " (Exploded)");
		exploded.transform.position = transform.position;
		for (int i = 0; i < 8; i++)
		{
			Vector3 direction = new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1);
			GameObject fragment = GameObject.CreatePrimitive(PrimitiveType.Cube);
			fragment.transform.parent = exploded.transform;
			fragment.transform.position = transform.position + Vector3.Scale(direction, transform.lossyScale) / 4;
			fragment.transform.localScale = transform.lossyScale / 2;
			fragment.AddComponent<Rigidbody>().velocity = direction * 5;
		}
		Destroy(exploded, 3f);
	}
}
