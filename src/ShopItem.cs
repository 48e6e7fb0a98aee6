/*
 * Draws one shop row: a box with the name and level out of the max, both shifted by offset. Next
 * to it is a cost button that attempts an upgrade, or a disabled "MAXED OUT" button. It returns
 * the rect moved down one row plus a small gap.
 */
using System;
using UnityEngine;

[Serializable]
public class ShopItem : BaseItem
{
	public string upgradeName;
		
	public Rect onGUI(Rect r)
	{
		//Get the rect which this class draws on
		Rect gameArea = r;
		
		gameArea.y+=0.046875f ;
		gameArea.x+=0.020833334f  ;
		gameArea.width =  0.20833333f  ;
		gameArea.height = 0.09375f ;
		GUI.Box(GUIHelper.screenRect(gameArea), (this.upgradeName +" "+ (this.getCurrentLevel() + base.offset).ToString()  
			+" / " + (this.getMaxLevel()+ base.offset).ToString()));
		
		gameArea.x +=0.22916667f;
		gameArea.width = 0.125f;
		if(this.getCurrentLevel() < base.maxLevel)
		{
			GUI.enabled= true;
			if(GUI.Button(GUIHelper.screenRect(gameArea),"Cost:" +  this.getGoldCost().ToString()))
			{
				this.attemptUpgrade();
			}
		}
		else
		{
			GUI.enabled= false;//disabled button because its already at maxlevel
			GUI.Button(GUIHelper.screenRect(gameArea),"MAXED OUT");
		}
		
		gameArea.y += gameArea.height +  0.0078125f;
		
		// Re-enabling here stops the maxed-out disabled state from greying out later controls.
		GUI.enabled= true;
		
		return gameArea;
		
	}
	
}
