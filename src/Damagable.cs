using UnityEngine;

public class Damagable : MonoBehaviour {

	public void killSelf(){
		throw new System.NotImplementedException();
	}
}
