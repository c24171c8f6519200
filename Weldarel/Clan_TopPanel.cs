/*
 * Shows the clan ranking in tab 0 and clan search results in tab 1, using two lazily created
 * scroll-list pools: one numbers rows by rank and one does not. Setting ClanTabIndex restyles the
 * tabs, shows the matching element of panelList and, for tab 0, fills from topClan or requests the
 * list. Searches start from onFindClan, and both lists are refilled from downloadComplete.
 * Clicking a row stores its clan id and requests its members. The response looks that clan up in
 * topClan or findClan, opens a Clan_InfoPanel with it, and hides this panel until the info panel's
 * destroy callback reactivates it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using weldarel;
using weldarel.model;
using melrano;

public class Clan_TopPanel : ADownload {

	public delegate void OnClosePanelCallback();
	
	/// <summary>
	/// Both are null until first use; onCreateClanItem creates each once and then reuses it, so a
	/// parent passed in later calls is ignored.
	/// </summary>
	private ClanTopPool poolTop;
	private ClanTopPool poolSearch;

	public OnClosePanelCallback onClosePanelCallback;
	public UIScrollView topPanelGrid;
	public UIScrollView findPanelGrid;
	public UILabel iSearchName;
	public UISprite[] clanTabList; //list tab
	public Transform[] panelList; //list panel
	public List<ClanModel> topClan = new List<ClanModel>();
	public List<ClanModel> findClan = new List<ClanModel>();
	/// <summary>
	/// Clan whose members were last requested; downloadComplete uses it to pick the model for the
	/// info panel.
	/// </summary>
	private int currentClanId;
	
	/// <summary>
	/// -1 lets the first assignment of any tab pass the setter's equality check.
	/// </summary>
	public int clanTabIndex = -1;
	
	public int ClanTabIndex
	{
		set
		{
			if (clanTabIndex == value)
				return;
			this.clanTabIndex = value;
			this.onClanUpdateTab();
			this.onClanUpdatePanel();
		}
	}

	//destroy prefab when close this panel
	public void onPanelDestroy()
	{
		Destroy(this.gameObject);

		// Destroy is deferred to the end of the frame, so the callback runs while this panel still
		// exists.
		if (onClosePanelCallback != null)
		{
			onClosePanelCallback();
		}
	}

	//find clan request to server
	public void onFindClan()
	{
		if (string.IsNullOrEmpty(this.iSearchName.text))
			return;
		GGMethod.getInstance().getClanByName(this.iSearchName.text, this);
	}

	//crete scroll item list from data
	private void onCreateClanItem(bool isRank, UIScrollView parent, List<ClanModel> iList)
	{
		if (isRank)
		{
			if (poolTop == null)
			{
				this.poolTop = new ClanTopPool();
				poolTop.panel = this;
				poolTop.isRank = isRank;
				poolTop.InitPool(parent, poolTop.TYPE_VER);
			}
			
			poolTop.SetListData(iList);
		}
		else
		{
			if (poolSearch == null)
			{
				this.poolSearch = new ClanTopPool();
				poolSearch.panel = this;
				poolSearch.isRank = isRank;
				poolSearch.InitPool(parent, poolSearch.TYPE_VER);
			}

			poolSearch.SetListData(iList);
		}
	}

	//info panel request from item
	public void onShowClanInfo(int clanId)
	{
		this.currentClanId = clanId;
		GGMethod.getInstance().getClanMember (clanId, this);
	}
	
	public void onClanUpdateTab ()
	{
		//update tab if tab changed
		for (int i = 0; i < this.clanTabList.Length; i++)
		{
			// Every panel is hidden and then only the selected one is shown again, which assumes
			// panelList has at least as many entries as clanTabList; for example, index 1 styles
			// tab 1 and shows element 1.
			this.clanTabList[i].spriteName = "btn_tabunhver";
			Clan_Scene.hide(panelList[i]);
			if (i == this.clanTabIndex)
			{
				this.clanTabList[i].spriteName = "btn_tab";
				Clan_Scene.show(panelList[i]);
			}
		}
	}
	
	//update panel if tab changed
	private void onClanUpdatePanel()
	{
		switch (this.clanTabIndex)
		{
		case 0:
			// A non-empty cached ranking is reused; an empty one is fetched and then filled in
			// downloadComplete.
			if (topClan.Count != 0)
				this.onCreateClanItem(true, topPanelGrid, topClan);
			else
				GGMethod.getInstance().getClanList(this);
			break;
		// Tab 1 fills only when a search response arrives.
		case 1:
			break;
		case 2:
			break;
		}
	}

	private void iPanelDestroyCallback()
	{
		//show back top panel
		this.gameObject.SetActive(true);
	}

	//handle response from server
	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);

		if (actionId == GGMethod.CLAN_FIND_CLAN)
		{
			findClan.Clear();
			ClanList result = GGMethod.parse<ClanList>(data);
			foreach (ClanInfor aInfor in result.clan)
			{
				findClan.Add(new ClanModel(aInfor));
			}

			// With no hits the search grid is refilled empty, so no row of the last results is left
			// to open.
			if (result.clan.Count==0)
			{
				ToastMsg("Không tìm thấy liên minh");
			}
			this.onCreateClanItem(false, findPanelGrid, findClan);
		}

		else if (actionId == GGMethod.CLAN_GET_TOPLIST)
		{
			topClan.Clear();
			ClanList result = GGMethod.parse<ClanList>(data);
			foreach (ClanInfor aInfor in result.clan)
			{
				topClan.Add(new ClanModel(aInfor));
			}

			//show on table
			this.onCreateClanItem(true, topPanelGrid, topClan);
		}

		else if (actionId == GGMethod.CLAN_GET_CLANMEMBER)
		{
			ClanInfor result = GGMethod.parse<ClanInfor>(data);
			
			//get back member data and show info panel
			UnityEngine.Object resource = Resources.Load("Prefabs/NGUI/ClanScene/clan_infoPanel", typeof(UnityEngine.Object));
			GameObject temp = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)resource);
			Clan_InfoPanel mPanel = temp.GetComponent<Clan_InfoPanel>();
			//list cache
			List<ClanModel> arr = new List<ClanModel>();
			// Ranking and search results are combined so a row from either grid can be found; Find
			// returns the first clan with the matching id.
			arr.AddRange(this.topClan);
			arr.AddRange(this.findClan);
			ClanModel aModel = arr.Find(delegate(ClanModel o){return o.clanId == currentClanId;});
			// The members are parsed into the cached ClanModel itself, so they stay with topClan
			// or findClan.
			aModel.parseMemberList (result);
			mPanel.onUpdate(aModel);
			mPanel.destroyCallback = new Clan_InfoPanel.OnDestroyCallback(iPanelDestroyCallback);
			// Hidden rather than destroyed, so its lists and pools survive while the info panel is
			// open.
			this.gameObject.SetActive(false);
		}
	}



	//The object generate to scroll view
	class ClanTopPool : BaseScrollListPoolNew<ClanModel>
	{
		public Clan_TopPanel panel;
		public bool isRank;
		//H panel
		public override float GetItemSize()
		{
			return 125.0f;
		}
		
		//prefab sub panel
		public override string GetPrefabName()
		{
			return "Prefabs/NGUI/ClanScene/clan_item";
			
		}

		public override void SetItemData(GameObject go, ClanModel mItem)
		{
			// Ranking rows get their position plus one, so the third clan shows 3; search rows get
			// 0.
			int rank = isRank?mLstData.IndexOf(mItem) + 1:0;
			Clan_ItemInfo aItem = go.GetComponent<Clan_ItemInfo>();
			aItem.onUpdateInfo(rank, mItem);
			// A row click calls onShowClanInfo on this panel.
			aItem.callback = new Clan_ItemInfo.onClickCallback(panel.onShowClanInfo);
		}
	}
}
