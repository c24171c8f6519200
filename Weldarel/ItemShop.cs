using UnityEngine;
using weldarel.model;
using weldarel.database;
using weldarel.util;

/// <summary>
/// One shop row: icon, name and price of a shop item; the buy button opens PopupBuyItem for it.
/// </summary>
public class ItemShop : MonoBehaviour {
	public UI2DSprite icon;
	public UILabel labelName;
	public UILabel labelPrice;
	public UISprite iconPrice;

	private int shopId;

	/// <summary>
	/// Gems come from the gem table; every other class of item from the consumable table.
	/// </summary>
	public void initData(ShopItemModel mItemS)
	{
		shopId = mItemS.shopId;
		labelPrice.text = mItemS.price + "";
		if (mItemS.class_id == ShopItemModel.ITEM_GEM)
		{
			icon.sprite2D = Util.createSpriteGem(mItemS.item_id);
			labelName.text = GGDataBase.getInstanse().gemData.getGem(mItemS.item_id).name;
		}
		else
		{
			icon.sprite2D = Util.createSpriteItemUse(mItemS.item_id);
			labelName.text = GGDataBase.getInstanse().getItemUse(mItemS.item_id).name;
		}
		if (mItemS.price_type == ShopItemModel.PRICE_TYPE_TROPHY)
		{
			iconPrice.spriteName = "star";
		}
	}

	public void buyClick()
	{
		Object obj = Resources.Load("Prefabs/NGUI/ShopScene/PopupBuyItem", typeof(Object));
		GameObject box = NGUITools.AddChild(GameObject.Find("Camera"), obj as GameObject);
		box.GetComponent<PopupBuyItem>().initData(shopId);
	}
}
