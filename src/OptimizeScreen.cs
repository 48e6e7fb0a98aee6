using UnityEngine;

public class OptimizeScreen : MonoBehaviour {

	public void calculateOptimization () {
		throw new System.NotImplementedException();
	}

	public void optimizeScreenResolutionNow () {
		throw new System.NotImplementedException();
	}
}
