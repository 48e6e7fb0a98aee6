using UnityEngine;

public class SmoothLookAt : MonoBehaviour {
	public Transform target;
	public float damping = 6.0f;
	public bool smooth = true;
	
	void Update(){
		// Make sure to set someTarget to whatever you need
		if (target)
		{
			if (smooth)
			{
				// Look at and dampen the rotation
				Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
				// Slerp's step is clamped to 1. At 60 fps with damping 6, each frame closes about
				// 10% of the remaining angle.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			else
			{
				// Just lookat
				transform.LookAt(target);
			}
		}
		
	}
}
