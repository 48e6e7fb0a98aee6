using UnityEngine;

public class KnockOutStarsRotate : MonoBehaviour {


	public float SpeedMultiplier;		//Letztendlich die Rotationsgeschwindigkeit


	// Use this for initialization
	void Start () {}

	
	// Update is called once per frame
	void Update () {
	
		// Degrees per second about local z: 90 gives a quarter turn per second.
		transform.Rotate(0f,0f,Time.deltaTime*SpeedMultiplier,Space.Self);		//Rotation des Sterns
		
	}

}
