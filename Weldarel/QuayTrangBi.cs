/*
 * Loads item-spin status for a set of panels. Start reuses UserModel's cached MiniQuayDo unless it
 * is missing or expiredTimeCache reports it stale. In that case Start installs a fresh MiniQuayDo
 * and requests status. The KING_ITEM_STATUS reply fills that cache, and initData then refreshes
 * each panel.
 */
using UnityEngine;
using melrano;
using weldarel.model;

public class QuayTrangBi : weldarel.ADownload {
	public PanelQuayDo[] panel;

	void Start()
	{
		if (UserModel.getInstance ().miniQuayDo == null) {
			UserModel.getInstance().miniQuayDo = new MiniQuayDo();
			GGMethod.getInstance().kingItemStatus(this);
		}else if(UserModel.getInstance().miniQuayDo.expiredTimeCache()){
			UserModel.getInstance().miniQuayDo = new MiniQuayDo();
			GGMethod.getInstance().kingItemStatus(this);
		}else{
			this.initData();
		}
	}

	public void initData()
	{
		for(int i = 0; i < panel.Length; i++)
		{
			panel[i].initData();
		}
	}

	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
		if(actionId == GGMethod.KING_ITEM_STATUS)
		{
			CommonVector model = GGMethod.parse<CommonVector>(data);
			// The reply holds three time and gold pairs, read from aLong[0..5] as time, gold,
			// time, gold, time, gold; each slot's timeNow records when the reply arrived.
			UserModel.getInstance().miniQuayDo.time = new float[3];
			UserModel.getInstance().miniQuayDo.gold = new long[3];
			UserModel.getInstance().miniQuayDo.timeNow = new System.DateTime[3];
			for(int i = 0; i < UserModel.getInstance().miniQuayDo.timeNow.Length; i++)
			{
				UserModel.getInstance().miniQuayDo.timeNow[i] = System.DateTime.Now;
			}
			UserModel.getInstance().miniQuayDo.time[0] = model.aLong[0];
			UserModel.getInstance().miniQuayDo.gold[0] = model.aLong[1];
			UserModel.getInstance().miniQuayDo.time[1] = model.aLong[2];
			UserModel.getInstance().miniQuayDo.gold[1] = model.aLong[3];
			UserModel.getInstance().miniQuayDo.time[2] = model.aLong[4];
			UserModel.getInstance().miniQuayDo.gold[2] = model.aLong[5];
			this.initData();
		}
	}
}
