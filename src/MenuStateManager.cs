using UnityEngine;

public class MenuStateManager : MonoBehaviour
{
	public static void enterState(int stateID)
	{
		throw new System.NotImplementedException();
	}

	public static void enterStateUsingGameObject(GameObject go)
	{
		throw new System.NotImplementedException();
	}
}
