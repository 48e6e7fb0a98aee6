/*
 * Turns the first touch, or the left mouse button when no touch is present, into down, up and drag
 * messages sent to the registered button under the pointer. Update picks touch or mouse input each
 * frame, and both paths map the screen point to world space through the main camera before
 * GetTouchedButton hit-tests it. Messages go through SendMessage with DontRequireReceiver, so a
 * button without a matching handler is skipped without error. instance points at the most recently
 * awakened controller.
 */
using UnityEngine;


namespace CylaLia{
	public class TouchController : MonoBehaviour{
		public static TouchController instance;
		public Transform[] buttons;
		Transform _t;
		
		void Awake(){
			instance = this;
		}
		
		void CheckMouseInput(){
			// Down and up are tested before held, so the frame of a press sends only TouchOnDown
			// and no drag.
			if (Input.GetMouseButtonDown(0)){
				_t = GetTouchedButton(Camera.main.ScreenToWorldPoint(Input.mousePosition));
				if (_t != null){
					_t.SendMessage("TouchOnDown", Input.mousePosition, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (Input.GetMouseButtonUp(0)){
				_t = GetTouchedButton(Camera.main.ScreenToWorldPoint(Input.mousePosition));
				if (_t != null){
					_t.SendMessage("TouchOnUp", Input.mousePosition, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (Input.GetMouseButton(0)){
				_t = GetTouchedButton(Camera.main.ScreenToWorldPoint(Input.mousePosition));
				if (_t != null){
					_t.SendMessage("TouchOnDrag", Input.mousePosition, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		void CheckTouchInput(){
			// Only touch 0 is read; the Stationary and Canceled phases send nothing.
			if (Input.GetTouch(0).phase.Equals(TouchPhase.Began)){
				_t = GetTouchedButton(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position));
				if (_t != null){
					_t.SendMessage("TouchOnDown", Input.GetTouch(0).position, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (Input.GetTouch(0).phase.Equals(TouchPhase.Ended)){
				_t = GetTouchedButton(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position));
				if (_t != null){
					_t.SendMessage("TouchOnUp", Input.GetTouch(0).position, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (Input.GetTouch(0).phase.Equals(TouchPhase.Moved)){
				_t = GetTouchedButton(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position));
				if (_t != null){
					_t.SendMessage("TouchOnDrag", Input.GetTouch(0).position, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		Transform GetTouchedButton(Vector3 screenToWorldPoint){
			foreach (Transform button in buttons){
				// Each hit area is an axis-aligned rectangle centred on the button's world
				// position, sized by its lossy scale, with z ignored; for example position (2,1)
				// and scale (4,2) cover x 0..4 and y 0..2. When areas overlap, the first button in
				// array order wins.
				if (new Rect(button.position.x - button.lossyScale.x * 0.5f, button.position.y - button.lossyScale.y * 0.5f, button.lossyScale.x, button.lossyScale.y).Contains(new Vector3(screenToWorldPoint.x, screenToWorldPoint.y, 0))){
					return button;
				}
			}
			return null;
		}
		
		void Update(){
			if (Input.touchCount > 0){
				CheckTouchInput();	
			}
			else{
				CheckMouseInput();
			}
		}
	}
}
