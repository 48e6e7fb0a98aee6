/*
 * Lets the mouse turn an object while a chosen button is held down on it, then eases it back to a
 * rest pose once released. Update first sets or clears the selected flag from the button state and
 * a raycast in wasClicked. While selected, mouse X and Y motion each rotate the object about one
 * configurable local axis. Otherwise each enabled axis compares its Euler angle with
 * startingRotation, steps the shorter way round, and snaps once within acceptanceAngle. The rest
 * pose is captured in Start and can be replaced through setRotation.
 */
using UnityEngine;

/*
 * This script allows you to rotate an object on the x- and y-axis of the local coordinates, 
using the mouse 
 *it is made with a round dial in mind - eg. a steering wheel, and returns rotation, once released.
 * 
 * The object needs a collider Component, in order to register the mouse-hit
 * */
public class twoAxisRotateWithMouseReturnRotation : MonoBehaviour {
/// <summary>
/// Overwritten with Camera.main in Start, so an Inspector value does not survive; the click test
/// reads Camera.main directly.
/// </summary>
public Camera MyCamera;
/// <summary>
/// Passed to Input.GetMouseButtonDown and GetMouseButtonUp; Unity uses 0 for left, 1 for right and
/// 2 for middle.
/// </summary>
public int mouseButtonToUse;
private bool selected; // armed to track current select


public int mouseXAxisToRotate = 2; //  1 : Local X-Axis (Red arrow in editor), 2: Local Y-Axis, 3: Local Z-Axis

public int mouseYAxisToRotate = 1; //  1 : Local X-Axis (Red arrow in editor), 2: Local Y-Axis, 3: Local Z-Axis

/// <summary>
/// Degrees per second per unit of mouse axis input, since each rotation step is scaled by
/// Time.deltaTime.
/// </summary>
public float mouseXRotationSpeed = 200 ;
public float mouseYRotationSpeed = 200;
private float angle;
	private Vector3 direction;
	private Vector3 currentMousePosition;
	private Vector3 screenPos;



/// <summary>
/// Degrees per second used when turning back toward startingRotation; at 0.05 the object turns 1
/// degree in 20 seconds.
/// </summary>
public float returnSpeed = 0.05f;
/// <summary>
/// Once the shorter way back is within this many degrees, the angle is set exactly to the start
/// value instead of taking another step.
/// </summary>
public float acceptanceAngle = 3;
/// <summary>
/// Per-axis switches; an axis whose flag is false keeps whatever angle it had on release.
/// </summary>
public bool returnX = true;
public bool returnY = true;
public bool returnZ = true;
/// <summary>
/// Rest pose in Euler degrees, captured in Start and replaceable via setRotation.
/// </summary>
public Vector3 startingRotation;

/// <summary>
/// Scratch values shared by all three axis blocks, each of which recomputes them before use;
/// posAngle is the distance from current to start going up in angle, negAngle going down, and the
/// two add to 360.
/// </summary>
private float posAngle;
private float negAngle;

/// <summary>
/// Current and target angle of the axis being processed this frame.
/// </summary>
private float currentAngle;
private float baseAngle;


/// <summary>
/// Takes the pose held at startup as the rest pose, so the object returns to wherever it was placed
/// in the scene.
/// </summary>
void Start() {
MyCamera = Camera.main;
selected = false;

startingRotation = transform.eulerAngles;
}

/// <summary>
/// Replaces the rest pose; it takes effect on the next frame in which the object is not selected.
/// </summary>
public void setRotation(Vector3 euler)
{
	startingRotation = euler;
}
/// <summary>
/// Casts a ray from Camera.main through the mouse position; true only if the nearest hit is this
/// object's own collider, so anything in front blocks the click.
/// </summary>
public bool wasClicked()
{
	Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	RaycastHit hit;
	if (Physics.Raycast(ray, out hit) && hit.collider == collider)
	{
		return true;
	}
	return false;
}

void  Update (){
	



  	   
	//select the object if a mouse button is down
    if (Input.GetMouseButtonDown(mouseButtonToUse))
    {
		// Selection starts only on the press frame and only when the press lands on this object;
		// dragging onto it while held does nothing.
		if(wasClicked() && selected == false)
		{
			selected = true;
		}
			
			
    }
    else if (selected == true && Input.GetMouseButtonUp(mouseButtonToUse))
    {
		// Release anywhere ends the selection; because of the else-if, a press and release in the
		// same frame leave it selected until the next release.
		selected = false;
    }
	
	
    if (selected)
    {
        if (mouseXAxisToRotate == 1)
        {
            // Horizontal mouse movement is negated, e.g. Mouse X 0.5 with speed 200 at 0.02 s per
            // frame gives a turn of -2 degrees.
            transform.Rotate(new Vector3(-1 * Input.GetAxis("Mouse X"),0, 0) * Time.deltaTime * mouseXRotationSpeed);
        }
        else if (mouseXAxisToRotate == 2)
        {
            transform.Rotate(new Vector3(0,-1 * Input.GetAxis("Mouse X"), 0) * Time.deltaTime * mouseXRotationSpeed);
        }
        else if (mouseXAxisToRotate == 3)
        {
            transform.Rotate(new Vector3(0,0, -1 * Input.GetAxis("Mouse X")) * Time.deltaTime * mouseXRotationSpeed);
        }
        else
        {
            // An out-of-range axis value logs on every frame while selected and skips that
            // rotation.
            Debug.Log("invalid value for variable: mouseXAxisToRotate. Please use an int with value: 1, 2, or 3. See code line #14.");
        }


        if (mouseYAxisToRotate == 1)
        {
            // Vertical mouse movement is not negated, unlike the horizontal case.
            transform.Rotate(new Vector3(Input.GetAxis("Mouse Y"),0,0) * Time.deltaTime * mouseYRotationSpeed);
        }
        else if (mouseYAxisToRotate == 2)
        {
            transform.Rotate(new Vector3(0, Input.GetAxis("Mouse Y"), 0) * Time.deltaTime * mouseYRotationSpeed);
        }
        else if (mouseYAxisToRotate == 3)
        {
            transform.Rotate(new Vector3(0,0, Input.GetAxis("Mouse Y")) * Time.deltaTime * mouseYRotationSpeed);
        }
        else
        {
            Debug.Log("invalid value for variable: mouseYAxisToRotate. Please use an int with value: 1, 2, or 3. See code line #15.");
        }


    }
    else
    {
        #region X-rotation
        if (returnX)
        {
            // Exact float comparison; when the two differ, the code picks the shorter way round
            // the circle.
            if (transform.eulerAngles.x != startingRotation.x)
            {
                currentAngle = transform.eulerAngles.x;
                baseAngle = startingRotation.x;		

                // Worked example: current 350 with start 10 falls in the next branch, giving
                // posAngle 20 and negAngle 340, so it turns positively; current 40 with start 10
                // gives posAngle 330 and negAngle 30, so it turns negatively.
                if (currentAngle < baseAngle)
                {
                    posAngle = baseAngle - currentAngle;
                    negAngle = 360 - baseAngle + currentAngle;

                }
                else if (currentAngle > baseAngle)
                {
                    posAngle = 360 - currentAngle + baseAngle;
                    negAngle = currentAngle - baseAngle;
                }



                // A tie at 180 degrees takes the else branch and turns in the negative direction.
                if (posAngle < negAngle)
                {
                    if (posAngle <= acceptanceAngle)
                    {
                        // Snapping writes the Euler angles and keeps the other two components as
                        // they are.
                        transform.eulerAngles = new Vector3(baseAngle, transform.eulerAngles.y, transform.eulerAngles.z);
                    }
                    else {
                        // Rotate works about the local axis and turns returnSpeed times deltaTime
                        // degrees this frame.
                        transform.Rotate(Vector3.right * returnSpeed * Time.deltaTime);
                    }

                }
                else
                {
                    if (negAngle <= acceptanceAngle)
                    {
                        transform.eulerAngles = new Vector3(baseAngle, transform.eulerAngles.y, transform.eulerAngles.z);
                    }
                    else
                    {
                        transform.Rotate(Vector3.right * returnSpeed * Time.deltaTime * -1);
                    }
                }

            }
        }
        #endregion


        #region Y-rotation
        if (returnY)
        {
            // Same shortest-way logic as the X block, applied to the Y component.
            if (transform.eulerAngles.y != startingRotation.y)
            {
                currentAngle = transform.eulerAngles.y;
                baseAngle = startingRotation.y;



                if (currentAngle < baseAngle)
                {
                    posAngle = baseAngle - currentAngle;
                    negAngle = 360 - baseAngle + currentAngle;

                }
                else if (currentAngle > baseAngle)
                {
                    posAngle = 360 - currentAngle + baseAngle;
                    negAngle = currentAngle - baseAngle;
                }


                if (posAngle < negAngle)
                {

                    if (posAngle <= acceptanceAngle)
                    {
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, baseAngle, transform.eulerAngles.z);
                    }
                    else
                    {
                        transform.Rotate(Vector3.up * returnSpeed * Time.deltaTime);
                    }

                }
                else
                {
                    if (negAngle <= acceptanceAngle)
                    {
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, baseAngle, transform.eulerAngles.z);
                    }
                    else
                    {
                        transform.Rotate(Vector3.up * returnSpeed * Time.deltaTime * -1);
                    }
                }
            }
        }
        #endregion


        #region Z-rotation
        if (returnZ)
        {
            // Same shortest-way logic as the X block, applied to the Z component.
            if (transform.eulerAngles.z != startingRotation.z)
            {
                currentAngle = transform.eulerAngles.z;
                baseAngle = startingRotation.z;



                if (currentAngle < baseAngle)
                {
                    posAngle = baseAngle - currentAngle;
                    negAngle = 360 - baseAngle + currentAngle;

                }
                else if (currentAngle > baseAngle)
                {
                    posAngle = 360 - currentAngle + baseAngle;
                    negAngle = currentAngle - baseAngle;
                }

                if (posAngle < negAngle)
                {
                    if (posAngle <= acceptanceAngle)
                    {
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, baseAngle);
                    }
                    else
                    {
                        transform.Rotate(Vector3.forward * returnSpeed * Time.deltaTime);
                    }
                }
                else
                {
                    if (negAngle <= acceptanceAngle)
                    {
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, baseAngle);
                    }
                    else
                    {
                        transform.Rotate(Vector3.forward * returnSpeed * Time.deltaTime * -1);
                    }
                }
            }
        }
        #endregion
    }
}
}
