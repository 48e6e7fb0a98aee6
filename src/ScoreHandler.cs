using UnityEngine;

/// <summary>
/// Holds score and combo. Each hit restarts a countdown of MultiplierTime seconds; after more than
/// 10 chained hits, points double until a gap outlasts the countdown.
/// </summary>
public class ScoreHandler : MonoBehaviour {

	public UILabel ScoreDisplay;			//Manager zeigt Score an
	public int Score;						//Interner Score
	public float MultiplierTime;			//Variable für die Coundownzeit
	public int Multliplier;					//Variable für den Multiplier (x2)
	public float MultiplierCoolDown;		//Variable für die Countdown für den Multiplier
	public bool PlayerHaveHit;				//Wird nicht gebraucht

	public GameObject KnockOutStars;		//Sterne die für den Multiplier erscheinen

	public int HitAmount;					//Anzahl der Hits die der Spieler hinlegen muss, bevor der Multiplier kommt

	//VOICE & SOUND BEREICH
	public AudioClip[] HitSounds;			//Array der Sounds (GUI_1 - GUI_20)
	public AudioClip [] HitVoiceGerman;		//Array für den Deutschen Sprachpart
	public AudioClip [] HitVoiceEnglish;	//Array für den Englischen Sprachpart
	public int HitSoundsAmount;				//Anzahl der Sounds
	public int HitVoiceAmount;				//Anzahl der Voice Möglichkeiten
	public AudioSource Voice;				//Audio Source der Stimme
	public AudioSource PunchSounds;			//Audio Source die Hitsounds

	public int RandomIDVoice;				//ID für Random Voice
	public int RandomIDSound;				//ID für Random Hitsounds

	public bool GermanLanguage;				//True wenn Deutsches Voice Over, andernfalls false
	//############################

	//*********************************************
	//		START LOOP
	//*********************************************

	void Start () {
	
		// Update sets the stars every frame anyway; this hides them before the first frame.
		KnockOutStars.SetActive(false);				//KnockOutStars deaktivieren

		//Ermitteln wie viele Audio Datein es pro Sprache + Sound Punch gibt.
		foreach(AudioClip Clips in HitSounds)
		{
			HitSoundsAmount++;
		}
		if(GermanLanguage){
			foreach(AudioClip Clip in HitVoiceGerman)
			{
				HitVoiceAmount++;
			}
		}else{
			foreach(AudioClip Clip in HitVoiceEnglish)
			{
				HitVoiceAmount++;
			}
		}

	}


	//*********************************************
	//		UPDATE LOOP
	//*********************************************

	void Update () {

		//Wenn der Spieler bestimmt viele Treffer gelandet hat, wird der Multiplier aktiviert (HitAmount, Multiplier, KnockOutStars)
		if(HitAmount > 10){
			// From the 11th chained hit on. With Multliplier 2 a hit is worth 20.
			KnockOutStars.SetActive(true);			//KnockOutStars bei bestimmten Treffern anzeigen
			Multliplier = 2;						//Der Multiplier verdoppelt die Punktevergabe beim Schlagen
		}else{
			KnockOutStars.SetActive(false);			//KnockOutStars verstecken
			Multliplier = 1;						//Der Multiplier wird auf 1 gestellt (Standart)
		}


		// Keeps falling below zero while idle; only the reset below reads it.
		MultiplierCoolDown = MultiplierCoolDown - Time.deltaTime;			//Multiplierabklingzeit CountDown (Cool Down)

		if(MultiplierCoolDown <= 0)						//Wenn die Cool Down Einwirkungszeit des Multipliers aufgebraucht ist...
		{
			// With MultiplierTime 2, a hit must land less than two seconds after the last one or
			// the chain restarts at 0.
			HitAmount = 0;								//dann wird der HitAmount wieder auf 0 gestellt - Multiplier wird deaktiviert.
		}

		// Refreshed every frame, shown as e.g. "120 PTS.".
		ScoreDisplay.text = Score.ToString() + " " + "PTS.";	//Score aktualisieren und am GUI anzeigen lassen
	}


	//Sobald der Spieler trifft, wird diese Methode aufgerufen um die Wiedergabe der Punkte-Voices zu steuern.
	public void PlayerHasHit()
	{

		RandomIDSound = Random.Range(0, HitSoundsAmount); 									//Wählt eine Random Zahl(Interval vom Minimum bis zur Maximum Anzahl - 1)
		// Index range is 0 to HitVoiceAmount - 1; that count was taken at Start for the language
		// chosen then.
		RandomIDVoice = Random.Range(0,HitVoiceAmount);										//Wählt eine Random Zahl(Interval vom Minimum bis zur Maximum Anzahl - 1)
		MultiplierCoolDown = MultiplierTime; 												//Multiplier ist aktiviert
		// Since the countdown was just reset, this depends only on MultiplierTime: at zero or
		// below the chain never grows.
		if(MultiplierCoolDown > 0){															//Wenn die Cool Down Einwirkungszeit des Multipliers noch nicht aufgebraucht ist...
			HitAmount++;																	//Trefferanzahl, damit der Multiplikator kommt
		}
		else
		{
			HitAmount = 0; 																	//Ansonsten bleibt sie bei 0!
		}

		//Mit PlayOneShot() wird die zufällig gewählte Voice wiedergegeben.
		if(GermanLanguage){		//Wenn Deutsche Sprache gewählt wurde
			// PlayOneShot leaves clip unset, so this plays only if Voice has no clip assigned, and
			// a voice line never overlaps another.
			if(Voice.audio.isPlaying == false && Voice.audio.clip == null)	//und wenn keine andere Stimme aktiviert ist
			{
				Voice.audio.PlayOneShot(HitVoiceGerman[RandomIDVoice]);		//dann spiele zufällig einen Deutschen Voice Over ab
			}
		}else{
			if(Voice.audio.isPlaying == false && Voice.audio.clip == null)	//und wenn keine andere Stimme aktiviert ist
			{
				Voice.audio.PlayOneShot(HitVoiceEnglish[RandomIDVoice]);	//dann spiele zufällig einen Englisches Voice Over ab
			}
		}
	}
}
