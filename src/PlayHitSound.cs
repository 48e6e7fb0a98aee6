using UnityEngine;

/// <summary>
/// Plays a random punch clip when a "HitZone" is struck; trigger contacts make no sound.
/// </summary>
public class PlayHitSound : MonoBehaviour {

	public AudioSource GloveAudio;
	public AudioClip[] BoxSounds;
	public int MaximalBoxSound;


	//*********************************************
	//		START LOOP
	//*********************************************
	
	void Start () {


			// Counts the clips; the int Random.Range below excludes this upper bound, so BoxSounds
			// must not be empty.
			foreach(AudioClip Clips in BoxSounds)
			{
			MaximalBoxSound++;
			}
	}
	
	
	//*********************************************
	//		UPDATE LOOP
	//*********************************************
	
	void Update () {


	}
	
	
	//*********************************************
	//		COLLISION START LOOP
	//*********************************************
	
	void OnCollisionEnter(Collision collision){ 
		

		//Wenn die Handschuhe ein Zielobjekt treffen
		if(collision.gameObject.tag == "HitZone"){
			
			ContactPoint contact = collision.contacts[0];									//Einen Kontaktpunkt erstellen (Punkt an dem der Handschuh das Zielobjekt trifft)
			Quaternion rot = Quaternion.FromToRotation(Vector3.back, contact.normal);		//Einen Quaternion erstellen (für die Rotation der erscheinenden Sterne und Partikel)
			
			
			// Skips the sound while one is playing so a clip isn't cut off.
			if(GloveAudio.audio.isPlaying == false)
			{
				GloveAudio.audio.clip = BoxSounds[Random.Range(0, MaximalBoxSound)];
				GloveAudio.audio.Play();
			}
			
		}
	}
	
	
	
	//*********************************************
	//		TRIGGER START LOOP
	//*********************************************
	
	void OnTriggerEnter(Collider other){ 



	}
}
