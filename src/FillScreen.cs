using UnityEngine;

public class FillScreen : MonoBehaviour {
	public float DistanceValue;
	
	/// <summary>
	/// Each frame the object sits DistanceValue past the near plane and is scaled to fill the view.
	/// Example: fov 60 at distance 10 gives height 2·tan30°·10 ≈ 11.55, width that times aspect.
	/// </summary>
	void Update(){
        Camera theCam = Camera.main;
        //get the distance value between the cameraNear plane
        float distance = theCam.nearClipPlane + DistanceValue;

        gameObject.transform.position = theCam.transform.position + theCam.transform.forward * distance;

        // compute the new scale
        float imageHeight = Mathf.Tan(theCam.fov * Mathf.Deg2Rad * 0.5f) * distance * 2f;

        //Apply the new scale
        gameObject.transform.localScale = new Vector3(imageHeight * theCam.aspect, imageHeight, 0.1f);

    }
	

}
