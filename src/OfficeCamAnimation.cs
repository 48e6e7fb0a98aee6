using UnityEngine;

public class OfficeCamAnimation : MonoBehaviour {
	
	
	public Transform startMarker;
	public Transform endMarker;
	public float speed = 1.0f; //this value determins how fast your object will be moved
	public float smooth = 5.0f;
	
	private float startTime;
	private float journeyLength; //the distance between point A and B
	public Transform target; 
	
	public GameObject ObjectToMove;
	public BoxingRoundControl BoxingControl;
	
	public bool DoMovment;
	
	public Transform MoleCamendMarker;
	
	public bool ResetPosition;
	
	//the lerp needs a start and end position and a magnitude thats between 0...1 which is basicly a percent value (0%, 100%)
	
	
	void Start()
	{
		// At Start the elapsed time is 0, so the lerp below leaves the position unchanged.
		startTime = Time.time;

		//Calculate the Distance between the two points of A to B
		journeyLength = Vector3.Distance(startMarker.position, endMarker.position);
		
		//Calculate the FracJourney -> Which in Current Posisiton, like say 500 units out of 1000 units travelled is 50%, or Scalar 0 : 1
		float distCovered = (Time.time - startTime) * speed;
		float fracJourney = distCovered / journeyLength;		
		ObjectToMove.transform.position = Vector3.Lerp(ObjectToMove.transform.position, startMarker.position, fracJourney);
		ResetPosition = true;
		DoMovment = false;

	}

	/// <summary>
	/// Call when movement begins so the journey fraction starts from 0.
	/// </summary>
	public void SetTime(){

		startTime = Time.time;
		
	}


	void Update () 
	{
	
		
		// Start sets ResetPosition to true. Until it is cleared, the camera is held at startMarker
		// and the round is deactivated each frame.
		if (DoMovment && !ResetPosition) 
		{
			ResetPosition =false;

			if (PlayerPrefs.GetString("GameType") == "Mole"){
				
				
				
				//Calculate the Distance between the two points of A to B
				journeyLength = Vector3.Distance(startMarker.position, MoleCamendMarker.position);
				
				//Calculate the FracJourney -> Which in Current Posisiton, like say 500 units out of 1000 units travelled is 50%, or Scalar 0 : 1
				float distCovered = (Time.time - startTime) * speed;
				// The fraction is elapsed * speed / length; a length of 10 at speed 1 takes 10 s.
				// Lerp clamps past 1, landing exactly on the marker, which the equality check
				// below needs.
				float fracJourney = distCovered / journeyLength;		
				ObjectToMove.transform.position = Vector3.Lerp(startMarker.position, MoleCamendMarker.position, fracJourney);
				
				ObjectToMove.transform.rotation = Quaternion.Lerp(startMarker.rotation, MoleCamendMarker.rotation, fracJourney);
				
				
				
			}
			else
			{
				
				//Calculate the Distance between the two points of A to B
				journeyLength = Vector3.Distance(startMarker.position, endMarker.position);
				
				//Calculate the FracJourney -> Which in Current Posisiton, like say 500 units out of 1000 units travelled is 50%, or Scalar 0 : 1
				float distCovered = (Time.time - startTime) * speed;
				float fracJourney = distCovered / journeyLength;		
				ObjectToMove.transform.position = Vector3.Lerp(startMarker.position, endMarker.position, fracJourney);
				
				

			}
		}

		if (ResetPosition) 
		{
			this.BoxingControl.Deactivate ();

			DoMovment = false;

			ObjectToMove.transform.position = startMarker.position;
		}

		if (PlayerPrefs.GetString("GameType") == "Mole")
		{
			if (ObjectToMove.transform.position == MoleCamendMarker.position)
			{
				// Both flags must be false, so a round is activated only once.
				if (this.BoxingControl.RoundIsRunning == false && this.BoxingControl.RoundHasStarted == false)
				{
					this.BoxingControl.ActivateRound ();
				}
				DoMovment = false;
			}
		}
		else if (ObjectToMove.transform.position == endMarker.position)
		{			
			if (this.BoxingControl.RoundIsRunning == false && this.BoxingControl.RoundHasStarted == false)
			{
				this.BoxingControl.ActivateRound ();
			}
			DoMovment = false;
		}
	}

}
