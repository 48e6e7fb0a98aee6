/*
 * Scales a Rect's position and size per axis; scalars 2 and 0.5 turn (10,10,100,40) into
 * (20,5,200,20).
 */
using UnityEngine;

public class Resizer : MonoBehaviour
{	
	// static
	public static Rect resizeRect( Rect inRect, float scalarX, float scalarY )
	{
		Rect ret = inRect;
		ret.width *= scalarX;
		ret.height *= scalarY;
		ret.x *= scalarX;
		ret.y *= scalarY;
		return ret;
	}
}
