/*
 * Shows two daily reward slots, left and right, and lets the player claim them. Start uses a live
 * cached status from UserModel or else asks GGMethod for it, and downloadComplete stores the reply
 * as a new cache. refeshData spreads the single status index over both sides through
 * onUpdateStatus. A claim reply drops the cache and either resets both sides or opens a reward
 * popup and marks the claimed side as received.
 */
using weldarel;
using weldarel.model;
using melrano;
using System;
using UnityEngine;

public class ec_panel : ADownload {

    public GameObject lGetBttn;
    public GameObject rGetBttn;

    public GameObject lNotify;
    public GameObject rNotify;

    /// <summary>
    /// Status index from the last reply or the cache; the claim reply reads it to decide which side
    /// becomes received.
    /// </summary>
    private int lIndex;

    private enum Side
    {
        LEFT = 0,
        RIGHT = 1
    };

    /// <summary>
    /// A missing and an expired cache are handled the same way; only a live cache redraws at once,
    /// without a request.
    /// </summary>
    void Start()
    {
        if (UserModel.getInstance().miniUongRuou == null)
        {
            GGMethod.getInstance().getFoodStatus(this);
        }
        else
        {
            if (UserModel.getInstance().miniUongRuou.expiredTimeCache())
            {
                GGMethod.getInstance().getFoodStatus(this);
            }
            else
            {
                lIndex = UserModel.getInstance().miniUongRuou.index;
                refeshData(lIndex);
            }
        }
    }

    /// <summary>
    /// Claims always send id 0 from here.
    /// </summary>
    public void onGetRewardImmClick()
    {
        onSendFoodReceive(0);
    }

    public void onGambleClick()
    {
        UnityEngine.Object gambleObject = Resources.Load("Prefabs/NGUI/KingdomScene/ec_gamble");
        GameObject gamblePanel = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)gambleObject);
    }

    public void onSendFoodReceive(int iId)
    {
        GGMethod.getInstance().sendFoodReceive(iId, this);
    }

    /// <summary>
    /// Mode 0 shows the time window label, 1 or 2 shows the claim button and -1 or -2 shows the
    /// received label; for example mode -1 on the left hides the left button and sets the left
    /// label to the received text.
    /// </summary>
    private void onUpdateStatus(int iMode, Side iSide)
    {
        GameObject notifyObject = (iSide == Side.LEFT) ? lNotify : rNotify;
        GameObject getBttnObject = (iSide == Side.LEFT) ? lGetBttn : rGetBttn;
        string time = iSide == Side.LEFT ? "12h00 - 13h00" : "18h00 - 19h00";

        // Both objects are hidden first, so any other mode leaves that side blank.
        notifyObject.SetActive(false);
        getBttnObject.SetActive(false);

        if (iMode == 0)
        {
            notifyObject.SetActive(true);
            notifyObject.GetComponent<UILabel>().text = string.Format("Nhận vào lúc [a5cc25]" + time);
        }
        else if (iMode == 1 || iMode == 2)
        {
            getBttnObject.SetActive(true);
        }
        else if (iMode == -1 || iMode == -2)
        {
            notifyObject.SetActive(true);
            notifyObject.GetComponent<UILabel>().text = "Đã nhận";
        }
    }

    /// <summary>
    /// The parameter hides the field of the same name. Index 0 puts both sides in mode 0, ±1 passes
    /// that mode to the left and ±2 to the right; for -2 the left shows its time window and the
    /// right shows received. Other values change nothing.
    /// </summary>
    public void refeshData(int lIndex)
    {
        if (lIndex == 0)
        {
            onUpdateStatus(0, Side.LEFT);
            onUpdateStatus(0, Side.RIGHT);
        }
        else if (lIndex == 1 || lIndex == -1)
        {
            onUpdateStatus(lIndex, Side.LEFT);
            onUpdateStatus(0, Side.RIGHT);
        }
        else if (lIndex == 2 || lIndex == -2)
        {
            onUpdateStatus(0, Side.LEFT);
            onUpdateStatus(lIndex, Side.RIGHT);
        }
    }

	public override void downloadComplete(int actionId, byte[] data)
	{
		base.downloadComplete(actionId, data); 
		// The body is parsed before actionId is checked, so both handled replies are read as a
		// CommonVector.
		CommonVector apackage = GGMethod.parse<CommonVector>(data);
		if (actionId == GGMethod.KINGDOM_FOOD_STATUS) {
            lIndex = (int)(apackage.aLong[0]);
            UserModel.getInstance().miniUongRuou = new MiniUongRuou();
            UserModel.getInstance().miniUongRuou.index = lIndex;
            refeshData(UserModel.getInstance().miniUongRuou.index);
            UserModel.getInstance().miniUongRuou.lastTime = System.DateTime.Now;
		} else if (actionId == GGMethod.KINGDOM_FOOD_RECEIVE) {
			// The cache is dropped on every claim reply, so the next Start asks the server again.
			UserModel.getInstance().miniUongRuou = null;
            int status = (int)(apackage.aLong[0]);
            // Only statuses 0 and 1 change the panel.
            switch (status)
            {
                case 0:
                    ToastMsg("Đã hết hạn nhận thưởng");
                    onUpdateStatus(0, Side.LEFT);
                    onUpdateStatus(0, Side.RIGHT);
                    break;
                case 1:
                        UnityEngine.Object rewardResource = Resources.Load("Prefabs/NGUI/KingdomScene/ec_reward");
                        GameObject newPanel = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)rewardResource);
                        ec_rewardPanel rPanel = newPanel.GetComponent<ec_rewardPanel>();

                        // aLong[2] is both shown and stored as strength, and aLong[3] becomes the
                        // strength countdown.
                        rPanel.reward.text = String.Format("Chiến lực : {0} Điểm", apackage.aLong[2]);
                        UserModel.getInstance().strength = (int)apackage.aLong[2];
                        UserModel.getInstance().countDownStrength = apackage.aLong[3];

                        // The index is the one loaded by this instance, from the server or the
                        // cache.
                        if (lIndex == -1 || lIndex == 1)
                        {
                            onUpdateStatus(-1, Side.LEFT);
                            onUpdateStatus(0, Side.RIGHT);
                        }
                        else if (lIndex == -2 || lIndex == 2)
                        {
                            onUpdateStatus(0, Side.LEFT);
                            onUpdateStatus(-1, Side.RIGHT);
                        }
                        break;
            }
		}
	}

}
