/*
 * Shows the current user's clan in three tabs that share one scroll-list pool. Tab 0 lists all
 * cached members, tab 2 lists the members other than the user, and tab 1 lists join requests
 * fetched from the server. Setting MemberTabIndex restyles the tab sprites and then refills the
 * pool from UserModel's cached clan. When the member list is not cached, it asks GGMethod for the
 * list and refills from downloadComplete instead. The pool's mode decides which row buttons call
 * back into this panel. A kick, confirm or refuse click stores the row's model in aModel, and the
 * matching response removes that model and refills the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using weldarel;
using weldarel.model;
using melrano;

public class Clan_MemberPanel : ADownload
{
	public delegate void OnClosePanelCallback();

	/// <summary>
	/// Called after Destroy is requested on close; Clan_Scene sets it to its onReturnToMainPanel.
	/// </summary>
	public OnClosePanelCallback closePanelCallback;
	
	public UISprite[] memberTabList;
	public UIScrollView gridGo;
	/// <summary>
	/// Created in Start, and every refill of the grid goes through it.
	/// </summary>
	private MemberItemPool pool;

	/// <summary>
	/// Row whose kick or request answer is pending; downloadComplete removes this exact instance,
	/// by reference, from the relevant list.
	/// </summary>
	private MemberModel aModel = null;

	/// <summary>
	/// Starts at -1 so that the first assignment of 0 in Start passes the setter's equality check
	/// and fills the grid.
	/// </summary>
	private int memberTabIndex = -1;

	public int MemberTabIndex
	{
		set
		{
			// Re-selecting the active tab does nothing, so it sends no second server request.
			if (memberTabIndex == value)
				return;
			this.memberTabIndex = value;
			this.onMemberUpdateTab();
			this.onMemberUpdatePanel();
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Users who are not clan admins lose tabs 1 and 2, which are hidden through the parents of
		// those tab sprites.
		if (UserModel.getInstance().isClanAdmin==false)
		{
			Transform parent1 = memberTabList[1].transform.parent.transform;
			Transform parent2 = memberTabList[2].transform.parent.transform;
			Clan_Scene.hide(parent1);
			Clan_Scene.hide(parent2);
		}

		this.pool = new MemberItemPool();
		this.pool.InitPool(gridGo, this.pool.TYPE_VER);
		// Back reference the pool uses to bind row buttons to this panel's private click handlers.
		this.pool.mpScript = this;

		this.MemberTabIndex = 0; //default show Member panel
	}

	public void onMemberUpdateTab ()
	{
		// Only the sprite at memberTabIndex gets the active look; for example, index 2 gives
		// element 2 btn_tab, and elements 0 and 1 get btn_tabunhver.
		for (int i = 0; i < this.memberTabList.Length; i++)
		{
			if (i == this.memberTabIndex)
			{
				this.memberTabList[i].spriteName = "btn_tab";
			}
			else
			{
				this.memberTabList[i].spriteName = "btn_tabunhver";
			}
		}
	}

	//request member stucts from server
	private void onMemberUpdatePanel()
	{
		switch (this.memberTabIndex)
		{
		case 0:
			// Without a clan there is nothing to show and no request is sent; a null member list
			// triggers a fetch whose response comes back into this method.
			if (UserModel.getInstance().userClan == null)
				return;
			else if (UserModel.getInstance().userClan.member == null)
				GGMethod.getInstance().getClanMember(UserModel.getInstance().userClan.clanId, this);
			else
			{
				this.pool.setMode(0);
				this.pool.SetListData(UserModel.getInstance().userClan.member);
			}
			break;
		case 1:
			// Requests are not cached, so each visit to tab 1 fetches them again, and
			// downloadComplete fills the pool in mode 2.
			GGMethod.getInstance().getClanRequestList(this);
			break;
		case 2:
			if (UserModel.getInstance().userClan == null)
				return;
			else if (UserModel.getInstance().userClan.member == null)
				GGMethod.getInstance().getClanMember(UserModel.getInstance().userClan.clanId, this);
			else
			{
				// Copies the members except the current user; for example, members with ids 5, 7
				// and 9 and a user id of 7 give a list of 5 and 9.
				List<MemberModel> arr = new List<MemberModel>();
				for (int i = 0; i < UserModel.getInstance().userClan.member.Count; i++)
				{
					if (UserModel.getInstance().userClan.member[i].id != UserModel.getInstance().id)
						arr.Add(UserModel.getInstance().userClan.member[i]);
				}
				this.pool.setMode(1);
				this.pool.SetListData(arr);
			}
			break;
		}
	}
	
	//destroy this prefab when closing panel
	public void onCloseButtonClick()
	{
		// Destroy only takes effect at the end of the frame, so the callback below still runs
		// while this object exists.
		Destroy(this.gameObject);
		
		if (closePanelCallback != null)
		{
			closePanelCallback();
		}
	}
	
	//kick button clicked
	private void onKickMember(MemberModel iModel)
	{
		// Remembers the target so the matching response knows which entry to remove; a second
		// click before the reply is ignored, as GGMethod drops its request.
		if (GGMethod.getInstance().isLoading)
			return;
		this.aModel = iModel;
		GGMethod.getInstance().kickMember(iModel.id, this);
	}

	//confirm request button clicked
	private void onConfirmRequest(MemberModel iModel)
	{
		if (GGMethod.getInstance().isLoading)
			return;
		this.aModel = iModel;
		// Sends 1 for the request id, while onRefuseRequest sends 2 for the same kind of call.
		GGMethod.getInstance().responseRequest(iModel.id, 1, this);
	}

	//refuse request button clicked
	private void onRefuseRequest(MemberModel iModel)
	{
		if (GGMethod.getInstance().isLoading)
			return;
		this.aModel = iModel;
		GGMethod.getInstance().responseRequest(iModel.id, 2, this);
	}

	//handle server response 
	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);
		if (actionId == GGMethod.CLAN_KICK_MEMBER)
		{
			//kick member out of list
			UserModel.getInstance().userClan.member.Remove(this.aModel);
			List<MemberModel> temp = new List<MemberModel>();
			for (int i = 0; i < UserModel.getInstance().userClan.member.Count; i++)
			{
				if (UserModel.getInstance().userClan.member[i].id != UserModel.getInstance().id)
					temp.Add(UserModel.getInstance().userClan.member[i]);
			}

			pool.SetListData(temp);
		}

		else if (actionId == GGMethod.CLAN_RESPONSE_REQUEST)
		{
			//remove response member from list
			pool.mLstData.Remove(this.aModel);
			List<MemberModel> temp = new List<MemberModel>();
			for (int i = 0; i < pool.mLstData.Count; i++)
			{
				temp.Add(pool.mLstData[i]);
			}
			pool.SetListData(temp);
		}

		else if (actionId == GGMethod.CLAN_GET_CLANINFO)
		{
			ClanInfor result = GGMethod.parse<ClanInfor>(data);
			// Replaces the whole cached clan, not only its member list.
			UserModel.getInstance().userClan = new ClanModel(result);

			//show member list
			this.pool.setMode(0);
			this.pool.SetListData(UserModel.getInstance().userClan.member);
		}

		else if (actionId == GGMethod.CLAN_REQUEST_LIST)
		{
			// Requests arrive in the same shape as clan info, with the applicants in its member
			// list; this ClanModel is only read here and is not stored.
			ClanInfor result = GGMethod.parse<ClanInfor>(data);
			ClanModel aClan = new ClanModel(result);
			this.pool.setMode(2);
			this.pool.SetListData(aClan.member);
		}

		else if (actionId == GGMethod.CLAN_GET_CLANMEMBER)
		{
			ClanInfor result = GGMethod.parse<ClanInfor>(data);
			// Updates the cache, then refills the grid of the tab that fetched the members.
			UserModel.getInstance().userClan.parseMemberList(result);
			this.onMemberUpdatePanel();
		}
	}

	//generate item into grid
	private class MemberItemPool : BaseScrollListPoolNew<MemberModel> 
	{
		public Clan_MemberPanel mpScript;

		/// <summary>
		/// 0 is the full member list, 1 is members without the user, and 2 is join requests; it is
		/// set before each SetListData.
		/// </summary>
		private int mode;

		public void setMode(int mode)
		{
			this.mode = mode;
		}

		//H panel
		public override float GetItemSize()
		{
			return 125.0f;
		}

		//prefab of sub panel
		public override string GetPrefabName()
		{
			return "Prefabs/NGUI/ClanScene/clan_mbItem";
		}
		
		public override void SetItemData(GameObject go, MemberModel mItem)
		{
			Clan_MemberItem aItem = go.GetComponent<Clan_MemberItem>();
			// The row number is the item's first position in mLstData plus one, so the top row
			// shows 1.
			aItem.onUpdate(this.mLstData.IndexOf(mItem) + 1, mItem);
			aItem.Mode = mode;
			if (mode == 0 || mode == 1)
			{
				aItem.onKickCallback = new Clan_MemberItem.OnKickCallback(mpScript.onKickMember);
			}

			else if ( mode == 2)
			{
				aItem.onConfirmCallback = new Clan_MemberItem.OnConfirmCallback(mpScript.onConfirmRequest);
				aItem.onRefuseCallback = new Clan_MemberItem.OnRefuseCallback(mpScript.onRefuseRequest);
			}
		}
	}
}
