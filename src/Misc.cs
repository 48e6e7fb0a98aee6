using UnityEngine;

public class Misc
{
	public static int getGold()
	{
		return PlayerPrefs.GetInt("Gold");
	}

	public static void setGold(int gold)
	{
		PlayerPrefs.SetInt("Gold", gold);
	}

	public static bool isMobilePlatform()
	{
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
	}

	// Places a copy of the prefab, an effect, and removes it after time seconds.
	public static void createAndDestroyGameObject(GameObject prefab, Vector3 pos, float time)
	{
		if(prefab)
		{
			Object.Destroy(Object.Instantiate(prefab, pos, Quaternion.identity), time);
		}
	}
}
