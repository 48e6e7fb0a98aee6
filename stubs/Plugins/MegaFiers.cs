// Stand-in for the MegaFiers mesh modifiers: the stretch modifier, the modifier stack and its bounding box.
using UnityEngine;

public class MegaBox3
{
}

public class MegaModifiers : MonoBehaviour
{
}

public class MegaModifyObject : MegaModifiers
{
}

public class MegaStretch : MonoBehaviour
{
	public float amount;
}
