using UnityEngine;

public class Misc
{
	public static int getGold()
	{
		throw new System.NotImplementedException();
	}

	public static void setGold(int gold)
	{
		throw new System.NotImplementedException();
	}

	public static bool isMobilePlatform()
	{
		throw new System.NotImplementedException();
	}

	public static void createAndDestroyGameObject(GameObject prefab, Vector3 pos, float time)
	{
		throw new System.NotImplementedException();
	}
}
