using UnityEngine;

/// <summary>
/// Sits on the flip chart page. DoFlip turns the page over its top edge, half a turn in FlipTime
/// seconds, showing the sheet behind it; then it clears itself, so the next DoFlip turns a new page.
/// </summary>
public class PageFlip : MonoBehaviour {

	public bool DoFlip;
	public float FlipTime = 1.0f;

	private float Turned;

	void Update () {
		if(DoFlip)
		{
			Turned = Mathf.Min(Turned + 180f * Time.deltaTime / FlipTime, 180f);
			transform.localEulerAngles = new Vector3(-Turned, 0f, 0f);
			if(Turned >= 180f)
			{
				DoFlip = false;
				Turned = 0f;
			}
		}
	}
}
