/*
 * Form for founding a clan. A name that is empty or equal to the placeholder text is ignored. The
 * CLAN_CREATE_NEW reply makes the player admin and builds a ClanModel holding only clanId from
 * aLong[1], sets gold from aLong[0], then closes the form and refreshes Clan_Scene.
 */
using UnityEngine;
using weldarel;
using weldarel.util;
using weldarel.model;

public class Clan_CreatePanel : ADownload {
    public UILabel iCreateName;
    public UILabel requireLevel;

    public delegate void OnClosePanelCallback();
    public OnClosePanelCallback onCloseCallback;

    void Start()
    {
        requireLevel.text = "Yêu Cầu : [ffa54d]Cấp " + Util.UNLOCK_CLAN_LV;
    }

    public void onCreateClanButtonClick()
    {
        if (string.IsNullOrEmpty(iCreateName.text) || iCreateName.text.Equals("Nhập tên liên minh"))
        {
            return;
        }
        GGMethod.getInstance().createClan(iCreateName.text, this);
    }

    public void onCancelButtonClick()
    {
        Destroy(this.gameObject);
        if (onCloseCallback != null)
        {
            onCloseCallback();
        }
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.CLAN_CREATE_NEW) {
            melrano.CommonVector cm = GGMethod.parse<melrano.CommonVector>(data);
            UserModel.getInstance().isClanAdmin = true;
            UserModel.getInstance().userClan = new ClanModel();
            // Only the id is filled here; other ClanModel fields keep their defaults until a clan
            // info request replaces the model.
            UserModel.getInstance().userClan.clanId = (int)cm.aLong[1];
            UserModel.getInstance().gold = cm.aLong[0];
            onCancelButtonClick();
            FindObjectOfType<Clan_Scene>().onUpdateClanState();
        }
    }


}
