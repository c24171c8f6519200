/*
 * Draws one catalogue grid slot for a hero or item id and opens that entry's info popup when
 * tapped. onUpdate stores the id and mode and sets the avatar, border and class icon from the game
 * database. onClick reads the stored values, so it acts on whatever onUpdate set last. svItemIndex
 * is the slot's position in the pool's data list.
 */
using UnityEngine;

public class Catalogue_item : MonoBehaviour, weldarel.iSVIPool
{
	public int svItemIndex { get; set; }

	public int index = 0;
	public int mode = 0;
	
	public UI2DSprite avatar;
	public UISprite border;
	public UISprite heroIcon;

	
	/// <summary>
	/// A negative index is an empty slot showing a placeholder; mode 0 means hero and mode 1 means
	/// item.
	/// </summary>
	public void onUpdate(int iIndex, int iMode) {
		// Both values are stored before the empty-slot return, so onClick later sees the negative
		// index and opens nothing.
		mode = iMode;
		index = iIndex;
		
		if(iIndex < 0) {
			if(iMode == 0) {
                heroIcon.gameObject.SetActive(false);
                border.gameObject.SetActive(false);
                avatar.sprite2D = weldarel.util.Util.createSprite ("Image/Common/item_none");

            }
            else {
                heroIcon.gameObject.SetActive(false);
                border.gameObject.SetActive (false);
                avatar.sprite2D = weldarel.util.Util.createSprite ("Image/Common/item_none");

            }
		}
		
		if(iIndex < 0) {
			return;
		}

        // Reused pool items may have had the border hidden as an empty slot, so it is shown again.
        border.gameObject.SetActive(true);
        // A mode other than 0 or 1 leaves the border visible with the sprite and height from its
        // previous use.
        if (iMode == 0) {
			heroIcon.gameObject.SetActive(true);
			avatar.sprite2D =weldarel.util.Util.createSpriteHeroHead(iIndex);
			
			weldarel.model.HeroModel hero = weldarel.database.GGDataBase.getInstanse().getHero(index);
            border.spriteName = "hero_border_" + hero.heroType;
            heroIcon.spriteName = "class_" + hero.heroType;
            // The height is set on every update because a pooled slot can move between tabs, and
            // item slots use 110 instead.
            border.height =  125;
            
        }
		else if(iMode == 1) 
        {
			heroIcon.gameObject.SetActive(false);
			avatar.sprite2D =weldarel.util.Util.createSpriteItem(iIndex);
			
			
			// Item borders are picked by quality rather than by type.
			weldarel.model.ItemModel item = weldarel.database.GGDataBase.getInstanse().getItem(index);
	        border.spriteName="boder_" + item.quality;
            border.height = 110;
		}
	}
	
	/// <summary>
	/// Empty slots open no popup.
	/// </summary>
	public void onClick() {
		if(index < 0) {
			return;
		}

		if(mode == 0) {
			Object prefab =  Resources.Load("Prefabs/NGUI/EquipScene/PopupHeroInfor", typeof(Object));
			GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
			PopupHeroInfo popupHeroInfo = go.GetComponent<PopupHeroInfo>();
			popupHeroInfo.initData(weldarel.database.GGDataBase.getInstanse().getHero(index));
		}
		else if(mode == 1) {
			Object prefab =  Resources.Load("Prefabs/NGUI/EquipScene/PopupItemInfor", typeof(Object));
			GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
			
			weldarel.model.ItemModel item = weldarel.database.GGDataBase.getInstanse().getItem(index);
			
			PopupItemInfor popup = go.GetComponent<PopupItemInfor>();
			// The item popup is filled through onUpdate, while the hero popup above uses initData.
			popup.onUpdate(item);
		}
	}
}
