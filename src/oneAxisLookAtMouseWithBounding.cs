using UnityEngine;

/// <summary>
/// Follows the pointer while held, clamping the angle to minAngle to maxAngle; the default of 0 to
/// 360 allows every angle.
/// </summary>
public class oneAxisLookAtMouseWithBounding : MonoBehaviour 
{
	public Camera MyCamera;
	public int mouseButtonToUse;
	public float minAngle;

	public int axisToRotate = 3; //denotes axis to rotate: 1 = x, 2 = y, 3 = z
	public float maxAngle = 360;

	private bool selected;
	
	private float angle;
	private Vector3 direction;
	private Vector3 currentMousePosition;
	private Vector3 screenPos;

	void Start()
	{
		MyCamera = Camera.main;
		selected = false;
	}
	
	public bool wasClicked()
	{	
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		//need a 3D collider on the gameobject
		if( (Physics.Raycast(ray, out hit)) && hit.collider == collider ){
			return true;
		}
		
		return false;
	}
	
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
			screenPos.z = 0;
			
			direction = currentMousePosition - screenPos;
			angle	= Vector3.Angle(Vector3.up, direction);
			
			if(currentMousePosition.x > screenPos.x){
				angle = 360 - angle;
			}
			
			//put constraint on rotation
			float posAngle = 0;
			float negAngle = 0;
			
			// An inverted pair, maxAngle below minAngle, describes a range that wraps through 0.
			if(maxAngle > minAngle){
				if( (angle <= maxAngle) && (angle >= minAngle)){
					//do nothing, in the acceptable range
				}
				else{
					//calculate the min and max angle
					if(angle < minAngle){
						// Picks the limit nearer around the circle. Example: min 90, max 270,
						// angle 300 gives posAngle 150 and negAngle 30, so it becomes 270.
						posAngle = minAngle - angle;
						negAngle = 360-maxAngle + angle;
					}
					else{
						posAngle = 360- angle + minAngle;
						negAngle = (angle - maxAngle);
					}
					
					if(posAngle < negAngle){
						angle = minAngle;
					}
					else{
						angle = maxAngle;
					}
				}
			}
			else{
				// Forbidden band is maxAngle to minAngle; the angle goes to whichever end is
				// closer.
				if( (angle >= maxAngle) && (angle <= minAngle)){ //reverse values, because the 
					//calculate the min and max angle
					posAngle = minAngle - angle;
					negAngle = angle - maxAngle;
					
					if(posAngle < negAngle){
						angle = minAngle;
					}
					else{
						angle = maxAngle;
					}
				}
				else{
					//do nothing, in the acceptable range
				}
			}
			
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
				Debug.Log("invalid value for variable: axisToRotate. Please use an int with value: 1, 2, or 3. See code line #43.");
			}
		}
	}
}
