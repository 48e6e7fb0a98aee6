/*
 * Downloads the image at url on startup and shows it on this object's material.
 */
using UnityEngine;
using System.Collections;

public class Capture : MonoBehaviour {

	public string url = "http://images.earthcam.com/ec_metros/ourcams/fridays.jpg";
	
	IEnumerator Start() {
		
		WWW www = new WWW (url);
		yield return www;
		renderer.material.mainTexture = www.texture;
	}
}
