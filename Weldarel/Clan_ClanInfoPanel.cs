/*
 * Shows the player's own clan and requests fresh clan info from the server each time the panel is
 * enabled. The reply replaces UserModel.userClan with a new ClanModel and sets isClanAdmin by
 * comparing the owner with the user name. It then fills the labels and activity list and asks
 * Clan_Scene to refresh. The quit button opens a confirm popup whose confirmation either destroys
 * the clan (for an admin) or leaves it. A new notice typed into a popup is held in lastMsg until
 * the server confirms it, and only then is it written to the label.
 */
using UnityEngine;
using weldarel;
using weldarel.model;

public class Clan_ClanInfoPanel : ADownload {

    public delegate void OnDisableCallback();

    public UILabel clanname;
    public UILabel member;
    public UILabel point;
    public UILabel notify;

    public UILabel quitBttnLabel;
    public GameObject editBttn;

    public OnDisableCallback onDisableCallback;

    public GameObject gridGo;
    public GameObject svGo;

    /// <summary>
    /// Created in Start and refilled from userClan.clanActivity on each info reply.
    /// </summary>
    private ActivityItemPool pool;

    /// <summary>
    /// Notice text sent to the server and not yet confirmed; cleared once CLAN_UPDATE_STATUS
    /// arrives.
    /// </summary>
    private string lastMsg;

    void Start()
    {
        pool = new ActivityItemPool(gridGo, svGo);
    }

    void OnEnable()
    {
        // Info is requested only while the player has a clan; without one, the labels keep their
        // old values.
        if (UserModel.getInstance().userClan != null)
        {
            GGMethod.getInstance().getClanInfo(UserModel.getInstance().userClan.clanId, this);
        }

        // Edit button visibility uses isClanAdmin as it stands at enable time.
        if (UserModel.getInstance().isClanAdmin)
        {
            editBttn.SetActive(true);
        }
        else
        {
            editBttn.SetActive(false);
        }
    }

    public void onQuitClanClick()
    {
        Object popup;
        GameObject popupGo;
        Clan_PopupConfirm script;

        popup = Resources.Load("Prefabs/NGUI/ClanScene/PopupConfirm", typeof(Object));
        // The popup is added under the current UI camera, so it draws above this panel's contents.
        popupGo = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)popup);

        script = popupGo.GetComponent<Clan_PopupConfirm>();

        // Admins get the disband prompt and the destroy call, and other members get the leave
        // prompt and the quit call; nothing is sent until the popup's callback fires.
        if (UserModel.getInstance().isClanAdmin)
        {
            script.title.text = "Bạn có chắc muốn hủy liên minh?";
            script.callback = onDestroyClanCallback;
        }
        else
        {
            script.title.text = "Bạn có chắc muốn rời liên minh?";
            script.callback = onQuitClanCallback;
        }

    }

    public void onEditNotifyClick()
    {
        Object popup;
        GameObject popupGo;

        popup = Resources.Load("Prefabs/NGUI/KingdomScene/kd_lastMsg", typeof(Object));
        popupGo = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)popup);

        kd_lastmsg script = popupGo.GetComponent<kd_lastmsg>();
        script.title.text = "Hãy nhập thông báo mới";
        script.confirmCallback = onInputNotifyCallback;
        // Prefilled with the last unconfirmed text; after a confirmed update it has been cleared.
        script.msg.text = lastMsg;
    }

    /// <summary>
    /// Reads everything from UserModel.userClan and so needs it set; it is only called right after
    /// the info reply assigns it.
    /// </summary>
    private void onReloadInfo()
    {
        if (UserModel.getInstance().isClanAdmin)
        {
            quitBttnLabel.text = "Hủy Bang";
        }
        else
        {
            quitBttnLabel.text = "Rời Bang";
        }

        UserModel uModel = UserModel.getInstance();
        clanname.text = uModel.userClan.clanname;
        // Shows the count against the cap, for example 12 members of 30 as 12/30.
        member.text = string.Format("Thành Viên : {0}/{1}", uModel.userClan.numberMember, uModel.userClan.maxMember);
        notify.text = uModel.userClan.clanNotify;
        point.text = uModel.userClan.trophy.ToString();

        // Hands the activity strings to the pool, which creates and positions the rows.
        pool.setListData(UserModel.getInstance().userClan.clanActivity);

    }

    private void onInputNotifyCallback(string iText)
    {
        // Saved so the update reply can show exactly this text.
        lastMsg = iText;
        GGMethod.getInstance().updateClanNotify(iText, this);
    }

    private void onQuitClanCallback()
    {
        GGMethod.getInstance().quitClan(this);
    }

    private void onDestroyClanCallback()
    {
        GGMethod.getInstance().destroyClan(this);
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);

        if (actionId == GGMethod.CLAN_GET_CLANINFO)
        {
            // The reply replaces the whole ClanModel; isClanAdmin is recomputed from it, not kept
            // from before.
            melrano.ClanInfor infor = GGMethod.parse<melrano.ClanInfor>(data);
            UserModel.getInstance().userClan = new ClanModel(infor);
            if (UserModel.getInstance().userClan.owner.Equals(UserModel.getInstance().user_name))
            {
                UserModel.getInstance().isClanAdmin = true;
            }
            else
            {
                UserModel.getInstance().isClanAdmin = false;
            }

            onReloadInfo();

            // Clan_Scene refreshes after the model and labels are updated, so it sees the new clan
            // state.
            FindObjectOfType<Clan_Scene>().onUpdateClanState();
        }
        else if (actionId == GGMethod.CLAN_QUIT)
        {
            // Clears the clan, then lets the owner of the panel react through onDisableCallback if
            // one is set.
            UserModel.getInstance().userClan = null;
            if (onDisableCallback != null)
            {
                onDisableCallback();
            }
        }
        else if (actionId == GGMethod.CLAN_UPDATE_STATUS)
        {
            // The label changes only after the server confirms, using the text saved when it was
            // sent.
            notify.text = lastMsg;
            lastMsg = string.Empty;
        }
        else if (actionId == GGMethod.CLAN_DESTROY)
        {
            UserModel.getInstance().userClan = null;
            // Clearing userClan before the refresh lets Clan_Scene treat the player as clanless.
            FindObjectOfType<Clan_Scene>().onUpdateClanState();
        }
    }

    /// <summary>
    /// Scroll-view pool for the clan's activity lines, with 8 units between rows.
    /// </summary>
    private class ActivityItemPool : SVIPool<Clan_ActivityItem, string>
    {
        public ActivityItemPool(GameObject iGo, GameObject iSv)
            : base(iGo, iSv)
        {
            // Overrides the base spacing for activity rows.
            HEIGHT_PADDING = 8;
        }

        protected override Clan_ActivityItem createPoolItem()
        {
            // Each pooled row is a fresh instance of this prefab added under the grid.
            Object activityItemPrefab = Resources.Load("Prefabs/NGUI/ClanScene/clan_activityItem", typeof(Object));
            GameObject item = NGUITools.AddChild(gridGo, (GameObject)activityItemPrefab);
            Clan_ActivityItem script = item.GetComponent<Clan_ActivityItem>();

            return script;
        }

        protected override void enabledItem(SpawnItemType iType, params Clan_ActivityItem[] iItems)
        {
            iItems[0].gameObject.SetActive(true);
            base.enabledItem(iType, iItems);
        }

        protected override void disableItem(Clan_ActivityItem[] iItems)
        {
            // Only deactivates the row; the base version is not called.
            iItems[0].gameObject.SetActive(false);
        }

        protected override void calculatingItemPosition(Clan_ActivityItem[] iItems, SpawnItemType iType)
        {
            if (uItemList.Count == 0)
            {
                // The first row placed sits at y 0.
                iItems[0].transform.localPosition = new Vector3(iItems[0].transform.localPosition.x, 0);
                return;
            }

            float topPosition;
            float botPosition;
            float iHeight;
            float iPos = 0;

            switch (iType)
            {
                case SpawnItemType.TOP:
                    topPosition = uItemList[0].transform.localPosition.y;
                    iHeight = iItems[0].GetComponent<UISprite>().height;
                    // Placed above the top row at that row's y plus the new row's height plus 8.
                    // For example, top at 0 and height 40 give 48.
                    iPos = topPosition + iHeight + HEIGHT_PADDING;
                    break;
                case SpawnItemType.BOTTOM:
                    botPosition = uItemList[uItemList.Count - 1].transform.localPosition.y;
                    UISprite seletedSprite = uItemList[uItemList.Count - 1].GetComponent<UISprite>();
                    // The last row's widget is updated before its height is read, so the offset
                    // uses its refreshed height.
                    seletedSprite.GetComponent<UIWidget>().Update();
                    iHeight = seletedSprite.height;
                    // For example, bottom at 0 and height 40 give -48.
                    iPos = botPosition - iHeight - HEIGHT_PADDING;
                    break;
            }
            iItems[0].transform.localPosition = new Vector3(iItems[0].transform.localPosition.x, iPos);
        }

        protected override void calculatingItemData(Clan_ActivityItem[] iItems)
        {
            // dItemList is locked while the string at the row's svItemIndex is read and shown.
            lock (dItemList)
            {
                int itemIndex = iItems[0].svItemIndex;
                string infoMsg = dItemList[itemIndex];
                iItems[0].onUpdateData(infoMsg);

                // Alternates backgrounds by list index: 0 and 2 get clan_activity01, while 1 and 3
                // get clan_activity02.
                if (itemIndex % 2 == 0)
                {
                    iItems[0].GetComponent<UISprite>().spriteName = "clan_activity01";
                }
                else
                {
                    iItems[0].GetComponent<UISprite>().spriteName = "clan_activity02";
                }
            }
        }

        protected override bool isOutOfBound(Clan_ActivityItem iItem, int iDir)
        {
            float iPos = iItem.transform.localPosition.y;
            float iHeight = iItem.GetComponent<UISprite>().height;
            float nPos = iPos + (iHeight + HEIGHT_PADDING) * iDir;
            float svPos = sVGo.transform.localPosition.y;
            return false;
        }

        protected override bool isRequireItem(int iDir)
        {
            // With no rows placed, there is always room for one.
            if (uItemList.Count == 0)
            {
                return true;
            }

            float svPos = sVGo.transform.localPosition.y;
            if (iDir == 1)
            {

                float topItemPos = uItemList[0].transform.localPosition.y;
                float itemDepth = uItemList[0].transform.localPosition.y;
                // There is room above while the top row's edge plus padding, in view space, is
                // still below VIEW_CEILING.
                if (topItemPos + svPos + HEIGHT_PADDING * iDir < VIEW_CEILING)
                {
                    return true;
                }

                return false;
            }
            else if (iDir == -1)
            {
                float botItemPos = uItemList[uItemList.Count - 1].transform.localPosition.y;
                float iHeight = uItemList[uItemList.Count - 1].GetComponent<UISprite>().height;
                // There is room below while the bottom row's lower edge minus padding, in view
                // space, is still above VIEW_FLOOR.
                if (botItemPos + svPos + (iHeight + HEIGHT_PADDING) * iDir > VIEW_FLOOR)
                {
                    return true;
                }
                return false;
            }


            return false;
        }
    }


}
