/*
 * Shows a shop item in a purchase popup, lets the player pick a quantity, checks the needed
 * balance and sends the buy request. initData must run first, since next, previous, updatePrice
 * and buyItem all read the shop item it loads. The server reply comes back through
 * downloadComplete, which updates the user's balances and hands the bought items to PopupGif.
 */
using UnityEngine;
using melrano;
using weldarel;
using weldarel.model;
using weldarel.database;
using weldarel.util;


public class PopupBuyItem : ADownload {
	public UI2DSprite icon;
	public UILabel labelName;
	public UILabel labelGold;
	public UILabel inputCount;
	public UISprite iconPrice;

	private ShopItemModel mItemS;

	/// <summary>
	/// Quantity starts at 1; previous never lowers it below 1.
	/// </summary>
	private int count = 1;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void next()
	{
		// For gems the count is clamped back to 5, so at 5 a press still ends at 5 and the labels
		// are refreshed unchanged; other classes have no upper bound.
		count ++;
		if (mItemS.class_id == ShopItemModel.ITEM_GEM)
		{
			//no qua 5
			if (count > 5)
			{
				count = 5;
			}
		}
		updatePrice();
	}

	public void previous()
	{
		if (count > 1)
		{
			count --;
			updatePrice();
		}
	}


	public void initData(int idShop)
	{
		// class_id picks the sprite and name source: gems come from gemData, the other three
		// classes from the item-use table. Any other class_id leaves the icon and name as they
		// are.
		mItemS = GGDataBase.getInstanse().getShopItem (idShop);
		labelGold.text = mItemS.price + "";
		if (mItemS.class_id == ShopItemModel.ITEM_USE)
		{
			icon.sprite2D = Util.createSpriteItemUse (mItemS.item_id);
			ItemUseModel item = GGDataBase.getInstanse().getItemUse(mItemS.item_id);
			labelName.text = item.name;
		}
		else if (mItemS.class_id == ShopItemModel.ITEM_GEM)
		{
			icon.sprite2D = Util.createSpriteGem (mItemS.item_id);
			GemModel item = GGDataBase.getInstanse().gemData.getGem(mItemS.item_id);
			labelName.text =item.name;
		}
		else if (mItemS.class_id == ShopItemModel.ITEM_TUI_TRANGBI)
		{
			icon.sprite2D = Util.createSpriteItemUse (mItemS.item_id);
			ItemUseModel item = GGDataBase.getInstanse().getItemUse(mItemS.item_id);
			labelName.text = item.name;
		}
		else if (mItemS.class_id == ShopItemModel.ITEM_HOP_QUA)
		{
			icon.sprite2D = Util.createSpriteItemUse (mItemS.item_id);
			ItemUseModel item = GGDataBase.getInstanse().getItemUse(mItemS.item_id);
			labelName.text = item.name;
		}

		// Only trophy pricing swaps the price icon; other types keep the prefab's sprite.
		if (mItemS.price_type == ShopItemModel.PRICE_TYPE_TROPHY)
		{
			iconPrice.spriteName = "star";
		}
	}

	public void updatePrice()
	{
		// Total is unit price times count, e.g. price 20 and count 3 shows 60.
		labelGold.text = (mItemS.price * count)+"";
		inputCount.text = "" + count;
	}

	public void closePop()
	{
		Destroy(this.gameObject);
	}


	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
		if (actionId == GGMethod.ITEM_BUY)
		{
			CommonVector msg = GGMethod.parse<CommonVector>(data);
			UserModel.getInstance().gold = msg.aLong[0];
			UserModel.getInstance().silver = msg.aLong[1];
			UserModel.getInstance().uydanh = (int)msg.aLong[2];
			updateUIInfor();

			// Removing index 0 three times drops gold, silver and uydanh, so only the remaining
			// values reach PopupGif.
			msg.aLong.RemoveAt(0);
			msg.aLong.RemoveAt(0);
			msg.aLong.RemoveAt(0);

			
			PopupGif gif = new PopupGif();
			gif.fillData(msg, false, true,this);

			ToastMsg("Mua thành công");
		}
		else if (actionId == GGMethod.UPGRADE_SHOP_ITEM)
		{
			CommonVector msg = GGMethod.parse<CommonVector>(data);
			int id = (int)msg.aLong[0];
			int price = (int)msg.aLong[1];
			// Updates the first cached shop entry with a matching shopId; if none matches, nothing
			// changes.
			for (int i = 0 ; i < GGDataBase.getInstanse().listItemShop.Count ; i++)
			{
				if (GGDataBase.getInstanse().listItemShop[i].shopId == id)
				{
					GGDataBase.getInstanse().listItemShop[i].price = price;
					break;
				}
			}
		}
	}

	public void buyItem()
	{
		bool isBuy = true;
		if (mItemS.price_type == ShopItemModel.PRICE_TYPE_TROPHY)
		{
			if (UserModel.getInstance().uydanh < (mItemS.price * count))
			{
				ToastMsg("Bạn không đủ sao để mua vật phẩm này.");
				isBuy = false;
			}
		}
		else if (mItemS.price_type == ShopItemModel.PRICE_TYPE_GOLD)
		{
			// Without SubmitApple, a gold shortage opens the top-up popup under the "Camera"
			// object and closes this one; with it, only a toast is shown.
			if (!GGMethod.SubmitApple)
			{
				if (UserModel.getInstance().gold < (mItemS.price * count))
				{
					UnityEngine.Object PopUp = Resources.Load("Prefabs/NGUI/ShopScene/PopNapGold", typeof(UnityEngine.Object));
					GameObject popUpGold = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)PopUp);
					isBuy = false;
					Destroy (this.gameObject);
				}
			}
			else
			{
				if (UserModel.getInstance().gold < (mItemS.price * count))
				{
					ToastMsg("Bạn không vàng để mua vật phẩm này.");
					isBuy = false;
				}
			}
		}

		// Other price types skip the balance check and are sent straight away.
		if (isBuy){
			GGMethod.getInstance().ItemBuy(mItemS.shopId, count, this);
		}

	}
}
