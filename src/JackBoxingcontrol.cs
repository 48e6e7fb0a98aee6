/*
 * Each frame, traces a line from camera to the surface under the mouse.
 */
using UnityEngine;

public class JackBoxingcontrol : MonoBehaviour {

	void Update () {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 100)){
			Debug.DrawLine(ray.origin, hit.point);
		}
	}
}
