/*
 * Rotates the object from mouse motion and draws a texture over the touch area. With UsesRect on,
 * it rotates only while the pointer is inside a screen rectangle and snaps back to 330° pitch
 * whenever the left button is up. Otherwise, mouse motion always rotates it, with vertical motion
 * inverted and tripled.
 */
using UnityEngine;

public class WaterRayRotationDrag : MonoBehaviour {
	
	public Texture2D touchAreaTexture;
	public int touchStartY;
	public float touchWidthFactor =4;
	public float touchHeightFactor =5;
	
	public Rect InputDetectionRect;
	public bool UsesRect;
	
	public float horizontalSpeed = 2.0F;
	public float verticalSpeed = 2.0F;
	
	private Rect touchSensitiveArea;
	private Rect touchTextureArea;
	public float Z;
	
	public float OffestY;
	public float OffsetX;
	Vector2 pointA;
	
	void Start () {
		// This rectangle is in screen coordinates, with y upward like Input.mousePosition. It
		// covers the middle (factor-2)/factor of the width: with factor 4 on an 800-wide screen, x
		// is 200 and the width is 400.
		touchSensitiveArea = new Rect(Screen.width/touchWidthFactor, touchStartY,
			Screen.width/touchWidthFactor*(touchWidthFactor-2),
			Screen.height/touchHeightFactor);
		
		// GUI coordinates run y downward, so y is flipped to H*4/5 - touchStartY. This draws the
		// texture over the same band as the sensitive area.
		touchTextureArea = new Rect(Screen.width/touchWidthFactor, Screen.height/touchHeightFactor*(touchHeightFactor-1)-touchStartY,
			Screen.width/touchWidthFactor*(touchWidthFactor-2),
			Screen.height/touchHeightFactor);
	}
	
	void OnGUI(){
		
		GUI.DrawTexture(touchTextureArea,touchAreaTexture);
	}
	
	void Update () {
		
		float pointX = 0;
		float pointY = 0;
		
		
		Vector3 targetPosition;
		pointX=Input.mousePosition.x;
		pointY=Input.mousePosition.y;
		
		pointA = new Vector2(pointX,pointY);
		
		if(UsesRect==true){
			if(touchSensitiveArea.Contains(new Vector2(pointX,pointY))) {
				
				
				float h = horizontalSpeed*Input.GetAxis("Mouse X");
				float v = verticalSpeed*Input.GetAxis("Mouse Y")*-1;
				
				transform.Rotate(v, h, 0);
				
			}
			// This is checked after rotating, so a frame with the button up always ends at the
			// rest pose.
			if(!Input.GetMouseButton(0)){
				transform.localRotation = Quaternion.Euler(330, 0, 0);
			}
		}
		else{
			float h = horizontalSpeed*Input.GetAxis("Mouse X");
			float v = verticalSpeed*Input.GetAxis("Mouse Y")*-3;
			
			transform.Rotate(v, h, 0);
			
		}
		if(Application.platform == RuntimePlatform.WindowsEditor)
			DebugX.DrawRect(InputDetectionRect, Color.red);
		
	
	}
}
