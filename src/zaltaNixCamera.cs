/*
 * Drives a face-photo editing screen. In CameraMode, Update streams the first webcam onto
 * WrapPlane until SetTexture freezes a frame. Otherwise the picture comes from the image-picker
 * callback or from a preset sample photo, and PhotoIsLoaded opens editing after a short delay. The
 * result menus toggle button groups, drag handles and sliders through the shared EditMode,
 * ChooseMode and toggle flags. TakeDaSnap hides the UI, renders RenderCamera to a screen-sized PNG
 * in a folder returned by an Android Java class, asks that class to media-scan the file, and then
 * Discard loads the mode-choosing scene.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class zaltaNixCamera : MonoBehaviour
{
		
    WebCamDevice[] devices;
    WebCamTexture webCam;
    public GameObject WrapPlane;
    public Quaternion baseRotation;
    public UILabel FeedBackText;
    public UILabel FilePath;
    public string TextureUrl;
    public GameObject TakeSnapShot;
    public GameObject UseButton;
    public GameObject DiscardButton;
    public GameObject EditButtons;
    public GameObject MeltButtons;
    public GameObject TransformButtons;
    public GameObject SaveToLibary;
    public GameObject BGPlane;
    public GameObject[] Sliders;
    public FaceMelt MeltControl;
    public Texture2D image;
    public Camera RenderCamera;
    private string FilePathTemp;
    bool takeHiResShot = false;
    /// <summary>
    /// Asks the Java storage class, created in Start, for the app's folder and appends a name with
    /// the size and a second-resolution timestamp. No separator is inserted between the folder and
    /// the name, and two shots in the same second get the same name.
    /// </summary>
    static public string ScreenShotName(int width, int height)
    {
        AndroidFilePath = StorageJavaClass.CallStatic<string>("createFolderOnExternalStorage", AppName);
		return string.Format("{0}Face Wrap Foto Effect Booth_{1}x{2}_{3}.png",AndroidFilePath,width, height,System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }
	
	public static string AppName = "Face Wrap Foto Effect Booth";
    static string AndroidFilePath;
    public string filedestination;
    public string filename;
    /// <summary>
    /// These defaults are replaced in Start by the current screen size.
    /// </summary>
    public int resWidth = 2550;
    public int resHeight = 3300;
    static string speedMessage;
    public bool OnCapture;
    private static AndroidJavaClass StorageJavaClass;
    private static AndroidJavaClass ContextJavaClass;
	public GameObject[] Handlers;
    public Drag DragHandler;
    public bool CameraMode;
    public GameObject testPlane;
    // Use this for initialization
    void Start()
    {
		TakeSnapShot.SetActive(true);
        // With no camera, webCam stays null: Update then waits, and the other webCam calls in
        // camera mode throw.
        if (WebCamTexture.devices.Length != 0)
        {
            devices = WebCamTexture.devices;
            webCam = new WebCamTexture(WebCamTexture.devices[0].name);
        }
        BGPlane.SetActive(true);
        TransformButtons.SetActive(false);
        MeltButtons.SetActive(false);
		SaveModeButtons.SetActive(false);
        MeltScale.enabled = false;
        MeltControl.ResetMelt();
        // Height over width as a float: a 1080x1920 portrait screen gives about 1.78.
        float Mult = (float)Screen.height / Screen.width;
        image = null;
        DragHandler.enabled = false;
        EditButtons.SetActive(false);
        EditMode = false;
        ChooseMode = false;
        UseButton.SetActive(false);
        DiscardButton.SetActive(true);
        StorageJavaClass = new AndroidJavaClass("com.kauf.util.Storage");
        resWidth = Screen.width;
        resHeight = Screen.height;
        FilePath.text = "non filepath";
        FeedBackText.text = "non SnapShot";
        // Scales the plane by the screen aspect: with Mult 1.78, the scale is about (3.74, -3.03,
        // 3.56), and the negative Y mirrors the plane on that axis.
        WrapPlane.transform.localScale = new Vector3((Mult * 2.1f), (-Mult * 1.7f), Mult * 2f);
        EtceteraAndroid.initTTS();
		foreach(GameObject Handler in Handlers)
		{
			Handler.SetActive(false);
		}
		foreach(GameObject Slider in Sliders)
		{
			Slider.SetActive(false);
		}
		
		
    }

    /// <summary>
    /// The camera is stopped and released before the async scene load, so Update returns early
    /// while the load finishes.
    /// </summary>
    public void ChangeMode()
    {
        MeltControl.ResetMelt();
        webCam.Stop();
        webCam = null;

        Application.LoadLevelAsync("ModeChoose");
    }
	public void DiscardAfterPhotoTake()
	{
		webCam.Stop();
        webCam = null;

        Application.LoadLevelAsync("FaceMorpherCam");
	}
      
    void Update()
    {

        if (CameraMode)
        {
            // No camera, or the camera already released while the next scene loads.
            if (webCam == null) return;
            // The feed is held paused only while both flags are set, as SetTexture and EditPicture
            // leave them. Otherwise Play is called every frame, so clearing the flags resumes the
            // live feed.
            if (EditMode && ChooseMode == true)
            {
                webCam.Pause();

            }
            else
            {
                webCam.Play();
            }
            // baseRotation keeps the plane's rotation without the video rotation angle, so the
            // angle is applied once rather than again every frame.
            WrapPlane.transform.rotation = baseRotation * Quaternion.AngleAxis(webCam.videoRotationAngle, Vector3.up);
            WrapPlane.transform.renderer.material.mainTexture = webCam;
            baseRotation = WrapPlane.transform.rotation * Quaternion.AngleAxis(-webCam.videoRotationAngle, Vector3.up);
        }

        else
        {
			// Without a camera, the snapshot and first-discard buttons are hidden every frame.
			TakeSnapShot.SetActive(false);
			FirstDiscardButton.SetActive(false);
            // A set texture starts PhotoIsLoaded once, which runs EditPicture; EditMode marks it
            // started.
            if (!PresetPictureMode)
            {
                if (WrapPlane.transform.renderer.material.mainTexture != null && !EditMode)
                {
                    EditMode = true;
                    StartCoroutine(PhotoIsLoaded());
                }
                else
                {
                }
                
            }
            else if (!EditMode)
            {
				// The sample index comes from the PlayerPrefs key "SPNumber", which is 0 when
				// unset, or from DevelopmentPicNBr when Development is on. It must be a valid
				// index into SamplePhotos.
				int PPMode;
	            if(!Development) 
				{	
					PPMode = PlayerPrefs.GetInt("SPNumber");
				}
				else
				{
					PPMode = DevelopmentPicNBr;	
				}
				WrapPlane.transform.renderer.material.mainTexture = SamplePhotos[PPMode];
                EditMode = true;
                StartCoroutine(PhotoIsLoaded());
            }
			
            baseRotation = WrapPlane.transform.rotation;
        }
    }
	
	/// <summary>
	/// The 0.1 s wait lets the new texture be applied before the edit UI replaces the start
	/// buttons.
	/// </summary>
	public IEnumerator PhotoIsLoaded()
	{
		yield return new WaitForSeconds(0.1f);
		EditPicture();
	}

    public void TakeDaSnap()
    {
        StartCoroutine(HideButtons(1.0f));
    }

    /// <summary>
    /// Handles, sliders and HideObjects are hidden first, and the one-second wait gives the hidden
    /// state time to render before capture.
    /// </summary>
    IEnumerator HideButtons(float timer)
    {
		foreach(GameObject Handler in Handlers)
		{
			Handler.SetActive(false);
		}
		foreach(GameObject Slider in Sliders)
		{
			Slider.SetActive(false);
		}
		foreach(GameObject HideObject in HideObjects)
		{
			HideObject.SetActive(false);
		}
        yield return new WaitForSeconds(1f);

        // Renders RenderCamera offscreen at the screen size with a 24-bit depth buffer. ReadPixels
        // reads from RenderTexture.active, so that is set before the read and both targets are
        // cleared afterwards so later rendering goes back to the screen.
        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        RenderCamera.targetTexture = rt;
        Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        RenderCamera.Render();
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        RenderCamera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        byte[] bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);

        filename = ScreenShotName(resWidth, resHeight);
        filedestination = filename;
        // filename already holds the full folder path from ScreenShotName, so this writes there.
        System.IO.File.WriteAllBytes(filename, bytes);

        OnCapture = false;
        // The timer argument, 1 s from TakeDaSnap, delays the feedback labels and the media scan
        // after the file is written.
        yield return new WaitForSeconds(timer);
        FilePath.text = filedestination;
        FeedBackText.text = filename;
        ContextJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The scan receives the current Android activity, the saved path and the PNG MIME type, so
        // other apps can list the new image.
        StorageJavaClass.CallStatic<string>("MediaScanner", ContextJavaClass.GetStatic<AndroidJavaObject>("currentActivity"), filedestination, "image/png");
		// After saving, the screen always goes back to the mode chooser through Discard.
		Discard();
		
    }

    /// <summary>
    /// Waits until the download completes and only logs an error; the loaded data is not used here.
    /// </summary>
    IEnumerator loadImageUrl(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error != null)
        {
            Debug.LogError("WWW Error: " + www.error);
        }
    }

    void hideProgress()
    {
        EtceteraAndroid.hideProgressDialog();
    }

    // handle the callback from the image picker plugin
    public void textureLoaded(string imagePath, Texture2D texture)
    {
		
        image = texture;
        WrapPlane.renderer.material.mainTexture = texture;
        StartCoroutine(PhotoIsLoaded());
    }
	
	/// <summary>
	/// Both branches reset the melt and load "ModeChoose". Only camera mode has a webcam to stop,
	/// and that path needs webCam to be non-null.
	/// </summary>
	public void Discard()
	{
		MeltControl.ResetMelt();
		if (CameraMode)
        {
            webCam.Stop();
            webCam = null;

            Application.LoadLevelAsync("ModeChoose");
			EditMode = false;
			ChooseMode = false;
        }
        else
        {
			EditMode = false;
			ChooseMode = false;
            Application.LoadLevelAsync("ModeChoose");
        }
	}

    /// <summary>
    /// Freezing the frame and setting both flags makes Update keep the webcam paused on the chosen
    /// image.
    /// </summary>
    public void SetTexture()
    {
        if (CameraMode)
        {
            webCam.Pause();
            TakeSnapShot.SetActive(false);
            UseButton.SetActive(true);
			FirstDiscardButton.SetActive(true);
        }
        EditMode = true;
        ChooseMode = true;
    }
    public void EditPicture()
    {
       EditMode = true;
       ChooseMode = true;
       UseButton.SetActive(false);
	   FirstDiscardButton.SetActive(false);
       BGPlane.SetActive(false);
       EditButtons.SetActive(true);
		foreach(GameObject Handler in Handlers)
		{
			Handler.SetActive(false);
		}
		foreach(GameObject Slider in Sliders)
		{
			Slider.SetActive(false);
		}
    }

    /// <summary>
    /// Clearing both flags lets Update resume the live feed on the next frame.
    /// </summary>
    public void ReTakeSnapshot()
    {
        EditButtons.SetActive(false);
        TakeSnapShot.SetActive(true);
        EditMode = false;
        ChooseMode = false;
		foreach(GameObject Handler in Handlers)
		{
			Handler.SetActive(false);
		}
		foreach(GameObject Slider in Sliders)
		{
			Slider.SetActive(false);
		}
        DragHandler.enabled = false;
    }
	/// <summary>
	/// Reads the current screen rather than RenderCamera, and always writes "myImage.png" under
	/// persistentDataPath, replacing the previous file.
	/// </summary>
	private string saveScreenshotToSDCard()
    {
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels( new Rect( 0, 0, Screen.width, Screen.height ), 0, 0, false);
        byte[] pngData = texture.EncodeToPNG();
        Object.Destroy( texture );

        var path = System.IO.Path.Combine( Application.persistentDataPath, "myImage.png" );
        System.IO.File.WriteAllBytes( path, pngData );

        return path;
    }
    #region ResultScripts

    /// <summary>
    /// Opening the melt menu closes the save and transform groups first; a second call closes the
    /// melt menu.
    /// </summary>
    public void MeltResult()
    {
		SaveModeButtons.SetActive(false);
        TransformButtons.SetActive(false);
        if (!MeltActive)
        {
            MeltButtons.SetActive(true);
            MeltActive = true;
        }
        else
        {
            MeltButtons.SetActive(false);
            MeltActive = false;
        }
    }
    public void EditResult()
    {
		SaveModeButtons.SetActive(false);
        MeltButtons.SetActive(false);
        if(!TransformActive)
        {
            TransformButtons.SetActive(true);
            TransformActive = true;
        }
        else
        {
            TransformButtons.SetActive(false);
            TransformActive = false;
        }
		foreach(GameObject Handler in Handlers)
		{
			Handler.SetActive(false);
		}
		foreach(GameObject Slider in Sliders)
		{
			Slider.SetActive(false);
		}

    }

    /// <summary>
    /// Turns on free dragging with the handles shown and turns off the scale handler, so only one
    /// of the two acts on input.
    /// </summary>
    void EditMoveResult()
    {
        DragHandler.enabled = true;
        MeltScale.enabled = false;
		foreach(GameObject Handler in Handlers)
		{
			Handler.SetActive(true);
		}
		foreach(GameObject Slider in Sliders)
		{
			Slider.SetActive(false);
		}
        MeltButtons.SetActive(false);
        MeltActive = false;
    }
    /// <summary>
    /// The minus and plus variants differ only in ScaleMinus; both show the handles and disable
    /// dragging.
    /// </summary>
    void EditScaleResultMinus()
    {
        DragHandler.enabled = false;
        MeltScale.enabled = true;
        MeltScale.ScaleMinus = true;
		foreach(GameObject Handler in Handlers)
		{
			Handler.SetActive(true);
		}
		foreach(GameObject Slider in Sliders)
		{
			Slider.SetActive(false);
		}
        MeltButtons.SetActive(false);
        MeltActive = false;
    }
    void EditScaleResultPlus()
    {
        DragHandler.enabled = false;
        MeltScale.enabled = true;
        MeltScale.ScaleMinus = false;
		foreach(GameObject Handler in Handlers)
		{
			Handler.SetActive(true);
		}
		foreach(GameObject Slider in Sliders)
		{
			Slider.SetActive(false);
		}
        MeltButtons.SetActive(false);
        MeltActive = false;
    }
    /// <summary>
    /// Slider indices are fixed, so Sliders needs at least five entries: 0 and 1 for move, 2 and 3
    /// for scale, and 4 for rotate.
    /// </summary>
    void ScaleResult()
    {
        MeltScale.enabled = false;
        DragHandler.enabled = false;
        TransformButtons.SetActive(false);
        Scale = true;
        Rotate = false;
        Edit = false;
        Move = false;
		foreach(GameObject Handler in Handlers)
		{
			Handler.SetActive(false);
		}
		Sliders[2].SetActive(true);
		Sliders[3].SetActive(true);
		Sliders[0].SetActive(false);
		Sliders[1].SetActive(false);
		Sliders[4].SetActive(false);
        TransformActive = false;
    }
    void MoveResult()
    {
        MeltScale.enabled = false;
        DragHandler.enabled = false;
        TransformButtons.SetActive(false);
        Scale = false;
        Move = true;
        Edit = false;
        Rotate = false;
		foreach(GameObject Handler in Handlers)
		{
			Handler.SetActive(false);
		}
		Sliders[0].SetActive(true);
		Sliders[1].SetActive(true);
		Sliders[2].SetActive(false);
		Sliders[3].SetActive(false);
		Sliders[4].SetActive(false);
        TransformActive = false;
    }
    void RotateResult()
    {
        MeltScale.enabled = false;
        DragHandler.enabled = false;
        TransformButtons.SetActive(false);
		foreach(GameObject Handler in Handlers)
		{
			Handler.SetActive(false);
		}
		Sliders[4].SetActive(true);
		Sliders[0].SetActive(false);
		Sliders[1].SetActive(false);
		Sliders[2].SetActive(false);
		Sliders[3].SetActive(false);
        TransformActive = false;
    }
	/// <summary>
	/// Clears handles, sliders and the other menus, then toggles the save and share group.
	/// </summary>
	public void SocialResult()
    {
		foreach(GameObject Handler in Handlers)
		{
			Handler.SetActive(false);
		}
		foreach(GameObject Slider in Sliders)
		{
			Slider.SetActive(false);
		}
		MeltButtons.SetActive(false);
        TransformButtons.SetActive(false);
		if(!SaveModeEnabled)
		{
			SaveModeButtons.SetActive(true);
			SaveModeEnabled = true;
		}
		else
		{
			SaveModeButtons.SetActive(false);
			SaveModeEnabled = false;
		
		}
    }
    #endregion
	public GameObject ShareButton;
	public GameObject SaveButton;
	public GameObject EsCapeButton;
	public GameObject SaveModeButtons;
	public GameObject FirstDiscardButton;
	public bool SaveModeEnabled;
	/// <summary>
	/// Mode flags shared by Update and the result menus. EditMode and ChooseMode together pause the
	/// camera, and the *Active flags remember which menu is open.
	/// </summary>
	public bool Move, Scale, Rotate, Edit, ChooseMode, EditMode, MeltActive, TransformActive;
	public GameObject BtnBackGround;
    public GameObject[] HideObjects;
    public ScaleMeltHandler MeltScale;
	
	/// <summary>
	/// When set, and when not in camera mode, Update loads a picture from SamplePhotos instead of
	/// waiting for a picked image.
	/// </summary>
	public bool PresetPictureMode;
	public Texture2D[] SamplePhotos;
	public bool Development;
	public int DevelopmentPicNBr;
}
