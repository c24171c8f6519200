/*
 * Lets the player sacrifice heroes and soul units into one HuyetTe slot and previews the result
 * before sending it. refesh loads the slot's level and points from UserModel.miniHuyetTe. Start
 * fills two pooled scroll lists with the heroes and souls that can be picked. Each pick goes
 * through huyetTeHero, which adds fees and points and levels the preview up locally. huyetTe asks
 * for confirmation and sendData sends the picks; the server reply overwrites miniHuyetTe, updates
 * the player's heroes and souls, and resets the lists.
 */
using UnityEngine;
using melrano;
using weldarel;
using System.Collections.Generic;
using weldarel.model;
using weldarel.util;
using weldarel.database;

public class PopupHuyetTe : ADownload {

	/// <summary>
	/// Slot types; each one maps to array index type - 1 in miniHuyetTe and in the static tables
	/// below.
	/// </summary>
	public const int ATTACK = 1;
	public const int DEF = 2;
	public const int HP = 3;

	public UILabel labelLevel1;
	public UILabel labelName;
	public UILabel labelPoint1;
	public UILabel starFee;
	public UILabel starMe;
	public UILabel progressHT;

	public UISprite icon1;
	public UISprite sprHT;

	public UIScrollView scrollHero;
	public UIScrollView scrollSoul;

	public HuyetTePanel panel;
	public int currentType;

	List<HeroModel> listHero = new List<HeroModel>();
	List<HeroModel> listSoul = new List<HeroModel>();
	/// <summary>
	/// Picks made in this popup, kept until the server accepts the sacrifice.
	/// </summary>
	List<HeroModel> listHeroHT = new List<HeroModel>();
	List<HeroModel> listSoulHT = new List<HeroModel>();

	int levelHT;
	int pointHT;
	int addPointHT;
	int requirePointHT;

	/// <summary>
	/// Sum of hero and soul fees for the current picks, compared against uydanh before sending.
	/// </summary>
	int requireStar;

	HeroHTPool poolHero;
	HeroHTPool poolSoul;
	
	static int[] upgradePoint = new int[]{10, 3, 30};
	static int[] levelRequired = new int[]{10, 5};
	static int[] point_per_level = new int[]{6, 2, 18};
	static int heroRate = 10;
	
	public void initData(int type) {
		currentType = type;

		starFee.text = "cần dùng: " + requireStar;
		starMe.text = "đang có: " + UserModel.getInstance().uydanh;
		progressHT.text = addPointHT + "/" + requirePointHT;

		labelLevel1.text = "Cấp: " + levelHT;
		// Shows the current points and, in green, the gain the next level would bring. Example:
		// ATTACK at level 3 with pointHT 18 shows 18 plus 24 - 18 = 6.
		labelPoint1.text = pointHT + "[00ff00]+" + (getPoint(currentType, levelHT+1) - pointHT);

		if(currentType == DEF) {
			icon1.spriteName = "icon_thu";
			labelName.text = "Cương chú";
		} else if(currentType == HP) {
			icon1.spriteName = "icon_mau";
			labelName.text = "Mệnh chú";
		}

		sprHT.fillAmount = (float)addPointHT / requirePointHT;
	}

	/// <summary>
	/// Only souls with a count above zero and heroes not in battle are offered for picking.
	/// </summary>
	public void initCloneHero() {
		for (int i = 0; i < UserModel.getInstance().listSoul.Count; i++) {
			if(UserModel.getInstance().listSoul[i].soul > 0) {
				listSoul.Add(UserModel.getInstance().listSoul[i].ShallowCopy());
			}
		}

		for (int i = 0; i < UserModel.getInstance().listHeros.Count; i++) {
			if(!(UserModel.getInstance().listHeros[i]).isBattle) {
				listHero.Add(UserModel.getInstance().listHeros[i].ShallowCopy());
			}
		}
	}

	public void initScrollViewSoul() {
		poolSoul = new HeroHTPool();
		poolSoul.currentType = HeroHT.SOUL;
		poolSoul.popup = this;
		// Reads TYPE_HOR from poolHero, so initScrollViewHero has to run first, as it does in
		// Start.
		poolSoul.InitPool(scrollSoul, poolHero.TYPE_HOR);
		poolSoul.SetListData(listSoul, 0);
	}
	
	public void initScrollViewHero() {
		poolHero = new HeroHTPool();
		poolHero.currentType = HeroHT.HERO;
		poolHero.popup = this;
		poolHero.InitPool(scrollHero, poolHero.TYPE_HOR);
		poolHero.SetListData(listHero, 0);
	}

	public void refesh() {
		requireStar = 0;

		// Resets the fee total and reloads the preview from the stored slot, which discards any
		// unsent local level-ups.
		levelHT = UserModel.getInstance().miniHuyetTe.levelHT[currentType - 1];
		pointHT = UserModel.getInstance().miniHuyetTe.pointHT[currentType - 1];
		addPointHT = UserModel.getInstance().miniHuyetTe.addPointHT[currentType - 1];
		requirePointHT = UserModel.getInstance().miniHuyetTe.requirePointHT[currentType - 1];
	}
	
	void Start () {
		initCloneHero();
		initScrollViewHero();
		initScrollViewSoul();
	}

	void Update () {
	}

	public void close() {
		// Redraws the parent panel from miniHuyetTe so its slot labels match the last server
		// reply.
		panel.initData();
		Destroy(gameObject);
	}

	public override void downloadComplete (int actionId, byte[] data){
		base.downloadComplete(actionId, data);
		if(actionId == GGMethod.HUYET_TE) {
			// Flags every battle hero with needUpdate, then stores the slot's new level and points
			// and the remaining uydanh from aLong[0..4].
			HeroModel[] listHeroBattle = UserModel.getInstance().getHeroBattle();
			
			for (int i = 0; i < listHeroBattle.Length; i++) {
				listHeroBattle[i].needUpdate = true;
			}

			CommonVector vector = GGMethod.parse<CommonVector>(data);
			
			UserModel.getInstance().miniHuyetTe.levelHT[currentType - 1] = (int)vector.aLong[0];
			UserModel.getInstance().miniHuyetTe.pointHT[currentType - 1] = (int)vector.aLong[1];
			UserModel.getInstance().miniHuyetTe.addPointHT[currentType - 1] = (int)vector.aLong[2];
			UserModel.getInstance().miniHuyetTe.requirePointHT[currentType - 1] = (int)vector.aLong[3];
			UserModel.getInstance().uydanh = (int)vector.aLong[4];

			updateUIInfor();

			refesh();
			initData(currentType);

			// Consumed heroes and soul counts are removed from UserModel before initCloneHero
			// rebuilds the lists, so they do not reappear.
			for (int i = 0; i < listHeroHT.Count; i++) {
				UserModel.getInstance().removeHero(listHeroHT[i].heroId);
			}
			
			for (int i = 0; i < listSoulHT.Count; i++) {
				UserModel.getInstance().getSoulHero(listSoulHT[i].heroId).soul -= listSoulHT[i].soul;
			}
			
			ToastMsg("Huyết tế thành công");

			listHero.Clear();
			listSoul.Clear();
			listSoulHT.Clear();
			listHeroHT.Clear();
			initCloneHero();
			poolHero.SetListData(listHero, 0);
			poolSoul.SetListData(listSoul, 0);
		}
	}

	public void huyetTe() {
		PopupConfirm confirm = ConfirmMsg("Huyết tế sẽ làm bạn mất những vị tướng này. Bạn có chắc chắn không.");
		confirm.labelConfirm.text = "Đồng ý";
		confirm.labelCancel.text = "Hủy";
		confirm.mCallBackOk = new CallFunc(sendData,null);
	}

	public void sendData(object data) {
		int[] lstIdHero = new int[listHeroHT.Count];
		for (int i = 0; i < listHeroHT.Count; i++) {
			lstIdHero[i] = listHeroHT[i].heroId;
		}
		
		int[] lstIdSoul = new int[listSoulHT.Count];
		int[] lstSoul = new int[listSoulHT.Count];
		// lstIdSoul and lstSoul are parallel arrays: index i holds a soul hero id and how many of
		// its units were picked.
		for (int i = 0; i < listSoulHT.Count; i++) {
			lstIdSoul[i] = listSoulHT[i].heroId;
			lstSoul[i] = listSoulHT[i].soul;
		}

		// If nothing is picked or the fees exceed uydanh, only a toast is shown and no request
		// goes out.
		if(lstIdHero.Length == 0 && lstIdSoul.Length == 0) {
			ToastMsg("Bạn cần phải dùng tàn hồn hoặc tướng để huyết tế");
		} else if(requireStar > UserModel.getInstance().uydanh) {
			ToastMsg("Không đủ sao để thực hiện huyết tế");
		} else {
			GGMethod.getInstance().huyetTe(currentType, lstIdHero, lstIdSoul, lstSoul, this);
		}
	}

	public void addSoulHT(HeroModel mSoul) {
		bool found = false;
		// Picks of the same soul hero merge into one entry whose soul field counts the units.
		for (int i = 0; i < listSoulHT.Count; i++) {
			if(mSoul.heroId == listSoulHT[i].heroId) {
				listSoulHT[i].soul ++;
				found = true;
				break;
			}
		}
		
		if(!found) {
			HeroModel hM = mSoul.ShallowCopy();
			hM.soul = 1;
			listSoulHT.Add(hM);
		}
	}

	public void huyetTeHero(int type, HeroModel mHero) {
		if(type == HeroHT.HERO) {
			requireStar += UserModel.getInstance().miniHuyetTe.feeHero;
			addPointHT += getUpgradePoint(currentType, mHero.heroId);
			listHero.Remove(mHero);
			listHeroHT.Add(mHero);
			poolHero.SetListData(listHero, 0);
		} else {
			requireStar += UserModel.getInstance().miniHuyetTe.feeSoul;
			addPointHT += getUpgradePoint(currentType, mHero.heroId, 1);
			addSoulHT(mHero);
			// The soul entry leaves the visible list only once its count reads zero.
			if(mHero.soul == 0) {
				listSoul.Remove(mHero);
				poolSoul.SetListData(listSoul, 0);
			}
		}

		// Levels the preview up while enough points have gathered, carrying the surplus forward.
		// Example: level 1 with require 15 and add 40 becomes level 2 with add 25 and require 20.
		// That becomes level 3 with add 5 and require 25, and the loop stops.
		while(addPointHT >= requirePointHT) {
			levelHT ++;
			pointHT = getPoint(currentType, levelHT);
			addPointHT = Mathf.Abs(requirePointHT - addPointHT);
			requirePointHT = getPointRequired(levelHT);
		}

		initData(currentType);
	}

	public static int getPoint(int type, int level) {
		return point_per_level[type - 1] * level;
	}
	
	public static int getUpgradePoint(int type, int heroId) {
		HeroModel hero = GGDataBase.getInstanse().getHero(heroId);
		int i = type - 1;
		int up = 0;
		switch (type) {
		case ATTACK:
			up = hero.atk / upgradePoint[i];
			break;
		case DEF:
			up = hero.def / upgradePoint[i];
			break;
		case HP:
			up = hero.health / upgradePoint[i];
			break;
		}
		// A stat below its divisor still earns one unit. Example: attack 125 / 10 = 12, times
		// heroRate 10, gives 120 points.
		up = up == 0 ? 1 : up;
		return up * heroRate;
	}
	
	public static int getPointRequired(int level) {
		// Example: level 2 needs 10 + 2 * 5 = 20 points.
		return levelRequired[0] + level * levelRequired[1];
	}

	public static int getUpgradePoint(int type, int heroId, int number) {
		HeroModel hero = GGDataBase.getInstanse().getHero(heroId);
		int i = type - 1;
		int up = 0;
		switch (type) {
		case ATTACK:
			up = hero.atk / upgradePoint[i];
			break;
		case DEF:
			up = hero.def / upgradePoint[i];
			break;
		case HP:
			up = hero.health / upgradePoint[i];
			break;
		}
		up = up == 0 ? 1 : up;
		// Soul units use the same stat rule but scale by number instead of heroRate. Example:
		// health 20 / 30 = 0 is raised to 1, so one unit gives 1 point.
		return up * number;
	}
	
	private class HeroHTPool : BaseScrollListPoolNew<HeroModel>{
		public int currentType;
		public PopupHuyetTe popup;
		
		public override float GetItemSize(){
			return 120f;
		}
		public override string GetPrefabName(){
			return "Prefabs/NGUI/ChienTruongScene/HuyetTePanel/HeroHT";
		}
		public override void SetItemData(GameObject go, HeroModel mItem){
			HeroHT heroHT = go.GetComponent<HeroHT>();
			// Each item is told whether it lists heroes or souls and which popup owns it.
			heroHT.initData(currentType, mItem, popup);
		}
	}
}
