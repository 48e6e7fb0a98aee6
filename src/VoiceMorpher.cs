/*
 * Applies one of five voice effects to the audio on the object tagged PlayerMorph by setting its
 * pitch and its distortion, echo, chorus and reverb components. Start looks up those components
 * and resets them to neutral. Update then writes the full set of values for the current effect
 * every frame, so a flag change is heard from the next frame. The toggle methods switch one effect
 * and clear the other four, keeping at most one of the five set. When several are set through the
 * Inspector, Update uses the first in the order Robot, Gangster, Mickey, Devil, Crazy.
 */
using UnityEngine;

public class VoiceMorpher : MonoBehaviour {

	public bool Robot = false;
	public bool Gangster = false;
	public bool Mickey = false;
	public bool Alien = false;
	public bool Crazy = false;
	public bool Drunken = false;
	public bool Sweet = false;
	public bool Devil = false;


	public AudioSource Voice;
	public AudioReverbZone VoiceReverb;
	public AudioDistortionFilter VoiceDisorton;
	public AudioEchoFilter VoiceEcho;
	public AudioChorusFilter VoiceChorus;
	public AudioHighPassFilter VoiceHighPass;
	public AudioLowPassFilter VoiceLowPass;
	public AudioReverbPreset CustromPreset;
	// Use this for initialization
	void Start () {
		// Every component fetched here is used directly below and in Update, so the tagged object
		// must carry an AudioSource, a reverb zone and the distortion, echo and chorus filters.
		Voice = GameObject.FindGameObjectWithTag("PlayerMorph").GetComponent<AudioSource>();
		// The reverb zone is fetched here; Update switches its preset off when no effect is active.
		VoiceReverb = GameObject.FindGameObjectWithTag("PlayerMorph").GetComponent<AudioReverbZone>();
		VoiceDisorton = GameObject.FindGameObjectWithTag("PlayerMorph").GetComponent<AudioDistortionFilter>();
		VoiceEcho = GameObject.FindGameObjectWithTag("PlayerMorph").GetComponent<AudioEchoFilter>();
		VoiceChorus = GameObject.FindGameObjectWithTag("PlayerMorph").GetComponent<AudioChorusFilter>();
		// These neutral values match the fallback branch in Update.
		Voice.pitch=1f;
		VoiceDisorton.enabled =false;
		VoiceEcho.enabled = false;
		VoiceChorus.enabled = false;
		VoiceDisorton.distortionLevel = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Robot)
		{
			// Pitch 0.7 plays the source slower and lower; all three filters are on, with a 17 ms
			// echo at full dry and wet mix.
			Voice.pitch=0.7f;
			VoiceDisorton.enabled =true;
			VoiceEcho.enabled = true;
			VoiceChorus.enabled = true;
			VoiceDisorton.distortionLevel = 0.97f;
			VoiceEcho.delay=17f;
			VoiceEcho.decayRatio =0.57f;
			VoiceEcho.dryMix =1f;
			VoiceEcho.wetMix =1f;
			VoiceChorus.dryMix =1f;
			VoiceChorus.wetMix1 =1f;
			VoiceChorus.wetMix2 =.5f;
			VoiceChorus.wetMix3 =.5f;
			VoiceChorus.delay = 10f;
			VoiceChorus.rate = .8f;
			VoiceChorus.depth = .03f;
			VoiceChorus.feedback=.4f;
			// Each branch sets its own reverb preset; the plain branch switches it off.
			VoiceReverb.reverbPreset = AudioReverbPreset.Plain;
		}
		else if (Gangster)
		{
			// Echo and chorus are disabled here, so the values still written to them do not affect
			// the sound; only pitch 0.4, distortion 0.5 and the reverb preset shape this voice.
			Voice.pitch=0.4f;
			VoiceDisorton.enabled =true;
			VoiceEcho.enabled = false;
			VoiceChorus.enabled = false;
			VoiceDisorton.distortionLevel = 0.5f;
			VoiceEcho.delay=10f;
			VoiceEcho.decayRatio =0.57f;
			VoiceEcho.dryMix =1f;
			VoiceEcho.wetMix =1f;
			VoiceChorus.dryMix =1f;
			VoiceChorus.wetMix1 =1f;
			VoiceChorus.wetMix2 =.5f;
			VoiceChorus.wetMix3 =.5f;
			VoiceChorus.delay = 10f;
			VoiceChorus.rate = .8f;
			VoiceChorus.depth = .03f;
			VoiceChorus.feedback=.4f;
			VoiceReverb.reverbPreset = AudioReverbPreset.Drugged;
		}
		else if (Mickey)
		{
			// Pitch 2 doubles playback speed, raising the voice one octave.
			Voice.pitch=2f;
			VoiceDisorton.enabled =true;
			VoiceEcho.enabled = false;
			VoiceChorus.enabled = true;
			VoiceDisorton.distortionLevel = 0.5f;
			VoiceEcho.delay=10f;
			VoiceEcho.decayRatio =0.57f;
			VoiceEcho.dryMix =1f;
			VoiceEcho.wetMix =1f;
			VoiceChorus.dryMix =.3f;
			VoiceChorus.wetMix1 =.01f;
			VoiceChorus.wetMix2 =.03f;
			VoiceChorus.wetMix3 =.03f;
			VoiceChorus.delay = .4f;
			VoiceChorus.rate = .1f;
			VoiceChorus.depth = .03f;
			VoiceChorus.feedback=.1f;
			VoiceReverb.reverbPreset = AudioReverbPreset.Psychotic;
		}
		else if (Devil)
		{
			// Pitch 0.16 is the lowest of the effects, about 2.6 octaves down, since log2(1 /
			// 0.16) is about 2.64.
			Voice.pitch=0.16f;
			VoiceDisorton.enabled =true;
			VoiceEcho.enabled = true;
			VoiceChorus.enabled = true;
			VoiceDisorton.distortionLevel = 0.6f;
			VoiceEcho.delay=10f;
			VoiceEcho.decayRatio =0.6f;
			VoiceEcho.dryMix =6f;
			VoiceEcho.wetMix =0.6f;
			VoiceChorus.dryMix =6f;
			VoiceChorus.wetMix1 =6f;
			VoiceChorus.wetMix2 =0.6f;
			VoiceChorus.wetMix3 =0.6f;
			VoiceChorus.delay = 16f;
			VoiceChorus.rate = .6f;
			VoiceChorus.depth = .06f;
			VoiceChorus.feedback=.6f;
			VoiceReverb.reverbPreset = AudioReverbPreset.Dizzy;
		}
		else if (Crazy)
		{
			// Crazy is the only effect whose chorus wet mixes rise across the three taps (4, 5.6,
			// 6.6) and has the widest chorus depth, 0.7.
			Voice.pitch=1.2f;
			VoiceDisorton.enabled =true;
			VoiceEcho.enabled = false;
			VoiceChorus.enabled = true;
			VoiceDisorton.distortionLevel = 0.4f;
			VoiceEcho.delay=10f;
			VoiceEcho.decayRatio =0.27f;
			VoiceEcho.dryMix =1f;
			VoiceEcho.wetMix =2f;
			VoiceChorus.dryMix =3f;
			VoiceChorus.wetMix1 =4f;
			VoiceChorus.wetMix2 =5.6f;
			VoiceChorus.wetMix3 =6.6f;
			VoiceChorus.delay = 3f;
			VoiceChorus.rate = .5f;
			VoiceChorus.depth = .7f;
			VoiceChorus.feedback=.2f;
			VoiceReverb.reverbPreset = AudioReverbPreset.Psychotic;
		}
		else
		{
			// With no flag set, pitch, distortion, echo and chorus go back to the values used in
			// Start, and the reverb goes off.
			Voice.pitch=1f;
			// Echo and chorus parameters keep whatever the last effect wrote, but the filters are
			// off, and every effect branch rewrites all of them anyway.
			VoiceDisorton.enabled =false;
			VoiceEcho.enabled = false;
			VoiceChorus.enabled = false;
			VoiceDisorton.distortionLevel = 0;
			VoiceReverb.reverbPreset = AudioReverbPreset.Off;
		}
		
		
		
	}
	/// <summary>
	/// Calling this twice returns to the neutral voice, and calling it while Gangster is on
	/// switches straight to Robot; the other four toggle methods work the same way for their own
	/// flag.
	/// </summary>
	public void RobotOn()
	{
		Robot =!Robot;
		 Gangster = false;
		 Mickey = false;
		 Devil = false;
		 Crazy = false;

	}
	public void GangsterOn()
	{
		Gangster =!Gangster;
		Robot = false;
		Mickey = false;
		Devil = false;
		Crazy = false;
	}
	public void MickeyOn()
	{
		Mickey =!Mickey;
		Robot = false;
		Gangster = false;
		Devil = false;
		Crazy = false;
	}
	public void DevilOn()
	{
		Devil =!Devil;
		Robot = false;
		Gangster = false;
		Mickey = false;
		Crazy = false;
	}
	public void CrazyOn()
	{
		Crazy =!Crazy;
		Robot = false;
		Gangster = false;
		Mickey = false;
		Devil = false;
	}
}
