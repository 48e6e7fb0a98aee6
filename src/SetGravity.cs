using UnityEngine;

public class SetGravity : MonoBehaviour
{
	// attributes
	public Vector3 gravity = new Vector3( 0, -79.0f, 0 );
	
	// Use this for initialization
	void Start()
	{
		// Physics.gravity is global, so this affects every rigidbody, not just this object.
		Physics.gravity = gravity;
	}
}
