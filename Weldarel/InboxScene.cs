/*
 * Shows the inbox scene's three tabs: system messages on tab 2 and PvP logs split into tab 1
 * (logType 0) and tab 0 (logType 1). Start and the tab handlers either redraw from lists cached on
 * UserModel or ask GGMethod to download them. downloadComplete fills those lists and sets the
 * getMessage or getLogPvp flag, so later visits draw without a request. fillData rebuilds the grid
 * rows from whichever list currentTab selects. currentTab is static, so the scene reopens on the
 * last tab chosen.
 */
using UnityEngine;
using weldarel.model;
using melrano;
using weldarel;
using System.Collections.Generic;
using weldarel.util;

public class InboxScene : ADownload {

	public static int currentTab = 0;
	public UISprite[] listTab;
	public GameObject gridView;
	public UIGrid gridContent;
	// Use this for initialization
	void Start () {
		// Unity's Destroy runs at the end of the frame, so childCount stays fixed during the loop
		// and every old row is removed.
		for (int j=0;j<gridView.transform.childCount;j++)
		{
			Destroy(gridView.transform.GetChild(j).gameObject);
		}
		UserModel.getInstance().newThongbao = 0;
		// Tab 0 is drawn unselected first; when currentTab is 0 the next line selects it again, so
		// only one tab looks selected.
		listTab[0].spriteName = "tab-shop2";
		listTab[currentTab].spriteName = "tab-shop1";
        if (currentTab == 2)//HThong
        {
            if (UserModel.getInstance().getMessage)
                fillData();
            else
                GGMethod.getInstance().getActivity(this);
        }
		else//pvp
		{
			if (UserModel.getInstance().getLogPvp)
				fillData();
			else
				GGMethod.getInstance().getLogAtk(this);
		}
	}

	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId,data);
		// The parsed messages replace listMsgSystem in reply order. The flag is set after the
		// redraw so that later tab switches reuse the cache.
		if (actionId == GGMethod.ACTION_GET_INBOX)
		{
            ListMsg list = GGMethod.parse<ListMsg>(data);
            UserModel.getInstance().listMsgSystem.Clear();
            for (int i = 0; i < list.aMsg.Count; i++)
            {
                UserModel.getInstance().listMsgSystem.Add(list.aMsg[i].message);
            }            
			fillData();
            UserModel.getInstance().getMessage = true;
		}
		else if (actionId == GGMethod.ACTION_LOG_ACTIVITY)
		{
			// The list is cleared before parsing, so a repeated reply replaces the logs rather
			// than adding to them.
			UserModel.getInstance().listLogPvp.Clear();
			ListActivity la = GGMethod.parse<ListActivity>(data);
			for (int i=0;i<la.aLog.Count;i++)
			{
				PvpLogModel pvpLogModel = new PvpLogModel();
				ActivityLog log = la.aLog[i];
				pvpLogModel.id = log.id;
				pvpLogModel.name = log.oppName;
				pvpLogModel.cup = log.trophy;
				pvpLogModel.sao = log.hornor;
				pvpLogModel.silver = log.silver;
				pvpLogModel.clan = log.clanName;
				pvpLogModel.logType = log.type;
                pvpLogModel.replay = log.replay;
				pvpLogModel.time = log.time;
                pvpLogModel.event_type = log.aevent;
                pvpLogModel.isWin = log.isWin;
                pvpLogModel.herosId = log.hero.ToArray();
                // Only a value of 1 marks the entry for revenge. Any other value leaves isRevenger
                // as PvpLogModel constructs it.
                if (log.revenge == 1)
                    pvpLogModel.isRevenger = true;

				UserModel.getInstance().listLogPvp.Add(pvpLogModel);
			}
			fillData();
			UserModel.getInstance().getLogPvp = true;
		}
	}

	/// <summary>
	/// Picks rows by currentTab and lays each one out by hand at a fixed step. The step is 129 for
	/// messages and 228 for logs. For example, the third row drawn sits at y = -258 on the system
	/// tab.
	/// </summary>
	public void fillData()
	{
		for (int j=0;j<gridView.transform.childCount;j++)
		{
			Destroy(gridView.transform.GetChild(j).gameObject);
		}

		int total = 0;
        if (currentTab == 2)//HThong
		{
			gridContent.cellHeight = 130;

            // Walks the list backwards, so the last message stored appears at the top.
            for (int i = UserModel.getInstance().listMsgSystem.Count - 1; i >= 0; i--)
            {
				Object prefab = Resources.Load("Prefabs/NGUI/InboxScene/InboxItem", typeof(Object));
				GameObject go = NGUITools.AddChild(gridView, (GameObject)prefab);
				InboxItem item = go.GetComponent<InboxItem>();
                item.labelText.text = UserModel.getInstance().listMsgSystem[i];
				go.transform.localPosition = new Vector3(0, total * -129);
				total ++;
			}
		}
		else if (currentTab == 1)//attk
		{
			List<PvpLogModel> listLog = UserModel.getInstance().listLogPvp;
			gridContent.cellHeight = 228;

			for (int i = 0; i < listLog.Count; i++)
			{
				// Only logType 0 entries go on this tab. total counts rows actually drawn, so
				// skipped entries leave no gaps.
				if (listLog[i].logType == 0)
				{
					Object prefab = Resources.Load("Prefabs/NGUI/InboxScene/LogItem", typeof(Object));
					GameObject go = NGUITools.AddChild(gridView, (GameObject)prefab);
					LogItem item = go.GetComponent<LogItem>();
					item.initData(listLog[i]);
					go.transform.localPosition = new Vector3(0, total * -228);
					total ++;
				}
			}
		}
		else if (currentTab == 0)//def
		{
			List<PvpLogModel> listLog = UserModel.getInstance().listLogPvp;
			gridContent.cellHeight = 228;

			for (int i = 0; i < listLog.Count; i++)
			{
				if (listLog[i].logType == 1)
				{
					Object prefab = Resources.Load("Prefabs/NGUI/InboxScene/LogItem", typeof(Object));
					GameObject go = NGUITools.AddChild(gridView, (GameObject)prefab);
					LogItem item = go.GetComponent<LogItem>();
					item.initData(listLog[i]);
					go.transform.localPosition = new Vector3(0, total * -228);
					total ++;
				}
			}
		}
		// Scrolls the view back to its start after the rows change.
		gridView.GetComponent<UIScrollView>().ResetPosition();
	}

	public void tabHeThong()
	{
        // Does nothing when the tab is already open. Otherwise the old tab's sprite is reset
        // before currentTab changes.
        if (currentTab != 2)
		{

            listTab[currentTab].spriteName = "tab-shop2";
            currentTab = 2;
			listTab[currentTab].spriteName = "tab-shop1";
			if (UserModel.getInstance().getMessage)
				fillData();
			else
                GGMethod.getInstance().getActivity(this);
		}
	}

	/// <summary>
	/// Both log tabs share listLogPvp and the getLogPvp flag, so after one download switching
	/// between them never asks the server again.
	/// </summary>
	public void tabHoatDong()
	{
		
		if (currentTab != 1)
		{
			listTab[currentTab].spriteName = "tab-shop2";
			currentTab = 1;
			listTab[currentTab].spriteName = "tab-shop1";
			if (UserModel.getInstance().getLogPvp)
				fillData();
			else
				GGMethod.getInstance().getLogAtk(this);
		}
	}

	public void tabPhongThu()
	{

		if (currentTab != 0)
		{

			listTab[currentTab].spriteName = "tab-shop2";
			currentTab = 0;
			listTab[currentTab].spriteName = "tab-shop1";
			if (UserModel.getInstance().getLogPvp)
				fillData();
			else
				GGMethod.getInstance().getLogAtk(this);
		}
	}
}
