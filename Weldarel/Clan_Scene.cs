/*
 * Drives the clan scene's main screen: mainMenu shows when the user has no clan, and infoPanel
 * shows when they have one. It opens the member, chat, setting, top, create and find panels as
 * prefab children of a camera. Each of these panels gets onReturnToMainPanel as its close
 * callback, so closing one re-evaluates the clan state and refreshes floatBar. The member panel
 * opens only once the cached clan has members; otherwise it fetches them through GGMethod and
 * opens the panel from downloadComplete. The static hide, show and onClearGridChildren helpers are
 * also used by the other clan panels.
 */
using UnityEngine;
using System.Collections.Generic;
using melrano;
using weldarel.model;
using weldarel;

public class Clan_Scene : ADownload 
{
	public GameObject mainMenu;
	public GameObject infoPanel;
	public Clan_FloatMenu floatBar;
	public UIButton create;
	public UIButton find;
	public UIButton top;

	// Use this for initialization
	void Start () 
	{
		onUpdateClanState();
		// The same handler also runs when the info panel reports being disabled, so the view is
		// chosen again from the current clan state.
		infoPanel.GetComponent<Clan_ClanInfoPanel>().onDisableCallback = new Clan_ClanInfoPanel.OnDisableCallback(onReturnToMainPanel);
	}
	
	void OnDestroy()
	{
		CooldownModel.getInstane().lastLoadedScene = "ClanScene";
	}

	//loading chat scene when click on chat button
	public void onChatButtonClick()
	{
		// Tells the chat scene which scene to load when it goes back.
		ChatSceneScript.backScene = "ClanScene";
		this.LoadScene("ChatScene");
	}
	
	//show member list when click on this
	public void onMemberButtonClick()
	{
		this.onChangeToAnotherPanel();

		// An empty member list counts as not loaded, so the panel is opened instead from the
		// response in downloadComplete.
		if (UserModel.getInstance().userClan.member.Count == 0)
			GGMethod.getInstance().getClanMember( UserModel.getInstance().userClan.clanId, this);
		else
			createMemberPanel();
	}

	private void createMemberPanel()
	{
		Object resource = Resources.Load("Prefabs/NGUI/ClanScene/clan_mbPanel", typeof(Object));
		// Parented to the object named Camera, whereas the other panels use
		// UICamera.currentCamera.
		GameObject temp = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)resource);
		Clan_MemberPanel mPanel = temp.GetComponent<Clan_MemberPanel>();
		mPanel.closePanelCallback = new Clan_MemberPanel.OnClosePanelCallback(onReturnToMainPanel);
	}

	public void onChatClick()
	{
		this.onChangeToAnotherPanel();
		
		Object resource = Resources.Load("Prefabs/NGUI/ClanScene/clan_cPanel", typeof(Object));
		GameObject temp = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)resource);
		Clan_ChatPanel mPanel = temp.GetComponent<Clan_ChatPanel>();
		mPanel.closeCallback = new Clan_ChatPanel.ClosePanelCallback(onReturnToMainPanel);
	}

	public void onSettingClick()
	{
		this.onChangeToAnotherPanel();
		
		Object resource = Resources.Load("Prefabs/NGUI/ClanScene/clan_optPanel", typeof(Object));
		GameObject temp = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)resource);
		Clan_SettingPanel mPanel = temp.GetComponent<Clan_SettingPanel>();
		mPanel.closePanelCallback = new Clan_SettingPanel.OnClosePanelCallback(onReturnToMainPanel);
	}

	public void onTopButtonClick()
	{
		this.onChangeToAnotherPanel();
		
		Object resource = Resources.Load("Prefabs/NGUI/ClanScene/clan_topPanel", typeof(Object));
		GameObject temp = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)resource);
		Clan_TopPanel mPanel = temp.GetComponent<Clan_TopPanel>();
        mPanel.onClosePanelCallback = new Clan_TopPanel.OnClosePanelCallback(onReturnToMainPanel);
        // Set after the callback is wired; the setter fills tab 0 from topClan or from a server
        // request.
        mPanel.ClanTabIndex = 0;

	}
	
	//load clan create panel
	public void onCreateButtonClick()
	{
		this.onChangeToAnotherPanel();

		Object resource = Resources.Load("Prefabs/NGUI/ClanScene/clan_crtPanel", typeof(Object));
		GameObject temp = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)resource);
		Clan_CreatePanel mPanel = temp.GetComponent<Clan_CreatePanel>();
		mPanel.onCloseCallback = new Clan_CreatePanel.OnClosePanelCallback(onReturnToMainPanel);
	}

	//load clan find panel
	public void onFindButtonClick()
	{
		this.onChangeToAnotherPanel();

		Object resource = Resources.Load("Prefabs/NGUI/ClanScene/clan_topPanel", typeof(Object));
		GameObject temp = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)resource);
		Clan_TopPanel mPanel = temp.GetComponent<Clan_TopPanel>();
        // Tab 1 only shows the search view, and nothing is requested until the user searches.
        mPanel.onClosePanelCallback += onReturnToMainPanel;
		mPanel.ClanTabIndex  = 1;	//default show Find panel
	}

	//update main menu state when any panel was destroyed
	private void onReturnToMainPanel()
	{
		if (UserModel.getInstance().userClan != null)
		{
			hide(mainMenu.transform);
			show(infoPanel.transform);
		}
		else
		{
			show(mainMenu.transform);
			hide(infoPanel.transform);
		}
		floatBar.onUpdate();
	}

	public void onUpdateClanState()
	{
		this.floatBar.onUpdate();
		 
		if (UserModel.getInstance().userClan != null)
		{
			hide(this.mainMenu.transform);
			show(this.infoPanel.transform);
		}
		else
		{
			hide(this.infoPanel.transform);
			show(this.mainMenu.transform);
		}
	}

    public static void onClearGridChildren (Transform iParent)
	{
		// Children are collected first because after DetachChildren GetChild can no longer reach
		// them.
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < iParent.transform.childCount; i++)
		{
			children.Add(iParent.transform.GetChild(i));
		}
		// Detaching before the deferred Destroy drops childCount to zero at once, so a grid
		// repositioned in the same frame no longer counts the old rows.
		iParent.transform.DetachChildren();
		for (int i = 0; i < children.Count; i++)
		{
			Destroy(children[i].gameObject);
		}
	}

	public static void hide (Transform transform)
	{
		transform.gameObject.SetActive(false);
	}

	public static void show (Transform transform)
	{
		transform.gameObject.SetActive(true);
	}

	private void onChangeToAnotherPanel()
	{
	}
	
	//handle response from server
	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);

        if (actionId == GGMethod.CLAN_GET_CLANMEMBER)
		{
			ClanInfor result = GGMethod.parse<ClanInfor>(data);
			// Fills the cached clan's members first, because the member panel reads them from that
			// cache.
			UserModel.getInstance().userClan.parseMemberList(result);
			createMemberPanel();
		}
	}
}
