/*
 * Shows a defence that is either running or finished, using the conquestList stored in
 * UserModel.miniThuThanh, which must be set before this panel starts. Update ticks the countdown
 * every frame, and when it reaches zero the panel switches to the finished state with the reward
 * button. Cancel and support each go through a confirm popup first. A cancel or reward reply
 * clears conquestList, calls onFinishRequest so the owner can redraw, and destroys this panel.
 */
using UnityEngine;
using System.Collections.Generic;
using melrano;
using weldarel.util;
using weldarel.model;

public class kd_ptPanel : weldarel.ADownload 
{
	public UILabel tStatus;
	public UILabel reward;
	public UILabel timeRemain;
	public UILabel freeTimes;
	public UIGrid logGrid;
	public GameObject grBttn;
	public GameObject gvBttn;
	
	private bool isCounting;
	public bool IsCounting
	{
		set
		{
			isCounting = value;
		}
	}
	
	/// <summary>
	/// Called after a cancel or reward reply, just before this panel destroys itself; kd_panel uses
	/// it to redraw tab 1.
	/// </summary>
	public OnFinishRequest onFinishRequest;
	public delegate void OnFinishRequest();
	void Start()
	{
		onUpdatePanel();
		IsCounting = true;
	}
	
	void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			IsCounting = false;	
		}else
		{
			IsCounting = true;
		}
	}
	
	void Update()
	{
		setTimeDef();
	}
	
	public void onUpdateBattleLog(List<DefenseLog> iList)
	{
		for(int i = 0; i < iList.Count; i++)
		{
			Object logItem = Resources.Load("Prefabs/NGUI/KingdomScene/kd_battleLog",typeof(Object));
			GameObject log = NGUITools.AddChild(logGrid.gameObject, (GameObject)logItem);
			
			kd_ptItem logComponent = log.GetComponent<kd_ptItem>();
			
			// Rows stack 61 units apart going down, so the third log (i=2) sits at y=-122.
			Vector3 pos = new Vector3(0, i * -61);
			logComponent.onUpdateData(iList[i]);
			log.transform.localPosition = pos;
			log.name = "log" + i;
		}
	}
	
	private void sendCancelRequest()
	{
		GGMethod.getInstance().cancelProtect(2, this);
	}
	
	private void sendSupportRequest()
	{
		GGMethod.getInstance().supportProtect(this);
	}
	
	public void onGetReward()
	{
		GGMethod.getInstance().getReward(this);
	}
	
	public void onCancelRequest()
	{
		// The cancel request goes out only from the popup's confirm callback; support works the
		// same way.
		Clan_PopupConfirm cp = Util.createConfirmPopup(UICamera.currentCamera.gameObject);
		cp.callback = sendCancelRequest;
		cp.title.text = "Hủy bỏ nhiệm vũ sẽ mất toàn bộ phần thưởng, bạn có muốn tiếp tục?";
	}
	
	public void onSupportRequest()
	{
		Clan_PopupConfirm cp = Util.createConfirmPopup(UICamera.currentCamera.gameObject);
		cp.callback = sendSupportRequest;
		cp.title.text = "Cổ vũ sẽ tăng 50% sức mạnh cho các vệ thần và tốn phí là 20 vàng, bạn chắc chắn muốn dùng cổ vũ chu?";
	}
	
	public void setTimeDef()
	{
		// Counts down by the whole seconds elapsed since lastTimeDef and then moves lastTimeDef on by
		// them, so every second is subtracted exactly once.
		if(UserModel.getInstance().miniThuThanh.conquestList.countdown > 0 && Util.calculatingTimePass(UserModel.getInstance().miniThuThanh.lastTimeDef) > 0)
		{
			int countTime = Util.calculatingTimePass(UserModel.getInstance().miniThuThanh.lastTimeDef);
			UserModel.getInstance().miniThuThanh.conquestList.countdown -= countTime;
			UserModel.getInstance().miniThuThanh.lastTimeDef = UserModel.getInstance().miniThuThanh.lastTimeDef.AddSeconds(countTime);
			timeRemain.text = string.Format("Còn : [eebc0f]{0} [ffffff]để nhận thưởng", Util.calculatingTimeDisplay(UserModel.getInstance().miniThuThanh.conquestList.countdown, "hh/mm/ss"));
			// Reaching zero redraws once into the finished state; after that the guard above stops
			// further ticks.
			if(UserModel.getInstance().miniThuThanh.conquestList.countdown <= 0)
			{
				onUpdatePanel();
			}
		}
	}
	private void onUpdatePanel()
	{
		// Both toggled parts are hidden first, so only the chosen branch turns its own part back
		// on.
		resetScene();
		// Zero or less counts as finished: the reward button shows and the support button hides.
		// Otherwise the timer and the raid log are drawn.
		if(UserModel.getInstance().miniThuThanh.conquestList.countdown <= 0)
		{
			grBttn.SetActive(true);
			tStatus.text = "THỦ THÀNH THÀNH CÔNG";
			timeRemain.gameObject.SetActive(false);
			gvBttn.SetActive(false);
		}else
		{
			grBttn.SetActive(false);
			tStatus.text = "ĐANG THỦ THÀNH";
			timeRemain.gameObject.SetActive(true);
			setTimeDef();
			onUpdateBattleLog(UserModel.getInstance().miniThuThanh.conquestList.attacker);
		}
		reward.text = "" + UserModel.getInstance().miniThuThanh.conquestList.silver;
	}
	
	private void resetScene()
	{
		grBttn.SetActive(false);
		timeRemain.gameObject.SetActive(false);
	}
	
	override public void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);
		switch(actionId)
		{
			case GGMethod.KINGDOM_CANCEL_PROTECT:
			{
				CommonVector list = GGMethod.parse<CommonVector>(data);
				// The cancel reply starts with the new gold total; the rest is handed to the
				// reward popup.
				UserModel.getInstance().gold = list.aLong[0];
				list.aLong.RemoveAt(0);
				Object popupItem = Resources.Load("Prefabs/NGUI/ItemUseScene/PopupGif",typeof(Object));
				// The popup is parented to the camera, not to this panel, so it outlives the
				// Destroy below.
				GameObject itemUse = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)popupItem);
				PopupGif itemPopup = itemUse.GetComponent<PopupGif>();
				itemPopup.fillData(list, this);
				// conquestList is cleared before the callback, so kd_panel's redraw shows the
				// defend panel.
				UserModel.getInstance().miniThuThanh.conquestList = null;
				if(onFinishRequest != null)
				{
					onFinishRequest();
				}
				Destroy(this.gameObject);
				break;	
			}
			case GGMethod.KINGDOM_GET_REWARD:
			{
				// Unlike the cancel reply, the whole list goes to the popup and gold is left
				// untouched.
				CommonVector list = GGMethod.parse<CommonVector>(data);
				Object popupItem = Resources.Load("Prefabs/NGUI/ItemUseScene/PopupGif",typeof(Object));
				GameObject itemUse = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)popupItem);
				PopupGif itemPopup = itemUse.GetComponent<PopupGif>();
				itemPopup.fillData(list, this);
				UserModel.getInstance().miniThuThanh.conquestList = null;
				if(onFinishRequest != null)
				{
					onFinishRequest();
				}
				Destroy(this.gameObject);
				break;
			}
		}
	}
}
