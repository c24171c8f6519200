/*
 * Drives the main menu's buttons and badge counters from UserModel counts. The counters cover new
 * achievements, pending gift boxes and the largest of three chat counts. Each button either loads
 * a scene or first asks GGMethod for missing data. downloadComplete then caches that data on
 * UserModel or GGDataBase and loads the scene. The static lastRequestGift spaces gift-count checks
 * to at most one per local day. The CHECK_GIFT_BOX reply updates that date.
 */
using UnityEngine;
using weldarel.util;
using weldarel;
using weldarel.model;
using weldarel.database;
using System.IO;
using ProtoBuf;
using melrano;

public class MiddleSceneItem : ADownload
{
    /// <summary>
    /// Static, so it lasts across scene loads; Start asks the server for the gift count when
    /// today is a day after this date, and the count's reply moves the date on.
    /// </summary>
    public static System.DateTime lastRequestGift = System.DateTime.Now;
    public GameObject newAchie;
    public UILabel newBonus, newChat;

    public void Start()
    {
        if (UserModel.getInstance().newAchie == 0)
            newAchie.SetActive(false);
        if (UserModel.getInstance().newBonus == 0)
            newBonus.gameObject.SetActive(false);
        else
            newBonus.text = "" + UserModel.getInstance().newBonus;

        // The badge shows the largest of the three counts rather than their sum. For example,
        // support 2, global 5 and clan 3 shows 5.
        int chatCount = UserModel.getInstance().newSupport;
        if (chatCount < UserModel.getInstance().newChatGlobal)
            chatCount = UserModel.getInstance().newChatGlobal;
        if (chatCount < UserModel.getInstance().newChatClan)
            chatCount = UserModel.getInstance().newChatClan;
        if (chatCount == 0)
            newChat.text = "";
        else
            newChat.text = "" + chatCount;

        // The login brings the day's count, so the check fires only once the local date has
        // rolled over to a later day.
        if (System.DateTime.Now.Date > lastRequestGift.Date)
            GGMethod.getInstance().checkGiftBox(this);
    }

    public void onGifBox()
    {
        // Only asks for a gift box while the local count is positive. Otherwise it shows a toast.
        if (UserModel.getInstance().newBonus > 0)
            GGMethod.getInstance().gifBox(this);
        else
            ToastMsg("Bạn không có phần thưởng nào");
    }
    public void onBattle()
    {
    }

    public void onAchievement()
    {
        LoadScene("AchievementScene");
    }

    public void onEventScene()
    {
        LoadScene("KingdomScene");
    }

    public void pvpBattle()
    {
        if (UserModel.getInstance().level >= Util.UNLOCK_PVP_LV)
            LoadScene("PvpScene");
        else
            ToastMsg("Bạn cần đạt cấp độ 5");
    }

    public void onTopScene()
    {
        // The top list is downloaded only while GGDataBase holds none. After the TOP_PLAYER reply
        // fills it, later clicks go straight to RankScene.
        if (GGDataBase.getInstanse().listTopCup.Count == 0)
            GGMethod.getInstance().topPlayer(1, this);
        else
            LoadScene("RankScene");
    }

    public void onSortHeroScene()
    {
        LoadScene("SortHeroCard");
    }

    public void onStage()
    {
        BattleResultModel.resetData();
        LoadSceneForWp8("WorldMapScene");
    }
    public void onChienTruong()
    {
        LoadScene("ChienTruongScene");
    }
    public void onClan()
    {
        if (UserModel.getInstance().level >= Util.UNLOCK_CLAN_LV)
            LoadScene("ClanScene");
        else
            ToastMsg("Bạn cần đạt cấp độ " + Util.UNLOCK_CLAN_LV);
    }

    public void onEquipScene()
    {
        // Items are fetched once. The getAllItem flag set in the reply makes later clicks open the
        // store directly.
        if (!UserModel.getInstance().getAllItem)
            GGMethod.getInstance().GetItemList(this);
        else
            LoadScene("ItemStoreScene");
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        MemoryStream ms = new MemoryStream(data);
        PbMethodSerializer pbs = new PbMethodSerializer();
        if (actionId == GGMethod.ITEM_LIST)
        {
            // This reply is decoded with the ProtoBuf serializer over the stream built above. The
            // other replies go through GGMethod.parse.
            UserData us = (UserData)pbs.Deserialize(ms, null, typeof(UserData));
            for (int i = 0; i < us.aItem.Count; i++)
            {
                ItemModel itm = new ItemModel(us.aItem[i]);
                UserModel.getInstance().addItem(itm);
            }
            UserModel.getInstance().getAllItem = true;
            LoadScene("ItemStoreScene");
        }
        else if (actionId == GGMethod.TOP_PLAYER)
        {
            ListTopUser topData = GGMethod.parse<ListTopUser>(data);
            for (int i = 0; i < topData.aTop.Count; i++)
            {
                ListUser listUser = topData.aTop[i];
                ListTopPlayerModel listTop = new ListTopPlayerModel();
                listTop.topName = topData.aTop[i].name;
                for (int j = 0; j < listUser.aUser.Count; j++)
                {
                    TopPlayerModel toppm = new TopPlayerModel();
                    toppm.updateData(listUser.aUser[j]);
                    // Rank comes from the player's position in the reply, starting at 1.
                    toppm.rank = j + 1;
                    listTop.listUser.Add(toppm);

                }
                GGDataBase.getInstanse().listTopCup.Add(listTop);

            }
            LoadScene("RankScene");
        }
        else if (actionId == GGMethod.ACTION_GIF_BOX)
        {
            // One box is used up locally and the badge is updated. It is hidden once the count
            // reaches zero.
            UserModel.getInstance().newBonus--;
            newBonus.text = "" + UserModel.getInstance().newBonus;
            if (UserModel.getInstance().newBonus == 0)
                newBonus.gameObject.SetActive(false);

            CommonVector vector = GGMethod.parse<CommonVector>(data);
            Object prefab = Resources.Load ("Prefabs/NGUI/ItemUseScene/PopupGif", typeof (Object));
            // The popup is attached to the camera currently handling UI input. Its title is the
            // first string in the reply.
            GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
            PopupGif gif = go.GetComponent<PopupGif>();
            gif.fillData(vector, this);
            gif.title.text = vector.aString[0];
        }
        else if (actionId == GGMethod.CHECK_GIFT_BOX)
        {
            CommonVector vector = GGMethod.parse<CommonVector>(data);
            // The first long in the reply is the pending gift count. The date is moved to now, so
            // Start makes no further check until the local date changes.
            UserModel.getInstance().newBonus = (int)vector.aLong[0];
            lastRequestGift = System.DateTime.Now;
            if (UserModel.getInstance().newAchie == 0)
                newAchie.SetActive(false);
            if (UserModel.getInstance().newBonus == 0)
                newBonus.gameObject.SetActive(false);
            else
                newBonus.text = "" + UserModel.getInstance().newBonus;
        }
    }

}
