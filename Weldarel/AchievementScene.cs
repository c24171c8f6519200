/*
 * Lists the player's achievements. Start requests their status from the server, and the reply
 * comes back to downloadComplete. That method rebuilds UserModel's achievement list from catalog
 * copies, then fillData recreates one AchievementItem row per entry. OnDestroy sets UserModel's
 * newAchie flag to 1 if any listed achievement is done, else 0.
 */
using System;
using UnityEngine;
using melrano;
using weldarel.model;
using weldarel.database;
using weldarel;
using Object = UnityEngine.Object;

public class AchievementScene : ADownload
{
	public 	UIGrid gridItem;
	public UIScrollView viewList;

	public void fillData()
	{
		for(int i = 0 ; i < gridItem.transform.childCount; i ++)
		{
			// Destroy is deferred to the end of the frame, so childCount stays stable while this
			// loop runs.
			Destroy(gridItem.transform.GetChild(i).gameObject);
		}
		for(int i = 0; i < UserModel.getInstance().listAchie.Count ; i++)
		{
			Object achive_item = Resources.Load( "Prefabs/NGUI/AchievementScene/AchievementItem");
			GameObject go = NGUITools.AddChild( gridItem.gameObject, (GameObject) achive_item);
			AchievementItem achie = go.GetComponent< AchievementItem>();
			go.transform.localPosition =new Vector3(0, i * -143);
			achie.initData(UserModel.getInstance().listAchie[i]);
		}
		viewList.ResetPosition();
	}
	// Use this for initialization
	void Start () {
		getMission();
    TutorialMng.GetInstance().MoveToNextTutorial(2, "TutLv5_2");
	}

	// Update is called once per frame
	void Update () {

	}


	// Handle Network Action
	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);

		if(actionId == GGMethod.MISSION_GET_STATUS)
		{
			CommonVector mission = GGMethod.parse< CommonVector>(data);
			UserModel.getInstance().listAchie.Clear();
			int index = 0;
			int totalMisiion = GGDataBase.getInstanse().listAchievement.Count;
			// The reply is pairs of id and status, matched by position to the catalog. A negative
			// id marks a done entry at level |id|: (-2, 5) gives level 2, done, status 5, while
			// (1, 3) gives level 2, status 3. Ids not below required.Length are skipped, but index
			// still advances so later pairs keep their catalog slot.
			for(int i=0; i<mission.aLong.Count; i+=2)
			{
				int id = (int)mission.aLong[i];
				int status = (int)mission.aLong[i+1];
				// tiep tuc mở khóa phần tiếp theo
				if(index < totalMisiion)
				{
					AchievementModel model = GGDataBase.getInstanse().listAchievement[index].ShallowCopy();
					if(id<0)
					{
						model.isDone = true;
						model.currentLevel = Mathf.Abs(id);
						model.status = status;
						UserModel.getInstance().listAchie.Add(model);
					}
					else if(id < model.required.Length)
					{
						model.currentLevel = Mathf.Abs(id) + 1;
						model.status = status;
						
						UserModel.getInstance().listAchie.Add(model);
					}
					index++;
				}
			}
			fillData();
		}
	}

	public void getMission()
	{
		GGMethod.getInstance().getAchievement(this);
	}


	void OnDestroy()
	{
		UserModel.getInstance().newAchie = 0;
		for(int i = 0; i < UserModel.getInstance().listAchie.Count; i++)
		{
			AchievementModel model = UserModel.getInstance().listAchie[i];
			if(model.isDone)
			{
				UserModel.getInstance().newAchie = 1;
				break;
			}
		}
	}
}
