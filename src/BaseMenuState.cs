using UnityEngine;

/// <summary>
/// One menu state; only the state that is on draws its GUI.
/// </summary>
public class BaseMenuState : MonoBehaviour
{
	public int m_stateID;
	public bool m_on;
	public GUISkin guiSkin0;

	public virtual void OnEnable()
	{
	}

	public virtual void OnDisable()
	{
	}

	void OnGUI()
	{
		if(m_on)
		{
			onGUI();
		}
	}

	public virtual void onGUI()
	{
	}
}
