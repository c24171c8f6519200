/*
 * Controls the item store scene: a tab per item class, an info or sell mode, and a stat filter
 * dropdown. resetData picks the data source: cached UserModel lists, or for gems and kung fu not
 * yet loaded, a GGMethod request whose reply comes back through downloadComplete, which caches it
 * and calls resetData again. fillData wraps the models in ItemStoreModel and hands them to a
 * pooled scroll list whose SetItemData sets up each ItemStore row. currentMode and currentClass
 * are static, so they outlive a reload of the scene. Selling gathers the flagged ids from
 * listDisplay and sends them in one ItemSell request.
 */
using System;
using System.Collections.Generic;
using weldarel;
using weldarel.model;
using weldarel.util;
using melrano;

using UnityEngine;

public class ItemStoreScene : ADownload {

	private ItemStorePool itemPool;

	/// <summary>
	/// Only fillData(List&lt;ItemModel&gt;) rebuilds this; selectAll, resetSell and btnSellClicked
	/// work on it.
	/// </summary>
	List<ItemModel> listDisplay = new List<ItemModel>();
	/*
	 * currentMode
	 */
	public static int MODE_INFO = 0;
	public static int MODE_SELL = 1;
	/// <summary>
	/// Static and read by the nested ItemStorePool when it binds rows, as well as by this class.
	/// </summary>
	public static int currentMode = MODE_INFO;

	public GameObject groupSell;
	public GameObject groupInfor;

	public GameObject currentTab;
	public GameObject[] listTab;

	public UIPopupList listFill;
	public GameObject objItem;

	public UIScrollView viewListItem;
	List<int> listSell = new List<int>();

	/// <summary>
	/// Start indexes listTab with currentClass-1, so class value n maps to listTab[n-1].
	/// </summary>
	private static int currentClass = ItemModel.VU_KHI;
	/// <summary>
	/// 0 means no stat filter; any other value is one of the ItemModel stat constants set in
	/// fillterData.
	/// </summary>
	private int currentFill;
	private bool selectedAllSell = false;
	public UILabel labelSelected;
	
	/// <summary>
	/// The last dropdown text applied; fillterData compares against it so that an unchanged
	/// selection does not rebuild the list.
	/// </summary>
	private string currentFills = "Tất cả";
	public void getItemByTab(int tab)
	{
		
	}

	/// <summary>
	/// Flips the select-all state, writes it to every displayed model and to each ItemStore row
	/// found under the scroll view, so models and checkboxes stay in step.
	/// </summary>
	public void selectAll()
	{
		selectedAllSell = !selectedAllSell;
		if (selectedAllSell)
			labelSelected.text = "Bỏ chọn";
		else
			labelSelected.text = "Chọn tất";

		for (int i = 0; i < listDisplay.Count; i++) {
			listDisplay[i].isSell = selectedAllSell;
		}

		ItemStore[] arrItem = viewListItem.GetComponentsInChildren<ItemStore>();
		for (int j = 0; j < arrItem.Length; j++) {
			arrItem[j].setSelected(selectedAllSell);
		}
	}
	
	public void addSilverSell(int idItem){
	}

	public void subSilverSell(int idItem){
	}
	
	/// <summary>
	/// Maps the dropdown text to a stat constant. Text matching none of the listed labels keeps the
	/// previous currentFill but still updates currentFills and rebuilds the list.
	/// </summary>
	public void fillterData()
	{
		String fillter = listFill.value;

		if (!fillter.Equals(currentFills)) {
			currentFills = fillter;
			if(fillter.Equals("Tất cả"))
				currentFill = 0;
			else if(fillter.Equals("Tấn công"))
				currentFill = ItemModel.ATTACK;
			else if(fillter.Equals("Phòng thủ"))
				currentFill = ItemModel.DEF;
			else if(fillter.Equals("Sinh lực"))
				currentFill = ItemModel.HP;
			else if(fillter.Equals("Nộ khí"))
				currentFill = ItemModel.NO;
			else if(fillter.Equals("Chính xác"))
				currentFill = ItemModel.CHINHXAC;
			else if(fillter.Equals("Phòng bạo"))
				currentFill = ItemModel.PHONGBAO;
			else if(fillter.Equals("Né tránh"))
				currentFill = ItemModel.NETRANH;
			else if(fillter.Equals("Chí mạng"))
				currentFill = ItemModel.BAOKICH;
			resetData();
			viewListItem.ResetPosition();
		}

	}
	
	public void resetData()
	{
		// When the full gem or kung fu list is already cached it is filtered locally; otherwise a
		// request is sent and the list is built later, when its reply reaches downloadComplete.
		if (currentClass == ItemModel.GEM) {
			if (UserModel.getInstance().getAllGem)
				fillData (UserModel.getInstance ().getListGemByTypeClass (currentFill));
			else
				GGMethod.getInstance ().GemListMe (this);
		} else if (currentClass == ItemModel.KUNGFU) {
			if (UserModel.getInstance().getAllKungfu)
				fillData (UserModel.getInstance ().getListKungfuByTypeClass (currentFill));
			else
				GGMethod.getInstance().kungfuList(this);
		} else {
			fillData (UserModel.getInstance ().getListItemByTypeClass (currentClass, currentFill));
			// The item branch also pushes the current mode to every row after the fill;
			// SetItemData already does so for each row it binds.
			ItemStore[] arrItem = viewListItem.GetComponentsInChildren<ItemStore>();
			for (int j = 0; j < arrItem.Length; j++) {
				arrItem[j].changeMode(currentMode);
			}
		}

	}

	/// <summary>
	/// Moves the highlight sprite to the new tab. Switching to gems forces info mode, since gems
	/// cannot be sold; sell flags are cleared before resetData rebuilds the list.
	/// </summary>
	public void setCurrentTab(GameObject tab, int type_class)
	{
		if (currentTab != null)
			currentTab.GetComponent<UISprite>().spriteName = "tab_popup";
		currentTab = tab;
		currentClass = type_class;
		currentTab.GetComponent<UISprite>().spriteName = "tap_popup_hover";

		if (type_class == ItemModel.GEM) {
			changeMode(MODE_INFO);
		}

		resetSell();
		resetData ();
		viewListItem.ResetPosition();
	}
	
	public void resetSell(){
		selectedAllSell = false;
		
		for (int i = 0; i < listDisplay.Count; i++) {
			listDisplay[i].isSell = false;
		}
		
		ItemStore[] arrItem = viewListItem.GetComponentsInChildren<ItemStore>();
		for (int j = 0; j < arrItem.Length; j++) {
			arrItem[j].setSelected(false);
		}
		labelSelected.text = "Chọn tất";	
	}
	
	/// <summary>
	/// Sell mode is refused for gem and kung fu tabs with a toast, and currentMode stays unchanged.
	/// </summary>
	public void changeMode(int mode)
	{
		if (mode == MODE_SELL) {
			if (currentClass == ItemModel.GEM || currentClass == ItemModel.KUNGFU) {
				ToastMsg("Không thể bán vật phẩm này");
				return;
			}
		}
		currentMode = mode;
		if (currentMode == MODE_INFO) {
			groupSell.SetActive(false);
			groupInfor.SetActive (true);
			// Leaving sell mode clears every sell flag and checkbox.
			resetSell();
		} else if (currentMode == MODE_SELL) {
			groupSell.SetActive(true);
			groupInfor.SetActive(false);
			// Sell mode always starts unfiltered, and the dropdown label and currentFills are reset
			// with it.
			currentFill = 0;
			currentFills = "Tất cả";
			listFill.value = currentFills;
		}
		// The rebuild runs after the mode changes, because fillData(List<ItemModel>) hides
		// equipped items only in sell mode.
		resetData();
	}

	/// <summary>
	/// The first press in info mode only enters sell mode; a press in sell mode sends the flagged
	/// ids. listSell is kept after the call so downloadComplete can remove those items once the
	/// sale succeeds.
	/// </summary>
	public void btnSellClicked()
	{
		if (currentMode == MODE_INFO) {
			changeMode(MODE_SELL);
		} else if (currentMode == MODE_SELL) {
			listSell.Clear();
			for (int i = 0; i < listDisplay.Count; i++) {
				if(listDisplay[i].isSell){
					listSell.Add(listDisplay[i].id);
				}
			}
			if(listSell.Count > 0)
				GGMethod.getInstance().ItemSell(listSell.ToArray(),this);
		}
	}

	public void btnBackInfor()
	{
		changeMode(MODE_INFO);
		selectedAllSell = false;
	}

	/*
	 * Download
	 */

	private class ItemStoreModel {
		public AModel model;	
	}

	/// <summary>
	/// Rows are 135 units tall and stacked from x 0, y 0.
	/// </summary>
	private class ItemStorePool : BaseScrollListPool<ItemStoreModel>{	
		public override float GetItemHeight ()
		{
			return 135;
		}
		public override string GetPrefabName ()
		{
			return "Prefabs/NGUI/ItemsStoreScene/ItemStore";
		}
		public override float GetItemX ()
		{
			return 0;
		}
		public override float GetFirstItemY ()
		{
			return 0;
		}
		public override void SetItemData(GameObject go, ItemStoreModel mItem)
		{
			ItemStore mScript = go.GetComponent<ItemStore>();
				if (mItem.model is ItemModel) {
					mScript.userId = ((ItemModel)mItem.model).id;
					mScript.setData ((ItemModel)mItem.model);
					mScript.changeMode(currentMode);
				} else if (mItem.model is GemModel) {
					mScript.userId = ((GemModel)mItem.model).userId;
					mScript.setData ((GemModel)mItem.model);
					mScript.changeMode(currentMode);
			} else if (mItem.model is KungFuModel) {
				mScript.userId = ((KungFuModel)mItem.model).id;
				mScript.setData ((KungFuModel)mItem.model);
				mScript.changeMode(currentMode);
				}
		}
		
	}
	
	public void fillData(List<GemModel> listGem)
	{
		List<ItemStoreModel> listTemp = new List<ItemStoreModel>();
		for(int i = 0 ; i < listGem.Count ;i++)
		{
			ItemStoreModel temp = new ItemStoreModel ();
			temp.model = listGem[i];
			listTemp.Add(temp);
		}
		
		itemPool.SetListData(listTemp);
	}

	public void fillData(List<KungFuModel> listKungfu)
	{
		List<ItemStoreModel> listTemp = new List<ItemStoreModel>();
		for(int i = 0 ; i < listKungfu.Count ;i++)
		{
			ItemStoreModel temp = new ItemStoreModel ();
			temp.model = listKungfu[i];
			listTemp.Add(temp);
		}
		
		itemPool.SetListData(listTemp);
	}
	
	/// <summary>
	/// In sell mode every item's sell flag is cleared and equipped items (heroId &gt; 0) are
	/// dropped. For example, 5 items with 2 equipped display 3.
	/// </summary>
	public void fillData(List<ItemModel> listItem)
	{
		listDisplay = new List<ItemModel> ();
		for(int i = 0 ; i < listItem.Count ;i++)
		{
			if(currentMode == MODE_SELL)
			{
				listItem[i].isSell = false;
				if(listItem[i].heroId <= 0) //khong phai trang bi dang mac
					listDisplay.Add(listItem[i]);			
			}
			else
			{
				listDisplay.Add(listItem[i]);
			}
		}

		List<ItemStoreModel> listTemp = new List<ItemStoreModel>();
		for(int i = 0 ; i < listDisplay.Count ;i++)
		{
			ItemStoreModel temp = new ItemStoreModel ();
			temp.model = listDisplay[i];
			listTemp.Add(temp);
		}
		
		itemPool.SetListData(listTemp);
	}

	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
		if (GGMethod.ITEM_SELL == actionId) {
			var info = GGMethod.parse<CommonVector>(data);
			// The earnings are the server's new silver minus the old local value, so they must be
			// worked out before the overwrite; e.g. 1000 before and 1600 in the reply shows 600.
			long total = info.aLong[0] - UserModel.getInstance().silver;
			UserModel.getInstance().silver = info.aLong[0];

			CloseMsg ("Bán đồ thành công.\nBạn nhận được " + total);
			
			// Sold ids are removed from the local cache before resetData, so the rebuilt list no
			// longer shows them.
			for(int i = 0 ; i < listSell.Count ; i ++)
				UserModel.getInstance().deleteItem(listSell[i]);
			
			resetData();
			
			//Update gold each top
			MenuTopScript mtop = GameObject.Find("Menu-top").GetComponentInChildren<MenuTopScript>();
			// GetComponentInChildren can return null, and then the top menu refresh is skipped.
			if(mtop != null){
				mtop.updateUserData();
			}
		}else if (GGMethod.GEM_LIST_ME == actionId) {
			var info = GGMethod.parse<UserData>(data);		
			for (int i=0; i<info.aGem.Count; i++) {
				GemModel tg = new GemModel(info.aGem[i]);
				UserModel.getInstance().addGem(tg);	
			}
			// Setting the flag makes the following resetData filter locally instead of sending
			// GemListMe again.
			UserModel.getInstance().getAllGem = true;
			resetData();
		}else if(GGMethod.KUNGFU_LIST == actionId){
			parseAllKungFu(data);
			resetData();
		}
	}
	void Start () {
		// The pool must exist before changeMode, because changeMode calls resetData, which fills
		// itemPool.
		itemPool = new ItemStorePool ();
		itemPool.InitPool (viewListItem);

		// Reapplies the static mode left from the last visit and loads the first list.
		changeMode (currentMode);

		if (currentTab != null)
			currentTab.GetComponent<UISprite>().spriteName = "tab_popup";
		currentTab = listTab[currentClass-1];
		currentTab.GetComponent<UISprite>().spriteName = "tap_popup_hover";
	}
}
