using UnityEngine;

public class GUIHelper
{
	public static Rect screenRect(Rect r)
	{
		throw new System.NotImplementedException();
	}

	public static Rect screenRect(float x, float y, float w, float h)
	{
		throw new System.NotImplementedException();
	}
}
