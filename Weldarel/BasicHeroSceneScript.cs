/*
 * Handles hero picking and screen-name entry. Each avatar click calls updateData, which records
 * the chosen hero, shows its card, rebuilds an open info popup and deselects the other avatars.
 * Confirm requires a hero and a non-empty name, then sends the update request. The reply in
 * downloadComplete stores the name, adds the hero, places it in battle slot 1, loads HomeScene and
 * may start tutorial chain 1.
 */
using UnityEngine;
using weldarel;
using weldarel.model;
using weldarel.util;
using weldarel.database;

public class BasicHeroSceneScript : ADownload {
	public GameObject[] heroList;
	public UI2DSprite mainAvatar;
	public UIInput screenname;
	private int currentHeroId;
	private GameObject storage = null;
	public void updateData(int id) {
		for(int i = 0; i < heroList.Length; i++) {
			// heroList is zero-based while avatar ids start at 1, so avatar id 2 matches
			// heroList[1].
			if(i == id -1) {
				currentHeroId = AvatarItemScript.arrHero[id];
				mainAvatar.sprite2D = Util.createSpriteHeroCard(currentHeroId);
				//if popup not null recrate popup
				if(storage != null) {
					Destroy(storage);
					createHeroInfoPopup(GGDataBase.getInstanse().getHero(currentHeroId));
				}
			}
			else {
				heroList[i].GetComponent<AvatarItemScript>().IsSelected = false;
			}
		}
	}
	
	public void detailButtonClick() {
		// storage holds the open popup, so this button toggles the popup between shown and
		// destroyed.
		if(this.storage == null) {
			createHeroInfoPopup(GGDataBase.getInstanse().getHero(currentHeroId));
		} else  {
			Destroy(this.storage);
		}
	} 
	
	public void confirmButtonClick() {
		// Zero means no avatar has been picked yet.
		if(currentHeroId == 0) {
			ToastMsg("Chưa chọn tướng !!!");
			return;
		}
		
		if(string.IsNullOrEmpty(screenname.value)) {
            ToastMsg("Chưa chọn tên !!!");
            return;
        }	
	
		GGMethod.getInstance().UpdateScreenName(screenname.value, currentHeroId, this);
	}

	private void createHeroInfoPopup(HeroModel heroModel)
	{
		// A hero with a heroId of zero or below gets no popup.
		if(heroModel.heroId > 0) {
			Object asset = Resources.Load("Prefabs/NGUI/EquipScene/PopupHeroInfor", typeof(Object));
			GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)asset);
			PopupHeroInfo popupHero =popup.GetComponent<PopupHeroInfo>();
			popupHero.initData(heroModel);
			storage = popup;
		}
	}

	public override void downloadComplete(int actionId, byte[] data) {
		if(actionId == GGMethod.ACTION_UPDATE_SCREEN_NAME) {
			UserModel.getInstance().screen_name = screenname.value;
			HeroModel newHero = UserModel.getInstance().addHeroNew(currentHeroId);
			UserModel.getInstance().setHeroToBattle(newHero, 1);
			LoadScene("HomeScene");
			
			if (!TutorialMng.GetInstance().HasPlayTutorialLv1())
			{
				TutorialMng.GetInstance().PlayTutorialChain(1);
			}
		}
	}
}
