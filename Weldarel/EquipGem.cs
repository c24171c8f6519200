/*
 * Binds one gem entry in a list and handles a tap on it. In the gem scene, a tap selects the gem
 * for upgrading and closes the list. Elsewhere, it asks the server to equip the gem on the current
 * hero in slotGem. downloadComplete then applies the reply to the local hero and gem models,
 * refreshes the equip screen and closes the list.
 */
using System;
using UnityEngine;
using melrano;
using weldarel.model;
using weldarel.util;

public class EquipGem : weldarel.ADownload
{
	public int id;
	public int gemId;
	public int heroId;
	public int slotGem;
		
	public UILabel name;
	public UILabel heroName;
	public UI2DSprite iconImage;
	public UISprite iconStart;
	public UILabel labelStart;
	public UILabel labelLevel;
	public GameObject ParentObject;
	
	public void fillData (GemModel itemData, int slot){
		this.slotGem = slot;
		this.id = itemData.userId;
		this.gemId = itemData.gemId;
		this.heroId = UserModel.getInstance ().getCurrentHero ().heroId;
		name.text = itemData.name;
		// A positive heroId means a hero already holds the gem, so that hero's name is shown with
		// a fixed suffix.
		if(itemData.heroId >0){
			heroName.text = UserModel.getInstance().getHero(itemData.heroId).heroName + " đang dùng";
		}else{
			heroName.text = string.Empty;
		}
		
		iconStart.spriteName = Util.getSpriteNameIconStart(itemData.point_type);
		labelStart.text = itemData.getCurrentPoint().ToString();
		labelLevel.text = itemData.level.ToString ();
		iconImage.sprite2D = Util.createSpriteGem(itemData.gemId);
	}
	
	public void gemClick ()
	{
		if(Application.loadedLevelName.Equals("GemScene")){
			SceneUpGemModel.getInstance().id = id;
			GameObject.Find("Scripts").GetComponent<GemScene>().initData();
			GameObject.Destroy(ParentObject );

		}else{
			GGMethod.getInstance ().GemHeroPick (heroId, id, slotGem, this);
		}
	}

	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
		if (GGMethod.GEM_HERO_PICK == actionId) {
			CommonVector mCommon = GGMethod.parse<CommonVector> (data);
			// The reply carries the hero's new stats in the order health, attack, defence, anger,
			// and each is narrowed to int.
			long health = mCommon.aLong [0];
			long atk = mCommon.aLong [1];
			long def = mCommon.aLong [2];
			long anger = mCommon.aLong [3];
			HeroModel mHero = UserModel.getInstance ().getCurrentHero ();
			mHero.health = (int)health;
			mHero.atk = (int)atk;
			mHero.def = (int)def;
			mHero.anger = (int)anger;
			GemModel gem = UserModel.getInstance().getGem(id);
			// A different hero that held this gem loses it, so that hero is flagged to be
			// refreshed.
			if(gem.heroId > 0 && gem.heroId != heroId){
				UserModel.getInstance().getHero(gem.heroId).needUpdate = true;
			}
			// The gem previously in the slot is marked unequipped before the new one replaces it,
			// and before the new one is marked equipped, so the gem already in the slot stays on.
			UserModel.getInstance().getGem(mHero.listGems[slotGem].userId).heroId = 0;
			gem.heroId = heroId;
			mHero.listGems[slotGem] = gem;
			
			GameObject.Find("Script").GetComponent<EquipScene>().onUpdateCard();

			GameObject.Destroy(ParentObject );
		}
	}
	void Start ()
	{

	}
	
	void Update ()
	{
	}
}
