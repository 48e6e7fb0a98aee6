/*
 * While a round runs, each frame turns one new touch (on Android or iOS) or left click (in the
 * Windows or macOS editor) into a ray or sphere cast from the main camera. A hit on layer 11
 * pushes that body forward, plays the bounce sound and adds score. A second cast against layer 13
 * clears JIBControl.ScaleSmall. Other platforms get no input here.
 */
using UnityEngine;

public class TapManager : MonoBehaviour
{
	public GameObject Tapeffect;
	public GameObject sucessTap;
	public AudioSource SFXAudioHolder;
	public AudioClip BounceSound;

	RaycastHit hit;
	GameObject ManagerFeedBack;

	public float movetime;
	public Jack_Box_Control JIBControl;
	public bool UseSpherecast = false;
	public float RayDistance;
	public GameObject HitParticleEffect;

	public ScoreHandler ScoreControl;
	public BoxingRoundControl RoundControl;

	void Start ()
	{
		// Both references are found by tag, replacing any Inspector value, so objects tagged
		// "ScoreHandler" and "RoundControl" must exist when the scene starts.
		ScoreControl = GameObject.FindGameObjectWithTag ("ScoreHandler").GetComponent<ScoreHandler> ();
		RoundControl = GameObject.FindGameObjectWithTag ("RoundControl").GetComponent<BoxingRoundControl> ();
	}

	void Update ()
	{

		int RayCastMask = (1 << 8);

		// Only colliders on layer 11 score. Layer 13 is tested on its own further down.
		int JIBToucher = (1 << 11);

		int BoundingBoxMask = (1 << 13);


		// All input is skipped unless the round is running, so taps between rounds score nothing.
		if (RoundControl.RoundIsRunning == true) {
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				if (UseSpherecast) {
					// Only a touch that has just begun passes, so a finger held still on a target
					// scores once, as a click does.
					if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
					
					
					
						Ray ray = Camera.mainCamera.ScreenPointToRay (Input.GetTouch (0).position);

						// Sphere radius 1 and range 300 are fixed here, so RayDistance does not
						// apply on this path.
						if (Physics.SphereCast (ray, 1, out hit, 300, JIBToucher)) {
						
							Vector3 force = new Vector3 (0, 0, 1700);

							// The hit collider's own GameObject needs a Rigidbody for this push.
							Rigidbody newRigidBody = hit.collider.GetComponent<Rigidbody> ();
							newRigidBody.AddForce (force);
							Instantiate (Tapeffect, hit.transform.position, Camera.mainCamera.transform.rotation);
						
							SFXAudioHolder.PlayOneShot (BounceSound);

							// Each hit adds 5 times the multiplier, so a multiplier of 3 adds 15.
							ScoreControl.Score += 5 * ScoreControl.Multliplier;
							ScoreControl.PlayerHasHit ();
						
						}

						// The same ray is cast again and overwrites hit, so one tap can both score
						// and clear ScaleSmall.
						if (Physics.SphereCast (ray, 1, out hit, 300, BoundingBoxMask)) {
							JIBControl.ScaleSmall = false;
						}


					}

				} else {
					if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
					
					
					
						Ray ray = Camera.mainCamera.ScreenPointToRay (Input.GetTouch (0).position);
					
						// The plain raycast uses the Inspector's RayDistance as its range.
						if (Physics.Raycast (ray, out hit, RayDistance, JIBToucher)) {
						
							Vector3 force = new Vector3 (0, 0, 1700);

							Rigidbody newRigidBody = hit.collider.GetComponent<Rigidbody> ();
							newRigidBody.AddForce (force);
							Instantiate (Tapeffect, hit.transform.position, Camera.mainCamera.transform.rotation);
						
							SFXAudioHolder.PlayOneShot (BounceSound);
						
							ScoreControl.Score += 5 * ScoreControl.Multliplier;
							ScoreControl.PlayerHasHit ();
						
						}

						if (Physics.Raycast (ray, out hit, RayDistance, BoundingBoxMask)) {
							JIBControl.ScaleSmall = false;
						}

					} 
				}
			}

			// In the editor, input comes from the mouse alone.
			if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
				if (UseSpherecast) {
					if (Input.GetMouseButtonDown (0)) {
					
					
						Ray Raay = Camera.mainCamera.ScreenPointToRay (Input.mousePosition);
					
					
					
						if (Physics.SphereCast (Raay, 1, out hit, 300, JIBToucher)) {
							Vector3 force = new Vector3 (0, 0, 1700);

							Rigidbody newRigidBody = hit.collider.GetComponent<Rigidbody> ();
							newRigidBody.AddForce (force);
							// Unlike the touch paths, editor hits spawn no Tapeffect.
							SFXAudioHolder.PlayOneShot (BounceSound);

							ScoreControl.Score += 5 * ScoreControl.Multliplier;
							ScoreControl.PlayerHasHit ();
						
						}

						if (Physics.SphereCast (Raay, 1, out hit, 300, BoundingBoxMask)) {
							JIBControl.ScaleSmall = false;
						}

					} 
				} else {
					if (Input.GetMouseButtonDown (0)) {
					
					
						Ray Raay = Camera.mainCamera.ScreenPointToRay (Input.mousePosition);
					
					
					
						if (Physics.Raycast (Raay, out hit, RayDistance, JIBToucher)) {
							Vector3 force = new Vector3 (0, 0, 1700);

							Rigidbody newRigidBody = hit.collider.GetComponent<Rigidbody> ();
							newRigidBody.AddForce (force);
							SFXAudioHolder.PlayOneShot (BounceSound);

							ScoreControl.Score += 5 * ScoreControl.Multliplier;
							ScoreControl.PlayerHasHit ();
						
						}

						if (Physics.Raycast (Raay, out hit, RayDistance, BoundingBoxMask)) {
							JIBControl.ScaleSmall = false;
						}

					} 
				}
			}
		}
	}
}
