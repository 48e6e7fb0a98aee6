/*
 * Plays a hit reaction: a spawned effect, a cross-faded clip and a sound. A hit is ignored while
 * the controlled animation is still playing, so hits cannot restart it mid-motion.
 */
using UnityEngine;

public class HitAnimControl : MonoBehaviour {
	public Animation AnimationToControl;
	public AnimationClip AnimationClipToPlay;
	public AudioClip HitClipToPlay;
	public AudioSource HitPlayer;
	
	public GameObject HitPoof;
	public GameObject HitPoofSpawnPosition;
	
	// Use this for initialization
	void Start () {
		// Any AudioSource assigned in the inspector is replaced by the one on this object.
		HitPlayer = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PlayHitAnimation()
	{
		
		if(!AnimationToControl.isPlaying)
		{	
			GameObject HitPoofspawned = Instantiate(HitPoof,HitPoofSpawnPosition.transform.position , HitPoofSpawnPosition.transform.rotation) as GameObject;
			AnimationToControl.CrossFade(AnimationClipToPlay.name);
			// The hit sound is started only when nothing is playing on the source, so overlapping
			// hits do not cut it off.
			if(!HitPlayer.audio.isPlaying)	
			{
				HitPlayer.audio.clip = HitClipToPlay;
				HitPlayer.audio.Play();
			}
		}
		
	}
}
