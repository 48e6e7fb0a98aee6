using UnityEngine;

public class Resizer : MonoBehaviour
{	
	// static
	public static Rect resizeRect( Rect inRect, float scalarX, float scalarY )
	{
		// The position is scaled along with the size, so the rect keeps its relative place.
		Rect ret = inRect;
		float z0 = scalarX;
		float z1 = scalarY;
		ret.width *= z0;
		ret.height *= z1;
		ret.x *= z0;
		ret.y *= z1;
		return ret;
	}
}
