/*
 * One equipment slot that shows either an item or a kung fu entry, chosen by currentType.
 * reloadData draws the slot and caches its model. onClick then either opens the player's own slot
 * or shows another player's entry. For the owner, any hero, item or kung fu list not yet loaded is
 * requested first. Each reply lands in downloadComplete, which stores it and calls checkData to
 * open the slot's popup once the needed lists are flagged loaded.
 */
using UnityEngine;
using melrano;
using weldarel.model;
using weldarel.database;
using weldarel.util;
using System.IO;
using System.Collections.Generic;

public class EquipSelect : weldarel.ADownload
{
	public int itemId;
	public int id;
	public int heroId;
	public int slotItem;
	public UISprite border;
	public UILabel level;
	public UserModel mUser;
	public int levelUnlock;
	private AModel mItemTmp;
	public UI2DSprite sprite;
	
	public int currentType;


	public void getData ()
	{
		// A list is requested only if its loaded flag is false, and kung fu is fetched only for
		// kung fu slots and items only for item slots.
		List<Action> actions = new List<Action> ();
		if (!UserModel.getInstance ().getAllHero) {
			actions.Add (GGMethod.getInstance ().genActionNoData (GGMethod.HERO_LIST));
		}
		if (currentType == PanelItem.TYPE_ITEM) {
			if (!UserModel.getInstance ().getAllItem) {
				actions.Add (GGMethod.getInstance ().genActionNoData (GGMethod.ITEM_LIST));
			}
		} else if (currentType == PanelItem.TYPE_KUNGFU) {
			if (!UserModel.getInstance ().getAllKungfu) {
				actions.Add (GGMethod.getInstance ().genActionNoData (GGMethod.KUNGFU_LIST));
			}
		}
		if (actions.Count == 0) {
			// A positive id shows the equipped entry; zero or a negative id, an empty slot as reloadData
			// draws it, opens the picker.
			if (id > 0) {
				showItemInfor ();
			} else {
				changeItem ();
			}
		} else {
			GGMethod.getInstance ().sendSomeRequest (actions, this);
		}
	}
	
	/// <summary>
	/// Repeats getData's decision without sending anything; if a needed list is still missing, it
	/// does nothing and waits for the next reply.
	/// </summary>
	public void checkData(){
		bool  check = true;
		if (!UserModel.getInstance ().getAllHero) {
			check = false;
		}
		if (!UserModel.getInstance().getAllItem && currentType == PanelItem.TYPE_ITEM) {
			check = false;
		} 
		if (!UserModel.getInstance().getAllKungfu && currentType == PanelItem.TYPE_KUNGFU) {
			check = false;
		}
		if (check) {
			if (id > 0) {
				showItemInfor ();
			} else {
				changeItem ();
			}
		}
	}

	public void onClick ()
	{
		// A player below levelUnlock gets a message and nothing opens. Otherwise, a matching
		// user_name means the slot belongs to the logged-in player.
		if (mUser.level < levelUnlock) {
			ToastMsg ("Bạn phải đạt cấp độ " + levelUnlock);
		} else if (mUser.user_name.Equals (UserModel.getInstance().user_name)) {
			getData ();
		} else {
			showItemInforUser ();
		}
		
	}

	public void changeItem ()
	{
		// An item slot opens the item picker with this slot's transform and index; any other type
		// opens the gem list set to kung fu.
		if (currentType == PanelItem.TYPE_ITEM) {
			Object prefab = Resources.Load ("Prefabs/NGUI/EquipScene/PopupListItem", typeof(Object));
			GameObject go = NGUITools.AddChild (UICamera.currentCamera.gameObject, (GameObject)prefab);
			go.GetComponent<PopupEquipItems> ().SourceObject = this.transform;
			go.GetComponent<PopupEquipItems> ().slotEquip = slotItem;

		} else {
			Object prefab = Resources.Load ("Prefabs/NGUI/EquipScene/PopupListGem", typeof(Object));
			GameObject go = NGUITools.AddChild (UICamera.currentCamera.gameObject, (GameObject)prefab);
			go.GetComponent<PopupListGem> ().slotEquip = slotItem;
			go.GetComponent<PopupListGem> ().currentType = PanelItem.TYPE_KUNGFU;
		}
	}

	public void showItemInfor ()
	{
		if (currentType == PanelItem.TYPE_ITEM) {
			Object prefab = Resources.Load ("Prefabs/NGUI/ItemsStoreScene/PopupUpItem", typeof(Object));
			GameObject go = NGUITools.AddChild (UICamera.currentCamera.gameObject, (GameObject)prefab);
			PopupUpItem item = go.GetComponent<PopupUpItem> ();
			item.initData (UserModel.getInstance ().getItem (id));
			item.slotItem = slotItem;
		} else {
			Object prefab = Resources.Load ("Prefabs/NGUI/EquipScene/PopupGemInfor", typeof(Object));
			GameObject go = NGUITools.AddChild (UICamera.currentCamera.gameObject, (GameObject)prefab);
			PopupGemInfor item = go.GetComponent<PopupGemInfor> ();
			item.initData (UserModel.getInstance ().getKungFu(id));
			item.slotGem = slotItem;
			item.currentType = PopupGemInfor.TYPE_KUNGFU;
		}
	}

	public void showItemInforUser ()
	{

		// Uses the model cached by reloadData; with no positive itemId, or no cached model of
		// either type, nothing opens.
		if (itemId > 0 && mItemTmp is ItemModel) {
			Object prefab = Resources.Load ("Prefabs/NGUI/EquipScene/PopupItemInfor", typeof(Object));
			GameObject go = NGUITools.AddChild (UICamera.currentCamera.gameObject, (GameObject)prefab);
			PopupItemInfor item = go.GetComponent<PopupItemInfor> ();
			item.onUpdate (((ItemModel)mItemTmp));
		} else if (itemId > 0 && mItemTmp is KungFuModel) {
			Object prefab = Resources.Load ("Prefabs/NGUI/EquipScene/PopupItemInfor", typeof(Object));
			GameObject go = NGUITools.AddChild (UICamera.currentCamera.gameObject, (GameObject)prefab);
			PopupItemInfor item = go.GetComponent<PopupItemInfor> ();
			item.onUpdate (((KungFuModel)mItemTmp));
		}
	}

	public void reloadData (ItemModel mItem)
	{
		mItemTmp = mItem;
		border.gameObject.SetActive (true);
		// The slot counts as empty when either id is not positive. It then shows a lock below
		// levelUnlock, or a plus sign otherwise, with no border.
		if (id <= 0 || itemId <= 0) {
			if (mUser.level < levelUnlock) {
				sprite.sprite2D = Util.createSprite ("Image/EquipScene/lock");
			} else {
				sprite.sprite2D = Util.createSprite ("Image/EquipScene/item_plus");
			}
			border.gameObject.SetActive (false);
		} else {
			sprite.sprite2D = Util.createSpriteItem (itemId);
			// The border sprite follows item quality, so quality 3 selects "boder_3".
			border.spriteName = "boder_" + GGDataBase.getInstanse().getItem (itemId).quality;
			level.text = string.Empty + mItem.level;
		}
		// Resizes the widget to the size of the newly set sprite.
		sprite.GetComponent<UIWidget> ().MakePixelPerfect ();

	}
	
	public void reloadData (KungFuModel mItem)
	{
		mItemTmp = mItem;
		border.gameObject.SetActive (true);
		if (id <= 0 || itemId <= 0) {
			if (mUser.level < levelUnlock) {
				sprite.sprite2D = Util.createSprite ("Image/EquipScene/lock");
			} else {
				sprite.sprite2D = Util.createSprite ("Image/EquipScene/item_plus");
			}
			border.gameObject.SetActive (false);
		} else {
			sprite.sprite2D = Util.createSpriteKungfu (itemId);
			// Kung fu borders follow the entry's type rather than its quality.
			border.spriteName = "boder_" + GGDataBase.getInstanse().getKungFu (itemId).type;
			level.text = string.Empty + mItem.level;
		}
		sprite.GetComponent<UIWidget> ().MakePixelPerfect ();

	}

	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
		MemoryStream ms = new MemoryStream (data);
		PbMethodSerializer typeModel = new PbMethodSerializer ();
		if (actionId == GGMethod.ITEM_LIST) {
			// Each received item is wrapped in an ItemModel and added to the user model. The
			// loaded flag is set only after all are added, so checkData sees the full list.
			UserData userData = (UserData)typeModel.Deserialize (ms, null, typeof(UserData));
			for (int i =0; i< userData.aItem.Count; i++) {
				ItemModel item = new ItemModel(userData.aItem[i]);
				UserModel.getInstance().addItem(item);
			}
			UserModel.getInstance().getAllItem = true;
			this.checkData();
		} else if (actionId == GGMethod.HERO_LIST) {
			parseAllHero (data);
			this.checkData();
		} else if(actionId == GGMethod.KUNGFU_LIST){
			parseAllKungFu(data);
			this.checkData();
		}
	}
}
