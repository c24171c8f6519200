/*
 * Gift code panel: a non-empty code is sent through GGMethod, and the SEND_GIFTCODE reply is shown
 * in a PopupGif whose title is the first string of the returned CommonVector.
 */
using UnityEngine;
using System;
using melrano;
using weldarel.database;
using weldarel.model;
using weldarel.util;
using weldarel;

public class GiftCode_ElementScript : ADownload
{

    public UIInput inputGiftCode;

    public void onSendClick()
    {

        string code = inputGiftCode.value;

        // An empty input sends nothing and gives no feedback.
        if (code.Length > 0)
        {
            GGMethod.getInstance().sendGiftCode(code, this);

        }
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);

        if (actionId == GGMethod.SEND_GIFTCODE)
        {

            CommonVector cv = GGMethod.parse<CommonVector>(data);


            UnityEngine.Object res = Resources.Load("Prefabs/NGUI/ItemUseScene/PopupGif", typeof(UnityEngine.Object));

            GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, res as GameObject);

            PopupGif popup = go.GetComponent<PopupGif>();

            popup.fillData(cv, this);

            // Set after fillData, so this title replaces any title that fillData may have set.
            popup.title.text = (cv.aString[0]);




        }
    }


}
