using System;
using UnityEngine;

[Serializable]
public class BaseItem
{
	public int offset;
	public int maxLevel;

	public int getCurrentLevel()
	{
		throw new NotImplementedException();
	}

	public int getMaxLevel()
	{
		throw new NotImplementedException();
	}

	public int getGoldCost()
	{
		throw new NotImplementedException();
	}

	public void attemptUpgrade()
	{
		throw new NotImplementedException();
	}
}
