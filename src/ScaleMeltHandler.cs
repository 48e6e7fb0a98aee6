using UnityEngine;

/// <summary>
/// Sits on the face root with the feature handles (the objects carrying MyChild) below it. While
/// enabled, holding the pointer on a handle shrinks its child (ScaleMinus) or grows it.
/// </summary>
public class ScaleMeltHandler : MonoBehaviour {

	public bool ScaleMinus;
	float speed = 0.5f;

	public void EnableHandlers () {
		ShowHandlers (true);
	}

	public void DisableHandlers () {
		ShowHandlers (false);
	}

	void ShowHandlers (bool show) {
		foreach (MyChild handle in gameObject.GetComponentsInChildren<MyChild> (true)) {
			handle.gameObject.SetActive (show);
		}
	}

	void Update () {
		RaycastHit hit;
		if (Input.GetMouseButton (0) && Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit)) {
			MyChild handle = hit.transform.GetComponent<MyChild> ();
			if (handle != null) {
				handle.Child.transform.localScale *= 1f + (ScaleMinus ? -speed : speed) * Time.deltaTime;
			}
		}
	}
}
