/*
 * One sale offer on the sale panel: onUpdateInfo sets item id, price, icon and a border chosen by
 * item quality. A click first makes sure the user's full item list is loaded, asking GGMethod for
 * it if needed and continuing in downloadComplete, then getReward checks ownership and hands the
 * item id to the gs_panel found in the scene.
 */
using weldarel;
using weldarel.database;
using weldarel.model;
using weldarel.util;
using melrano;
using System;
using UnityEngine;

public class gs_item : ADownload {

	public UILabel rewardValue;
	public UI2DSprite itemIcon;
	public UISprite border;

	public int itemId;
	public long value;

	public void onUpdateInfo(int iItemId, long iValue)
	{
		itemId = iItemId;
		value = iValue;
		rewardValue.text = iValue.ToString();
		itemIcon.sprite2D = Util.createSpriteItem(itemId);
		border.spriteName = "boder_"+GGDataBase.getInstanse().getItem(iItemId).quality;
	}

	public void getReward()
	{
		// The item counts as sellable when any owned copy has a heroId of zero or less; with no
		// copies the loop does not run and the info popup is shown.
		ItemModel[] items= UserModel.getInstance().getListItem(itemId);
		bool canSale = false; 
		for(int i = 0; i < items.Length; i++){
			if(items[i].heroId <= 0){
				canSale = true;
				break;
			}
		}
		if(canSale){
			GameObject.FindObjectOfType<gs_panel>().onSaleItemClick(itemId);
		}else{
			Util.createInfoPopup(UICamera.currentCamera.gameObject, "Bạn không sở hữu vật phẩm hoặc vật phẩm đang được sử dụng. ", 50);
		}
	}
	
	public void onGetRewardClick()
	{
		if(!UserModel.getInstance().getAllItem){
			GGMethod.getInstance().GetItemList(this);
		}else{
			getReward();
		}
	}

	public void onGetItemInfoClick()
	{
		UnityEngine.Object itemInfoObject = Resources.Load("Prefabs/NGUI/EquipScene/PopupItemInfor");
		GameObject popupObject = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)itemInfoObject);
		ItemModel item = GGDataBase.getInstanse().getItem(itemId);
		PopupItemInfor popup = popupObject.GetComponent<PopupItemInfor>();
		popup.onUpdate(item);
	}
	
	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
		if (actionId == GGMethod.ITEM_LIST) {
			UserData upackage = GGMethod.parse<UserData>(data);
			for(int i = 0; i < upackage.aItem.Count; i++){
				ItemModel itemData = new ItemModel(upackage.aItem[i]);
				UserModel.getInstance().addItem(itemData);
			}
			// Setting the flag before getReward keeps later clicks from asking for the list again.
			UserModel.getInstance().getAllItem = true;
			getReward();
		}
	}

}
