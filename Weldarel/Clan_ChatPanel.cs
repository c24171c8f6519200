/*
 * Runs the clan chat window with two tabs. Tab 0 lists every message and polls the server every
 * three seconds, while tab 1 lists only messages of type 1 and stops polling. Each chat reply is
 * appended to chatItemList, and lastRequestTime moves to the newest reqTime, so the next request
 * asks only for what came after it. A support click records the item's index and sends a troop
 * request, and the reply turns that message into type 0. The nested pool recycles item views and
 * stacks them by their top edge inside the scroll view.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using weldarel.model;
using weldarel;
using weldarel.util;
using System;

public class Clan_ChatPanel : ADownload {

    /// <summary>
    /// Parent that pooled chat views are added under; Start creates the pool only when both this
    /// and scrollview are set.
    /// </summary>
    public UnityEngine.GameObject grid;
    public UnityEngine.GameObject scrollview;

    public delegate void ClosePanelCallback();
    private ChatItemPool pool;

    public UISprite[] chatTabList;

    public GameObject chatView;
    public UILabel iMessenger;

    public ClosePanelCallback closeCallback;

    /// <summary>
    /// Seconds since the last poll while onUpdateChatLog is set; reset to 0 at each request.
    /// </summary>
    private float timescount;
    /// <summary>
    /// True only while tab 0 is shown, and gates polling in Update.
    /// </summary>
    private bool onUpdateChatLog;

    /// <summary>
    /// reqTime of the newest message received, sent with every fetch and send; -1 until a non-empty
    /// reply arrives.
    /// </summary>
    private long lastRequestTime = -1;
    /// <summary>
    /// Starts at -1, so the assignment of 0 in Start passes the setter's equality check and runs
    /// the tab refresh.
    /// </summary>
    private int chatTabIndex = -1;

    /// <summary>
    /// Index of the last support click, counted in the list shown at that moment; read when the
    /// troop reply comes back.
    /// </summary>
    private int iSvIndex;
    /// <summary>
    /// Snapshot of support requests, filtered when tab 1 opens; support clicks on tab 1 index into
    /// this list.
    /// </summary>
    private List<melrano.ChatMsg> lrqList = new List<melrano.ChatMsg>();
    /// <summary>
    /// Every message received, in arrival order; this class only appends to it or changes an
    /// entry's type.
    /// </summary>
    private List<melrano.ChatMsg> chatItemList = new List<melrano.ChatMsg>();

    public int ChatTabIndex
    {
        set
        {
            // Reselecting the current tab does nothing, so a repeated click neither refilters the
            // list nor restarts polling.
            if (chatTabIndex == value)
            {
                return;
            }
            chatTabIndex = value;
            onChatUpdateTab();
            onChatUpdatePanel();
        }
    }

    void Start()
    {
        if (grid != null && scrollview != null)
        {
            pool = new ChatItemPool(grid, scrollview);
        }
        // Set through the setter once the pool exists, so the first tab is shown and polling starts.
        ChatTabIndex = 0;

        // Fetches history from lastRequestTime, which is still -1 unless a reply has already been
        // handled.
        if (chatItemList.Count == 0)
        {
            GGMethod.getInstance().getClanChatList(lastRequestTime, this);
        }
    }

    void Update()
    {
        if (onUpdateChatLog)
        {
            timescount += Time.deltaTime;
            // Resetting to 0 rather than subtracting 3 drops the overshoot: a frame that reaches
            // 3.04 s starts the next count from 0.
            if (timescount >= 3)
            {
                timescount = 0;
                GGMethod.getInstance().getClanChatList(lastRequestTime, this);
            }
        }
    }

    private void onChatUpdateTab()
    {
        // The sprite at position i is highlighted only when i equals the selected index, so
        // chatTabList order must match the ids that Clan_ChatTabItem assigns.
        for (int i = 0; i < chatTabList.Length; i++)
        {
            if (i == chatTabIndex)
            {
                chatTabList[i].spriteName = "btn_tab";
            }
            else
            {
                chatTabList[i].spriteName = "btn_tabunhver";
            }
        }

    }

    private void onChatUpdatePanel()
    {
        // Only 0 and 1 have a case; any other index leaves the view, the list and polling
        // unchanged.
        switch (chatTabIndex)
        {
            case 0:
                chatView.SetActive(true);
                filterChatMessenger(0);
                onUpdateChatLog = true;
                break;
            case 1:
                chatView.SetActive(false);
                filterChatMessenger(1);
                onUpdateChatLog = false;
                break;

        }
    }

    public void filterChatMessenger(int iType)
    {
        List<ChatItemScript> ltmGO = new List<ChatItemScript>();
        switch (iType)
        {
            case 0:
                pool.setListData(chatItemList);
                break;
            case 1:
                {
                    // Rebuilt from the full list each time tab 1 opens, keeping type 1 only;
                    // messages later changed to type 0 drop out at the next rebuild.
                    lrqList = chatItemList.Where(o => o.type == iType).ToList();
                    pool.setListData(lrqList);
                }
                break;
        }

    }

    public void onConfirmSupportClick(int iSvIndex, int iUserId, int iHeroId)
    {
        // Kept for downloadComplete, which uses it to find the message once the server answers.
        this.iSvIndex = iSvIndex;
        GGMethod.getInstance().sendTroop(iUserId, iHeroId, this);
    }

    public void onSendMessengerClick()
    {
        // Empty input is ignored and nothing is sent.
        if (String.IsNullOrEmpty(iMessenger.text))
        {
            return;
        }
        GGMethod.getInstance().sendClanMessenger(lastRequestTime, 0, iMessenger.text, this);
    }

    public void onChatClose()
    {
        // Unity's Destroy takes effect at the end of the frame, so the callback below still runs.
        Destroy(gameObject);
        if (closeCallback != null)
        {
            closeCallback();
        }
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);

        if (actionId == GGMethod.CLAN_SEND_TROOP)
        {
            melrano.CommonVector cv = GGMethod.parse<melrano.CommonVector>(data);

            // The result code is in aLong[0]. 0 shows a success toast and 1 says another member
            // already sent support, while other codes show nothing. The type change below runs for
            // every code.
            switch ((int)cv.aLong[0])
            {
                case 0:
                    ToastMsg("Đã gửi hỗ trợ thành công !!!");
                    break;
                case 1:
                    ToastMsg("Đã có người khác gửi khác hỗ trợ !!!");
                    break;
            }
            // Looked up by reference in the full list, so the same object as in the shown list
            // (lrqList on tab 1, the full list on tab 0) is changed to type 0, a plain message.
            List<melrano.ChatMsg> shownList = chatTabIndex == 1 ? lrqList : chatItemList;
            if (chatItemList.Contains(shownList[iSvIndex]))
            {
                int index = chatItemList.IndexOf(shownList[iSvIndex]);
                // The pool is not given new data here; the new type appears when a list is next
                // set, for example on a tab switch or the next chat reply.
                chatItemList[index].type = 0;
            }
        }
        else if (actionId == GGMethod.CLAN_CHAT || actionId == GGMethod.CLAN_CHAT_LIST)
        {
            melrano.ChatHistory history = GGMethod.parse<melrano.ChatHistory>(data);

            // There is no duplicate check: every message in the reply is appended.
            chatItemList.AddRange(history.aChat);
            pool.setListData(chatItemList);

            // An empty reply leaves lastRequestTime unchanged. For a reply with reqTimes 100 and
            // 250, it becomes 250, because the last element is taken as the newest.
            if (history.aChat.Count > 0)
            {
                lastRequestTime = history.aChat[history.aChat.Count - 1].reqTime;
            }

        }
    }

    /// <summary>
    /// Scroll-view pool for chat messages. Each view's y is its top edge, y decreases downward, and
    /// views are spaced by HEIGHT_PADDING.
    /// </summary>
    private class ChatItemPool : SVIPool<ChatItemScript, melrano.ChatMsg>
    {
        public ChatItemPool(GameObject iGo, GameObject iSv)
            : base(iGo, iSv)
        {
        }

        protected override ChatItemScript createPoolItem()
        {
            // Each new pooled view is a fresh instance of this prefab added under the grid.
            UnityEngine.Object chatItemPrefab = Resources.Load("Prefabs/NGUI/ClanScene/clan_chatItem", typeof(UnityEngine.Object));
            GameObject item = NGUITools.AddChild(gridGo, (GameObject)chatItemPrefab);
            ChatItemScript script = item.GetComponent<ChatItemScript>();

            return script;
        }

        protected override void enabledItem(SpawnItemType iType, params ChatItemScript[] iItems)
        {
            iItems[0].gameObject.SetActive(true);
            base.enabledItem(iType, iItems);
        }

        protected override void disableItem(ChatItemScript[] iItems)
        {
            // Only deactivates the view; the base version is not called.
            iItems[0].gameObject.SetActive(false);
        }

        protected override void calculatingItemPosition(ChatItemScript[] iItems, SpawnItemType iType)
        {
            // The first view placed sits at y 0.
            if (uItemList.Count == 0)
            {
                iItems[0].transform.localPosition = new Vector3(iItems[0].transform.localPosition.x, 0);
                return;
            }

            float topPosition;
            float botPosition;
            float iHeight;
            float iPos = 0;

            switch (iType)
            {
                // Placed above the top view at that view's y plus the new view's height plus
                // padding. For example, top at 0, height 80 and padding 10 give 90.
                case SpawnItemType.TOP:
                    topPosition = uItemList[0].transform.localPosition.y;
                    iHeight = iItems[0].GetComponent<UISprite>().height;
                    iPos = topPosition + iHeight + HEIGHT_PADDING;
                    break;
                // Placed below the bottom view at that view's y minus its own height minus
                // padding. For example, bottom at 0, height 80 and padding 10 give -90.
                case SpawnItemType.BOTTOM:
                    botPosition = uItemList[uItemList.Count - 1].transform.localPosition.y;
                    iHeight = uItemList[uItemList.Count - 1].GetComponent<UISprite>().height;
                    float defaultHeight = uItemList[uItemList.Count - 1].GetComponent<ChatItemScript>().getDefaultHeight();
                    iPos = botPosition - iHeight - HEIGHT_PADDING;
                    break;
            }
            iItems[0].transform.localPosition = new Vector3(iItems[0].transform.localPosition.x, iPos);
        }

        protected override void calculatingItemData(ChatItemScript[] iItems)
        {
            // dItemList is locked while the message at the view's svItemIndex is read and shown.
            lock (dItemList)
            {
                int itemIndex = iItems[0].svItemIndex;
                melrano.ChatMsg infoMsg = dItemList[itemIndex];
                iItems[0].onUpdateInfo(infoMsg.screenName, Util.getTimeDisplay(infoMsg.reqTime), infoMsg.message, infoMsg.type, infoMsg.userId);
            }
        }

        protected override bool isOutOfBound(ChatItemScript iItem, int iDir)
        {
            float iPos = iItem.transform.localPosition.y;
            float iHeight = iItem.GetComponent<UISprite>().height;
            // nPos is the y one slot away in direction iDir; adding the scroll view's y turns it
            // into a position in view space.
            float nPos = iPos + (iHeight + HEIGHT_PADDING) * iDir;
            float svPos = sVGo.transform.localPosition.y;
            // For -1, the view is out when even its lower edge minus padding lies above
            // VIEW_CEILING. For 1, it is out when its top plus padding lies below VIEW_FLOOR.
            if (iDir == -1 && nPos + svPos > VIEW_CEILING)
            {
                return true;
            }
            if (iDir == 1 && nPos + svPos - iHeight * iDir < VIEW_FLOOR)
            {
                return true;
            }
            return false;
        }

        protected override bool isRequireItem(int iDir)
        {
            // With no views placed, there is always room for one.
            if (uItemList.Count == 0)
            {
                return true;
            }

            float svPos = sVGo.transform.localPosition.y;
            if (iDir == 1)
            {

                float topItemPos = uItemList[0].transform.localPosition.y;
                float itemDepth = uItemList[0].transform.localPosition.y;
                // There is room above while the top view's edge plus padding, in view space, is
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
                // There is room below while the bottom view's lower edge minus padding, in view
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
