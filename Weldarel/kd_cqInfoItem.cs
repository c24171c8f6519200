/*
 * One tower row in a conquest list: onUpdateInfo shows owner, level, silver and a type icon and
 * keeps the tower. Attack opens a confirm popup whose callback passes the kept tower's id and
 * username to kd_panel.
 */
using weldarel;
using System;
using UnityEngine;

public class kd_cqInfoItem : MonoBehaviour {

    public UILabel userInfo;
	public UILabel silver;
    public UISprite icon;

    /// <summary>
    /// The confirm callback reads this, so onUpdateInfo must run before an attack is confirmed.
    /// </summary>
    private melrano.Tower data;

	public void onUpdateInfo(melrano.Tower iTower)
	{
        data = iTower;
		userInfo.text = string.Format("[1dd134]{0} [ffffff](Lv{1})", iTower.username, iTower.level);
		silver.text = iTower.silver + "";
        switch (iTower.type)
        {
            case (0):
                icon.spriteName = "icon_langmac";
                break;
            case (1):
                icon.spriteName = "icon_thitran";
                break;
            case (2):
                icon.spriteName = "icon_thanhtru";
                break;
        }
	}

    public void onAttackClick()
    {
        UnityEngine.Object popupConfirm = Resources.Load("Prefabs/NGUI/ClanScene/PopupConfirm");
        GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)popupConfirm);
        Clan_PopupConfirm popupConfirmScript = popup.GetComponent<Clan_PopupConfirm>();
        popupConfirmScript.callback = new Clan_PopupConfirm.Confirm_Callback(confirmConquestCallback);
        popupConfirmScript.title.text = "Bạn có chắc chắn muốn cướp thành này chứ?";
    }

    private void confirmConquestCallback()
    {
        // kd_panel is looked up by object name, so it must keep the name Unity gives an
        // instantiated clone.
        GameObject.Find("kd_panel(Clone)").GetComponent<kd_panel>().onSendConquestRequest(data.id, data.username);
    }
}
