/*
 * Entry panel for the kingdom war: it lists the event hours and shows one button whose action
 * depends on the shared miniQuocChien.status. Pressing the button either claims rewards or joins.
 * Joining sets the kingdom index and then requests kingdom data; only that second reply loads
 * QuocChienScene, so the scene starts with the kingdom data in place. A status reply redraws the
 * panel.
 */
using System;
using melrano;
using weldarel.model;
using weldarel;
using weldarel.util;
using UnityEngine;
using Object = UnityEngine.Object;

public class PanelQuocChien : weldarel.ADownload
{
    public UIScrollView scrollView;
    public UILabel labelHint;
    public GameObject button;

    public void initData()
    {
        int status = weldarel.model.UserModel.getInstance().miniQuocChien.status;
        if (status == weldarel.model.MiniQuocChien.STATUS_NONE)
        {
            button.gameObject.SetActive(false);
            labelHint.gameObject.SetActive(true);
        }
        else
        {
            button.gameObject.SetActive(true);
            labelHint.gameObject.SetActive(false);

            // For statuses other than reward and register, the button keeps the text it already
            // had.
            if (status == weldarel.model.MiniQuocChien.STATUS_REWARD)
            {
                button.GetComponentInChildren<UILabel>().text = "Nhận thưởng";
            }
            else if (status == weldarel.model.MiniQuocChien.STATUS_REGISTER)
            {
                button.GetComponentInChildren<UILabel>().text = "Tham Gia";
            }
        }

        // Old rows are destroyed before the rebuild; Destroy is deferred to the end of the frame,
        // so the index loop reaches every child.
        for (int i = 0; i < scrollView.transform.childCount; i++)
        {
            Destroy(scrollView.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < weldarel.model.UserModel.getInstance().miniQuocChien.eventHour.Count; i++)
        {
            Object obj = Resources.Load("Prefabs/NGUI/ChienTruongScene/QuocChien/ItemTime", typeof(Object));
            GameObject panel = NGUITools.AddChild(scrollView.gameObject, (GameObject)obj);

            // Rows are spaced 114 pixels apart and the row at eventIndex is highlighted; an hour
            // of 20 shows as 20h00.
            panel.transform.localPosition = new Vector3(0, i * (-114));
            bool active = i == weldarel.model.UserModel.getInstance().miniQuocChien.eventIndex ? true : false;
            panel.GetComponent<TimeQuocChien>().initData(weldarel.model.UserModel.getInstance().miniQuocChien.eventHour[i] + "h00", active);
        }
    }

    void Start()
    {
        initData();
    }

    public void buttonClick()
    {
        if (weldarel.model.UserModel.getInstance().miniQuocChien.status == MiniQuocChien.STATUS_REWARD)
        {
            GGMethod.getInstance().quocChienReward(this);
        }
        else
        {
            GGMethod.getInstance().quocChienJoin(this);
        }
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.QUOCCHIEN_REWARD)
        {
            weldarel.model.UserModel.getInstance().miniQuocChien.status = weldarel.model.MiniQuocChien.STATUS_NONE;
            // The button is hidden and the hint shown directly, matching what initData does for
            // the none status.
            button.gameObject.SetActive(false);
            labelHint.gameObject.SetActive(true);

            CommonVector reward = GGMethod.parse<CommonVector>(data);
            Object obj = Resources.Load("Prefabs/NGUI/ItemUseScene/PopupGif", typeof(Object));
            GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)obj);
            PopupGif pop = popup.GetComponent<PopupGif>();
            pop.fillData(reward, this);
        }
        else if (actionId == GGMethod.QUOCCHIEN_JOIN)
        {
            CommonVector join = GGMethod.parse<CommonVector>(data);
            weldarel.model.UserModel.getInstance().miniQuocChien.status = weldarel.model.MiniQuocChien.STATUS_PLAYING;
            // Entry 0 of the join reply is the 1-based kingdom index that PanelListMember turns
            // into its starting tab.
            weldarel.model.UserModel.getInstance().miniQuocChien.kingdomIndex = (int)join.aLong[0];
            GGMethod.getInstance().quocChienKDStatus(this);
        }
        else if (actionId == GGMethod.QUOCCHIEN_KINGDOM_STATUS)
        {
            weldarel.model.UserModel.getInstance().miniQuocChien.kingdom = GGMethod.parse<Kingdom>(data);
            // QuocChienScene.Start reads kingdom.rank, so the scene is loaded only after this data
            // is stored.
            LoadScene("QuocChienScene");
        }
        else if (actionId == GGMethod.QUOCCHIEN_STATUS)
        {
            weldarel.DsonParse.parseQuocChienStatus(data);
            initData();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
