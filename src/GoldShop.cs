/*
 * Draws a gold shop panel in screen-relative coordinates, offset by this object's position, with a
 * header showing current gold. Item rows stack below it: each item's onGUI returns the rect moved
 * past its row, which becomes the next row's start. An optional reset button clears all saved
 * prefs.
 */
using UnityEngine;


public class GoldShop : BaseMenuState
{
	public ShopItem[] items;
	public Rect startRect = new Rect(0.5f,0.2f,0.45f,0.5f);
	public bool saveGoldAfterReset;
	public string resetSTR ="Reset";
	public string shopID ="Gold Shop";
    public bool haveResetButton = true;
	
	public override void onGUI()
	{
		GUI.skin = this.guiSkin0;
		
		//Get the rect which this script draws on
		Rect gameArea = this.startRect;
		gameArea.x += this.transform.position.x;
		gameArea.y += this.transform.position.y;
		
		GUI.Box(GUIHelper.screenRect(gameArea), (this.shopID +"\n" +"Gold:" +Misc.getGold()));
		float originalX = gameArea.x;
		
		gameArea.y +=0.046875f;
		for(int i=0;i< this.items.Length; i++) 
		{
			gameArea.x = originalX;
			gameArea = this.items[i].onGUI(gameArea);
					
		}
		
		gameArea.y +=gameArea.height-   0.09375f;
				
		gameArea.height  = 0.0625f;
        if (haveResetButton)
        {
            if (GUI.Button(GUIHelper.screenRect(gameArea), this.resetSTR))
            {
                // Gold is read before DeleteAll so it can be written back when saveGoldAfterReset
                // is set.
                int gold = Misc.getGold();
                PlayerPrefs.DeleteAll();
                if (this.saveGoldAfterReset)
                {
                    Misc.setGold(gold);
                }
            }
        }
	
	}
}
