/*
 * Sets the stored game type to "Nix" and clears both replay statuses when the scene starts.
 */
using UnityEngine;

public class PrePostSetPlayerPrefs : MonoBehaviour
{
	void Start()
	{
		PlayerPrefs.SetString("GameType", "Nix");
		PlayerPrefs.SetString("WaterReplayStatus", "");
		PlayerPrefs.SetString("DuckReplayStatus", "");
	}

	void Update()
	{

	}
}
