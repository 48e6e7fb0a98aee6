using UnityEngine;

public class Rotator : MonoBehaviour
{
	// attributes
	public float rotationSpeed = 55.0f;
	public Vector3 upVec = Vector3.up;
	
	// Update is called once per frame
	void Update()
	{
		// Turns rotationSpeed degrees per second about upVec, whatever the frame rate.
		transform.Rotate( upVec * Time.deltaTime * rotationSpeed );
	}
}
