// Stand-in for the MegaFiers mesh modifiers: the stretch modifier, the modifier stack and its bounding box.
// With no meshes here, the enabled stack applies the stretch to the object's scale after Update: y by
// 1 + amount, x and z so that the volume stays.
using UnityEngine;

public class MegaBox3
{
}

public class MegaModifiers : MonoBehaviour
{
}

public class MegaModifyObject : MegaModifiers
{
	Vector3 m_baseScale;
	bool m_hasBase;

	void LateUpdate()
	{
		if (!m_hasBase) { m_baseScale = transform.localScale; m_hasBase = true; }
		MegaStretch stretch = GetComponent<MegaStretch>();
		float s = Mathf.Max(0.01f, 1f + (stretch ? stretch.amount : 0f)), side = 1f / Mathf.Sqrt(s);
		transform.localScale = new Vector3(m_baseScale.x * side, m_baseScale.y * s, m_baseScale.z * side);
	}
}

public class MegaStretch : MonoBehaviour
{
	public float amount;
}
