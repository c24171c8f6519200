/*
 * Fills an info popup with an item's or a kungfu's name, text, images and stats, through one
 * onUpdate overload for each. It can also switch to CatalogueScene.
 */
using UnityEngine;
using weldarel;
using weldarel.util;
using weldarel.model;
using weldarel.database;

public class PopupItemInfor : ADownload
{

	public UILabel name;
	public UILabel infor;
	public UILabel attr;
	public UILabel type;
	public UILabel level;
	public UI2DSprite avatar;
	public UISprite border;
	public UISprite icon;

	public void onUpdate(ItemModel iModel)
	{
		this.name.text = iModel.name;
		this.infor.text = iModel.description;
		this.avatar.sprite2D = Util.createSpriteItem(iModel.itemId);
		this.border.spriteName = "boder_" + iModel.quality;
		this.icon.spriteName = Util.getSpriteNameIconStart(iModel.point_type);
		// Format "0" rounds to a whole number, so 12.6 shows as 13.
		this.attr.text = iModel.point.ToString("0");
		this.level.text = iModel.level + "";
		// rate_point is joined into the format string itself, and Format fills only {0}, the stat
		// name; a rate of 3 reads "+3" per level.
		this.type.text = string.Format("Loại : [fed001]{0}\n[ffffff] +" + iModel.rate_point + " điểm mỗi cấp", Util.getNameStart(iModel.point_type));


	}
	public void onUpdate(KungFuModel iModel)
	{
		this.name.text = iModel.name;
		this.infor.text = iModel.desc;
		this.avatar.sprite2D = Util.createSpriteKungfu(iModel.kungfu_id);
		this.border.spriteName = "boder_" + iModel.type;
		this.icon.spriteName = Util.getSpriteNameIconStart(iModel.point_type);
		// Kungfu values are percentages, so both the value and the rate get a "%" suffix.
		this.attr.text = iModel.point.ToString("0") + "%";
		this.level.text = iModel.level + "";
		this.type.text = string.Format("Loại : [fed001]{0}\n[ffffff] +" + iModel.rate + "% mỗi cấp", Util.getNameStart(iModel.point_type));


	}


	public void traCuu()
	{
		if (checkScene("CatalogueScene")) return;
		LoadScene("CatalogueScene");
	}

	public void onClose()
	{
		Destroy(this.gameObject);
	}
}
