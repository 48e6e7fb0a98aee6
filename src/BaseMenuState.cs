using UnityEngine;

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

	public virtual void onGUI()
	{
	}
}
