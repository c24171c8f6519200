/*
 * Shows one achievement row and handles its reward button. initData fills the labels from an
 * AchievementModel for its current level and keeps the model for award. When the achievement is
 * done, award sends a receive request with this component as the callback target, and
 * downloadComplete opens the gift popup from the server reply. Otherwise award opens the same
 * popup as a preview of the level's rewards. Status replies that reach this row are forwarded to
 * the AchievementScene on the object named Script.
 */
using System;
using UnityEngine;
using melrano;
using weldarel.model;
using weldarel.database;
using weldarel;
using Object = UnityEngine.Object;

public class AchievementItem : ADownload
{
	public UISprite icon;
	public UILabel name;
	public UILabel desc;
	public UILabel status;
	public GameObject objDone;
	public AchievementModel model;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void missionRecieve()
	{

	}
		
	// Handle Network Action
	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);
		
		if(actionId == GGMethod.MISSION_RECIEVE)
		{
			CommonVector process = GGMethod.parse< CommonVector>(data);
			
			Object popGift = Resources.Load( "Prefabs/NGUI/ItemUseScene/PopupGif");
			GameObject objPopGift = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject) popGift);
			PopupGif popgif = objPopGift.GetComponent< PopupGif>();
			popgif.fillData(process, this);
		}
		else if(actionId == GGMethod.MISSION_GET_STATUS)
		{
			GameObject.Find("Script").GetComponent< AchievementScene>().downloadComplete(actionId, data);
		}
	}
	
	public void initData(AchievementModel achi)
	{
		model = achi;

		name.text = achi.name;
		icon.spriteName =  achi.id + string.Empty;

		// currentLevel is 1-based, so level 1 reads index 0 of both listDesc and required; a level
		// of 0 would go out of range.
		desc.text = achi.listDesc[achi.currentLevel - 1];
		status.text = "Trạng thái: "+ achi.status + "/" + achi.required[achi.currentLevel-1];

		// Only the not-done case touches objDone; for a done achievement it stays as the prefab
		// set it.
		if(!achi.isDone)
		{
			objDone.SetActive(false);
		}
	}
	public void award()
	{
		Destroy(GameObject.FindWithTag("Tutorial"));
		if(model.isDone)
		{
			GGMethod.getInstance().missionRecieve(model.id, this);
		}
		else
		{
			Object popGift = Resources.Load( "Prefabs/NGUI/ItemUseScene/PopupGif");
			GameObject objPopGift = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject) popGift);
			PopupGif popgif = objPopGift.GetComponent< PopupGif>();
			AchievementAward ad = model.listAward[model.currentLevel - 1];
			for(int i = 0; i < ad.listAwardItem.Count; i++)
			{
				AchievementAwardItem aw = ad.listAwardItem[i];
				// Award types 1 to 5 map to an item-use item, a gem, an item, silver and gold; any
				// other type adds nothing to the popup.
				switch(aw.type)
				{
					case 1:
						int id = aw.id;
						int count = aw.count;
						ItemUseModel itemUse = new ItemUseModel();
						itemUse.updateData(id);
						itemUse.count = count;
						popgif.addItemUse(itemUse, count);
						break;
					case 2:
						int dungeonId = aw.id;
						int type_gem = aw.type_item;
						int level = aw.level;
						GemModel gemModel = new GemModel();
						gemModel.initData(GGDataBase.getInstanse().gemData.getGem(type_gem));
						gemModel.level = level;
						popgif.addGem(gemModel, level);
						break;
					case 3:
						int did = aw.id;
						int dtype = aw.type_item;
						ItemModel item = new ItemModel();
						item.initData(GGDataBase.getInstanse().getItem(did));

						item.level = 1;
						popgif.addItem(item);
						break;
					case 4:
						long bac = aw.count;
						popgif.addSilver(bac);
						break;

					case 5:
						long gold = aw.count;
						popgif.addGold(gold);
						break;

				}
			}

		}

	}
}
