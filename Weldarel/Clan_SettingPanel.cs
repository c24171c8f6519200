/*
 * Edits the clan's join conditions. The two toggles flip the flags on UserModel's cached clan
 * straight away and redraw their markers. Confirm sends these flags and the trophy label's number
 * to the server through GGMethod. When the server answers CLAN_CONDITION_TO_JOIN, the panel runs
 * its close callback and destroys itself.
 */
using UnityEngine;
using weldarel;
using weldarel.model;

public class Clan_SettingPanel : ADownload {
	
	public delegate void OnClosePanelCallback();
	
	public OnClosePanelCallback closePanelCallback;
	
	public GameObject requireTrophy;
	public GameObject requireConfirm;
	public UILabel trophy;
	
	private bool require;
	private bool confirm;

	// Use this for initialization
	void Start () {
		// This label is also where onConfirmClick reads the trophy count it sends.
		trophy.text = "" + UserModel.getInstance().userClan.trophyToJoin;
		onUpdatePanel();
	}
	
	//toggle required trophy when clicked
	public void onRequireTrophyClick()
	{
		// The cached flag changes at once, before anything is sent, and stays changed if the panel
		// is closed without confirming.
		UserModel.getInstance().userClan.isReqTrophyToJoin = !UserModel.getInstance().userClan.isReqTrophyToJoin;
		onUpdatePanel();
		Debug.Log("require clicked");
	}
	
	//toggle required permission when clicked
	public void onRequireConfirmClick()
	{
		UserModel.getInstance().userClan.isNeedPermissionToJoin = !UserModel.getInstance().userClan.isNeedPermissionToJoin;
		onUpdatePanel();
		Debug.Log("confirm clicked");
	}
	
	//confirm join condition change
	public void onConfirmClick()
	{
		// "Permission needed" is sent as 1 and "not needed" as 2.
		int iConfirm = UserModel.getInstance().userClan.isNeedPermissionToJoin?1:2;
		// A disabled trophy requirement, or a label that is not a whole number, is sent as 0.
		int iTrophy = 0;
		if (UserModel.getInstance().userClan.isReqTrophyToJoin)
			int.TryParse(trophy.text, out iTrophy);
		GGMethod.getInstance().sendJoinClanCondition(iTrophy, iConfirm, this);
	}

	public void onCloseClick()
	{
		if (closePanelCallback != null)
		{
			// The callback runs before Destroy is requested, and Unity removes the object only at
			// the end of the frame.
			closePanelCallback();
		}
		
		Destroy(this.gameObject);
	}

	private void onUpdatePanel()
	{
		this.require = UserModel.getInstance().userClan.isReqTrophyToJoin;
		this.confirm = UserModel.getInstance().userClan.isNeedPermissionToJoin;
		if (require)
			requireTrophy.SetActive(true);
		else
			requireTrophy.SetActive(false);
		
		if (confirm)
			requireConfirm.SetActive(true);
		else 
			requireConfirm.SetActive(false);
	}

	//handle server response
	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data);
		if (actionId == GGMethod.CLAN_CONDITION_TO_JOIN)
		{
			onCloseClick();
		}
	}
}
