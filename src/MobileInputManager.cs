/*
 * Static relay that lets input sources raise move, jump, warp and pause events without knowing who
 * listens; each raise method does nothing when no handler is attached.
 */
using UnityEngine;

public class MobileInputManager : MonoBehaviour {

	public delegate void OnMove(float dir);
	public delegate void OnJump();
	public delegate void OnWarp();
	public delegate void OnPause();

	public static event OnMove onMove;
	public static event OnJump onJump;
	public static event OnWarp onWarp;
	public static event OnPause onPause;

	public static void move(float dir){
		if(onMove!=null){
			onMove(dir);
		}
	}
	
	public static void jump(){
		if(onJump!=null){
			onJump();
		}
	}

	public static void warp(){
		if(onWarp!=null){
			onWarp();
		}
	}
	
	public static void pause(){
		if(onPause!=null){
			onPause();
		}
	}
}
