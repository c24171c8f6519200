/*
 * Runs the two-tab kingdom panel. Tab 0 lists other players' towers to raid. Tab 1 shows the
 * player's own defence: either the defend panel for starting one, or a kd_ptPanel child for one
 * already running. Requests go through GGMethod with this object as the receiver, and each reply
 * comes back to downloadComplete by action id, which writes the shared UserModel.miniThuThanh data
 * and then updates the labels or panels. A raid runs sendConquestRequest, then the battle-log
 * reply, the last-message popup and finally the last-message reply, which loads the battle scene.
 */
using UnityEngine;
using melrano;
using System.Collections.Generic;
using weldarel.model;
using weldarel.util;
using weldarel.database;

public class kd_panel : weldarel.ADownload 
{	
	public UISprite[] tablist;
	public UIGrid cqGrid;
	public UIGrid ptGrid;
	public GameObject attackPanel;
	public GameObject defendPanel;
	public List<kd_cqInfoItem> conquestLI;
	public List<kd_defInfoItem> protectLI;
	public UILabel cqTimes;
	public UILabel cqFee;
	public UILabel labelGoldMe;
	
	/// <summary>
	/// -1 means no tab has been drawn yet; Start sets 1, and only 0 and 1 have any drawing.
	/// </summary>
	private int tabIndex = -1;
	
	private List<Tower> protectList;
	private GameObject ptPanel;
	/// <summary>
	/// Keeps the row index between onSendDefendRequest and the fee confirm, because the confirm
	/// callback takes no arguments.
	/// </summary>
	private int ptItemIndex;
	
	/// <summary>
	/// Saved by onSendConquestRequest because lastMsgCallback needs the same id later, after the
	/// battle-log reply has arrived.
	/// </summary>
	private int kdId;
	private string kdTarget;
	/// <summary>
	/// Write-only, and setting the same value again still redraws; onFinishRequestCallback relies
	/// on this to refresh tab 1.
	/// </summary>
	public int TabIndex
	{
		set
		{
			tabIndex = value;
			updateTab();
			updatePanel();
		}
	}
	
	void Start()
	{
		TabIndex = 1;
		labelGoldMe.text = "" + UserModel.getInstance().gold;
	}
	
	private void updateTab()
	{
		// Tab 0 mirrors both sprites on x and swaps which one uses tab_02, so the tab_02 look
		// moves to the other tab.
		if(tabIndex == 0)
		{
			tablist[0].spriteName = "tab_02";
			tablist[0].transform.localScale = new Vector3(-1, 1 ,1);
			tablist[1].spriteName = "tab_01";
			tablist[1].transform.localScale = new Vector3(-1, 1 ,1);
		}else if(tabIndex == 1)
		{
			tablist[0].spriteName = "tab_01";
			tablist[0].transform.localScale = new Vector3(1, 1 ,1);
			tablist[1].spriteName = "tab_02";
			tablist[1].transform.localScale = new Vector3(1, 1 ,1);
		}
	}
	
	private void updatePanel()
	{
		switch(tabIndex)
		{
			case 0:
				attackPanel.SetActive(true);
				defendPanel.SetActive(false);
				// The protect panel is a sibling of attackPanel, so turning these panels on and
				// off leaves it showing; it has to be destroyed instead.
				if(ptPanel != null)
				{
					Destroy(ptPanel);
				}
				// The attack labels read miniThuThanh; before the config has come they are set when
				// it comes.
				GGMethod.getInstance().getDefendList(this);
				if(UserModel.getInstance().miniThuThanh != null)
				{
					cqTimes.text = UserModel.getInstance().miniThuThanh.countAtkFree.ToString();
					cqFee.text = UserModel.getInstance().miniThuThanh.feeAtk.ToString();
				}
				break;
			case 1:
				
				// A reward stored by the last-message reply is handled once, when tab 1 is drawn.
				// A popup shows it only if the battle was won, and it is cleared either way so it
				// cannot show twice.
				if( UserModel.getInstance().miniThuThanh != null && UserModel.getInstance().miniThuThanh.phanthuong != null)
				{
					if(BattleModel.getInstance().isWin)
					{
						Object popupItem = Resources.Load("Prefabs/NGUI/ItemUseScene/PopupGif",typeof(Object));
						GameObject itemUse = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)popupItem);
						PopupGif itemPopup = itemUse.GetComponent<PopupGif>();
						itemPopup.fillData(UserModel.getInstance().miniThuThanh.phanthuong, this);
					}
					UserModel.getInstance().miniThuThanh.phanthuong = null;
				}
				
				attackPanel.SetActive(false);
				defendPanel.SetActive(false);
				// A missing or expired config is fetched first, and its reply shows the defend
				// panel. With a config but no conquestList the defend panel shows at once; with a
				// conquestList the running defence is built.
				if( UserModel.getInstance().miniThuThanh == null)
				{
					GGMethod.getInstance().getConfigThuThanh(this);
				}else if(UserModel.getInstance().miniThuThanh.expiredTimeCache()) 
				{
					GGMethod.getInstance().getConfigThuThanh(this);
				}else if(UserModel.getInstance().miniThuThanh.conquestList == null)
				{
					defendPanel.SetActive(true);
				}else
				{
					onCreateProtectPanel();
				}
				break;
		}
	}
	
	/// <summary>
	/// Handed to kd_ptPanel. After a cancel or reward clears conquestList, redrawing tab 1 falls
	/// through to the defend panel.
	/// </summary>
	private void onFinishRequestCallback()
	{
		TabIndex = 1;
	}
	private GameObject onCreateProtectPanel()
	{
		Object ptPanelPrefabs = Resources.Load("Prefabs/NGUI/KingdomScene/kd_ptPanel", typeof(Object));
		// The protect panel is parented beside the attack panel and tracked in ptPanel, so
		// switching to tab 0 or building it again can destroy it.
		if(this.ptPanel != null)
		{
			Destroy(this.ptPanel);
		}
		GameObject ptPanel = NGUITools.AddChild(attackPanel.transform.parent.gameObject, (GameObject)ptPanelPrefabs);
		this.ptPanel = ptPanel;
		kd_ptPanel ptp = ptPanel.GetComponent<kd_ptPanel>();
		ptp.onFinishRequest = onFinishRequestCallback;
		return ptPanel;
	}
	//user method
	public void onRefreshConquestListClick()
	{
		GGMethod.getInstance().refeshDefendList(this);
	}
	
	/// <summary>
	/// Needs miniThuThanh to be loaded. With free defences left the request goes out at once; at
	/// zero it goes out only if the fee confirm popup is accepted, through ptFeeConfirmCallback.
	/// </summary>
	public void onSendDefendRequest(int iIndex)
	{
		ptItemIndex = iIndex;
		
		if(UserModel.getInstance().miniThuThanh.countDefFree > 0)
		{
			GGMethod.getInstance().sendProtectRequest(iIndex, this);
		}else
		{
			Object confirmPopup = Resources.Load("Prefabs/NGUI/ClanScene/PopupConfirm",typeof(Object));
			GameObject confirm = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)confirmPopup);
			Clan_PopupConfirm popupConfirmScript = confirm.GetComponent<Clan_PopupConfirm>();
			popupConfirmScript.callback = ptFeeConfirmCallback;
			popupConfirmScript.title.text = "Ngày hôm nay bạn đã thủ thành 5 lần miễn phí rồi, nếu bạn muốn tiếp tục thủ thành thì phí tốn là 20 vàng";
		}
	}
	
	public void onGetRewardRequest()
	{
		GGMethod.getInstance().getReward(this);
	}
	
	public void onSendConquestRequest(int iId, string iTargetUser)
	{
		kdId = iId;
		kdTarget = iTargetUser;
		GGMethod.getInstance().sendConquestRequest(kdId, kdTarget, this);
	}
	
	private void reloadConquestList()
	{
	}
	
	private void lastMsgCallback(string iMsg)
	{
		GGMethod.getInstance().sendLastMsg(kdId, iMsg, this);
	}
	
	/// <summary>
	/// Skipping the message loads the battle scene without the last-message request, so the
	/// free-raid count and gold are not updated on this path.
	/// </summary>
	private void lastMsgCancelCallback()
	{
		LoadSceneForWp8("BattleScene");
	}

	private void ptFeeConfirmCallback()
	{
		GGMethod.getInstance().sendProtectRequest(ptItemIndex, this);
	}
	//handle data methods
	override public void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);
		
		switch(actionId)
		{
			case GGMethod.KINGDOM_THU_THANH_CONFIG:
			{
				// Layout of aLong: [0] free defences, [1] free raids, [2] defence fee, [3] raid
				// fee, then triples of timeDef, silverDef and finishGoldDef.
				CommonVector list = GGMethod.parse<CommonVector>(data);
				// A fresh object replaces any older one, so every cached value comes from this
				// reply.
				UserModel.getInstance().miniThuThanh = new MiniThuThanh();
				UserModel.getInstance().miniThuThanh.countDefFree = (int)list.aLong[0];
				UserModel.getInstance().miniThuThanh.countAtkFree = (int)list.aLong[1];
				UserModel.getInstance().miniThuThanh.feeDef = (int)list.aLong[2];
				UserModel.getInstance().miniThuThanh.feeAtk = (int)list.aLong[3];
				// j counts the triples. With 10 values, t=4 fills j=0 from values 4 to 6, t=7
				// fills j=1 from 7 to 9, and t=10 stops. The length is expected to be 4 plus a
				// multiple of 3.
				for(int t = 4, j = 0; t < list.aLong.Count; t+=3, j++)
				{
					UserModel.getInstance().miniThuThanh.timeDef[j] = (int)list.aLong[t];
					UserModel.getInstance().miniThuThanh.silverDef[j] = (int)list.aLong[t + 1];
					UserModel.getInstance().miniThuThanh.finishGoldDef[j] = (int)list.aLong[t + 2];
				}
				cqTimes.text = UserModel.getInstance().miniThuThanh.countAtkFree.ToString();
				cqFee.text = UserModel.getInstance().miniThuThanh.feeAtk.ToString();
				defendPanel.SetActive(true);
				break;
			}
			case GGMethod.KINGDOM_THU_THANH_ME:
			{
				// Once conquestList is stored, later tab-1 redraws build the protect panel instead
				// of showing the defend panel.
				UserModel.getInstance().miniThuThanh.conquestList = GGMethod.parse<Tower>(data);	
				
				if(defendPanel.activeSelf)
				{
					defendPanel.SetActive(false);
				}
				onCreateProtectPanel();
				break;
			}
			case GGMethod.KINGDOM_REQUEST_PROTECT:
			{
				CommonVector list = GGMethod.parse<CommonVector>(data);
				// The free count stops at zero. The reply carries the new gold total in aLong[0],
				// which covers paid requests.
				if(UserModel.getInstance().miniThuThanh.countDefFree > 0)
				{
					UserModel.getInstance().miniThuThanh.countDefFree --;
				}
				defendPanel.GetComponent<kd_defPanel>().freeTimes.text = "" + UserModel.getInstance().miniThuThanh.countDefFree;
				UserModel.getInstance().gold = (int)list.aLong[0];
				labelGoldMe.text = "" + UserModel.getInstance().gold;
				break;
			}
			case GGMethod.KINGDOM_PROTECT_LIST:
			case GGMethod.KINGDOM_REFESH_DEF_LIST:
			{
				labelGoldMe.text = "" + UserModel.getInstance().gold;
				protectList = GGMethod.parse<ListTower>(data).aTowr;
				// All rows are hidden first, so rows from a longer earlier list do not stay
				// visible.
				for(int i = 0; i < conquestLI.Count; i ++)
				{
					conquestLI[i].gameObject.SetActive(false);
				}
				if(protectList.Count == 0)
				{
					CloseMsg("Hiện tại không có thành nào đang thủ");
				}else
				{
					for(int i = 0; i < protectList.Count; i ++)
					{
						// At most three rows are used. With five towers, rows 0 to 2 show towers 0
						// to 2 and the rest are left out; conquestLI needs three entries for this.
						if(i <= 2)
						{
							conquestLI[i].gameObject.SetActive(true);
							conquestLI[i].onUpdateInfo(protectList[i]);
						}
					}
				}
				break;
			}
			case GGMethod.KINGDOM_BATTLE_LOG:
			{
				BattleModel.resetData();
				BattleResult parse = GGMethod.parse<BattleResult>(data);
				BattleModel.getInstance().parseData(parse);
				BattleModel.getInstance().backScene = "KingdomScene";
				BattleModel.getInstance().attackerId = UserModel.getInstance().id;
				BattleResultModel.getInstance().isShow = false;
				// The raider leaves the defender a last message (or skips it) before the battle loads.
				Object lastMsgPopup = Resources.Load("Prefabs/NGUI/KingdomScene/kd_lastMsg", typeof(Object));
				GameObject lastMsg = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)lastMsgPopup);
				kd_lastmsg msgPopup = lastMsg.GetComponent<kd_lastmsg>();
				msgPopup.title.text = "Để lại lời nhắn cho chủ thành";
				msgPopup.confirmCallback = lastMsgCallback;
				msgPopup.cancelCallback = lastMsgCancelCallback;
				break;
			}
			case GGMethod.KINGDOM_LAST_MSG:
			{
				if(UserModel.getInstance().miniThuThanh.countAtkFree > 0)
				{
					UserModel.getInstance().miniThuThanh.countAtkFree --;
				}
				CommonVector res = GGMethod.parse<CommonVector>(data);
				// aLong[0] is the new gold total. Removing it leaves only reward values in
				// phanthuong, which tab 1 shows after the battle if it was won.
				UserModel.getInstance().gold = res.aLong[0];
				res.aLong.RemoveAt(0);
				UserModel.getInstance().miniThuThanh.phanthuong = res;
				cqTimes.text = UserModel.getInstance().miniThuThanh.countAtkFree.ToString();
				LoadSceneForWp8("BattleScene");
				break;
			}
		}
	}
}
