/*
 * Marks a handle object and names the child that ScaleMeltHandler rescales.
 */
using UnityEngine;

public class MyChild : MonoBehaviour {

	public GameObject Child;
}
