// Stand-in for the replay recorder plug-in: records the input of a round or plays one back from a file.
using UnityEngine;

public class ReplayManager : MonoBehaviour
{
	public static void record()
	{
		throw new System.NotImplementedException();
	}

	public static void loadFromFile(string fileName)
	{
		throw new System.NotImplementedException();
	}
}
