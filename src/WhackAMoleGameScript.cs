using UnityEngine;

public class WhackAMoleGameScript : BaseGameScript
{
	public void myStart()
	{
		throw new System.NotImplementedException();
	}
}
