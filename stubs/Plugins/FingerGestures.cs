// Stand-in for the FingerGestures plug-in: the pinch, drag and twist recognizers and the TBPinchToScale toolbox script.
using UnityEngine;

public class PinchRecognizer : MonoBehaviour
{
}

public class DragRecognizer : MonoBehaviour
{
}

public class TwistRecognizer : MonoBehaviour
{
}

public class TBPinchToScale : MonoBehaviour
{
	public Vector3 scaleWeights = Vector3.one;
	// The scale a pinch starts from.
	public Vector3 baseScale = Vector3.one;

	// Takes the object's present scale as the one pinches start from.
	public void SetBaseScale()
	{
		baseScale = transform.localScale;
	}
}
