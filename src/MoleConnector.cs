using UnityEngine;

/// <summary>
/// Holds a Mole reference set in the Inspector; otherwise empty.
/// </summary>
public class MoleConnector : MonoBehaviour {

	public Mole MoleScript;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
