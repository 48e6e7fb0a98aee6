using UnityEngine;

public class CheckOptimization : MonoBehaviour {

	private bool checkDone;
	//here we do some frames before start optimize to generate an obligation of hardware resources
	//sometimes the shader loading needs some time, in this time we can pre-load them
	//because we cant. this frames are needed for a generated obligation of this resources
	//don't change the number, except if you are 100% sure what you do ;o)
	public int passedFrames = 10;//countdown of frames
	private bool doOptimize = true;//this is the check of optimization, to activate in the deployments
	private bool memoryFreed;
	public int preLoadMemoryMB = 20;//preload 20MB of ram to prevet lower-CPU/GPU devices to be slow startup activated by memory tracking

	void Start () {
		// Runs only in the "pread" phase with optimizeAppSlow off. Otherwise memoryFreed stays
		// false and Update does nothing.
		if (GameObject.Find("_KC Global Variable - do not destroy") && GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().global_postpread == "pread" && !GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().optimizeAppSlow) {
			//first generating a big obligation of memory usage (~20m) for unity watched preload, then release it later on.
			//so if this starts really as preload the optimization startup will automatically on lower end / lower ram devices switch
			//to optimized startup instead of loading never ending literally startup shaders and needless create overload
			object[] obj = new object[1024 * preLoadMemoryMB]; //preload: 1024 kb = 1mb per loaded = 20mb
			for (int i = 0; i < 1024 * preLoadMemoryMB; i++) {
				obj[i] = new byte[1024];
			}
			obj = null; //release memory

			memoryFreed = true;
		}
	}

	void Update () {
		if (memoryFreed && GameObject.Find("_KC Global Variable - do not destroy") && !GameObject.Find("_KC Global Variable - do not destroy").GetComponent<GlobalVariables>().optimizeAppSlow) {
			// After passedFrames Update calls, 10 by default, the optimizer runs once. The
			// explosion example is then removed and this object destroys itself.
			passedFrames = passedFrames - 1;
			if (passedFrames <= 0 && doOptimize && !checkDone) {
				//the needed scripts are attached as childs to the ResolutionScriptPrefab
				//this scripts check at this point everything that is to check 
				//like devices capabilities, the player initial settings, the quality masterlevels
				//and the orientation of the app
				GameObject.Find("Optimize Screen Resolution").GetComponent<OptimizeScreen>().calculateOptimization();
				if (GameObject.Find("Exploding Object (Mesh Explosion)")) {
					Destroy(GameObject.Find("Exploding Object (Mesh Explosion)"));
				}
				checkDone = true;
				Destroy(this.gameObject);
			}
		}
	}
}
