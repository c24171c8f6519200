/*
 * Shows the seize candidates held in miniTanChuong, and switches back or searches again through
 * its VoCongPanel.
 */
using UnityEngine;
using weldarel.model;
using weldarel.database;

public class SeizePanel : weldarel.ADownload {
	
	public VoCongPanel panel;
	public SeizeItem[] listItem;
	
	void Start () {
	}

	void Update () {
	}

	public void initData() {
		for (int i = 0; i < UserModel.getInstance().miniTanChuong.listSeize.Length; i++) {
			listItem[i].initData(UserModel.getInstance().miniTanChuong.listSeize[i]);
		}

		// Rows beyond the candidate list are hidden; listItem must be at least as long as
		// listSeize.
		for (int i = UserModel.getInstance().miniTanChuong.listSeize.Length; i < listItem.Length; i++) {
			listItem[i].gameObject.SetActive(false);
		}
	}

	public void back() {
		panel.changeMode(VoCongPanel.MODE_SOUL);
	}

	public void search() {
		panel.doatTanChuong(VoCongPanel.currentKungfu);
	}
}
