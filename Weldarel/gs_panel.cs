/*
 * Lists items the user can sell for gold, caching offers in UserModel.miniThanhLy as two lists
 * kept in step, item ids and prices. Start builds one gs_item per cached pair or, with a missing
 * or expired cache, makes an empty cache and requests the offers. The status reply fills both grid
 * and cache, then loads the user's items if not yet loaded, so gs_item can check ownership without
 * another request. A sale reply shows the gold gained, updates gold and removes the sold item.
 */
using weldarel;
using weldarel.model;
using melrano;
using System;
using System.Collections.Generic;
using UnityEngine;

public class gs_panel : ADownload {

	public UIGrid tradeGrid;

	void Start () {
		if(UserModel.getInstance().miniThanhLy == null){
			UserModel.getInstance().miniThanhLy = new MiniThanhLy();
			GGMethod.getInstance().onGetSaleStatus(this);
		}else{
			if(UserModel.getInstance().miniThanhLy.expiredTimeCache()){
				UserModel.getInstance().miniThanhLy = new MiniThanhLy();
				GGMethod.getInstance().onGetSaleStatus(this);
			}else{
				for(int i = 0; i < UserModel.getInstance().miniThanhLy.listItem.Count; i++){
					UnityEngine.Object goldItemResource = Resources.Load ("Prefabs/NGUI/KingdomScene/gs_item");
					GameObject goldItemObject = NGUITools.AddChild(tradeGrid.gameObject, (GameObject)goldItemResource);
					gs_item goldItem = goldItemObject.GetComponent<gs_item>();
					goldItem.onUpdateInfo(UserModel.getInstance().miniThanhLy.listItem[i], UserModel.getInstance().miniThanhLy.listPrice[i]);
				}
			}
		}
	}

	public void onSaleItemClick(int iItemId)
	{
		GGMethod.getInstance().onSaleItem(iItemId, this);
	}

	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data); 
		if (actionId == GGMethod.KINGDOM_SALE_ITEM) {
			CommonVector apackage = GGMethod.parse<CommonVector>(data);
			UnityEngine.Object rewardAnnObject = Resources.Load ("Prefabs/NGUI/KingdomScene/gs_rewardAnn");
			GameObject rewardAnn = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)rewardAnnObject);
			gs_rewardAnn rewardAnnScript = rewardAnn.GetComponent<gs_rewardAnn>();
			// aLong[1] is the amount shown, aLong[0] the new gold total and aLong[2] the id of the
			// item to remove.
			rewardAnnScript.reward.text = String.Format("x {0}",apackage.aLong[1]);
			//update du lieu
			UserModel.getInstance().gold = apackage.aLong[0];

			ItemModel removedItem = null;
			for(int i = 0; i < UserModel.getInstance().listItems.Count; i++)
			{
				if(UserModel.getInstance().listItems[i].id == apackage.aLong[2]){
					removedItem = UserModel.getInstance().listItems[i];
					break;
				}
			}
			// Only the first matching item is removed; with no match nothing is removed.
			if(removedItem == null){
				return;
			}
			UserModel.getInstance().listItems.Remove(removedItem);
		} 
		else if (actionId == GGMethod.KINGDOM_SALE_STATUS) {
			CommonVector apackage = GGMethod.parse<CommonVector>(data);
			// Element 0 is skipped and the rest are read as item id and price pairs; the bound
			// Count - 1 drops a trailing unpaired value. For [x, 10, 500, 11, 700] the offers are
			// item 10 at 500 and item 11 at 700.
			for(int i = 1; i < apackage.aLong.Count - 1;i+=2){
				UnityEngine.Object goldItemResource = Resources.Load ("Prefabs/NGUI/KingdomScene/gs_item");
				GameObject goldItemObject = NGUITools.AddChild(tradeGrid.gameObject, (GameObject)goldItemResource);
				gs_item goldItem = goldItemObject.GetComponent<gs_item>();
				goldItem.onUpdateInfo((int)apackage.aLong[i], apackage.aLong[i+1]);
				UserModel.getInstance().miniThanhLy.listItem.Add((int)apackage.aLong[i]);
				UserModel.getInstance().miniThanhLy.listPrice.Add((int)apackage.aLong[i+1]);
			}
			UserModel.getInstance().miniThanhLy.lastTime = System.DateTime.Now;
			tradeGrid.Reposition();
			if(!UserModel.getInstance().getAllItem){
				GGMethod.getInstance().GetItemList(this);
			}
		} 
		else if (actionId == GGMethod.ITEM_LIST) {
			UserData upackage = GGMethod.parse<UserData>(data);
			for(int i = 0; i < upackage.aItem.Count; i++){
				ItemModel itemData = new ItemModel(upackage.aItem[i]);
				UserModel.getInstance().addItem(itemData);
			}
			UserModel.getInstance().getAllItem = true;
		}
	}

}
