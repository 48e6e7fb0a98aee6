using UnityEngine;
using System.Collections;

/// <summary>
/// Quit/resume overlay drawn with OnGUI. The PlayerPrefs key is spelled "FromEnrty" everywhere, and
/// every read and write must use that exact spelling.
/// </summary>
public class quitMenuTest : MonoBehaviour
{
	public bool printDebug;
	public Texture2D imageBackground;
	public bool quitActive;
	public  int nextLevel = 1; // Index number in build settings of next level
	public  Texture2D imageBackgroundResume; // Image for Resume
	public float raybanDistance = 5.0f;
	public bool timeFreeze = true;
	
	private Camera m_Camera;
	private bool amActive;
	private GameObject myContainer;
	private float savedTimeScale;
	
	public bool rayban;
	private bool setTimeFreeze;
	
	public int setToFront = -2000000;
	
	private bool dieApp;
	private int fromEntryValue = 99;
	
	private bool resumeActive;

	private float guiRatio;
	private float placingx;
	private float placingy;
	private float sWidth;
	private float sHeigth;
	public bool LeftTop;
	public bool MiddleTop;
	public bool RightTop;
	public bool LeftMiddle;
	public bool Middle;
	public bool RightMiddle;
	public bool LeftBottom;
	public bool MiddleBottom;
	public bool RightBottom;
	public int marginOverall;
	public int marginLeft;
	public int marginRight;
	public int marginTop;
	public int marginBottom;
	public float imageSizeLandscape;
	public float imageSizePortrait;
	private float imageSize;
	private float myProportion;
	private float adX;
	private float adY;
	private float imageSizeY;
	private float imageSizeX;
	
    public int gotoQuitLevel;	
	
	
	void Start () 
	{
		// GetInt returns 0 when the key was never written, so a first launch reads 0, not the
		// field's 99.
		fromEntryValue = PlayerPrefs.GetInt("FromEnrty");
		
		sWidth = UnityEngine.Screen.width;
		sHeigth = UnityEngine.Screen.height;
		
		placingx = sWidth / 2;
		placingy = sHeigth / 2;
		
		if (sWidth > sHeigth)
		{
			imageSize = imageSizeLandscape;
		}
		else
		{
			imageSize = imageSizePortrait;
		}
		
		// first get the correct proportion that the image will 
		// be displayed in.
		float proportionHeight = (float)Screen.height / (float) imageBackground.height;
		// Screen-to-texture ratios per axis. The smaller one keeps the image inside both axes. For
		// example, a 1280x720 screen with a 512x256 image gives proportionHeight 2.8125 and
		// proportionWidth 2.5, so 2.5 is used.
		float proportionWidth = (float)Screen.width / (float) imageBackground.width;
		
		// now get the sizeY sizeX of the image accounting for
		// the displayed proportion and image size property.
		imageSizeY = imageBackground.height / 2f * imageSize; 
		// Half the texture size, scaled by the inspector size. Drawn sizes multiply this again by
		// myProportion.
		imageSizeX = imageBackground.width / 2f * imageSize;
		
		// lets just create the adX and adY placemnent numbers
		// that will position the image without having to call specifics
		// then it is just a call to draw the texture with these numbers as position
		
		if (proportionHeight < proportionWidth)
		{
			myProportion = proportionHeight;
		}
		else
		{
			myProportion = proportionWidth;
		}
		createImage();
	}
	
	/// <summary>
	/// The anchor flags are tested in order, so when several are set the last one wins, with
	/// RightBottom highest. With none set, adX and adY stay 0, which is the top-left corner.
	/// </summary>
	void createImage()
	{
		if (LeftTop) 
		{
			adX = ((marginOverall + marginLeft) * myProportion) ;
			adY =  (marginOverall + marginTop) * myProportion ;
		}
		if (MiddleTop) 
		{
			adX = (placingx - imageSizeX/2 * myProportion);
			adY =  (marginOverall + marginTop) * myProportion ;
		}
		if (RightTop) 
		{
			adX = (sWidth - (imageSizeX + marginOverall + marginRight) * myProportion);
			adY =  (marginOverall + marginTop) * myProportion ;
		}
		
		if (LeftMiddle) 
		{
			adX = ((marginOverall + marginLeft) * myProportion) ;
			adY =  (placingy - imageSizeY/2 * myProportion);
		}
		if (Middle) 
		{
			adX = (placingx - imageSizeX/2 * myProportion);
			adY =  (placingy - imageSizeY/2 * myProportion);
		}
		if (RightMiddle) 
		{
			adX = (sWidth - (imageSizeX + marginOverall + marginRight) * myProportion);
			adY =  (placingy - imageSizeY/2 * myProportion);
		}
		
		if (LeftBottom) 
		{
			adX = ((marginOverall + marginLeft) * myProportion) ;
			adY =  (sHeigth - (imageSizeY + marginOverall + marginBottom) * myProportion);
		}
		if (MiddleBottom) 
		{
			adX = (placingx - imageSizeX/2 * myProportion);
			adY =  (sHeigth - (imageSizeY + marginOverall + marginBottom) * myProportion);
		}
		if (RightBottom) 
		{
			adX = (sWidth - (imageSizeX + marginOverall + marginRight) * myProportion);
			adY =  (sHeigth - (imageSizeY + marginOverall + marginBottom) * myProportion);
		}
	}
	
	public void OnApplicationPause()
	{
		// Skipped while the quit menu is up, so the two overlays are not opened together.
		if (!quitActive)
		{
			fromEntryValue = PlayerPrefs.GetInt("FromEnrty");
			resumeActive = true;
			if (rayban)
			{
				RayBanObject();
			}
			
			if (timeFreeze)
			{
				setTimeFreeze = true;
			}
		}
	}
	
	IEnumerator QuitWait()
	{
		if (printDebug)
		{
			Debug.Log("IEnumerator QuitWait()");
		}
		// The dieApp latch stops repeated quit requests from starting more than one quit.
		if (!dieApp)
		{
			dieApp = true;
			// Yields a single frame so the current frame finishes before Application.Quit.
			for (int i = 0; i < 1; i++) {
				yield return null; // skip "1" frame 
			}
			
			Application.Quit();
		}
	}
	
	void OnApplicationQuit()
	{
		if (printDebug)
		{
			Debug.Log("void OnApplicationQuit()");
		}
		
		// Stores 99 so the next launch is treated as a normal entry.
		PlayerPrefs.SetInt("FromEnrty", 99);
		fromEntryValue = PlayerPrefs.GetInt("FromEnrty");
		
		// Kills the process outright, so nothing scheduled after this runs, the engine's save of the
		// preferences included: they are saved first.
		PlayerPrefs.Save();
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}
	
	void RayBanObject() 
	{
		// Looked up by name so only one blocker exists. The name must match the one set below.
		if (GameObject.Find("RayBan Object (Quit Menu)") == null) 
		{
			m_Camera = Camera.main;
			amActive = true;
			myContainer = new GameObject();
			myContainer.name = "RayBan Object (Quit Menu)";
			// A huge, thin collider in front of the camera catches touches and rays meant for the
			// scene while the menu is shown. It is moved nearClipPlane + 5 along the camera's forward.
			myContainer.transform.localScale = new Vector3(1000, 1000, 0.1f);
			myContainer.transform.position = transform.position;
			myContainer.AddComponent<BoxCollider>();
			myContainer.transform.position = m_Camera.transform.position;
				
			myContainer.transform.position += m_Camera.transform.forward * (m_Camera.nearClipPlane + 5.000001f);
		}
	}
	
	void OnGUI() 
	{
		if (quitActive)
		{
			// On the start scene, the menu only appears once the entry value is 99.
			if(fromEntryValue == 99 || Application.loadedLevel != 0)
			{
				GUI.depth = setToFront;

				
				GUI.DrawTexture(new Rect(adX, 
				                         adY, 
				                         imageSizeX * myProportion, imageSizeY * myProportion), imageBackground);
				
				// Alpha 0 hides the buttons, so the background art supplies their look. Button
				// rects are texture pixels scaled by myProportion * imageSize.
				GUI.color = new Color(1f, 1f, 1f, 0f);
				
				// QUIT
				if (GUI.Button(new Rect(adX + 8 * myProportion * imageSize ,
				                        adY + 68 * myProportion * imageSize,
				                        80 * myProportion * imageSize , 
				                        56 * myProportion * imageSize ), "quit"))
				{
					// Restored only if a positive scale was captured. Otherwise the game would
					// stay frozen at 0.
					if (savedTimeScale > 0)
					{
						Time.timeScale = savedTimeScale;
					}
					setTimeFreeze = false;
					amActive = false;
					if (rayban)
					{
						Destroy(myContainer);
					}
					quitActive = false;
					
					// If it is in the Start Screen
					if(Application.loadedLevel == 0 && fromEntryValue == 1)
					{
						if (printDebug)
						{
							Debug.Log("FromEntryValue = " + fromEntryValue + " -- QuitWait");
						}
						// This is called once the app is paused from the Start screen 
						PlayerPrefs.SetInt("FromEnrty", 2);
						fromEntryValue = 2;
						StartCoroutine(QuitWait());
					}
					else if(Application.loadedLevel > 0)
					{
						if (printDebug)
						{
							Debug.Log("FromEntryValue = " + fromEntryValue + " -- GoToPostAd");
						}
						
						// This is called if quit is pressed when in the game
						Application.LoadLevelAsync(gotoQuitLevel);
					}
					else
					{
						if (printDebug)
						{
							Debug.Log("ELSE " + "FromEntryValue = " + fromEntryValue + " -- QuitWait");
						}
						// This is a "just in case" if no other part of the if statement is true.
						PlayerPrefs.SetInt("FromEnrty", 2);
						fromEntryValue = 2;
						StartCoroutine(QuitWait());
					}
				}
				
				// MORE
				if(GUI.Button(new Rect(adX + 88 * myProportion * imageSize  , 
				                       adY + 68 * myProportion * imageSize, 
				                       80 * myProportion * imageSize, 
				                       56 * myProportion * imageSize ), "more"))
				{
					if (savedTimeScale > 0)
					{
						Time.timeScale = savedTimeScale;
					}
					
					setTimeFreeze = false;
					amActive = false;
					if (rayban)
					{
						Destroy(myContainer);
					}
					quitActive = false;
					// This is the link to the store page
					Application.OpenURL("market://details?id=com.example.samplegame");
				}
				
				// CANCEL
				if(GUI.Button(new Rect(adX + 168 * myProportion * imageSize, 
				                       adY + 68 * myProportion * imageSize, 
				                       81 * myProportion * imageSize, 
				                       56 * myProportion * imageSize), "cancel"))
				{
					if (savedTimeScale > 0)
					{
						Time.timeScale = savedTimeScale;
					}
					setTimeFreeze = false;
					amActive = false;
					if (rayban)
					{
						Destroy(myContainer);
					}
					quitActive = false;
					// If it is in the Start Screen
					if(Application.loadedLevel == 0 && fromEntryValue == 1)
					{
						PlayerPrefs.SetInt("FromEnrty", 99);
					}
					else
					{
						PlayerPrefs.SetInt("FromEnrty", 99);
						// Checking for the existence of this object will determine
						// name of the Prefab used
						if (GameObject.Find("QuitController"))
						{
							this.gameObject.SetActive(false);
							return;
						}
					}
				}
				else
				{
					// Runs every frame that Cancel is not pressed. The scale is saved before being
					// set to 0; in the reverse order the saved value would be 0.
					if (Time.timeScale > 0)
					{
						savedTimeScale = Time.timeScale;
						
						if(setTimeFreeze)
						{
							Time.timeScale = 0;
						}
					}
				}
			}
		}
		
		if(resumeActive)
		{
			GUI.depth = setToFront;
			GUI.DrawTexture(new Rect(adX, 
			                         adY, 
			                         imageSizeX * myProportion, imageSizeY * myProportion), imageBackgroundResume);
			
			GUI.color = new Color(1f, 1f, 1f, 0.7f);
			
			// The Resume button appears once time is frozen, or at once with timeFreeze off, when
			// timeScale stays positive.
			if (Time.timeScale > 0)
			{
				savedTimeScale = Time.timeScale;
				
				if(setTimeFreeze)
				{
					Time.timeScale = 0;
				}
			}
			if (Time.timeScale == 0 || !setTimeFreeze)
			{
				// RESUME
				if (GUI.Button(new Rect(adX + 49 * myProportion * imageSize ,
				                        adY + 56 * myProportion * imageSize,
				                        154 * myProportion * imageSize , 
				                        51 * myProportion * imageSize), " "))
				{
					if (savedTimeScale > 0)
					{
						Time.timeScale = savedTimeScale;
					}
					setTimeFreeze = false;
					amActive = false;
					if (rayban)
					{
						Destroy(myContainer);
					}
					quitActive = false;
					resumeActive = false;
				}
			}
		}
	}
	
	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if (!resumeActive)
			{
				quitActive = true;
				if (rayban)
				{
					RayBanObject();
				}
				
				if (timeFreeze)
				{
					setTimeFreeze = true;
				}
			}
			
			fromEntryValue = PlayerPrefs.GetInt("FromEnrty");
			
			// This is called if fromEntryValue = 2
			// fromEntryValue is set when the "Quit" button is clicked
			if ((fromEntryValue == 2) || (Application.loadedLevel == 0 && fromEntryValue == 1))
			{
				if(fromEntryValue != 99)
				{
					if (printDebug)
					{
						Debug.Log("Update ----- Quit Pressed");
					}
					// This is called on a quit command and just before the app closes
					PlayerPrefs.SetInt("FromEnrty", 99);
					
					StartCoroutine(QuitWait());
				}
			}
			
			// Escape on the start scene with value 99 loads nextLevel. isLoadingLevel stops a
			// repeat load while one is in progress.
			if (Application.loadedLevel == 0 && fromEntryValue == 99 && !Application.isLoadingLevel)
			{
				Application.LoadLevel(nextLevel);
			}
		} 
		
		if (amActive)
		{
			// Keeps the blocker facing the camera as it turns.
			myContainer.transform.LookAt(myContainer.transform.position + m_Camera.transform.rotation * Vector3.back, 
			                             m_Camera.transform.rotation * Vector3.up);
		}
	}	
}
