/*
 * Runs a picture-editing screen: it switches the UI between drag, scale, rotate and melt editing
 * by flipping bool fields and showing or hiding button groups and sliders, and it renders camera
 * views into images. SaveProcess captures the edited picture into the screenShot field and returns
 * to edit mode. SharePicture and HideButtons render a larger image, write it as a PNG and, on
 * Android, pass the file to a Java storage helper before Discard loads another scene. Start sets
 * the initial edit state and, on Android only, creates the Java handles that ScreenShotName and
 * those coroutines call.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class QualatraFaceMelt : MonoBehaviour {
	public static string AppName = "Beat Kick And Warp The Boss";
    private WebCamDevice[] devices;
    /// <summary>
    /// Only paused, stopped or cleared in this class, and every use checks it for null first.
    /// </summary>
    private WebCamTexture webCam;
	public Quaternion baseRotation;
	public GameObject TitleStamp;
	public UILabel TitleText;
	public UILabel FeedBackText;
	public string TextureUrl;
    public GameObject TakeSnapShot,UseButton,DiscardButton,EditButtons,MeltButtons,SaveToLibary,BGPlane;
	public GameObject[] Sliders;
	public FaceMelt MeltControl;
	public Texture2D image;
	public Camera RenderCamera;
	private string  FilePathTemp;
	/// <summary>
	/// Export size for SharePicture and HideButtons, cast to int where used; with the 3300 height
	/// below the PNG is portrait.
	/// </summary>
	public float resWidth = 2550; // 2550 pixels
	public float resHeight = 3300;
	/// <summary>
	/// Size used by SaveProcess for the in-app capture, 1024 by 1024 by default, separate from the
	/// export size above.
	/// </summary>
	public float CaptureresWidth = 1024;
	public float CaptureresHeight = 1024;
	private bool takeHiResShot = false;
	/// <summary>
	/// Folder returned by the Java helper, rewritten on every ScreenShotName call.
	/// </summary>
	private static string AndroidFilePath;
    /// <summary>
    /// Created in Start only on Android; ScreenShotName calls it, so that method must not run
    /// before Start or on other platforms.
    /// </summary>
    private static AndroidJavaClass StorageJavaClass;
	private AndroidJavaClass unityPlayerClass;
	private AndroidJavaObject unityActivity;
	/// <summary>
	/// Path of the last exported PNG, copied from filename right before the write.
	/// </summary>
	public string filedestination;
	/// <summary>
	/// On Android replaced with a generated path; on other platforms the value set on this
	/// component is used unchanged as the write path.
	/// </summary>
	public string filename;
	private static string speedMessage;
	public bool OnCapture;
	/// <summary>
	/// Second handle to the same Java class, used for the media scan and share calls.
	/// </summary>
	private AndroidJavaObject scanner;
	public Drag DragHandler;
	public bool CameraMode;
	public GameObject testPlane;
	/// <summary>
	/// EditMode and ChooseMode are set by SetTexture and SaveProcess and cleared by both discard
	/// methods; MeltActive and TransformActive are flipped by their toggle methods.
	/// </summary>
	public bool Move,Scale,Rotate,Edit,ChooseMode,EditMode,MeltActive,TransformActive;
	public GameObject BtnBackGround ;
 	public GameObject[] HideObjects ;
	public ScaleMeltHandler MeltScale;
	public GameObject ShareButton,SaveButton,EsCapeButton,SaveModeButtons,FirstDiscardButton;
	/// <summary>
	/// Mirrors whether SaveModeButtons is shown; SocialResult flips it and HideSetButtons clears
	/// it.
	/// </summary>
	public bool SaveModeEnabled;
	public bool PresetPictureMode;
	public Texture2D[] SamplePhotos;
	public bool Development;
	public int DevelopmentPicNBr;
	public string SceneToLoad;
	private float aspect ;
	public bool LibaryMode;
	public Camera CaptrueRenderCamera;
	public GameObject PlacePlane,PlacingMask;
	public PinchRecognizer ScaleScript;
	public DragRecognizer MoveScript;
	public TwistRecognizer RotateScript;
	public GameObject[] TranSformButtons;
	public GameObject LibaryEditButton;
	public TBPinchToScale ScaleHandler;
	/// <summary>
	/// Mirrors whether TranSformButtons are shown; HideTransformButtons flips it.
	/// </summary>
	public bool onScaleButtons;
	public Texture2D DevelopmentPicture;
	public bool Has3DVisAVis;
	public GameObject NormalWrapper,PlayerAttack,SpringHolder;
	public BoxingRoundControl BoxingControl;
	public bool RoundControled,MoleControled;
	public GameObject Mole,MoleControl,CameraToMove,NormalCamerPosition,MoleCameraPosition,Placer3D;
	/// <summary>
	/// Filled by SaveProcess and kept after it ends; the share and save coroutines read into their
	/// own local texture instead.
	/// </summary>
	private Texture2D screenShot;
	public GameObject SharedMatrial,CamInput,LibaryInput,Office;

	/// <summary>
	/// Drag editing is set up before EditPicture shows the edit buttons, then the melt panel is
	/// closed; the Java handles are created on Android only.
	/// </summary>
	void Start () {
		EditMoveResult();
		EditPicture();
		MeltButtons.SetActive(false);

		if (Application.platform == RuntimePlatform.Android) {
			StorageJavaClass = new AndroidJavaClass("com.elbera.util.Storage");
			scanner = new AndroidJavaClass("com.elbera.util.Storage");
		}


	}

    /// <summary>
    /// Asks the Java helper to create the app folder on external storage and builds a PNG path in
    /// it from the size and current time; for 2550 by 3300 the name holds _2550x3300_ followed by a
    /// year-month-day_hour-minute-second stamp, so two calls in the same second with the same size
    /// give the same path.
    /// </summary>
    public static string ScreenShotName(int width, int height)
    {  
        AndroidFilePath = StorageJavaClass.CallStatic<string>("createFolderOnExternalStorage", AppName);
        return string.Format("{0}Beat Kick And Warp The Boss_{1}x{2}_{3}.png",
                             AndroidFilePath,
                             width, height,
                             System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

	/// <summary>
	/// Ignores its argument and, like the non-Android branch of SelectionScene, stores GameType and
	/// loads the other scene.
	/// </summary>
	public void QualatraVideoAdFinished(bool videoPlayStatus){
			
		PlayerPrefs.SetString("GameType","Nix");
		Application.LoadLevelAsync ("WrakMaster");
			
		}

	/// <summary>
	/// On Android the scene change is handed to the "QualatraVideoAds" object, with this object
	/// passed along. If that object is absent, nothing happens and the player stays in this scene.
	/// </summary>
	public void SelectionScene(){

		if(Application.platform == RuntimePlatform.Android) {
			if(GameObject.Find("QualatraVideoAds")){
				GameObject.Find("QualatraVideoAds").SendMessage("QualatraShowVideoAdTimed",this.gameObject);
			}
		}
		else{
			PlayerPrefs.SetString("GameType","Nix");
				Application.LoadLevelAsync("WrakMaster");
		}
	}

	/// <summary>
	/// Each scale preset writes a weight triple to ScaleHandler and then toggles the transform
	/// button row, so picking a preset while the row is open closes it.
	/// </summary>
	public void scaleY(){
		ScaleHandler.scaleWeights.x = 2;
		ScaleHandler.scaleWeights.y = 1;
		ScaleHandler.scaleWeights.z = 0.5f;
		HideTransformButtons();
	}

	public void scaleX(){
		ScaleHandler.scaleWeights.x = 0.5f;
		ScaleHandler.scaleWeights.y = 1;
		ScaleHandler.scaleWeights.z = 2;
		HideTransformButtons();
	}

	public void scaleProportional(){
		ScaleHandler.scaleWeights.x = 1;
		ScaleHandler.scaleWeights.y = 1;
		ScaleHandler.scaleWeights.z = 1;
		HideTransformButtons();
	}
	/// <summary>
	/// Toggles rather than only hides: a hidden row is shown and a shown row is hidden, with
	/// onScaleButtons recording the new state.
	/// </summary>
	public void HideTransformButtons(){
		if(onScaleButtons == false){
			onScaleButtons = true;
			foreach(GameObject Buttons in TranSformButtons){
				Buttons.SetActive(true);
			}
		}
		else
		{
			onScaleButtons = false;
			foreach(GameObject Buttons in TranSformButtons){
				Buttons.SetActive(false);
			}
		}
		}
	/// <summary>
	/// Turns the title stamp on, then starts the share capture with a 0.5 second wait after the
	/// file is written.
	/// </summary>
	public void ShareImage(){
		
		TitleStamp.SetActive(true);
		StartCoroutine(SharePicture(0.5f));
	}
	/// <summary>
	/// Clears the melt before leaving, without touching the webcam or GameType.
	/// </summary>
	public void ChangeMode(){
		MeltControl.ResetMelt();
		Application.LoadLevelAsync ("WrakMaster");
	}

	public void DiscardAfterPhotoTake(){
		if(webCam != null)
		{ 
			webCam.Stop();
			webCam = null; 
		}
	}

	public void TakeDaSnap(){
		TitleStamp.SetActive(true);
		StartCoroutine(HideButtons(0.5f));
	}

	/// <summary>
	/// Hides melt handlers, sliders and HideObjects, waits one second, renders RenderCamera
	/// offscreen at resWidth by resHeight, writes the PNG and on Android scans and shares it; it
	/// ends by restoring HideObjects and calling Discard, which loads the other scene.
	/// </summary>
	IEnumerator SharePicture(float timer){
		if(Application.platform == RuntimePlatform.WindowsEditor){
			Discard();
		}

		MeltScale.DisableHandlers();
		foreach(GameObject Slider in Sliders){Slider.SetActive(false);}
		foreach( GameObject HideObject in HideObjects){HideObject.SetActive(false);}
		TitleStamp.SetActive(true);
		foreach( GameObject HideObject in HideObjects){HideObject.SetActive(false);}
		yield return new WaitForSeconds(1.0f);
		RenderTexture rt = new RenderTexture((int)resWidth, (int)resHeight, 24);
		RenderCamera.targetTexture = rt;
		Texture2D screenShot = new Texture2D((int)resWidth, (int)resHeight, TextureFormat.RGB24, false);
		RenderCamera.Render();
		// ReadPixels copies from whichever RenderTexture is active, so rt must be active here; the
		// whole rect goes to the texture origin.
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
		// The camera target and the active texture are unhooked before rt is destroyed, so neither
		// refers to a released texture.
		RenderCamera.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);
		byte[] bytes = screenShot.EncodeToPNG();
		
		if(Application.platform == RuntimePlatform.Android)
		{
			// Only Android gets a generated path, through the Java handle created in Start.
			filename = ScreenShotName((int)resWidth, (int)resHeight);
		}
		
		filedestination = filename;
		System.IO.File.WriteAllBytes(filedestination, bytes);
		

		
		// Waits timer seconds, 0.5 when started from ShareImage, before the media scan and share.
		yield return new WaitForSeconds(timer);

		if(Application.platform == RuntimePlatform.Android)
		{
			scanner.CallStatic("MediaScanner", filedestination, "image/png");
			// When Share returns 0, Discard is called here as well as at the end.
			if (scanner.CallStatic<int>("Share",filedestination, "image/png") == 0)
			{Discard();}
		}
		
		foreach( GameObject HideObject in HideObjects){HideObject.SetActive(true);}

		Discard();


	}

	public void SaveTexture(){
		StartCoroutine(HideButtons(0.5f));
	}
	/// <summary>
	/// Same hide, render and write steps as SharePicture, but on Android the file is only
	/// registered with the media scanner, not shared.
	/// </summary>
	IEnumerator HideButtons(float timer){
		
		if(Application.platform == RuntimePlatform.WindowsEditor){
			Discard();
		}

		MeltScale.DisableHandlers();
		foreach(GameObject Slider in Sliders){Slider.SetActive(false);}
		foreach( GameObject HideObject in HideObjects){HideObject.SetActive(false);}
		TitleStamp.SetActive(true);
		foreach( GameObject HideObject in HideObjects){HideObject.SetActive(false);}

		yield return new WaitForSeconds(1.0f);
		RenderTexture rt = new RenderTexture((int)resWidth, (int)resHeight, 24);
		RenderCamera.targetTexture = rt;
		Texture2D screenShot = new Texture2D((int)resWidth, (int)resHeight, TextureFormat.RGB24, false);
		RenderCamera.Render();
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
		RenderCamera.targetTexture = null;
		RenderTexture.active = null;
		Destroy(rt);
		byte[] bytes = screenShot.EncodeToPNG();

		if(Application.platform == RuntimePlatform.Android)
		{
            filename = ScreenShotName((int)resWidth, (int)resHeight);
		}
		
		filedestination = filename;
		System.IO.File.WriteAllBytes(filedestination, bytes);
		
		
		
		yield return new WaitForSeconds(timer);
		
		if(Application.platform == RuntimePlatform.Android)
		{
			scanner.CallStatic("MediaScanner", filedestination, "image/png");
		}

		
		foreach( GameObject HideObject in HideObjects){HideObject.SetActive(true);}

		
		Discard();
		
		
	}


	/// <summary>
	/// Same reset as Discard but stays in this scene and leaves GameType unchanged; both branches
	/// clear the same flags, the camera branch also releases the webcam.
	/// </summary>
	public void FirstDiscard(){
		MeltControl.ResetMelt();
		if(CameraMode){
			if(webCam != null)
			{ 
				webCam.Stop();
				webCam = null; 
			}
			EditMode = false;
			ChooseMode = false;
		}
		else
		{
			EditMode = false;
			ChooseMode = false;
		}
	}


	/// <summary>
	/// Resets the melt, releases the webcam in camera mode, clears the mode flags, then stores
	/// GameType as Shared and loads the other scene; the capture coroutines end with this call.
	/// </summary>
	public void Discard(){
		MeltControl.ResetMelt();
		if(CameraMode){
			if(webCam != null)
			{ 
				webCam.Stop();
				webCam = null; 
			}
			EditMode = false;
			ChooseMode = false;
		}
		else
		{
			EditMode = false;
			ChooseMode = false;
		}
		PlayerPrefs.SetString("GameType","Shared");
		Application.LoadLevelAsync ("WrakMaster") ;
	}
		
	  /// <summary>
	  /// Pauses rather than stops the webcam so the last frame stays on screen, and swaps the
	  /// snapshot button for Use and first discard; the edit flags turn on in any mode.
	  /// </summary>
	  public void SetTexture(){ 
		if(CameraMode){
			if(webCam != null){ webCam.Pause(); }

			TakeSnapShot.SetActive(false);
			UseButton.SetActive(true);
			FirstDiscardButton.SetActive(true);
			}
		
		EditMode = true;
		ChooseMode = true;
		
	}
	
	public void HideSliders(){
		foreach(GameObject a in Sliders){a.SetActive(false);}
}
	/// <summary>
	/// When Has3DVisAVis is set, PlayerAttack is enabled and, if MoleControled, the camera jumps to
	/// MoleCameraPosition and SpringHolder is swapped for the mole objects; then the edit buttons
	/// show while Use, first discard, snapshot and all sliders hide.
	/// </summary>
	public void EditPicture(){
		if(Has3DVisAVis){
			PlayerAttack.SetActive(true);
			if(MoleControled){
				CameraToMove.transform.position = MoleCameraPosition.transform.position;
				CameraToMove.transform.rotation = MoleCameraPosition.transform.rotation;
				SpringHolder.SetActive(false);
				Mole.SetActive(true);
				MoleControl.SetActive(true);
			}
		}

		EditButtons.SetActive(true);
		UseButton.SetActive(false);
		FirstDiscardButton.SetActive(false);
		if(CameraMode)
		{
			TakeSnapShot.SetActive(false);
		}
		foreach(GameObject a in Sliders){a.SetActive(false);}
	}
	/// <summary>
	/// Returns to the snapshot button and turns off melt handlers, sliders and dragging.
	/// </summary>
	public void ReTakeSnapshot(){ 
		EditButtons.SetActive(false);
		TakeSnapShot.SetActive(true);
		MeltScale.DisableHandlers();
		foreach(GameObject a in Sliders){a.SetActive(false);}
		DragHandler.enabled = false;
	}
	/// <summary>
	/// Closes the save buttons first, then toggles the melt panel, with MeltActive tracking it.
	/// </summary>
	public void MeltResult(){
		HideSetButtons();
		SaveModeButtons.SetActive(false);
		if(MeltActive == false){
			
			MeltButtons.SetActive(true);
			MeltActive = true;
		}
		else
		{
			MeltButtons.SetActive(false);
			MeltActive = false;
		}
	}
	/// <summary>
	/// Turns off melt and drag handlers and closes the save panel, melt panel and sliders;
	/// TransformActive only flips, and nothing here is shown from it.
	/// </summary>
	public void EditResult(){
		MeltScale.DisableHandlers();
		DragHandler.DisableHandlers();
		SaveModeButtons.SetActive(false);
		MeltButtons.SetActive(false);
		if (TransformActive == false) {
						TransformActive = true;
				} else {
						TransformActive = false;
				}
				foreach (GameObject a in Sliders) {
						a.SetActive(false);
				}
		}
	/// <summary>
	/// Drag mode: drag handlers on, melt scaling component off, sliders and melt panel closed.
	/// </summary>
	void EditMoveResult(){
		DragHandler.enabled = true;
		DragHandler.EnableHandlers();
		MeltScale.enabled = false;
		foreach(GameObject a in Sliders){a.SetActive(false);}
		MeltButtons.SetActive(false);
		MeltActive = false;
		
	}
	/// <summary>
	/// Melt scaling with ScaleMinus true; EditScaleResultPlus below differs only in setting it
	/// false. Both disable dragging and close the melt panel.
	/// </summary>
	void EditScaleResultMinus(){
		MeltScale.EnableHandlers();
		DragHandler.enabled = false;
		MeltScale.enabled = true;
		MeltScale.ScaleMinus = true;
		foreach(GameObject a in Sliders){a.SetActive(false);}
		
		MeltButtons.SetActive(false);
		MeltActive = false;
	}
	void EditScaleResultPlus(){
		MeltScale.EnableHandlers();
		DragHandler.enabled = false;
		MeltScale.enabled = true;
		MeltScale.ScaleMinus = false;
		foreach(GameObject a in Sliders){a.SetActive(false);}
		
		MeltButtons.SetActive(false);
		MeltActive = false;
	}
	/// <summary>
	/// Shows sliders 2 and 3 and hides 0, 1 and 4; together with MoveResult and RotateResult this
	/// needs at least five Sliders entries: 0 and 1 move, 2 and 3 scale, 4 rotate.
	/// </summary>
	void ScaleResult(){
		MeltScale.DisableHandlers();
		Scale = true;
		Rotate = false;
		Edit = false;
		Move = false;
		Sliders[2].SetActive(true);
		Sliders[3].SetActive(true);
		Sliders[0].SetActive(false);
		Sliders[1].SetActive(false);
		Sliders[4].SetActive(false);
		TransformActive = false;
	}
	void MoveResult(){
		MeltScale.DisableHandlers();
		Scale = false;
		Move = true;
		Edit = false;
		Rotate = false;
		Sliders[0].SetActive(true);
		Sliders[1].SetActive(true);
		Sliders[2].SetActive(false);
		Sliders[3].SetActive(false);
		Sliders[4].SetActive(false);
		TransformActive = false;
		
	}
	/// <summary>
	/// Shows only slider 4 and, unlike the other two, leaves the Scale, Move, Edit and Rotate flags
	/// as they were.
	/// </summary>
	void RotateResult(){
		MeltScale.DisableHandlers();
		Sliders[4].SetActive(true);
		Sliders[0].SetActive(false);
		Sliders[1].SetActive(false);
		Sliders[2].SetActive(false);
		Sliders[3].SetActive(false);
		TransformActive = false;
	}
		/// <summary>
		/// Toggles the save buttons, with SaveModeEnabled tracking them, and closes sliders, melt
		/// panel and melt handlers.
		/// </summary>
		public void SocialResult(){ 
			if(SaveModeEnabled == false){
				
						SaveModeButtons.SetActive(true);
						SaveModeEnabled = true;
				}
				else
				{
						SaveModeButtons.SetActive(false);
						SaveModeEnabled = false;
				}
				foreach(GameObject a in Sliders){a.SetActive(false);}
				MeltButtons.SetActive(false);
				MeltScale.DisableHandlers();

		}
	
		void Update(){

			}
					
		/// <summary>
		/// Turns on edit mode and waits 0.1 seconds; the library variant below then also calls
		/// EditPicture to show the edit buttons.
		/// </summary>
		public IEnumerator PhotoIsLoaded(){
			SetTexture();
			yield return new WaitForSeconds(0.1f);
	}
		
		public IEnumerator PhotoIsLoadedLibary(){
			SetTexture();
			yield return new WaitForSeconds(0.1f);
			EditPicture();
		}

	/// <summary>
	/// Only waits for the request and logs its error, if any.
	/// </summary>
	IEnumerator loadImageUrl(WWW www){
		yield return www;
		if(www.error != null){
			Debug.LogError("WWW Error: " + www.error);
		}
	}
	
	/// <summary>
	/// HideTransformButtons toggles, so the next lines force the row hidden and the flag false
	/// whatever the toggle did; in library mode the edit button is also hidden before the capture.
	/// </summary>
	public void saveImageTemp(){
		HideTransformButtons();
		foreach(GameObject Buttons in TranSformButtons){Buttons.SetActive(false);}
		onScaleButtons = false;
		if(LibaryMode){
			LibaryEditButton.SetActive(false);
		}
		StartCoroutine(SaveProcess(0.1f));
	}
	public void HideSetButtons(){
		SaveModeButtons.SetActive(false);
		SaveModeEnabled = false;
	}
		
	/// <summary>
	/// Hides the placer, mask, title stamp and HideObjects, waits one second and renders
	/// CaptrueRenderCamera into the screenShot field at the capture size; Apply uploads the read
	/// pixels. HideObjects return and edit mode starts before the timer wait (0.1 seconds from
	/// saveImageTemp), after which placement and gesture scripts are switched off and rt is freed.
	/// </summary>
	public IEnumerator SaveProcess(float timer){
		  if(Has3DVisAVis){
				Placer3D.SetActive(false);
	  		}

			PlacingMask.SetActive(false);
			TitleStamp.SetActive(false);
			foreach( GameObject HideObject in HideObjects){HideObject.SetActive(false);}
			yield return new WaitForSeconds(1.0f);
			RenderTexture rt = new RenderTexture((int)CaptureresWidth, (int)CaptureresHeight, 24);
			CaptrueRenderCamera.targetTexture = rt;
			screenShot = new Texture2D((int)CaptureresWidth, (int)CaptureresHeight, TextureFormat.RGB24, false);
			CaptrueRenderCamera.Render();
			RenderTexture.active = rt;
			screenShot.ReadPixels(new Rect(0, 0, CaptureresWidth, CaptureresHeight), 0, 0);
			screenShot.Apply();
			foreach( GameObject HideObject in HideObjects){HideObject.SetActive(true);}
			
		    EditMode = true;
	        ChooseMode = true;
	        BGPlane.SetActive(false);
	        EditButtons.SetActive(true);
	        UseButton.SetActive(false);
	        FirstDiscardButton.SetActive(false);
			// Camera target and active texture are cleared here, before rt is destroyed after the
			// wait.
			CaptrueRenderCamera.targetTexture = null;
			RenderTexture.active = null;

			yield return new WaitForSeconds(timer);

			PlacePlane.SetActive(false);
			ScaleScript.enabled = false;
			RotateScript.enabled = false;
			MoveScript.enabled = false;
			Destroy(rt);
			// Library mode without mole control brings back the spring holder and attack; mole
			// control moves the camera to the mole view and shows the mole objects.
			if(Has3DVisAVis){
		
				if(LibaryMode && !MoleControled){
					SpringHolder.SetActive(true);
					PlayerAttack.SetActive(true);
				}

				if(MoleControled){
					CameraToMove.transform.position = MoleCameraPosition.transform.position;
					CameraToMove.transform.rotation = MoleCameraPosition.transform.rotation;
					MoleControl.SetActive(true);
					Mole.SetActive(true);
				}
			}

	}
	}
