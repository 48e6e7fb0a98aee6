using UnityEngine;

/// <summary>
/// Loads the GPU with temporary children of this object while a black cover hides them.
/// </summary>
public class CreateObjects: MonoBehaviour
{
	//if here is a boolean set to true, there will be generated some objects
	//so even the lowest device, even with only one draw call will stuck and the phase where
	//the shaders are generate runs a little bit more faster
	public bool generateOwnObjects = true;
	//here you can set how many draw calls the phase where shaders are generated will use
	public float howManyDrawCalls = 30;
	//if your application has no standard, use here your App or Menu / Level objects in an array
	//they are instantiate and added at the differnent hardware minimum scenarios as much as you like
	public GameObject[] yourObjects;
	public bool showHidingGuiTexture = true;
	private UnityEngine.Texture2D blackTexture;

	void Start()
	{
		blackTexture = new UnityEngine.Texture2D(1, 1);
		blackTexture.SetPixel(0,0,UnityEngine.Color.black);
		blackTexture.Apply();

		if (generateOwnObjects) {
			// 30 gives 30 cubes within one unit of the origin. Random scales may be negative,
			// which mirrors a cube.
			for(int i = 0; i < howManyDrawCalls; i++) {
				GameObject myCube = GameObject.CreatePrimitive(PrimitiveType.Cube);
				myCube.transform.parent = transform;
				myCube.transform.position = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
				myCube.transform.localScale = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
				myCube.renderer.material.color = Color.yellow;
			}
		}
		// Null entries are skipped; every copy becomes a child of this object.
		if(yourObjects.Length > 0) {
			foreach(GameObject thisObject in yourObjects) {
				if (thisObject != null) {
					GameObject thisInstantiated = (GameObject)Instantiate(thisObject);
					thisInstantiated.transform.parent = transform;
				}
			}
		}
	}

	public void OnGUI() {
		if (showHidingGuiTexture) {
			// A large positive depth draws this cover behind OnGUI output with lower depth, such
			// as the loading symbol, while still hiding the cubes.
			GUI.depth = 200000000;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), blackTexture,ScaleMode.StretchToFill,false);//cover the screen
		}
	}
}
