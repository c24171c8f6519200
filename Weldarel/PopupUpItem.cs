/*
 * Popup for upgrading one equipment item, opened from the item store (itemCache set) or the equip
 * scene (slotItem set). initData shows the item and computes the silver cost of the next level.
 * upgradeItem checks the level gap and silver, then sends ItemUpgrade. downloadComplete applies
 * the new level, cost and points and calls initData again. A 1.5 second timeDelay, counted down in
 * Update, blocks repeated upgrades in that time.
 */
using UnityEngine;
using weldarel;
using weldarel.model;
using weldarel.util;
using weldarel.database;
using melrano;

public class PopupUpItem : ADownload {
	
	public UILabel nameItem;
	public UILabel detailItem;
	public UI2DSprite iconItem;
	public UISprite iconBorder;
	public UILabel level;
	public UISprite iconStart;
	public UILabel labelStart;
	public UILabel labelAddStart;
	public UILabel labelSilver;

	public GameObject btnUp; //only for equip scene
	public GameObject btnChange;  //only for item store scene

	public UILabel labelVip;
	public UILabel labelSilverMe;

	public int slotItem;//only for equip scene

	public int itemId;
	public int silverUpgrade;

	public ItemStore itemCache;//only for item store scene

	private float timeDelay = 0;

	public void close()
	{
		// In the item store the row is refreshed from the updated cache before the popup is
		// destroyed. In EquipScene the popup stays open here; the ACTION_GET_CARD_INFO branch of
		// downloadComplete destroys it.
		if (checkScene ("ItemStoreScene")) {
			itemCache.setData(UserModel.getInstance().getItem (itemId));	
			Destroy(this.gameObject);
		}else if(checkScene("EquipScene")){
			UserModel.getInstance().getCurrentHero().updateData(this);
		}
	}

	/// <summary>
	/// Opens the equipment list for the same slot, passing this transform as its source, then
	/// destroys this popup.
	/// </summary>
	public void changeItem()
	{
		Object pref = Resources.Load("Prefabs/NGUI/EquipScene/PopupListItem", typeof(UnityEngine.Object));
		GameObject father = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)pref);
		father.GetComponent<PopupEquipItems>().SourceObject = transform;
		father.GetComponent<PopupEquipItems>().slotEquip = slotItem;
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Counts timeDelay down by frame time; upgradeItem does nothing while it is positive.
	/// </summary>
	void Update () {
		if (timeDelay > 0) {
			timeDelay -= Time.deltaTime;
		}
	}

	void Start () {
		labelVip.text = "VIP " + UserModel.getInstance().vipId + ": " + UserModel.getInstance().percentUpItemx2 + "% may mắn tăng 2 cấp đồ khi nâng cấp";
		labelSilverMe.text = "" + UserModel.getInstance().silver;	
		// EquipScene hides btnUp and ItemStoreScene hides btnChange.
		if(checkScene("EquipScene")){
			btnUp.SetActive(false);
		}else if(checkScene("ItemStoreScene")){
			btnChange.SetActive(false);
		}
	}
	
	public void upgradeItem()
	{
		if (timeDelay <= 0) {
			// An item may be at most 9 levels above the player. For example, a level 20 player is
			// refused for an item at level 30 but may upgrade one at 29.
			if(UserModel.getInstance().level+10 <= UserModel.getInstance().getItem(itemId).level)
			{
				ToastMsg("Cấp độ người chơi chưa đủ");
				return;
			}
			// This local silver check only gates the request; the reply sets the real balance.
			if(UserModel.getInstance().silver >= silverUpgrade)
				GGMethod.getInstance ().ItemUpgrade (itemId, this);
			else
				ToastMsg ("Không đủ bạc để nâng cấp");
		}
	}
	
	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
		if (GGMethod.ITEM_UPGRADE == actionId) {
			var info = GGMethod.parse<CommonVector>(data);			
			ItemModel mItem = UserModel.getInstance().getItem (this.itemId);
			UserModel.getInstance().silver = info.aLong[0];
			// lvOld lets the code add points for every level gained, since the reply may raise
			// more than one level. For example, level 5 to 7 with rate_point 10 adds 20 points and
			// the toast reports 2 levels.
			int lvOld = mItem.level;
			mItem.level = (int)info.aLong[1];
			// The stored cost is for the item's current level, while initData shows the cost of
			// level+1.
			mItem.silver = GGDataBase.getInstanse().getSilverUpgradeItem(mItem.point_type,mItem.quality,mItem.level);
			mItem.point += mItem.rate_point*(mItem.level - lvOld);
			// The equipping hero is flagged so its stats are refreshed.
			if(mItem.heroId > 0)
				UserModel.getInstance().getHero(mItem.heroId).needUpdate = true;

			labelSilverMe.text = "" + UserModel.getInstance().silver;
			ToastMsg (mItem.name + " được thăng " + (mItem.level-lvOld) + " cấp");
			updateUIInfor();
			initData(mItem);
			// Starts the 1.5 second lockout that Update counts down.
			timeDelay = 1.5f;
		} else if (GGMethod.ITEM_SLOT_EQUIPMENT == actionId) {
			// The reply holds hp, atk, def and anger in that order, written to the current hero.
			var info = GGMethod.parse<CommonVector>(data);
			int hp = (int)info.aLong[0];
			int atk = (int)info.aLong[1];
			int def = (int)info.aLong[2];
			int angry = (int)info.aLong[3];
			UserModel.getInstance().getCurrentHero().health = hp;
			UserModel.getInstance().getCurrentHero().atk = atk;
			UserModel.getInstance().getCurrentHero().def = def;
			UserModel.getInstance().getCurrentHero().anger = angry;
		} else if (actionId == GGMethod.ACTION_GET_CARD_INFO) {
			var info = GGMethod.parse<UserData>(data);
			for (int i=0; i<info.aHero.Count; i++) {
				PbHero tg = info.aHero[i];
				HeroModel hItem = UserModel.getInstance().getHero(tg.heroId);					
				hItem.updateData(tg);
				hItem.needUpdate = false;
			}
			if(Application.loadedLevelName == "EquipScene")
			{
				GameObject.Find("Script").GetComponent<EquipScene>().onUpdateCard();
				Destroy(this.gameObject);
			}
		}
	}
	
	
	public void initData(ItemModel mItem)
	{
		nameItem.text = mItem.name;
		detailItem.text = mItem.description;
		iconItem.sprite2D = Util.createSpriteItem(mItem.itemId);
		iconBorder.spriteName = "boder_" + mItem.quality;
		level.text = mItem.level.ToString();
		iconStart.spriteName = Util.getSpriteNameIconStart(mItem.point_type);
		iconStart.GetComponent<UIWidget>().MakePixelPerfect();
		// The icon is made pixel perfect first, so the 2x scale doubles its native size.
		iconStart.transform.localScale = new Vector3(2,2);
		// NGUI color markup shows the per-level gain in green after the current points.
		labelStart.text = mItem.point.ToString("0") + "[00ff00](+" + mItem.rate_point + ")";
		// The cost is for level+1, the next upgrade, and upgradeItem compares silver against it.
		silverUpgrade = GGDataBase.getInstanse().getSilverUpgradeItem(mItem.point_type,mItem.quality,mItem.level+1);
		labelSilver.text = "" + silverUpgrade ;
		// Set last; upgradeItem, close and downloadComplete look the item up by this id.
		this.itemId = mItem.id;
	}
	
}
