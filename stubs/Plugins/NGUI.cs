// Stand-in for NGUI's UILabel and UISlider widgets: components that keep their state; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISlider : MonoBehaviour
{
}
