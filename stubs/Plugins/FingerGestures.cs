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

	public void SetBaseScale()
	{
		throw new System.NotImplementedException();
	}
}
