using UnityEngine;


/// <summary>
/// Shows the first webcam on this object's material, with a test button drawn on screen.
/// </summary>
public class WebcamTest : MonoBehaviour {

	public string deviceName;  // 딜바이스 이름
	WebCamTexture wct;
	public Texture2D heightmap;
	public Vector3 size = new Vector3(100, 10, 100);

	// Use this for initialization
	void Start () {

		WebCamDevice[] devices = WebCamTexture.devices;
		// A device without a camera has nothing to show.
		if (devices.Length == 0) return;
		deviceName = devices [0].name;
		
		// 400 by 300 at 12 fps is only a requested size and rate; the camera may deliver something
		// different.
		wct = new WebCamTexture(deviceName, 400, 300, 12);  //deviceName, width, height, fps
		renderer.material.mainTexture = wct;  
		wct.Play();
	}

	void photo(){
	}

	void OnGUI(){
		if(GUI.Button (new Rect(10,70,50,30),"Click")){
			photo();
		}
	}
}
