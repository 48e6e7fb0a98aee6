using UnityEngine;

/// <summary>
/// Same as the held version but turns every frame until setSelected(false) is called; no click or
/// collider is needed.
/// </summary>
public class oneAxisLookAtMouseAlwaysOn : MonoBehaviour 
{
	public Camera MyCamera;
	public int mouseButtonToUse; //note this is leftover from previous version of this script, but is still here to avoid breaking existing code - it is not used in this version of the script

	public int axisToRotate = 3; //denotes axis to rotate: 1 = x, 2 = y, 3 = z

	private bool selected;
	
	private float angle;
	private Vector3 direction;
	private Vector3 currentMousePosition;
	private Vector3 screenPos;
	
	void Start()
	{
		MyCamera = Camera.main;
		selected = true;
	}

	/// <summary>
	/// Lets other scripts pause or resume the follow.
	/// </summary>
	public void setSelected(bool isOn)
	{
		selected = isOn;
	}
	
	void Update() 
	{
		if(selected){
			currentMousePosition = Input.mousePosition;
			screenPos = MyCamera.WorldToScreenPoint( transform.position );
			screenPos.z = 0;
			
			direction = currentMousePosition - screenPos;
			// Angle is 0 to 180 here; a pointer to the right of the object maps to 360 minus it,
			// so screen up is 0 and the angle grows counterclockwise.
			angle	= Vector3.Angle(Vector3.up, direction);
			
			if(currentMousePosition.x > screenPos.x){
				angle = 360 - angle;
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
				Debug.Log("invalid value for variable: axisToRotate. Please use an int with value: 1, 2, or 3. See code line #23.");
			}
		}
	}
}
