/*
 * One candidate row in the seize list; it shows a target hero and starts the seize for that row's
 * index. It handles two replies. The battle data fills BattleModel. The result updates the soul
 * count, strength and flags, then loads the battle scene.
 */
using UnityEngine;
using weldarel;
using weldarel.model;
using weldarel.database;
using weldarel.util;
using melrano;

public class SeizeItem : ADownload {

	public UI2DSprite hero;
	public UILabel labelName;
	public UILabel labelLevel;
	public UILabel labelRank;

	HeroSeize seize;

	public void seizeClick() {
		// Kept so VoCongPanel.reAtk can retry the same row after the player returns from battle.
		UserModel.getInstance().miniTanChuong.seizeId = seize.index;
		GGMethod.getInstance().kungfuSeize(seize.index, false, this);
	}

	public override void downloadComplete (int actionId, byte[] data){
		base.downloadComplete(actionId, data);
		if(actionId == GGMethod.KUNGFU_BATTLE_SEIZE) {
			BattleModel.resetData();
			melrano.BattleResult result = GGMethod.parse<melrano.BattleResult>(data);
			BattleModel.getInstance().parseData(result);
			BattleModel.getInstance().backScene = "ChienTruongScene";
		} else if(actionId == GGMethod.KUNGFU_RESULT_SEIZE) {
			CommonVector vector = GGMethod.parse<CommonVector>(data);
			int result = (int)vector.aLong[0];
			
			if(result == 1) {
				UserModel.getInstance().miniTanChuong.seizeDone = true;
			} else {
				UserModel.getInstance().miniTanChuong.seizeDone = false;
			}

			UserModel.getInstance().getKungFuSoul(VoCongPanel.currentKungfu).numberSoul = (int)vector.aLong[1];
			// Cleared so VoCongPanel.Start shows the outcome once when the panel comes back.
			UserModel.getInstance().miniTanChuong.showSeize = false;
			UserModel.getInstance().strength = (int)vector.aLong[2];
			UserModel.getInstance().countDownStrength = vector.aLong[3];
			
			LoadSceneForWp8("BattleScene");
		}
	}

	public void initData(HeroSeize seize) {
		// A null entry hides the row.
		if(seize != null) {
			this.seize = seize;
			hero.sprite2D = Util.createSpriteHeroHead(seize.heroId);
			labelName.text = seize.name;
			labelLevel.text = "Cấp độ: " + seize.level;
			labelRank.text = Util.getFullRankName(seize.rank);
			gameObject.SetActive(true);
		} else {
			gameObject.SetActive(false);
		}
	}

	void Start () {
	}

	void Update () {
	}
}
