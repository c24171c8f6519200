/*
 * One cell of the kungfu soul grid, showing a kungfu's collected soul count against the required
 * count. Its button either merges the souls or searches for targets to seize souls from. initData
 * sets the button state from the counts, and buttonClick acts on that state. A merge reply adds
 * the merged kungfu to UserModel, then either redraws this cell or removes the entry and rebuilds
 * the whole grid.
 */
using UnityEngine;
using weldarel.model;
using weldarel.util;
using weldarel.database;
using melrano;
using weldarel;

public class KungFuSoul : ADownload {

	public KungFuModel kungfu;

	public UI2DSprite icon;
	public UILabel labelName;
	public UILabel labelNumber;
	
	public UISprite button;
	public UILabel labelButton;

	public UISprite border;
	bool isDone;

	void Start () {
	}

	public void view() {
		Object prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupItemInfor", typeof(Object));
		GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
		PopupItemInfor item = go.GetComponent<PopupItemInfor>();
		item.onUpdate(kungfu);
	}

	public void initData(KungFuModel kungfu) {
		this.kungfu = kungfu;
		icon.sprite2D = Util.createSpriteKungfu(kungfu.kungfu_id);
		labelName.text = kungfu.name;

		string colorNumber = "[ffffff]";
		labelButton.text = "ĐOẠT";
		button.spriteName = "button_cam";
		// Enough souls means a yellow count, the merge button, and isDone set so buttonClick sends
		// the merge. Example: 5 of 5 shows "[ffff00]5/5".
		if(kungfu.numberSoul >= kungfu.numberSoulRequired) {
			colorNumber = "[ffff00]";
			labelButton.text = "HỢP";
			button.spriteName = "btn_do";
			isDone = true;
		} 
		else {
			isDone = false;
		}

		border.spriteName = "boder_" + kungfu.type;

		labelNumber.text = colorNumber + kungfu.numberSoul + "/" + kungfu.numberSoulRequired;
	}

	void Update () {
	}
	
	public override void downloadComplete (int actionId, byte[] data){
		base.downloadComplete(actionId, data);
		if(actionId == GGMethod.KUNGFU_SOUL_MERGE) {
			CommonVector vector = GGMethod.parse<CommonVector>(data);
			// aLong: [0] id of the new kungfu, [1] remaining soul count, [2] recipe value; a
			// recipe value of 0 drops this soul entry from the list.
			int idKungfu = (int)vector.aLong[0];
			int countSoul = (int)vector.aLong[1];
			int idRecipe = (int)vector.aLong[2];
			
			kungfu.numberSoul = countSoul;
			KungFuModel mergedKungfu = GGDataBase.getInstanse().getKungFu(kungfu.kungfu_id);
			mergedKungfu.id = idKungfu;
			mergedKungfu.level = 1;
			UserModel.getInstance().addKungfu(mergedKungfu);

			if(idRecipe == 0) {
				UserModel.getInstance().listKunfuSoul.Remove(kungfu);
				GameObject.Find("PanelKungfuSoul(Clone)").GetComponent<PanelKungfuSoul>().initData();
			} else {
				initData(kungfu);
			}
			
			CloseMsg("Bạn nhận được [ffff00]" + mergedKungfu.name);
		}
	}

	public void buttonClick() {
		if(isDone) {
			GGMethod.getInstance().kungfuMergeSoul(kungfu.kungfu_id, this);
		} else if(UserModel.getInstance().strength > 0) {
			GameObject.Find("VoCongPanel(Clone)").GetComponent<VoCongPanel>().doatTanChuong(kungfu.kungfu_id);
		} else {
			ToastMsg("Bạn không đủ chiến lực");
		}
	}
}
