/*
 * Shows the player's three HuyetTe slots and opens PopupHuyetTe for one of them. Start asks the
 * server for the slot status unless UserModel already holds a miniHuyetTe whose cache has not
 * expired. downloadComplete parses that reply into miniHuyetTe and redraws the slots. A slot click
 * checks the player's level and records the slot type. It then requests the hero and soul lists if
 * either is missing, and showPopup builds the popup once both are present.
 */
using UnityEngine;
using melrano;
using weldarel;
using System.Collections.Generic;
using weldarel.model;
using weldarel.util;
using weldarel.database;

public class HuyetTePanel : ADownload {

	public UILabel[] labelLevel;
	public UILabel[] labelPoint;
	public GameObject[] objHT;
	/// <summary>
	/// Slot type (PopupHuyetTe.ATTACK, DEF or HP) chosen by the last allowed click; it is passed on
	/// to the popup.
	/// </summary>
	public int currentType;

	/// <summary>
	/// Minimum player levels for the three slot buttons, compared with &gt;= in the click handlers.
	/// </summary>
	public int LEVEL_UNLOCK_LUCCHU = 5;
	public int LEVEL_UNLOCK_CUONGCHU = 10;
	public int LEVEL_UNLOCK_MENHCHU = 15;

	void Start () {
		if(UserModel.getInstance().miniHuyetTe == null) {
			GGMethod.getInstance().huyetTeStatus(this);
		} else {
			if(UserModel.getInstance().miniHuyetTe.expiredTimeCache()) {
				GGMethod.getInstance().huyetTeStatus(this);
			} else {
				initData();
			}
		}
	}

	/// <summary>
	/// Slot i is drawn as type i+1, so labelLevel must not be longer than the three-entry levelHT
	/// array; level 0 hides the slot's objHT. Example: slot 2 at level 4 shows getPoint(3, 4) = 18
	/// * 4 = 72.
	/// </summary>
	public void initData() {
		for(int i = 0; i < labelLevel.Length; i++) {
			int levelHT = UserModel.getInstance().miniHuyetTe.levelHT[i];
			if(levelHT == 0) {
				labelLevel[i].text = "Chưa kích hoạt";
				objHT[i].SetActive(false);
			} else {
				labelLevel[i].text = "Cấp độ: " + levelHT;
				objHT[i].SetActive(true);
				labelPoint[i].text = string.Empty + PopupHuyetTe.getPoint(i+1, levelHT);
			}
		}
	}

	public void getData() {
		List<Action> list = new List<Action>();
		
		if(!UserModel.getInstance().getAllHero) {
			list.Add(GGMethod.getInstance().genActionNoData(GGMethod.HERO_LIST));
		}
		
		if(!UserModel.getInstance().getAllSoul) {
			list.Add(GGMethod.getInstance().genActionNoData(GGMethod.LIST_SOUL));
		}
		
		// Both lists are already loaded, so there is nothing to wait for and the popup opens at
		// once.
		if(list.Count == 0) {
			showPopup();
		} else {
			GGMethod.getInstance().sendSomeRequest(list, this);
		}
	}

	/// <summary>
	/// Runs after each list reply and opens the popup only once getAllHero and getAllSoul both read
	/// true.
	/// </summary>
	public void checkData() {
		bool allData = true;
		
		if(!UserModel.getInstance().getAllHero) {
			allData = false;
		}
		
		if(!UserModel.getInstance().getAllSoul) {
			allData = false;
		}
		
		if(allData) {
			showPopup();
		}
	}

	public void showPopup() {
		Object prefab = Resources.Load("Prefabs/NGUI/ChienTruongScene/HuyetTePanel/PopupHuyetTe", typeof(Object));
		GameObject go = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
		PopupHuyetTe popup = go.GetComponent<PopupHuyetTe>();
		popup.panel = this;
		popup.currentType = currentType;
		// refesh must run before initData, because initData displays the level and point fields
		// that refesh loads for currentType.
		popup.refesh();
		popup.initData(currentType);
	}

	public override void downloadComplete (int actionId, byte[] data){
		base.downloadComplete(actionId, data);
		if(actionId == GGMethod.HUYET_TE_STATUS) {
			UserModel.getInstance().miniHuyetTe = new MiniHuyetTe();
			// Stamped with the local time of this reply, and Start asks expiredTimeCache before
			// reusing the cached data.
			UserModel.getInstance().miniHuyetTe.lastTime = System.DateTime.Now;

			// aLong layout: [0] hero fee, [1] soul fee, then one group of four values per slot:
			// level, points, added points, required points.
			CommonVector vector = GGMethod.parse<CommonVector>(data);

			UserModel.getInstance().miniHuyetTe.feeHero = (int)vector.aLong[0];
			UserModel.getInstance().miniHuyetTe.feeSoul = (int)vector.aLong[1];

			UserModel.getInstance().miniHuyetTe.levelHT = new int[3];
			UserModel.getInstance().miniHuyetTe.pointHT = new int[3];
			UserModel.getInstance().miniHuyetTe.addPointHT = new int[3];
			UserModel.getInstance().miniHuyetTe.requirePointHT = new int[3];

			int boost = 0;
			// Example: 14 values give groups starting at 2, 6 and 10, which fill slots 0, 1 and 2.
			for (int i = 2; i < vector.aLong.Count; i+=4) {
				UserModel.getInstance().miniHuyetTe.levelHT[boost] = (int)vector.aLong[i];
				UserModel.getInstance().miniHuyetTe.pointHT[boost] = (int)vector.aLong[i+1];
				UserModel.getInstance().miniHuyetTe.addPointHT[boost] = (int)vector.aLong[i+2];
				UserModel.getInstance().miniHuyetTe.requirePointHT[boost] = (int)vector.aLong[i+3];
				boost++;
			}

			initData();
		} else if(actionId == GGMethod.HERO_LIST) {
			parseAllHero(data);
			checkData();
		} else if(actionId == GGMethod.LIST_SOUL) {
			parseAllSoulHero(data);
			checkData();
		}
	}

	void Update () {
	}

	public void lucChuClick() {
		if(UserModel.getInstance().level >= LEVEL_UNLOCK_LUCCHU) {
			currentType = PopupHuyetTe.ATTACK;
			getData();
		} else {
			ToastMsg("Bạn cần phải đạt cấp " + LEVEL_UNLOCK_LUCCHU);
		}
	}

	public void cuongChuClick() {
		if(UserModel.getInstance().level >= LEVEL_UNLOCK_CUONGCHU) {
			currentType = PopupHuyetTe.DEF;
			getData();
		} else {
			ToastMsg("Bạn cần phải đạt cấp " + LEVEL_UNLOCK_CUONGCHU);
		}
	}

	public void menhChuClick() {
		if(UserModel.getInstance().level >= LEVEL_UNLOCK_MENHCHU) {
			currentType = PopupHuyetTe.HP;
			getData();
		} else {
			ToastMsg("Bạn cần phải đạt cấp " + LEVEL_UNLOCK_MENHCHU);
		}
	}

}
