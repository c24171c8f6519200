/*
 * Handles a tap on one map stage: a locked stage shows a toast, and an unlocked one opens the
 * PopupMission prefab with its mapId and id. With useAuto on, the popup is built instead in
 * downloadComplete from an UPDATE_AUTO_STATE reply, which also resets useAuto from its hasAuto
 * value.
 */
using UnityEngine;
using weldarel;
using weldarel.util;
using weldarel.model;
using melrano;

public class MissionItem : ADownload {

	public int id;
	public int mapId;
	/// <summary>
	/// Starts locked, so a click only shows the toast until something sets this to false.
	/// </summary>
	public bool isLock = true;

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void OnMissionClick(){
		if(!isLock){
			// The tutorial call runs on every unlocked click; its result only decides whether the
			// log line prints.
			if(TutorialMng.GetInstance().MoveToNextTutorial(-1,"")){
				Debug.Log("--------- Run next tut MissionItem 34");
			}

			if(UserModel.getInstance().useAuto){
				GGMethod.getInstance().getAutoStatus(this);
			}else{
				Object popup = Resources.Load("Prefabs/NGUI/WorldMapScene/"+"PopupMission", typeof(Object));
				GameObject popupTemp = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)popup); 
				PopUpMission mission = popupTemp.GetComponent<PopUpMission>();
				mission.mapId = mapId;
				mission.stageId = id;
			}
		}else{
			ToastMsg("Ải này chưa được mở");
		}
	}

	public override void downloadComplete(int actionId , byte[] data){
		base.downloadComplete(actionId , data);
		if(actionId == GGMethod.UPDATE_AUTO_STATE){
			CommonVector result = GGMethod.parse<CommonVector>(data);
			int isAuto = (int)result.aLong[0];
			
			Object popup = Resources.Load("Prefabs/NGUI/WorldMapScene/"+"PopupMission", typeof(Object));
			GameObject popupTemp = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)popup); 
			PopUpMission mission = popupTemp.GetComponent<PopUpMission>();
			mission.mapId = mapId;
			mission.stageId = id;


			// Slots 1-3 are always read and slots 5-8 only when hasAuto is positive, so the reply
			// needs at least four values, or nine with auto.
			int hasAuto = (int)result.aLong[1];
			mission.countDown = result.aLong[2];
			mission.goldFinish = (int)result.aLong[3];
			if(hasAuto > 0){
				mission.autoExp = (int)result.aLong[5];
				mission.totalAutoExp = (int)result.aLong[6];
				mission.autoSilver = (int)result.aLong[7];
				mission.totalAutoSilver = (int)result.aLong[8];
			}

			if(hasAuto > 0){
				UserModel.getInstance().useAuto = true;
			}else{
				UserModel.getInstance().useAuto = false;
			}
		}
	}
}
