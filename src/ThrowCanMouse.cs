/*
 * Lets the player drag a can with the mouse and fling it. A press inside a screen strip spawns a
 * kinematic can that follows the cursor at depth Z. Releasing the button, or leaving the strip,
 * turns physics on and throws the can along the drag. OnGUI draws a texture over the strip.
 */
using UnityEngine;

public class ThrowCanMouse : MonoBehaviour {
	
	public Texture2D touchAreaTexture;
	public float touchWidthFactor = 4f;
	public float touchHeightFactor = 5f;
	public int touchStartY = 0;
	public GameObject CanGO;
	public float Force = 5f;
	public float OffestY;
	public float OffsetX;
	public float Z;
	
	GameObject can;
	Rigidbody rb;
	bool isDragging;
	Vector2  pointA;
	Rect touchSensitiveArea;
	Rect touchTextureArea;
	
	void Start () {
		// Screen coordinates, origin bottom-left. On a 1200x1000 screen with factors 4 and 5 and
		// startY 0, this gives x 300, width 600, height 200: the bottom fifth of the screen.
		touchSensitiveArea = new Rect((Screen.width / touchWidthFactor), touchStartY, (Screen.width / touchWidthFactor) * (touchWidthFactor - 2), (Screen.height / touchHeightFactor));
		// GUI coordinates start at the top-left, so Y is flipped. With the numbers above, y is
		// 200*4 = 800, which marks the same strip.
		touchTextureArea = new Rect((Screen.width / touchWidthFactor), ((Screen.height / touchHeightFactor) * (touchHeightFactor - 1)) - touchStartY, (Screen.width / touchWidthFactor) * (touchWidthFactor - 2), (Screen.height / touchHeightFactor));
	}

	void OnGUI()
	{
		GUI.DrawTexture(touchTextureArea, touchAreaTexture);
	}
	
	void Update () 
	{
		DoInputMouse ();	
	}
	
		
	void DoInputMouse ()
	{	
		Vector3 pointWorld;
		Vector2 pointB;
		float pointX = 0f;
		float pointY = 0f;
		bool overTouchArea = false;

		if (Input.GetMouseButtonDown (0) && !isDragging)
		{	            
			pointX = Input.mousePosition.x;
			pointY = Input.mousePosition.y;
			
			if (touchSensitiveArea.Contains(new Vector2(pointX, pointY)))
			{
				pointA = new Vector2 (pointX, pointY);
				pointWorld = Camera.main.ScreenToWorldPoint (new Vector3 (pointA.x, pointA.y, Camera.main.nearClipPlane));
				Vector3 Spwanposition = new Vector3(pointWorld.x + OffsetX, pointWorld.y - OffestY, Z);
				can = (GameObject)Instantiate (CanGO, Spwanposition, Quaternion.identity);
				rb = can.GetComponent<Rigidbody>();
				// Kinematic, so physics leaves the can alone while it follows the cursor.
				rb.isKinematic = true;
				isDragging = true;
				overTouchArea = true;
			}
			else 
			{
				isDragging = false;
				overTouchArea = false;
			}


		}
	
		if (isDragging)
		{
		pointX = Input.mousePosition.x;
		pointY = Input.mousePosition.y;
		pointB = new Vector2 (pointX, pointY);
		// Offsets are added here in screen pixels, but at spawn they were added in world units.
		pointWorld = Camera.main.ScreenToWorldPoint(new Vector3(pointB.x + OffsetX, pointB.y - OffestY, Camera.main.nearClipPlane));
		can.transform.position = new Vector3(pointWorld.x, pointWorld.y, Z);

		if (touchSensitiveArea.Contains(new Vector2(pointX, pointY)))
			{
				overTouchArea = true;
			}
			else 
			{
				overTouchArea = false;
			}

		}
		
		
		// && binds before ||, so the can is thrown on release or once the cursor leaves the strip.
		if(isDragging && Input.GetMouseButtonUp(0) || (isDragging && !overTouchArea))
		{
		pointX = Input.mousePosition.x;
		pointY = Input.mousePosition.y;
		Vector2 pointC = new Vector2 (pointX, pointY);
		// A drag from (400,100) to (450,300) gives (50,200). With Force 5 that adds (250,1000,0),
		// plus (0,0,500) from ForceUp.
		Vector2 resultVector = pointC - pointA;
		rb.isKinematic = false;
		rb.useGravity = true;
		// Integer arguments make Random.Range return whole numbers from -1000 to 999.
		rb.AddTorque(Random.Range(-1000, 1000),Random.Range(-1000, 1000),Random.Range(-1000, 1000));
		Vector3 ForceUp = new Vector3(0f, 0f, 100f * Force);
		can.rigidbody.AddForce(ForceUp);
		can.rigidbody.AddForce(resultVector * Force);
		isDragging = false;
		can = null;
		}
	}
}
