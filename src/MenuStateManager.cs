using UnityEngine;

/// <summary>
/// Switches the menu states: the state entered is turned on, every other one off.
/// </summary>
public class MenuStateManager : MonoBehaviour
{
	public static void enterState(int stateID)
	{
		foreach(BaseMenuState state in FindObjectsOfType(typeof(BaseMenuState)))
		{
			state.m_on = (state.m_stateID == stateID);
		}
	}

	public static void enterStateUsingGameObject(GameObject go)
	{
		enterState(go.GetComponent<BaseMenuState>().m_stateID);
	}
}
