/*
 * Plays a configured list of sounds and animation clips, each after its own delay, once
 * ButtonActionStart runs. Every entry gets its own coroutine, so all delays count from the same
 * moment rather than one after another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationSoundController : MonoBehaviour{
	[System.Serializable]
	public class audioSetting{
		public AudioClip audioClip;
		public float playAfterSeconds;
		
		public audioSetting (){}
	}
	public List<audioSetting> audioController = new List<audioSetting> ();
	
	[System.Serializable]
	public class animationSetting{
		public AnimationClip animation;
		public float playAfterSeconds;
		
		public animationSetting (){}
	}
	public List<animationSetting> animationController = new List<animationSetting> ();
	
	IEnumerator SoundOut(AudioClip myAudio, float playAfterSeconds){
		yield return new WaitForSeconds(playAfterSeconds); 
		audio.PlayOneShot(myAudio);
	}
	
	IEnumerator AnimationOut(AnimationClip myAnimation, float playAfterSeconds){
		yield return new WaitForSeconds(playAfterSeconds); 
		// CrossFade with a fade time of 0 switches at once, and it looks the clip up by name, so
		// the clip must also be registered on the attached Animation component.
		animation.CrossFade(myAnimation.name, 0f);
	}
	
	void ButtonActionStart(){
		// SoundsActive reads as 1 when the preference was never set, so sounds play by default;
		// only the sound list checks it, and animations always start.
		int soundActive = PlayerPrefs.GetInt("SoundsActive", 1);
		foreach(audioSetting entry in audioController){
			if(soundActive == 1){
				StartCoroutine(SoundOut(entry.audioClip, entry.playAfterSeconds));
			}
		}
		foreach(animationSetting entry in animationController){
			StartCoroutine(AnimationOut(entry.animation, entry.playAfterSeconds));
		}
	}
	IEnumerator WaitMe(float waitingSeconds){
		yield return new WaitForSeconds(waitingSeconds); 
	}
}
