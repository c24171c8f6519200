/*
 * Fills one chat row and can open the troop support popup from it; the row's confirm button is
 * shown only for type 1 messages sent by another user.
 */
using UnityEngine;
using System;
using weldarel;
using weldarel.model;

public class ChatItemScript :MonoBehaviour, iSVIPool
{
    int DEFAULT_HEIGHT = 105;
    public int svItemIndex { get; set; }
    public int type;
    public int userId;
    public UILabel labelName;
    public UILabel time;
    public UILabel content;
    public Transform confirm;
    public UISprite bg;

    private Vector3 BPOSITION;
    void Awake()
    {
    }

    /// <summary>
    /// Loads the support popup under the current UI camera and passes it the sender and this row's
    /// list index, which lead back to the message.
    /// </summary>
    public void onConfirmClick()
    {
        UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/ClanScene/Chat_SupportPopup", typeof(UnityEngine.Object));
        GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
        Clan_SupportPanel confPopup = go.GetComponent<Clan_SupportPanel>();
        confPopup.UserId = userId;
        confPopup.svItemIndex = svItemIndex;
        
    }

    public float getDefaultHeight()
    {
        return DEFAULT_HEIGHT;
    }

    public void onUpdateInfo(string iName, string iTime, string iContent, int iType, int iUserId)
    {
        labelName.text = iName;
        time.text = iTime;
        content.text = iContent;
        type = iType;
        userId = iUserId;
        // The local user never gets the button on their own request.
        if (iType == 1 && UserModel.getInstance().id != iUserId)
        {
            confirm.gameObject.SetActive(true);
        }
        else
        {
            confirm.gameObject.SetActive(false);
        }
    }
}
