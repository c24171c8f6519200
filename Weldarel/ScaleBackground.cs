/*
 * Battle background and settings toggle. Start alternates the background between battle1 and
 * battle2 through a static counter shared by all instances, taking it from LocalAssetMng on
 * ANDROID or IOS and falling back to the Resources path, or using that path directly on any other
 * OS. A mouse press toggles the settings layer unless the game has ended; Update hides it after 5
 * seconds, or as soon as the game ends.
 */
using UnityEngine;

[ExecuteInEditMode]

public class ScaleBackground:MonoBehaviour
{
	public bool setting;
	public GameObject layerSetting;
	public SpriteRenderer bg;
	public BattleScene controller;
	float tmpTime;
	float timeHide = 5;
	static int mapId = 1;

	void Start ()
	{
		#region hide setting layer
		layerSetting.SetActive (false);
		#endregion
		
		#region set background image
		// Because mapId is incremented after each use, successive battles use 1, 2, 1, 2.
		if (mapId > 2) {
			mapId = 1;
		}
		string backgroundPath = "battle" + mapId;
		string OS = GGMethod.getInstance ().OS;
		
		if (OS.Equals ("ANDROID"))
    	{
    	    Sprite sp = LocalAssetMng.Instance.GetSprite (backgroundPath);
    	    if (sp == null)
    	    {
    	        bg.sprite = weldarel.util.Util.createSprite ("Image/1ResPack/" + backgroundPath);
    	    }
    	    else
    	    {
    	        bg.sprite = sp;
    	    }
    	    
    	}
    	else if (OS.Equals ("IOS")){
    	    
    	    Sprite sp = LocalAssetMng.Instance.GetSprite (backgroundPath);
    	    if (sp == null)
    	    {
    	        bg.sprite = weldarel.util.Util.createSprite ("Image/1ResPack/" + backgroundPath);
    	    }
    	    else
    	    {
    	        bg.sprite = sp;
    	    }
    	}
    	else
    	{
            bg.sprite = weldarel.util.Util.createSprite ("Image/1ResPack/" + backgroundPath);
    	}
		
		#endregion
		
		mapId += 1;
	}
	
	void Update ()
	{
		if (setting) {
			if (controller.endGame) {
				setting = false;
				layerSetting.SetActive (false);
			} else {
				tmpTime += Time.deltaTime;
				// The timer only runs while the layer is shown and restarts on every opening
				// press.
				if (tmpTime >= timeHide) {
					setting = false;
					layerSetting.SetActive (false);
					tmpTime = 0;
				}
			}
		}
	}

	void OnMouseDown ()
	{
		if (!controller.endGame) {
			setting = !setting;
			
			if (setting) {
				layerSetting.SetActive (true);
				tmpTime = 0;
			} else {
				layerSetting.SetActive (false);
			}
		}
	}
}
