using UnityEngine;

public class PageFlip : MonoBehaviour {

	public bool DoFlip;
}
