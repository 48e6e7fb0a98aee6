using UnityEngine;

/// <summary>
/// Sits on the gloves. A scene object tagged "ScoreHandler" with a ScoreHandler must exist, since
/// every hit looks it up.
/// </summary>
public class HitControler : MonoBehaviour {

	
	public GameObject hitParticlePrefab;				//Sterne die am Aufprallpunkt erscheinen
	public ScoreHandler ScoreControl;
	private HitAnimControl HitAnimationSteer;

	public AudioSource GloveAudio;
	public AudioClip[] BoxSounds;
	public int MaximalBoxSound;

	//*********************************************
	//		START LOOP
	//*********************************************

	void Start () {

		// Counts the clips for the random pick; with ints Random.Range excludes its upper bound,
		// so BoxSounds needs at least one clip.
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

		//Score Handler suchen
		ScoreControl = GameObject.FindGameObjectWithTag("ScoreHandler").GetComponent<ScoreHandler>(); 

		//Wenn die Handschuhe ein Zielobjekt treffen
		if(collision.gameObject.tag == "HitZone"){										//Wenn die Handschuhe den Kopf / den Körper treffen...

			// The struck object needs a HitAnimControl component.
			HitAnimationSteer = collision.gameObject.GetComponent<HitAnimControl>();
			HitAnimationSteer.PlayHitAnimation();

			ContactPoint contact = collision.contacts[0];									//Einen Kontaktpunkt erstellen (Punkt an dem der Handschuh das Zielobjekt trifft)
			Quaternion rot = Quaternion.FromToRotation(Vector3.back, contact.normal);		//Einen Quaternion erstellen (für die Rotation der erscheinenden Sterne und Partikel)
			Vector3 pos = contact.point;													//Einen Vector 3 erstellen (für die Position der erscheinenden Sterne und Partikel)
			Instantiate(hitParticlePrefab, pos, rot);										//Prefab (Sterne und Partikel) erscheinen lassen bei der Position und Rotation
			
			// Uses the multiplier from the last ScoreHandler Update, before PlayerHasHit counts
			// this hit: at x2 a hit adds 20.
			ScoreControl.Score += 10 * ScoreControl.Multliplier; 							//Score um 10 hochzählen!

			ScoreControl.PlayerHasHit();													//Score Handler für Punktevergabe und Soundvergabe

			// A new punch sound starts only after the previous one ends, so quick hits don't cut
			// it off.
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
		
		//Score Handler suchen
		ScoreControl = GameObject.FindGameObjectWithTag("ScoreHandler").GetComponent<ScoreHandler>(); 
		
		//Wenn die Handschuhe ein Zielobjekt treffen
		if(other.gameObject.tag == "HitZone"){											//Wenn die Handschuhe einen Trigger treffen

			// Trigger hits carry no contact points, so no particles are spawned here; scoring and
			// sound match OnCollisionEnter.
			HitAnimationSteer = other.gameObject.GetComponent<HitAnimControl>();
			HitAnimationSteer.PlayHitAnimation();

			ScoreControl.Score += 10 * ScoreControl.Multliplier; 						//Score um 10 hochzählen!

			ScoreControl.PlayerHasHit();												//Score Handler für Punktevergabe und Soundvergabe

			if(GloveAudio.audio.isPlaying == false)
			{
				GloveAudio.audio.clip = BoxSounds[Random.Range(0, MaximalBoxSound)];
				GloveAudio.audio.Play();
			}

			
		}
	}
	
}
