/*
 * Shows the kingdom-war member ranking with one tab per kingdom, read from the shared
 * miniQuocChien.kingdom data, and offers fight, refresh and reward buttons. Start opens the tab of
 * the player's own kingdom. It also requests fresh kingdom data when a battle result has flagged a
 * top-five rank change. initData rebuilds the list for currentTab and records the player's own
 * entry as memberMe, which the battle panel and BattleMem read. Server replies switch to the
 * battle panel, redraw after a refresh, or show the reward popup.
 */
using System;
using weldarel.model;
using melrano;
using weldarel;
using UnityEngine;
using Object = UnityEngine.Object;

public class PanelListMember : weldarel.ADownload
{
    public UISprite[] tabs;
    public UILabel labelTotalPoint;
    public UILabel labelTop;
    public UIScrollView scrollView;
    private int currentTab = 0;


    void Start()
    {
        // kingdomIndex is 1-based while tabs, point and member are 0-based, so kingdomIndex 2
        // opens tab 1.
        currentTab = weldarel.model.UserModel.getInstance().miniQuocChien.kingdomIndex - 1;
        Debug.Log(currentTab);
        tabs[currentTab].spriteName = "tap_popup_hover";
        initData();
        if (weldarel.model.UserModel.getInstance().miniQuocChien.needRefesh)
        {
            btnUpdate();
        }
    }

    public void initData()
    {
        labelTotalPoint.text = "Tổng số: " + weldarel.model.UserModel.getInstance().miniQuocChien.kingdom.point[currentTab];

        // The names are indexed by currentTab and follow the order of tabNguy, tabThuc and tabNgo
        // (0, 1, 2).
        String[] Kingdom = {
          "Ngụy" ,
          "Thục",
          "Ngô" };

        labelTop.text = string.Empty + Kingdom[currentTab] + " quốc";

        ListKingdomMember list = weldarel.model.UserModel.getInstance().miniQuocChien.kingdom.member[currentTab];

        scrollView.ResetPosition();

        int h = 0;
        int me = 0;
        float posScroll = 0;

        // Indexing by childCount works because Destroy removes the objects only at the end of the
        // frame, so the count does not shrink during the loop.
        for (int i = 0; i < scrollView.transform.childCount; i++)
        {
            Destroy(scrollView.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < list.aMember.Count; i++)
        {
            KingdomMember member = list.aMember[i];
            if (member.userId == weldarel.model.UserModel.getInstance().id)
            {
                me = i;
                Object obj = Resources.Load("Prefabs/NGUI/ChienTruongScene/QuocChien/QuocChienRankMe", typeof(Object));
                GameObject panel = NGUITools.AddChild(scrollView.gameObject, (GameObject)obj);
                panel.GetComponent<QuocChienRank>().initData(member);
                panel.transform.localPosition = new Vector3(0, -(h) - 29);
                posScroll = h;
                h += 164;
                // Storing this entry keeps the rankGame and point shown on other panels in step
                // with the list the server just sent.
                weldarel.model.UserModel.getInstance().miniQuocChien.memberMe = member;
            }
            else
            {
                Object obj = Resources.Load("Prefabs/NGUI/ChienTruongScene/QuocChien/QuocChienRank", typeof(Object));
                GameObject panel = NGUITools.AddChild(scrollView.gameObject, (GameObject)obj);
                panel.transform.localPosition = new Vector3(0, -(h));
                panel.GetComponent<QuocChienRank>().initData(member);
                h += 121;
            }
        }

        // The view is scrolled so the own row lies about 185 pixels below the top. E.g. with three
        // other rows above it, h is 363, and the view moves to 178 only when its y is below that.
        posScroll -= 185;
        float move = posScroll - scrollView.transform.localPosition.y;
        if (move > 0)
        {
            scrollView.MoveRelative(new Vector3(0, move));
        }
    }

    public void tabNguy()
    {
        // Each tab handler clears the old highlight before changing currentTab, then highlights
        // the new tab and redraws.
        tabs[currentTab].spriteName = "tab_popup";
        this.currentTab = 0;
        tabs[currentTab].spriteName = "tap_popup_hover";
        initData();
    }

    public void tabThuc()
    {
        tabs[currentTab].spriteName = "tab_popup";
        this.currentTab = 1;
        tabs[currentTab].spriteName = "tap_popup_hover";
        initData();
    }

    public void tabNgo()
    {
        tabs[currentTab].spriteName = "tab_popup";
        this.currentTab = 2;
        tabs[currentTab].spriteName = "tap_popup_hover";
        initData();
    }

    public void btnChien()
    {
        // The find reply stores the opponent list and switches the scene to the battle panel.
        GGMethod.getInstance().quocChienFind(this);
    }

    public void btnUpdate()
    {
        GGMethod.getInstance().quocChienKDStatus(this);
    }

    public void btnReward()
    {
        if (weldarel.model.UserModel.getInstance().miniQuocChien.status == MiniQuocChien.STATUS_REWARD)
        {
            GGMethod.getInstance().quocChienReward(this);
        }
        else
        {
            ToastMsg("Quốc chiến kết thúc mới nhận thưởng được");
        }
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.QUOCCHIEN_KINGDOM_STATUS)
        {
            weldarel.model.UserModel.getInstance().miniQuocChien.kingdom = GGMethod.parse<Kingdom>(data);
            initData();
            // Clearing needRefesh stops the next Start from requesting the data again.
            weldarel.model.UserModel.getInstance().miniQuocChien.needRefesh = false;
        }
        else if (actionId == GGMethod.QUOCCHIEN_FIND)
        {
            weldarel.model.UserModel.getInstance().miniQuocChien.listFind = GGMethod.parse<ListKingdomMember>(data);
            GameObject.Find("Script").GetComponent<QuocChienScene>().changeType(QuocChienScene.TYPE_BATTLE);
        }
        else if (actionId == GGMethod.QUOCCHIEN_STATUS)
        {
            weldarel.DsonParse.parseQuocChienStatus(data);
            if (weldarel.model.UserModel.getInstance().miniQuocChien.status == MiniQuocChien.STATUS_REWARD)
            {
                CloseMsg("Quốc chiến đã kết thúc hãy nhận thưởng");
            }
        }
        else if (actionId == GGMethod.QUOCCHIEN_REWARD)
        {
            // Once rewards are claimed the status goes back to none, so btnReward and
            // PanelQuocChien stop offering the reward.
            weldarel.model.UserModel.getInstance().miniQuocChien.status = weldarel.model.MiniQuocChien.STATUS_NONE;
            CommonVector reward = GGMethod.parse<CommonVector>(data);
            Object obj = Resources.Load("Prefabs/NGUI/ItemUseScene/PopupGif", typeof(Object));
            GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)obj);
            PopupGif pop = popup.GetComponent<PopupGif>();
            pop.fillData(reward, this);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
