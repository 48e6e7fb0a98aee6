using UnityEngine;

public class ScaleMeltHandler : MonoBehaviour {

	public bool ScaleMinus;

	public void EnableHandlers () {
		throw new System.NotImplementedException();
	}

	public void DisableHandlers () {
		throw new System.NotImplementedException();
	}
}
