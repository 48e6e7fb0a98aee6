using UnityEngine;

/// <summary>
/// Turns the object about one axis to face the mouse pointer, but only while the chosen mouse
/// button is held after clicking on the object.
/// </summary>
public class oneAxisLookAtMouse : MonoBehaviour 
{
	public Camera MyCamera;
	public int mouseButtonToUse;

	public int axisToRotate = 3; //denotes axis to rotate: 1 = x, 2 = y, 3 = z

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
			// Dropping depth keeps the direction in the screen plane so the camera distance does
			// not skew the angle.
			screenPos = MyCamera.WorldToScreenPoint( transform.position );
			screenPos.z = 0;
			
			direction = currentMousePosition - screenPos;
			// Vector3.Angle gives only 0 to 180 degrees, so the next test folds the right half of
			// the screen into 180 to 360. Example: pointer straight right of the object gives 90,
			// turned into 270.
			angle	= Vector3.Angle(Vector3.up, direction);
			
			if(currentMousePosition.x > screenPos.x){
				angle = 360 - angle;
			}
			
			if(axisToRotate == 1){
				// Setting whole euler angles zeroes the other two axes every frame.
				this.transform.eulerAngles = new Vector3(angle, 0, 0);
			}
			else if (axisToRotate == 2){
				this.transform.eulerAngles = new Vector3(0, angle, 0);
			}
			else if (axisToRotate == 3){
				this.transform.eulerAngles = new Vector3(0, 0, angle);
			}
			else{
				Debug.Log("invalid value for variable: axisToRotate. Please use an int with value: 1, 2, or 3. See code line #28.");
			}
		}
	}
}
