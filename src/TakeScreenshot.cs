/*
 * Saves a numbered PNG screenshot each time Space is pressed, named after the loaded level.
 */
using UnityEngine;

public class TakeScreenshot : MonoBehaviour
{
	public int screenNom;
		
	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			string fileName = Application.dataPath;
			// Removes the last six characters, the trailing Assets folder name.
			fileName = fileName.Substring(0, fileName.Length-6);
			fileName = fileName + Application.loadedLevelName + screenNom.ToString() + ".png";
			
			Debug.Log( "captureScreenshot:" + fileName);
			Application.CaptureScreenshot(fileName);
			screenNom++;
		}
	}
}
