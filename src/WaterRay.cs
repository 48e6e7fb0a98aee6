/*
 * Drives a water stream. Each frame it sets the particle emitter's upward velocity from
 * WaterStrength, derives the ray length, force and emission from it, and raycasts along the
 * object's backward axis against one layer. A hit pushes the rigidbody, spawns a splash, plays the
 * voice clip if it is idle, adds score and starts a timed bubble effect. PlusWaterStream and
 * MinusWaterStream change the strength and the tap angle together.
 */
using UnityEngine;

public class WaterRay : MonoBehaviour {
	RaycastHit hit;
	public float RayLength;
	public float WaterForce;
	public ParticleEmitter WaterRayEmitter;
	public float WaterStrength;
	public UISlider WaterAmountSlider;
	public bool SliderControl;
	
	public GameObject WaterSlider;
	
	public float BubbleActiveTime;
	float BubbleTimeLeft;
	public GameObject[] BubbleParticles;
	public bool BubblesActive = false;
	
	public GameObject SplashParticle;
	public GameObject SplashSpawnPosition;
	public AudioSource SplashVoice;
	public AudioClip SplashVocal;
	
	public ScoreHandler ScoreControl;
	
	public GameObject Tap;
	public float TapRotation;
	
	void Start(){
		BubbleTimeLeft = BubbleActiveTime;
		
		foreach (GameObject BubbleParticle in BubbleParticles) {
			BubbleParticle.SetActive(false);	
		}
		ScoreControl = GameObject.FindGameObjectWithTag("ScoreHandler").GetComponent<ScoreHandler>();
	}
	
	void Update () {
		
		// The tap is only rewritten while its local y angle is under 270.
		if(Tap.transform.localEulerAngles.y < 270){
		Tap.transform.localRotation = Quaternion.Euler(0, 180 + TapRotation, 0);
	
	}
		
		if(BubblesActive == true){
			foreach (GameObject BubbleParticle in BubbleParticles) {
				BubbleParticle.SetActive(true);	
			}
			BubbleTimeLeft -= Time.deltaTime;
		}
		else{
			foreach (GameObject BubbleParticle in BubbleParticles) {
				BubbleParticle.SetActive(false);	
			}
			BubbleTimeLeft = BubbleActiveTime;
		}
		
		// The timer only counts down while bubbles are active, so they switch off BubbleActiveTime
		// seconds after first turning on. The next frame hides them and refills the timer.
		if(BubbleTimeLeft <= 0.0f)
		BubblesActive = false;
		
		
		if(WaterStrength <= 0f){
			WaterStrength = 0.1f;	
			}
		WaterRayEmitter.localVelocity  = new Vector3(0f, WaterStrength,0f);
		
		
		// With WaterStrength 2, RayLength is 0.8, WaterForce is 10 and emission is 30.
		RayLength = WaterRayEmitter.localVelocity.y/2.5f;
		WaterForce = WaterRayEmitter.localVelocity.y * 5f;
		WaterRayEmitter.minEmission = WaterRayEmitter.localVelocity.y * 15f;
		WaterRayEmitter.maxEmission = WaterRayEmitter.localVelocity.y * 15f;
		
		int ignoreWater = 1 << 8;
		// Only the layer 11 mask goes to the raycast.
		int DuckLayerMask = 1 << 11;
		int BoatLayerMask = 1 << 13;
		
		Vector3 WaterSourceDirection = transform.TransformDirection(-Vector3.forward);
		if (Physics.Raycast(transform.position, WaterSourceDirection, out hit, RayLength, DuckLayerMask)){
			
			Vector3 force = transform.TransformDirection(-Vector3.forward) * WaterForce*2;
		    Rigidbody  body = hit.collider.GetComponent<Rigidbody>();
			body.AddForce(force);
			
			Debug.DrawRay(transform.position, transform.TransformDirection(-Vector3.forward) * hit.distance, Color.red);
			
			BubblesActive = true;
			
			// A new splash is spawned, and score is added, on every frame the ray keeps hitting.
			GameObject newSplashPlayer = (GameObject)Instantiate(SplashParticle, SplashSpawnPosition.transform.position,hit.collider.transform.rotation);

			if(SplashVoice.audio.isPlaying == false){
				SplashVoice.audio.clip = SplashVocal;
				SplashVoice.audio.Play();
			}
			
			ScoreControl.Score += 10 * ScoreControl.Multliplier;
			ScoreControl.PlayerHasHit();
			
		}
		
	}
	public void PlusWaterStream(){
			// WaterForce is 5 times the strength from the last Update, so this cap stops raising
			// once strength reaches 30.
			if(WaterForce < 150){
				WaterStrength+=0.5f;
				TapRotation+=1.5f;
				}
		}
	public void MinusWaterStream(){
			// The strength floor of 0.1 gives a WaterForce of 0.5, so no press goes below it.
			if(WaterForce > 0.5f){
				WaterStrength-=0.5f;
				TapRotation-=1.5f;
				}
		}
}
