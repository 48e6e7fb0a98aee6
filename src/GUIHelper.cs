using UnityEngine;

/// <summary>
/// GUI rects are given in fractions of the screen; these turn them into pixels.
/// </summary>
public class GUIHelper
{
	public static Rect screenRect(Rect r)
	{
		return screenRect(r.x, r.y, r.width, r.height);
	}

	public static Rect screenRect(float x, float y, float w, float h)
	{
		return new Rect(x * Screen.width, y * Screen.height, w * Screen.width, h * Screen.height);
	}
}
