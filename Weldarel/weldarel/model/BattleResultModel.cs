using System.Collections.Generic;
using UnityEngine;
using melrano;
using weldarel.database;

namespace weldarel.model {
/// <summary>
/// Outcome of a world-map stage (BATTLE_STAGE_RESULT or a sweep), read from a CommonVector laid
/// out as aLong[silver, strength, countDownStrength, level, exp, currentMission, +silver, +exp,
/// then (type, itemId, count) per reward]; the user's values are totals, the + ones what was won.
/// </summary>
public class BattleResultModel {
	private static BattleResultModel instance;

	public int exp;
	public int silver;
	public int mapId;
	public int stageId;
	public bool levelUp;
	public bool nextMap;
	public bool isShow;
	public bool isClear;
	public bool isReAtk;
	public bool reView;
	public List<ItemResultModel> listItem = new List<ItemResultModel>();

	public static BattleResultModel getInstance(){
		if(instance == null){
			instance = new BattleResultModel();
		}
		return instance;
	}

	public static void resetData(){
		instance = new BattleResultModel();
	}

	/// <summary>
	/// A higher level sets levelUp; a currentMission on a later map moves currentMap there and
	/// sets nextMap.
	/// </summary>
	public void initData(CommonVector commonVector){
		List<long> v = commonVector.aLong;
		UserModel user = UserModel.getInstance();
		user.silver = v[0];
		user.strength = (int)v[1];
		user.countDownStrength = v[2];
		levelUp = (int)v[3] > user.level;
		user.level = (int)v[3];
		user.exp = (int)v[4];
		user.currentMission = (int)v[5];
		int map = GGDataBase.getInstanse().getMapByMission(user.currentMission).id;
		if(map > user.currentMap){
			user.currentMap = map;
			nextMap = true;
		}
		silver = (int)v[6];
		exp = (int)v[7];
		listItem.Clear();
		for(int i = 8; i + 2 < v.Count; i += 3){
			ItemResultModel item = new ItemResultModel();
			item.type = (int)v[i];
			item.itemId = (int)v[i + 1];
			item.count = (int)v[i + 2];
			listItem.Add(item);
		}
		isShow = true;
	}

	/// <summary>
	/// Opens the result popup once for a stage result, or right away for a sweep (isClear).
	/// </summary>
	public void showResult(){
		if(!isShow && !isClear){
			return;
		}
		isShow = false;
		Object prefab = Resources.Load("Prefabs/NGUI/WorldMapScene/PopupResult", typeof(Object));
		NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
	}
}
}
