/*
 * Level-up popup. On start it sets needUpdate on every battle hero, so that SortHeroScene asks the
 * server for their full data. It then builds a tip from the user's level and appends unlock lines
 * at levels 5, 10, 15 and Util.UNLOCK_CLAN_LV. close consumes BattleResultModel.nextMap: if the
 * flag is set, it clears it and adds the world map prefab under the object named "Camera". It then
 * destroys the popup.
 */
using UnityEngine;
using weldarel.model;
using weldarel.util;

public class LevelUp : MonoBehaviour {

	public UILabel labelTip;

	void Start () {
		HeroModel[] heroes = UserModel.getInstance ().getHeroBattle ();
		for (int i = 0; i < heroes.Length; i++) {
			heroes [i].needUpdate = true;
		}

		string tip = "Thăng cấp " + UserModel.getInstance ().level;
		if (UserModel.getInstance ().level == 5) {
			tip += "\nMở chức năng thách đấu \nCó thể dùng chức năng càn quét \nCó thể dùng 3 tướng ra trận \nMở 2 ô ngọc";
		}
		if (UserModel.getInstance ().level == Util.UNLOCK_CLAN_LV) {
			tip += "\nMở chức năng liên minh ";
		}
		if (UserModel.getInstance ().level == 10) {
			tip += "\nCó thể dùng 4 tướng ra trận \nMở thêm 2 ô đồ \nMở thêm 2 ô ngọc";
		}
		if (UserModel.getInstance ().level == 15) {
			tip += "\nCó thể dùng 5 tướng ra trận \nMở thêm 2 ô ngọc";
		}
		labelTip.text = tip;
	}

	void Update () {
	}

	public void close () {
		if (BattleResultModel.getInstance ().nextMap) {
			BattleResultModel.getInstance ().nextMap = false;
			Object prefabMap = Resources.Load ("Prefabs/NGUI/WorldMapScene/Map_new", typeof(UnityEngine.Object));
			GameObject instance = NGUITools.AddChild (GameObject.Find ("Camera"), (GameObject)prefabMap);
		}
		Destroy (gameObject);
	}
}
