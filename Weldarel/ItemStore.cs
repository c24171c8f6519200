/*
 * Renders one row of the item store list for an equipment item, a gem or a kung fu entry, and
 * handles that row's buttons. One of the three setData overloads fills the labels and icons and
 * records the entry's kind in currentType. itemInfor and upgradeItem then choose a popup by that
 * kind and look the entry up in UserModel by userId, so userId must be set before either is
 * called. In sell mode the checkbox writes mItem.isSell and notifies the ItemStoreScene on the
 * GameObject named "Script".
 */
using System;
using UnityEngine;
using weldarel.model;
using weldarel.util;
using weldarel.database;

public class ItemStore : MonoBehaviour {
	/// <summary>
	/// Has no initializer, so it is 0, the same as currentType's default; a row that never received
	/// setData is handled as an item row.
	/// </summary>
	private int TYPE_ITEM;
	private int TYPE_GEM = 1;
	private int TYPE_KUNGFU = 2;

	/// <summary>
	/// Set by each setData overload and read by itemInfor and upgradeItem to pick which popup to
	/// open.
	/// </summary>
	private int currentType;
	public GameObject groupInfor;
	public GameObject groupSell;

	public bool isSell;
	/// <summary>
	/// The key passed to UserModel lookups. ItemStoreScene's pool fills it with the model's id for
	/// items and kung fu, and with GemModel.userId for gems.
	/// </summary>
	public int userId;

	public UI2DSprite iconItem;
	public UISprite iconBorder;
	public UILabel labelName;
	public UILabel labelLevel;
	public UISprite iconStart;
	public UILabel labelStart;
	public UILabel heroName;
	public ItemModel mItem;
	public UIToggle toggle;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void setSelected(bool state){
		toggle.value = state;
	}
	
	/// <summary>
	/// Mode values are ItemStoreScene's statics; any other value leaves both groups as they were.
	/// The sell branch reads mItem, so setData(ItemModel) must have run first.
	/// </summary>
	public void changeMode(int mode){
		if (mode == ItemStoreScene.MODE_INFO) {
			groupSell.SetActive(false);
			groupInfor.SetActive (true);
		} else if (mode == ItemStoreScene.MODE_SELL) {
			groupSell.SetActive(true);
			groupInfor.SetActive(false);
			setSelected(mItem.isSell);
		}
	}
	
	/*
	 * data of Item
	 */
	public void setData(ItemModel mItem)
	{
		this.mItem = mItem;
		labelName.text = mItem.name;
		labelLevel.text = mItem.level.ToString();
		labelStart.text = mItem.point.ToString("0");
		
		currentType = TYPE_ITEM;
		iconItem.sprite2D = Util.createSpriteItem(mItem.itemId);
		// The border sprite name is built from the quality number, e.g. quality 3 gives "boder_3".
		iconBorder.spriteName = "boder_" + mItem.quality;
		iconStart.spriteName = Util.getSpriteNameIconStart(mItem.point_type);
		// A positive heroId means a hero has the item equipped, and that hero's name is shown with
		// the "in use" suffix.
		if(mItem.heroId > 0)
			heroName.text = GGDataBase.getInstanse().getHero(mItem.heroId).heroName + " đang dùng";
		else
			heroName.text = string.Empty;

		// Restores the checkbox from the model, so a reused row shows the state of the item it now
		// displays.
		setSelected(mItem.isSell);
	}

	public void itemInfor()
	{
		if (currentType == TYPE_ITEM) {
			UnityEngine.Object pref = Resources.Load("Prefabs/NGUI/EquipScene/PopupItemInfor", typeof(UnityEngine.Object));
			GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)pref);
			PopupItemInfor script = popup.GetComponent<PopupItemInfor>();
			script.onUpdate (mItem);
		} else if (currentType == TYPE_KUNGFU) {
			UnityEngine.Object pref = Resources.Load("Prefabs/NGUI/EquipScene/PopupItemInfor", typeof(UnityEngine.Object));
			GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)pref);
			PopupItemInfor script = popup.GetComponent<PopupItemInfor>();
			script.onUpdate (UserModel.getInstance().getKungFu(userId));
		}
	}

	public void setData(GemModel mItem)
	{
		labelName.text = mItem.name;
		labelLevel.text = mItem.level.ToString();
		labelStart.text = mItem.getCurrentPoint().ToString();

		currentType = TYPE_GEM;
		iconItem.sprite2D = Util.createSpriteGem(mItem.gemId);
		iconBorder.spriteName = "boder_1";
		iconStart.spriteName = Util.getSpriteNameIconStart(mItem.point_type);
		
		if(mItem.heroId > 0)
			heroName.text = GGDataBase.getInstanse().getHero(mItem.heroId).heroName + " đang dùng";
		else
			heroName.text = string.Empty;
	}

	public void setData(KungFuModel mItem)
	{
		labelName.text = mItem.name;
		labelLevel.text = mItem.level.ToString();
		labelStart.text = mItem.getCurrentPoint().ToString() + "%";
		
		currentType = TYPE_KUNGFU;
		iconBorder.spriteName = "boder_"+mItem.type;
		iconItem.sprite2D = Util.createSpriteKungfu(mItem.kungfu_id);
		iconStart.spriteName = Util.getSpriteNameIconStart(mItem.point_type);
		
		if(mItem.heroId > 0)
			heroName.text = GGDataBase.getInstanse().getHero(mItem.heroId).heroName + " đang dùng";
		else
			heroName.text = string.Empty;
	}

	/*
	 * upgrade
	 */
	public void upgradeItem()
	{
		if (currentType == TYPE_ITEM) {
			// The popup gets the item from UserModel plus this row as itemCache, so
			// PopupUpItem.close can call setData here with the upgraded item.
			UnityEngine.Object pref = Resources.Load("Prefabs/NGUI/ItemsStoreScene/PopupUpItem", typeof(UnityEngine.Object));
			GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)pref);
			PopupUpItem script = popup.GetComponent<PopupUpItem>();
			script.initData (UserModel.getInstance().getItem(userId));
			script.itemCache = this;
		} else if (currentType == TYPE_GEM) {
			UnityEngine.Object pref = Resources.Load("Prefabs/NGUI/EquipScene/PopupGemInfor", typeof(UnityEngine.Object));
			GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)pref);
			PopupGemInfor script = popup.GetComponent<PopupGemInfor>();
			script.initData (UserModel.getInstance().getGem(userId));
			script.slotGem = 0;
			script.backScene = "ItemStoreScene";
		} else if (currentType == TYPE_KUNGFU) {
			// Gems and kung fu share PopupGemInfor; the kung fu branch also sets the popup's
			// currentType so it treats the data as kung fu.
			UnityEngine.Object pref = Resources.Load("Prefabs/NGUI/EquipScene/PopupGemInfor", typeof(UnityEngine.Object));
			GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)pref);
			PopupGemInfor script = popup.GetComponent<PopupGemInfor>();
			script.initData (UserModel.getInstance().getKungFu(userId));
			script.slotGem = 0;
			script.currentType = PopupGemInfor.TYPE_KUNGFU;
			script.backScene = "ItemStoreScene";
		}
	}
	
	/// <summary>
	/// Order matters: the removal check compares the old isSell with the new toggle value before
	/// isSell is overwritten. Example: isSell true and toggle now false runs the removal, then
	/// isSell becomes false and the add branch is skipped.
	/// </summary>
	public void checkBoxSellSelected(){
		
		if(isSell && !toggle.value){
			//Remove from sellList
			mItem.isSell = false;
			GameObject go = GameObject.Find ("Script");
			go.GetComponent<ItemStoreScene>().subSilverSell(userId);
		}

		isSell = toggle.value;
		
		if(isSell){
			//Add to sellList
			mItem.isSell = true;
			GameObject go = GameObject.Find ("Script");
			go.GetComponent<ItemStoreScene>().addSilverSell(userId);
		}
	}
	
}
