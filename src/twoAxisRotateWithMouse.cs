using UnityEngine;

/// <summary>
/// Turns the object by mouse motion on two axes while the button is held after clicking on it.
/// </summary>
public class twoAxisRotateWithMouse : MonoBehaviour 
{
	public Camera MyCamera;
	public int mouseButtonToUse;

	public int mouseXAxisToRotate = 2; //denotes axis to rotate: 1 = x, 2 = y, 3 = z
	public int mouseYAxisToRotate = 1; //denotes axis to rotate: 1 = x, 2 = y, 3 = z
	public float mouseXRotationSpeed = 200;
	public float mouseYRotationSpeed = 200;
	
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
		
		if (selected){
			if(mouseXAxisToRotate == 1){
				// Horizontal motion is negated so dragging turns the object the opposite way to
				// the raw axis; vertical motion is not negated.
				transform.Rotate(new Vector3(-1*Input.GetAxis ("Mouse X"), 0 , 0 )* Time.deltaTime * mouseXRotationSpeed);
			}
			else if (mouseXAxisToRotate == 2){
				transform.Rotate(new Vector3(0, -1*Input.GetAxis ("Mouse X") , 0) * Time.deltaTime * mouseXRotationSpeed);
			}
			else if (mouseXAxisToRotate == 3){
				transform.Rotate(new Vector3(0, 0 , -1*Input.GetAxis ("Mouse X")) * Time.deltaTime * mouseXRotationSpeed);
			}
			else{
				Debug.Log("invalid value for variable: mouseXAxisToRotate. Please use an int with value: 1, 2, or 3. See code line #14.");
			}
			
			
			if(mouseYAxisToRotate == 1){
				// Speed is scaled by Time.deltaTime so the turn rate does not depend on frame
				// rate.
				transform.Rotate(new Vector3(Input.GetAxis ("Mouse Y"), 0 , 0) * Time.deltaTime * mouseYRotationSpeed);
			}
			else if (mouseYAxisToRotate == 2){
				transform.Rotate(new Vector3(0, Input.GetAxis ("Mouse Y"), 0) * Time.deltaTime * mouseYRotationSpeed);
			}
			else if (mouseYAxisToRotate == 3){
				transform.Rotate(new Vector3(0, 0 , Input.GetAxis ("Mouse Y")) * Time.deltaTime * mouseYRotationSpeed);
			}
			else{
				Debug.Log("invalid value for variable: mouseYAxisToRotate. Please use an int with value: 1, 2, or 3. See code line #15.");
			}
		}
	}
}
