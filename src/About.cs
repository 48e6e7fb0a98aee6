/*
 * Holds version values as public fields that the Inspector or other components can read.
 */
using UnityEngine;

public class About : MonoBehaviour {
	public float versionQualatra = 11.6f;
	public string versionAdmobIOS = "6.2.1";
	public string versionAdmobAndroid = "6.2.1";
	public string versionIAd = "unknown";
	public string versionAdcolony = "2013/09/23";
}
