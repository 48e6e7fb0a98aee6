using UnityEngine;

public class BaseGameScript : MonoBehaviour
{
	public bool isPlayState()
	{
		throw new System.NotImplementedException();
	}

	public string getResultGameString()
	{
		throw new System.NotImplementedException();
	}
}
