using UnityEngine;

public class Frustum : MonoBehaviour {
	// Define local variables.
	private Camera cam;
	private Plane[] planes;
	
	/// <summary>
	/// CalculateFrustumPlanes returns left, right, bottom, top, near, far, so planes 0 and 1 are
	/// the side planes.
	/// </summary>
	void Start () {
		// Get a reference to the main camera and save it for later use.
		cam = Camera.main;
		
		// Get all frustum planes.
		planes = GeometryUtility.CalculateFrustumPlanes(cam);
		
		// Now place walls on the left and right frustum planes.
		GameObject wall = GameObject.Find("Left wall");
		// -normal*distance is the plane point nearest the origin. Walls named "Left wall" and
		// "Right wall" must exist. Set only once, so later camera changes do not move them.
		wall.transform.position = -planes[0].normal * planes[0].distance;
		wall.transform.rotation = Quaternion.FromToRotation(Vector3.up, planes[0].normal); 
		
		wall = GameObject.Find("Right wall");
		wall.transform.position = -planes[1].normal * planes[1].distance;
		wall.transform.rotation = Quaternion.FromToRotation(Vector3.up, planes[1].normal); 		
	}
}
