using System;
using UnityEngine;

/// <summary>
/// An upgrade bought with gold: its level is kept in the prefs under itemID, goldCost holds the
/// price of each next level.
/// </summary>
[Serializable]
public class BaseItem
{
	public string itemID;
	public int offset;
	public int maxLevel;
	public int[] goldCost;

	public int getCurrentLevel()
	{
		return PlayerPrefs.GetInt(itemID);
	}

	public int getMaxLevel()
	{
		return maxLevel;
	}

	public int getGoldCost()
	{
		return goldCost[Mathf.Min(getCurrentLevel(), goldCost.Length - 1)];
	}

	// Raises the level by one if it is below maxLevel and there is gold enough for it.
	public void attemptUpgrade()
	{
		int gold = Misc.getGold();
		int cost = getGoldCost();
		if(getCurrentLevel() < maxLevel && gold >= cost)
		{
			Misc.setGold(gold - cost);
			PlayerPrefs.SetInt(itemID, getCurrentLevel() + 1);
		}
	}
}
