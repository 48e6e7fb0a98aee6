/*
 * Each public method stores the chosen input type in PlayerPrefs under InputType, then loads the
 * same scene asynchronously.
 */
using UnityEngine;

public class CamModeLoader : MonoBehaviour {
	void Start () {
		
	}
	void Update () {
		
	}
	
	public void CameraModeNormal(){
		PlayerPrefs.SetString("InputType","CameraInput");
		Application.LoadLevelAsync ("Wack_MyBoss_Box_Camera_Office") ;
	}

	public void LibaryModeNormal(){
		PlayerPrefs.SetString("InputType","LibaryInput");
		Application.LoadLevelAsync ("Wack_MyBoss_Box_Camera_Office") ;
	}
}
