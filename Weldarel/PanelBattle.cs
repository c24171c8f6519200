/*
 * Runs the kingdom-war battle panel: the player's rank, points, fees and gold, up to four
 * opponents in the BattleMem slots, and a countdown kept in the shared miniQuocChien state. Start
 * offers a revive when the player is dead, and reAtk sends the revive request; its reply sets the
 * status back to playing. The countdown is stored as a remaining amount plus the time of its last
 * update, so each panel instance subtracts the time elapsed since timeNow instead of counting
 * frames. A find reply stores the new opponent list and rebuilds the panel through QuocChienScene.
 */
using System;
using weldarel;
using melrano;
using weldarel.model;
using weldarel.util;
using UnityEngine;

public class PanelBattle : weldarel.ADownload
{
    public BattleMem[] mems;
    public UILabel labelTime;
    public UILabel labelHoiSinh;
    public UILabel labelAttk;
    public UILabel labelGoldMe;
    public UILabel labelRank;
    public UILabel labelPoint;
    public GameObject buttonHoiSinh;

    void Start()
    {
        if (weldarel.model.UserModel.getInstance().miniQuocChien.status == MiniQuocChien.STATUS_DEATH)
        {
            PopupConfirm popup = ConfirmMsg("Bạn đã bị hạ gục trong trận chiến. Hãy hồi sinh để chiến đấu tiếp.");
            popup.labelConfirm.text = "Hồi sinh";
            // Pressing the popup's OK runs reAtk with null data, the same path the revive button
            // takes.
            popup.mCallBackOk = new weldarel.CallFunc(new weldarel.CallFunc.CallBack(this.reAtk), null);
            buttonHoiSinh.SetActive(true);
        }
        else
        {
            buttonHoiSinh.SetActive(false);
        }

        initData();
    }

    public void reAtk(System.Object data)
    {
        GGMethod.getInstance().quocChienHs(this);
    }

    public void initData()
    {
        labelRank.text = weldarel.model.UserModel.getInstance().miniQuocChien.memberMe.rankGame + string.Empty;
        labelPoint.text = weldarel.model.UserModel.getInstance().miniQuocChien.memberMe.point + string.Empty;
        labelHoiSinh.text = string.Empty + weldarel.model.UserModel.getInstance().miniQuocChien.feeRevice + "/lượt";
        labelAttk.text = string.Empty + weldarel.model.UserModel.getInstance().miniQuocChien.feeRevice + "/lượt";
        labelGoldMe.text = string.Empty + weldarel.model.UserModel.getInstance().gold;

        // Slots past the member count, up to index 3, are hidden; e.g. with two opponents, mems[2]
        // and mems[3] are turned off.
        int numMember = weldarel.model.UserModel.getInstance().miniQuocChien.listFind.aMember.Count;
        for (int i = 0; i < weldarel.model.UserModel.getInstance().miniQuocChien.listFind.aMember.Count; i++)
        {
            mems[i].initData(weldarel.model.UserModel.getInstance().miniQuocChien.listFind.aMember[i]);
        }

        for (int i = numMember; i < 4; i++)
        {
            mems[i].gameObject.SetActive(false);
        }

        if (weldarel.model.UserModel.getInstance().miniQuocChien.countDown > 0)
        {
            // The time elapsed since timeNow is taken off the countdown and timeNow is reset, so
            // Update counts on from this moment. When no time remains, the label shows "1"
            // instead.
            int timePass = Util.calculatingTimePass(weldarel.model.UserModel.getInstance().miniQuocChien.timeNow);
            weldarel.model.UserModel.getInstance().miniQuocChien.countDown -= timePass;
            weldarel.model.UserModel.getInstance().miniQuocChien.timeNow = DateTime.Now;
            labelTime.text = Util.calculatingTimeDisplay((int)weldarel.model.UserModel.getInstance().miniQuocChien.countDown, "hh/mm/ss");
        }
        else
        {
            labelTime.text = "1";
        }
    }


    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.QUOCCHIEN_HOISINH)
        {
            weldarel.model.UserModel.getInstance().miniQuocChien.status = MiniQuocChien.STATUS_PLAYING;
            CommonVector resultReward = GGMethod.parse<CommonVector>(data);
            // The revive reply carries the new gold total in entry 0. The revive button is hidden
            // because the player is playing again.
            weldarel.model.UserModel.getInstance().gold = resultReward.aLong[0];
            labelGoldMe.text = string.Empty + weldarel.model.UserModel.getInstance().gold;
            buttonHoiSinh.SetActive(false);
        }
        else if (actionId == GGMethod.QUOCCHIEN_STATUS)
        {
            weldarel.DsonParse.parseQuocChienStatus(data);
            if (weldarel.model.UserModel.getInstance().miniQuocChien.status == MiniQuocChien.STATUS_REWARD)
            {
                CloseMsg("Quốc chiến đã kết thúc hãy nhận thưởng");
            }
        }
        else if (actionId == GGMethod.QUOCCHIEN_FIND)
        {
            weldarel.model.UserModel.getInstance().miniQuocChien.listFind = GGMethod.parse<ListKingdomMember>(data);
            // changeType destroys this panel and creates a fresh one, whose Start redraws from the
            // new listFind.
            GameObject.Find("Script").GetComponent<QuocChienScene>().changeType(QuocChienScene.TYPE_BATTLE);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Ticks only while time remains and at least one whole unit has passed, and timeNow moves
        // on by the units counted, so fractional frames do not lose time.
        if (weldarel.model.UserModel.getInstance().miniQuocChien.countDown > 0
            && Util.calculatingTimePass(weldarel.model.UserModel.getInstance().miniQuocChien.timeNow) > 0)
        {
            int timePass = Util.calculatingTimePass(weldarel.model.UserModel.getInstance().miniQuocChien.timeNow);
            weldarel.model.UserModel.getInstance().miniQuocChien.countDown -= timePass;
            weldarel.model.UserModel.getInstance().miniQuocChien.timeNow = weldarel.model.UserModel.getInstance().miniQuocChien.timeNow.AddSeconds(timePass);
            labelTime.text = Util.calculatingTimeDisplay((int)weldarel.model.UserModel.getInstance().miniQuocChien.countDown, "hh/mm/ss");
            // Once the countdown reaches zero, the label shows the same placeholder as the no-time
            // branch of initData.
            if (weldarel.model.UserModel.getInstance().miniQuocChien.countDown <= 0)
            {
                labelTime.text = "1";
            }
        }
    }

    public void buttonHoiSinhClick()
    {
        reAtk(null);
    }

    public void buttonBack()
    {
        // Returns to the kingdom member list; the switch destroys this panel.
        GameObject.Find("Script").GetComponent<QuocChienScene>().changeType(QuocChienScene.TYPE_LIST);
    }
}
