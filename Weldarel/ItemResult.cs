/*
 * Fills one reward slot from an ItemResultModel: the count text, plus an icon picked by the
 * model's type.
 */
using UnityEngine;
using weldarel.util;
using weldarel.database;
using weldarel.model;
using melrano;

public class ItemResult : MonoBehaviour {

	public UI2DSprite iconItem;
	public UISprite iconBorder;
	public UILabel labelCount;

	public ItemResult () {
	}

	public void initData(ItemResultModel model){
		labelCount.text = model.count.ToString();
		// TRANG_BI also sets a border named by the item's database quality; other types leave the
		// border as it was.
		if(model.type == ItemResultModel.TRANG_BI){
			iconItem.sprite2D = Util.createSpriteItem(model.itemId);
			iconBorder.spriteName = "boder_" + GGDataBase.getInstanse().getItem(model.itemId).quality;
		}else{
			iconItem.sprite2D = Util.createSpriteItemUse(model.itemId);
		}
	}

}
