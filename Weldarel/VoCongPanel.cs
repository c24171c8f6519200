/*
 * Switches between the kungfu soul grid and the seize candidate list, keeping the mode and the
 * selected kungfu in static fields. doatTanChuong requests candidates for a kungfu. The reply
 * fills miniTanChuong and opens the seize list. When the player returns from battle, Start shows
 * the seize outcome once and then rebuilds the panel for the current mode.
 */
using UnityEngine;
using weldarel.util;
using melrano;
using weldarel;
using weldarel.model;
using weldarel.database;

public class VoCongPanel : ADownload {

	public static int MODE_SOUL = 0;
	public static int MODE_SEIZE = 1;

	public static int currentMode;
	public static int currentKungfu;

	GameObject currentPanel;

	public void changeMode(int mode) {
		// Rebuilds only on a real mode change or when no panel exists, and destroys the old panel
		// first.
		if(mode != currentMode || currentPanel == null) {
			Destroy(currentPanel);
			currentMode = mode;
			if(currentMode == MODE_SOUL) {
				Object prefab = Resources.Load("Prefabs/NGUI/ChienTruongScene/Kungfu/PanelKungfuSoul", typeof(Object));
				currentPanel = NGUITools.AddChild(gameObject, (GameObject)prefab);
				currentPanel.GetComponent<PanelKungfuSoul>().panel = this;
			} else if(currentMode == MODE_SEIZE) {
				Object prefab = Resources.Load("Prefabs/NGUI/ChienTruongScene/Kungfu/PanelSeize", typeof(Object));
				currentPanel = NGUITools.AddChild(gameObject, (GameObject)prefab);
				SeizePanel seizePanel = currentPanel.GetComponent<SeizePanel>();
				seizePanel.panel = this;
				seizePanel.initData();
			}
		}
	}

	public void doatTanChuong(int id) {
		currentKungfu = id;
		GGMethod.getInstance().kungfuListSeize(id, this);
	}

	public override void downloadComplete (int actionId, byte[] data){
		base.downloadComplete(actionId, data);
		if(actionId == GGMethod.KUNGFU_LIST_SEIZE) {
			CommonVector vector = GGMethod.parse<CommonVector>(data);

			UserModel.getInstance().miniTanChuong = new MiniTanChuong();

			for (int i = 0; i < UserModel.getInstance().miniTanChuong.listSeize.Length; i++) {
				UserModel.getInstance().miniTanChuong.listSeize[i] = null;
			}

			// Each name in aString pairs with three aLong values: hero id, level and rank.
			// Example: 2 names read aLong[0..5] and leave numberIndex at 6.
			int numberIndex = 0;
			for (int i = 0; i < vector.aString.Count; i++) {
				UserModel.getInstance().miniTanChuong.listSeize[i] = new HeroSeize();
				UserModel.getInstance().miniTanChuong.listSeize[i].index = i;
				UserModel.getInstance().miniTanChuong.listSeize[i].name = vector.aString[i];
				UserModel.getInstance().miniTanChuong.listSeize[i].heroId = (int)vector.aLong[numberIndex];
				UserModel.getInstance().miniTanChuong.listSeize[i].level = (int)vector.aLong[numberIndex + 1];
				UserModel.getInstance().miniTanChuong.listSeize[i].rank = (int)vector.aLong[numberIndex + 2];
				numberIndex += 3;
			}

			if(numberIndex != 0) {
				// Setting the mode to -1 forces changeMode to rebuild, so a new list replaces a
				// seize panel already on screen.
				currentMode = -1;
				changeMode(MODE_SEIZE);
			} else {
				ToastMsg("Không tìm thấy tàn chương");
			}
		}
	}

	void Start () {
		if(!UserModel.getInstance().miniTanChuong.showSeize) {
			UserModel.getInstance().miniTanChuong.showSeize = true;
			// On seizeDone, a message shows the gain and the mode returns to the soul grid.
			// Otherwise a confirm offers reAtk to try the same row again.
			if(UserModel.getInstance().miniTanChuong.seizeDone) {
				CloseMsg("Cướp thành công tàn chương[ffff00]" + GGDataBase.getInstanse().getKungFu(currentKungfu).name);
				currentMode = MODE_SOUL;
			} else if(BattleModel.getInstance().isWin) {
				PopupConfirm confirm = ConfirmMsg("Kẻ địch thất bại nhưng đã mang bí kíp võ công bỏ trốn.");
				confirm.labelConfirm.text = "Thử lại";
				confirm.mCallBackOk = new CallFunc(reAtk,null);
			} else {
				PopupConfirm confirm = ConfirmMsg("Không biết tự lượng sức, còn dám ăn cắp bí kíp võ công của ta.");
				confirm.labelConfirm.text = "Thử lại";
				confirm.mCallBackOk = new CallFunc(reAtk,null);
			}
		}
		// currentPanel is null here, so this call always builds a panel.
		changeMode(currentMode);
	}

	public void reAtk(object data) {
		// Expects currentPanel to hold a SeizePanel, and indexes its listItem with the stored
		// seizeId.
		SeizePanel seizePanel = currentPanel.GetComponent<SeizePanel>();
		seizePanel.listItem[UserModel.getInstance().miniTanChuong.seizeId].seizeClick();
	}

	void Update () {
	}
}
