// Stand-in for the Mesh Explosion plug-in's MeshExploder: breaks its object's mesh apart.
using UnityEngine;

public class MeshExploder : MonoBehaviour
{
	public void Explode()
	{
		throw new System.NotImplementedException();
	}
}
