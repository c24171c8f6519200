/*
 * Runs the chat screen with three tabs: global, alliance and support staff. Each tab keeps its own
 * message list and a cursor, the reqTime of the newest message received. Choosing a tab rebuilds
 * the shared ChatPool from that tab's list and asks the server for messages after the cursor.
 * Update repeats that request every 5 seconds for the first two tabs. Replies come back through
 * downloadComplete, which appends them to their tab's list, and to the pool only for the shown
 * tab, then scrolls to the bottom. ChatPool sizes each row by laying its text into the hidden
 * tmpChat row.
 */
using UnityEngine;
using weldarel;
using melrano;
using System;
using System.Collections;
using System.Collections.Generic;
using weldarel.model;
using weldarel.util;
using weldarel.database;
using System.Linq;

public class ChatSceneScript : ADownload
{
    public ChatThread threadChat;
    public ChatItemScript tmpChat;
    ChatPool pool;
    public static string backScene = "HomeScene";
    /// <summary>
    /// -1 means nothing has been received for that tab yet, and it is what the first request sends.
    /// </summary>
    long globalLRT = -1;
    long clanLRT = -1;
    long chatGM = -1;
    int countMsg = 1;
    int tabIndex = -1;
    List<ChatMsg> globalChatData = new List<ChatMsg>();
    List<ChatMsg> clanChatData = new List<ChatMsg>();
    List<ChatMsg> chatGMList = new List<ChatMsg>();

    public int TabIndex
    {
        set
        {
            // Picking the same tab does nothing. The alliance counters are set to 0 before the
            // membership check, so a user without an alliance who picks tab 1 has them cleared
            // while the tab stays unchanged.
            if (tabIndex == value)
                return;
            if (value == 0)
            {
                UserModel.getInstance().newChatGlobal = 0;
            }
            if (value == 1)
            {
                UserModel.getInstance().newChatClan = 0;
                UserModel.getInstance().newSupport = 0;
            }
            if (value == 1 && UserModel.getInstance().userClan == null)
            {
                this.ToastMsg("Bản phải vào liên minh để mở tính năng này!!");

                return;
            }
            tabIndex = value;

            foreach (Chat_tab item in tabList)
            {
                item.display.spriteName = "btn_tabunhver";
            }
            tabList[value].display.spriteName = "btn_tab";

            // Restarts the 5 second poll so it does not fire right after this request.
            timescount = 0;
            inputGroup.SetActive(true);
            if (tabIndex == 0)
            {
                GGMethod.getMutilRequest().getMessengerHistory(globalLRT, threadChat);
                if (globalLRT == -1)
                {
                    // The pool is filled from what is already stored; the reply to the request
                    // adds newer messages through downloadComplete.
                    pool.SetListData(globalChatData, 0);
                    StartCoroutine(DelayMoveToLast());
                }
                else
                {
                    pool.SetListData(globalChatData, 0);
                    StartCoroutine(DelayMoveToLast());
                }
            }
            else if (tabIndex == 1)
            {
                GGMethod.getMutilRequest().getClanChatList(clanLRT, threadChat);
                if (clanLRT == -1)
                {
                    pool.SetListData(clanChatData, 0);
                    StartCoroutine(DelayMoveToLast());
                }
                else
                {
                    pool.SetListData(clanChatData, 0);
                    StartCoroutine(DelayMoveToLast());
                }
            }
            else if (tabIndex == 2)
            {
                GGMethod.getMutilRequest().getHistoryChatGM(chatGM, threadChat);
                if (chatGM == -1)
                {
                    pool.SetListData(chatGMList, 0);
                    StartCoroutine(DelayMoveToLast());
                }
                else
                {
                    pool.SetListData(chatGMList, 0);
                    StartCoroutine(DelayMoveToLast());
                }
            }
        }

    }
    public Chat_tab[] tabList;
    public UILabel inputLabel;
    public UIInput inputLine;
    public GameObject gridGo;
    public GameObject svGo;
    public GameObject inputGroup;
    private float timescount = 0;
    void Start()
    {
        if (gridGo != null && svGo != null)
        {
            pool = new ChatPool();
            // chatScene must be set before any tab is chosen, since ChatPool's row sizing reads
            // tmpChat through it.
            pool.InitPool(svGo.GetComponent<UIScrollView>(), pool.TYPE_VER);
            pool.chatScene = this;
        }
        // A return from the alliance scene opens the alliance tab. Otherwise the first tab with
        // unread counts wins, global before alliance.
        if (CooldownModel.getInstane().lastLoadedScene == "ClanScene")
        {
            TabIndex = 1;
        }
        else if (UserModel.getInstance().newChatGlobal > 0)
        {
            TabIndex = 0;
        }
        else if (UserModel.getInstance().newChatClan > 0 || UserModel.getInstance().newSupport > 0)
        {
            TabIndex = 1;
        }
        else
        {
            TabIndex = 0;
        }
        // Items are fetched only while getAllItemUse is false; the ITEM_TUIDO reply sets it and
        // supplies the LOA count that global sending needs.
        if (!UserModel.getInstance().getAllItemUse)
        {
            GGMethod.getInstance().ItemTuiDo(this);
        }
        
    }
    public void backSceneOnclick()
    {
        Application.LoadLevel(backScene);
    }
    /// <summary>
    /// Polls the shown tab every 5 seconds; tab 2 gets new messages only on selection and from its
    /// own send replies.
    /// </summary>
    void Update()
    {
        timescount += Time.deltaTime;
        if (timescount >= 5f)
        {
            timescount = 0;
            if (tabIndex == 0)
            {
                GGMethod.getMutilRequest().getMessengerHistory(globalLRT, threadChat);
            }
            else if (tabIndex == 1)
            {
                GGMethod.getMutilRequest().getClanChatList(clanLRT, threadChat);
            }
        }
    }

    /// <summary>
    /// Each send passes the tab's cursor; the reply clears the input and appends the new messages.
    /// Global messages need at least one LOA item, and one is taken off when the send reply
    /// arrives.
    /// </summary>
    public void onSendClick()
    {
        if (string.IsNullOrEmpty(inputLabel.text))
            return;
        timescount = 0;
        if (tabIndex == 0)
        {
            if (UserModel.getInstance().getItemUse(ItemUseModel.LOA).count > 0)
                GGMethod.getInstance().sendMessenger(globalLRT, inputLabel.text, this);
            else
                this.ToastMsg("Bạn đã hết loa");
        }
        else if (tabIndex == 1)
        {
            GGMethod.getInstance().sendClanMessenger(clanLRT, 0, inputLabel.text, this);
        }
        else if (tabIndex == 2)
        {
            GGMethod.getInstance().sendChatGM(chatGM, inputLabel.text, this);
        }
    }


    /// <summary>
    /// Waits 0.2 s before jumping to the bottom of the list.
    /// </summary>
    IEnumerator DelayMoveToLast()
    {
        yield return new WaitForSeconds(0.2f);
        pool.ScrollToLast();
    }
    public void OnDestroy()
    {
        // Stored so the next scene can tell it was entered from chat.
        CooldownModel.getInstane().lastLoadedScene = "ChatScene";
    }

    /// <summary>
    /// Pool for chat rows whose height follows the message text.
    /// </summary>
    private class ChatPool : BaseScrollListPoolNew<ChatMsg>
    {
        public ChatSceneScript chatScene;
        public override float GetItemSize()
        {
            // Fixed size, used only where the indexed override is not called.
            return 150;
        }

        public override string GetPrefabName()
        {
            return "Prefabs/NGUI/ClanScene/clan_chatItemNew";
        }

        public override void SetItemData(GameObject go, ChatMsg data)
        {
            ChatItemScript chat = go.GetComponent<ChatItemScript>();
            // Index of the message in the pool's current list, kept on the row and handed to the
            // support popup.
            chat.svItemIndex = mLstData.IndexOf(data);
            chat.onUpdateInfo(data.screenName, Util.getTimeDisplay(data.reqTime), data.message, data.type, data.userId);
        }

        public override float GetItemSize(int index)
        {
            // Sizes by layout: the hidden tmpChat label gets the text, and its height plus 83 is
            // the row size, so a text 40 units tall gives 123.
            chatScene.tmpChat.content.text = mLstData[index].message;
            float result = chatScene.tmpChat.content.height + 83;

            return result;
        }
    }

    public void onConfirmSupportClick(int iSvIndex, int iUserId, int iHeroId)
    {
        // Kept so the CLAN_SEND_TROOP reply knows which pool row to update.
        this.iSvIndex = iSvIndex;
        GGMethod.getInstance().sendTroop(iUserId, iHeroId, this);
    }
    int iSvIndex;
    /// <summary>
    /// The history replies of every tab are kept in that tab's list; only the shown tab's go to
    /// the pool.
    /// </summary>
    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.ACTION_CHAT_HISTORY || actionId == GGMethod.ACTION_CHAT)
        {
            ChatHistory res = GGMethod.parse<ChatHistory>(data);
            if (res.aChat.Count == 0)
                return;
            // The last message's reqTime becomes the cursor for the next request; an empty reply
            // returns before this, so the cursor stays.
            globalLRT = res.aChat[res.aChat.Count - 1].reqTime;
            globalChatData.AddRange(res.aChat);
            // Only the shown tab's list gets the lines; another tab's are kept for its next visit.
            if (tabIndex == 0)
                pool.AddListData(res.aChat, true);
            StartCoroutine(DelayMoveToLast());
            if (actionId == GGMethod.ACTION_CHAT)
            {
                inputLabel.text = string.Empty;
                inputLine.value = string.Empty;
                // The send succeeded, so one LOA item is used up.
                UserModel.getInstance().getItemUse(ItemUseModel.LOA).count--;
            }
        }
        else if (actionId == GGMethod.CLAN_CHAT || actionId == GGMethod.CLAN_CHAT_LIST)
        {
            ChatHistory res = GGMethod.parse<ChatHistory>(data);
            if (res.aChat.Count == 0)
                return;

            if (actionId == GGMethod.CLAN_CHAT)
            {
                inputLabel.text = string.Empty;
                inputLine.value = string.Empty;
            }
            for (int i = 0; i < res.aChat.Count; i++)
            {
                clanChatData.Add(res.aChat[i]);
            }

            clanLRT = res.aChat[res.aChat.Count - 1].reqTime;
            if (tabIndex == 1)
                pool.AddListData(res.aChat, true);
            StartCoroutine(DelayMoveToLast());
        }
        else if (actionId == GGMethod.CHAT_GM || actionId == GGMethod.HISTORY_CHAT_GM)
        {
            ChatHistory res = GGMethod.parse<ChatHistory>(data);
            if (res.aChat.Count == 0)
                return;
            if (actionId == GGMethod.CHAT_GM)
            {
                inputLabel.text = string.Empty;
                inputLine.value = string.Empty;
            }
            for (int i = 0; i < res.aChat.Count; i++)
            {
                chatGMList.Add(res.aChat[i]);

            }
            chatGM = res.aChat[res.aChat.Count - 1].reqTime;
            if (tabIndex == 2)
                pool.AddListData(res.aChat, true);
            StartCoroutine(DelayMoveToLast());
        }
        else if (actionId == GGMethod.CLAN_SEND_TROOP)
        {
            CommonVector res = GGMethod.parse<CommonVector>(data);
            // aLong[0] picks the toast: 0 for sent, 1 for someone else having helped first, and
            // other values show none. aLong[1] and aLong[2] carry strength and its countdown.
            switch ((int)res.aLong[0])
            {
                case 0: this.ToastMsg("Đã gửi hỗ trợ thành công !!!"); break;
                case 1: this.ToastMsg("Đã có người khác gửi khác hỗ trợ !!!"); break;
            }
            UserModel.getInstance().strength = (int)res.aLong[1];
            UserModel.getInstance().countDownStrength = (int)res.aLong[2];
            //update chat
            if (clanChatData.Contains(pool.mLstData[iSvIndex]))
            {
                int index = clanChatData.IndexOf(pool.mLstData[iSvIndex]);
                clanChatData[index].type = 0;
                // Once a request is answered it becomes type 0, and the alliance list is rebuilt
                // with every entry, so its row loses the confirm button.
                pool.SetListData(clanChatData, 0);
            }

        }
        else if (actionId == GGMethod.ITEM_TUIDO)
        {
            // The inventory is rebuilt from scratch on each reply.
            UserModel.getInstance().listItemUse.Clear();
            CommonVector res = GGMethod.parse<CommonVector>(data);
            // aLong holds id, count pairs: [5, 3, 9, 1] gives item 5 with count 3 and item 9 with
            // count 1.
            for (int i = 0; i < res.aLong.Count; i += 2)
            {
                int id = (int)res.aLong[i];
                int count = (int)res.aLong[i + 1];
                ItemUseModel model = GGDataBase.getInstanse().getItemUse(id);
                model.count = count;
                UserModel.getInstance().addItemUse(model);

            }
            UserModel.getInstance().getAllItemUse = true;
        }
    }
}
