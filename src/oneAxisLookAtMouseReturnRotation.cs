/*
 * While the chosen mouse button is held after a press that landed on this object's collider, the
 * object is turned about one axis to face the cursor on screen. Once the button is released, each
 * frame turns it back toward startingRotation on that axis. Start stores the initial rotation as
 * that target, and setRotation can replace it. The return picks the shorter way round the circle
 * and snaps to the target once within acceptanceAngle.
 */
using UnityEngine;

public class oneAxisLookAtMouseReturnRotation : MonoBehaviour 
{
	public Camera MyCamera;
	public int mouseButtonToUse;
	public float minAngle;

	public int axisToRotate = 3; //denotes axis to rotate: 1 = x, 2 = y, 3 = z
	public float maxAngle = 180;
	public float returnSpeed = 0.05f;
	public float acceptanceAngle = 3;

	private bool selected;
	
	private float angle;
	private Vector3 direction;
	private Vector3 currentMousePosition;
	private Vector3 screenPos;
	
	/// <summary>
	/// Target for the return phase. Start fills it from the transform, and setRotation may
	/// overwrite it at any time.
	/// </summary>
	public Vector3 startingRotation;
	/// <summary>
	/// Degrees to reach baseAngle by turning in the increasing direction (posAngle) or the
	/// decreasing direction (negAngle).
	/// </summary>
	private float posAngle;
	private float negAngle;
	
	private float currentAngle;
	private float baseAngle;

	void Start()
	{
		MyCamera = Camera.main;
		selected = false;
		startingRotation = transform.eulerAngles;
	}
	
	public void setRotation(Vector3 euler)
	{
		startingRotation = euler;
	}

	// A turn about x past 90 reads back as 180 - x with y and z at 180: this gives the turn itself.
	static float xAngle(Vector3 euler)
	{
		// Example: (30, 170, 170) gives 150, but (30, 0, 0) gives 30 because y and z are not both
		// above 90.
		return euler.y > 90 && euler.z > 90 ? Mathf.Repeat(180 - euler.x, 360) : euler.x;
	}

	public bool wasClicked()
	{	
		// Casts from Camera.main through the cursor and returns true only when the first collider
		// hit is this object's own.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		//need a 3D collider on the gameobject
		if( (Physics.Raycast(ray, out hit)) && hit.collider == collider ){
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Selection starts only on a press over this object and ends on release of the same button.
	/// Each frame then either tracks the cursor or returns toward the start.
	/// </summary>
	void Update() 
	{
		//if the user clicks on the object where's there's a mouse button down, set selected = true
		if( Input.GetMouseButtonDown(mouseButtonToUse) ){
			if( wasClicked() ){
				if(!selected){
					selected = true;
				}
			}
		}
		//set selected = false when the mouse button goes up
		else if( selected && Input.GetMouseButtonUp(mouseButtonToUse) ) {
			selected = false;
		}
		
		//update the look at rotation
		if(selected){
			currentMousePosition = Input.mousePosition;
			screenPos = MyCamera.WorldToScreenPoint( transform.position );
			// Dropping depth keeps direction in the screen plane, so camera distance cannot skew
			// the angle.
			screenPos.z = 0;
			
			direction = currentMousePosition - screenPos;
			// Vector3.Angle gives 0 to 180 and cannot tell left from right. A cursor to the right
			// becomes 360 - angle, so up is 0, left is 90 and right is 270.
			angle	= Vector3.Angle(Vector3.up, direction);
			
			if(currentMousePosition.x > screenPos.x){
				angle = 360 - angle;
			}
			
			// Writes all three Euler components, so the other two axes are reset to 0 while
			// dragging.
			if(axisToRotate == 1){
				this.transform.eulerAngles = new Vector3(angle, 0, 0);
			}
			else if (axisToRotate == 2){
				this.transform.eulerAngles = new Vector3(0, angle, 0);
			}
			else if (axisToRotate == 3){
				this.transform.eulerAngles = new Vector3(0, 0, angle);
			}
			else{
				Debug.Log("invalid value for variable: axisToRotate. Please use an int with value: 1, 2, or 3. See code line #26.");
			}
		}
		
		//update rotation back to initial rotation 
		else{
		
			if(axisToRotate == 1){ //x axis
				if(xAngle(transform.eulerAngles) != xAngle(startingRotation)){
			
					currentAngle = xAngle(transform.eulerAngles);
					baseAngle = xAngle(startingRotation); 
				
				
					// Example: current 350 and base 10 give posAngle 20 and negAngle 340, so the
					// object turns the increasing way.
					if(currentAngle < baseAngle){
						posAngle = baseAngle - currentAngle;
						negAngle = 360 - baseAngle + currentAngle;
					}
					else if (currentAngle > baseAngle){
						posAngle = 360 - currentAngle + baseAngle;
						negAngle = currentAngle - baseAngle;
					}
					else{ 
						//currentAngle == baseAngle  (in this case, something went wrong)
					}
				
					if(posAngle < negAngle){
						if(posAngle <= acceptanceAngle){
							transform.eulerAngles = startingRotation;
						}
						else{
							// Turns by returnSpeed degrees per second, which is 0.05 by default,
							// about the object's local x axis.
							transform.Rotate( Vector3.right * returnSpeed * Time.deltaTime );
						}
					}
					else{
						if(negAngle <= acceptanceAngle){
							transform.eulerAngles = startingRotation;
						}
						else{
							transform.Rotate( Vector3.right * returnSpeed * Time.deltaTime * -1);
						}
					}
				}
			}
			
			else if(axisToRotate == 2){ //y axis
				if(transform.eulerAngles.y != startingRotation.y){
			
					currentAngle = transform.eulerAngles.y;
					baseAngle = startingRotation.y;
				
				
					if(currentAngle < baseAngle){
						posAngle = baseAngle - currentAngle;
						negAngle = 360 - baseAngle + currentAngle;
					}
					else if (currentAngle > baseAngle){
						posAngle = 360 - currentAngle + baseAngle;
						negAngle = currentAngle - baseAngle;
					}
					else{ 
						//currentAngle == baseAngle  (in this case, something went wrong)
					}
				
					if(posAngle < negAngle){
						if(posAngle <= acceptanceAngle){
							// Snaps only y to the target and keeps the current x and z.
							transform.eulerAngles = new Vector3(transform.eulerAngles.x, baseAngle, transform.eulerAngles.z);
						}
						else{
							transform.Rotate( Vector3.up * returnSpeed * Time.deltaTime );
						}
					}
					else{
						if(negAngle <= acceptanceAngle){
							transform.eulerAngles = new Vector3(transform.eulerAngles.x, baseAngle, transform.eulerAngles.z);
						}
						else{
							transform.Rotate( Vector3.up * returnSpeed * Time.deltaTime * -1);
						}
					}
				}
			}
			
			else if(axisToRotate == 3){ //z axis
				if(transform.eulerAngles.z != startingRotation.z){
			
					currentAngle = transform.eulerAngles.z;
					baseAngle = startingRotation.z;
				
				
					if(currentAngle < baseAngle){
						posAngle = baseAngle - currentAngle;
						negAngle = 360 - baseAngle + currentAngle;
					}
					else if (currentAngle > baseAngle){
						posAngle = 360 - currentAngle + baseAngle;
						negAngle = currentAngle - baseAngle;
					}
					else{ 
						//currentAngle == baseAngle (in this case, something went wrong)
					}
				
					if(posAngle < negAngle){
						if(posAngle <= acceptanceAngle){
							transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, baseAngle);
						}
						else{
							transform.Rotate( Vector3.forward * returnSpeed * Time.deltaTime );
						}
					}
					else{
						if(negAngle <= acceptanceAngle){
							transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, baseAngle);
						}
						else{
							transform.Rotate( Vector3.forward * returnSpeed * Time.deltaTime * -1);
						}
					}
				}
			}
			else{
				Debug.Log("invalid value for variable: axisToRotate. Please use an int with value: 1, 2, or 3. See code line #26.");
			}
		}
	}
}
