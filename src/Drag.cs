using UnityEngine;

/// <summary>
/// Shows the feature handles (the objects carrying MyChild) below this object; while enabled, a
/// handle pressed with the pointer follows it at its own depth until the pointer is let go.
/// </summary>
public class Drag : MonoBehaviour {

	Transform dragged;
	float depth;

	public void EnableHandlers () {
		ShowHandlers (true);
	}

	public void DisableHandlers () {
		dragged = null;
		ShowHandlers (false);
	}

	void ShowHandlers (bool show) {
		foreach (MyChild handle in gameObject.GetComponentsInChildren<MyChild> (true)) {
			handle.gameObject.SetActive (show);
		}
	}

	void Update () {
		if (!Input.GetMouseButton (0)) {
			dragged = null;
			return;
		}
		RaycastHit hit;
		if (Input.GetMouseButtonDown (0) && Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit) && hit.transform.GetComponent<MyChild> () != null) {
			dragged = hit.transform;
			depth = Camera.main.WorldToScreenPoint (dragged.position).z;
		}
		if (dragged != null) {
			Vector3 pointer = Input.mousePosition;
			pointer.z = depth;
			dragged.position = Camera.main.ScreenToWorldPoint (pointer);
		}
	}
}
