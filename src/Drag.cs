using UnityEngine;

public class Drag : MonoBehaviour {

	public void EnableHandlers () {
		throw new System.NotImplementedException();
	}

	public void DisableHandlers () {
		throw new System.NotImplementedException();
	}
}
