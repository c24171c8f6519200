/*
 * Builds the arena ranking list and the attack-cost labels from the shared miniLoiDai state in
 * UserModel. Start either draws at once from cached rows or asks the server. The replies to
 * downloadComplete then fill the labels (status reply) and the rows (list reply). fillItem stacks
 * the rows top to bottom, gives the player's own row a larger prefab, then scrolls so that row is
 * in view. On the first start after PopupLoiDai clears showResult, a PopupPvp result popup is
 * shown once.
 */
using System;
using melrano;
using weldarel.model;
using weldarel;
using weldarel.util;
using UnityEngine;
using Object = UnityEngine.Object;

public class LoiDaiPanel : weldarel.ADownload
{
    public UIScrollView scrollView;
    public UILabel labelFree;
    public UILabel labelGoldFee;
    public UILabel labelGoldMe;

    public void fillItem()
    {
        // h is the running y offset in pixels; an extra 50-pixel gap is added before the eleventh
        // row.
        int h = 0;
        int me = 0;
        float posScroll = 0;
        for (int i = 0; i < weldarel.model.UserModel.getInstance().miniLoiDai.listItem.Count; i++)
        {
            weldarel.model.LoiDaiModel mLoiDai = weldarel.model.UserModel.getInstance().miniLoiDai.listItem[i];
            if (i == 10)
            {
                h += 50;
            }

            if (mLoiDai.userId == weldarel.model.UserModel.getInstance().id)
            {
                me = i;
                Object obj = Resources.Load("Prefabs/NGUI/ChienTruongScene/LoiDai/ItemRankMe", typeof(Object));
                GameObject panel = NGUITools.AddChild(scrollView.gameObject, (GameObject)obj);
                panel.GetComponent<LoiDaiItem>().initData(mLoiDai);
                panel.transform.localPosition = new Vector3(0, -(h) - 29);
                // Example: with two other rows above it, the own row sits at h = 284, so posScroll
                // ends at 184 and a view at y 0 moves by 184. If the player is not in the list,
                // posScroll is -100 and the view moves only when its y is below -100.
                posScroll = h;
                h += 200;
            }
            else
            {
                Object obj = Resources.Load("Prefabs/NGUI/ChienTruongScene/LoiDai/ItemRank", typeof(Object));
                GameObject panel = NGUITools.AddChild(scrollView.gameObject, (GameObject)obj);
                panel.transform.localPosition = new Vector3(0, -(h));
                panel.GetComponent<LoiDaiItem>().initData(mLoiDai);
                h += 142;
            }
        }

        float totalHeight = h;
        posScroll -= 100;
        Debug.Log(totalHeight + " " + posScroll);
        float move = posScroll - scrollView.transform.localPosition.y;
        if (move > 0)
        {
            scrollView.MoveRelative(new Vector3(0, move));
        }
    }


    public void initData()
    {
        labelFree.text = string.Empty + weldarel.model.UserModel.getInstance().miniLoiDai.freeAtk;
        labelGoldFee.text = string.Empty + weldarel.model.UserModel.getInstance().miniLoiDai.feeAtk + " /lượt.";
        labelGoldMe.text = string.Empty + weldarel.model.UserModel.getInstance().gold;
    }

    void Start()
    {
        if (weldarel.model.UserModel.getInstance().miniLoiDai.listItem.Count == 0)
        {
            GGMethod.getInstance().loiDaiStatus(this);
        }
        else
        {
            initData();
            fillItem();
        }

        // PopupLoiDai clears showResult after an arena fight, so the result popup appears once per
        // fight; the flag is set again before the popup is shown.
        if (!weldarel.model.UserModel.getInstance().miniLoiDai.showResult)
        {
            weldarel.model.UserModel.getInstance().miniLoiDai.showResult = true;
            Object obj = Resources.Load("Prefabs/NGUI/PvpScene/PopupPvp", typeof(Object));
            GameObject panel = NGUITools.AddChild(GameObject.Find("UI Root"), (GameObject)obj);
            panel.GetComponent<PopupPvp>().initDataLoiDai();
        }
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.LOIDAI_STATUS)
        {
            CommonVector status = GGMethod.parse<CommonVector>(data);
            weldarel.model.UserModel.getInstance().miniLoiDai.freeAtk = (int)status.aLong[1];
            weldarel.model.UserModel.getInstance().miniLoiDai.feeAtk = (int)status.aLong[2];
            initData();
        }
        else if (actionId == GGMethod.LOIDAI_LIST)
        {
            weldarel.DsonParse.parseListLoiDai(data);
            fillItem();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
