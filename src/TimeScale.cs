/*
 * Sets Time.timeScale and the character voice pitch every frame from two toggle flags. The three
 * modes are slow, fast and normal. Start resets to normal speed and finds both audio sources by
 * tag, so objects with those tags must exist before the first Update.
 */
using UnityEngine;

public class TimeScale : MonoBehaviour {

	public float TimeScaleSlow;
	public float TimeScaleFast;
	public bool ScaleSlow;
	public bool ScaleFast;
	public float timescalevalue;
	public AudioSource DanceAudio;
	public AudioSource CharacterAudio;


	// Use this for initialization
	void Start () {
		ScaleFast = false;
		ScaleSlow = false;
		timescalevalue = 1.0f;
		Time.timeScale = timescalevalue;
		CharacterAudio = GameObject.FindGameObjectWithTag("MouthTarget").GetComponent<AudioSource>();
		DanceAudio = GameObject.FindGameObjectWithTag("AnimatorControl").GetComponent<AudioSource>();

	}
	
	// Update is called once per frame
	void Update () {
		// When both flags are set, slow wins and clears ScaleFast. For example, ScaleToFast
		// followed by ScaleToSlow ends in slow mode.
		if (ScaleSlow)
		{
			Time.timeScale = TimeScaleSlow;
			ScaleFast = false;
			CharacterAudio.audio.pitch = 0.25f;
		}
		else if (ScaleFast)
		{
			Time.timeScale = TimeScaleFast;
			ScaleSlow = false;
			CharacterAudio.audio.pitch = 3.0f;
		}
		else
		{
			Time.timeScale = 1.0f;
			CharacterAudio.audio.pitch = 1.5f;
		}
	}

	/// <summary>
	/// Each call flips the flag, so two calls return to normal speed on the next frame.
	/// </summary>
	public void ScaleToFast()
	{
		ScaleFast = !ScaleFast;
	}

	public void ScaleToSlow()
	{
		ScaleSlow = !ScaleSlow;
	}
}
