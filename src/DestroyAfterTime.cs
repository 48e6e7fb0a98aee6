/*
 * Start waits waitTime seconds as a coroutine, then destroys this object.
 */
using UnityEngine;
using System.Collections;

public class DestroyAfterTime : MonoBehaviour {

	public float waitTime;

	IEnumerator Start () {
		yield return new WaitForSeconds(waitTime);
		Destroy(gameObject);
	}
}
