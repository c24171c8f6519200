/*
 * Runs a prize wheel in which a highlight steps across board cells. A click checks free rolls and
 * gold, then asks the server for a result, and the reply's prize key is mapped to a board cell
 * through rewardList. startRolling then moves highlight from cell to cell, speeding up while a
 * normal spin runs and slowing over fadeStep steps so that it stops on that cell, and finally
 * shows the prize popup. curSpeed is the delay between steps, so a smaller value is faster and
 * maxSpeed is the shortest delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using weldarel;
using weldarel.model;
using weldarel.util;

public class lr_panel : ADownload
{
    private bool isDone = false;
    private bool isRunning = false;
    private bool isDecrSpeed = false;

    private int currentIndex = 0;
    private float speedThreshold = 0;
    private int finalStopPoint;

    /// <summary>
    /// Maps the server's prize key to the board cells showing that prize; for keys with two cells,
    /// one is picked at random.
    /// </summary>
    private Dictionary<int, List<int>> rewardList = new Dictionary<int, List<int>>();

    private GameObject blockView;

    private bool isWarning = false;

    public float minSpeed;
    public float maxSpeed;
    public float curSpeed;
    public int fadeStep;
	/// <summary>
	/// Board cells in stepping order; this field hides Component.transform, so transform in this
	/// class means the cell array.
	/// </summary>
	public Transform[] transform;
	public Transform highlight;
	public UIButton rollButton;
	public UIButton quickrollButton;

    public int inputStopPoint = 0;
    public UILabel freeRollTimes, feeRoll, goldMe;

    /// <summary>
    /// The enum values double as roll costs: a normal spin uses one roll, a special spin five.
    /// </summary>
    private Type clickType;
    enum Type : int{NORMAL = 1, SPECIAL = 5};

    private melrano.CommonVector recieveData;

	void Start ()
	{
        // lr_rolls is -1 until the state is known; the state is fetched then or when the cached
        // state has expired.
        if (UserModel.getInstance().miniQuay.lr_rolls == -1 || UserModel.getInstance().miniQuay.expiredTimeCache()) {
            GGMethod.getInstance().getRollingState(this);
        }

        rewardList.Add(0, new List<int> { 3, 5 });
        rewardList.Add(1, new List<int> { 0 });
        rewardList.Add(2, new List<int> { 9 });
        rewardList.Add(3, new List<int> { 12 });
        rewardList.Add(4, new List<int> { 2 });
        rewardList.Add(5, new List<int> { 7 });
        rewardList.Add(6, new List<int> { 15 });
        rewardList.Add(7, new List<int> { 10, 14 });
        rewardList.Add(8, new List<int> { 4 });
        rewardList.Add(9, new List<int> { 1 });
        rewardList.Add(10, new List<int> { 11 });
        rewardList.Add(11, new List<int> { 13 });
        rewardList.Add(12, new List<int> { 8 });
        rewardList.Add(13, new List<int> { 6 });

        feeRoll.text = UserModel.getInstance().miniQuay.lr_rollFee.ToString();
        freeRollTimes.text = UserModel.getInstance().miniQuay.lr_rolls.ToString();
        goldMe.text = UserModel.getInstance().gold + "";
	}

    /// <summary>
    /// Derives the per-step change in delay and the cell where slowing must start, which is
    /// fadeStep cells before the target, wrapping around. With 16 cells, target 3 and fadeStep 5,
    /// finalStopPoint is 14, and the slowing steps land on 15, 0, 1, 2 and 3.
    /// </summary>
    private void calculatingData()
    {
        speedThreshold = Mathf.Abs(minSpeed - maxSpeed) / fadeStep;

        inputStopPoint = inputStopPoint % transform.Length;
        finalStopPoint = inputStopPoint - fadeStep;
        while (finalStopPoint < 0)
        {
            finalStopPoint += transform.Length;
        }
    }

    /// <summary>
    /// Each loop waits curSpeed seconds, then moves the highlight one cell. While a normal spin
    /// runs, it shortens the delay down to maxSpeed; once there, timePass is decreased on each
    /// step, and at zero the spin stops itself through doOnNormalClick.
    /// </summary>
    IEnumerator startRolling()
    {
        int index = currentIndex;
        int steped = 0;
        float timePass = 0.5f;

        while (!isDone)
        {
            yield return new WaitForSeconds(curSpeed);

            if (isRunning && curSpeed >= maxSpeed)
            {
                curSpeed = curSpeed - speedThreshold;

                if (curSpeed <= maxSpeed)
                {
                    curSpeed = maxSpeed;

                    timePass -= Time.deltaTime;
                    if (timePass <= 0)
                    {
                        doOnNormalClick();
                    }
                }
            }
            // Slowing starts only after the spin has stopped and the highlight reaches
            // finalStopPoint; a special spin never sets isRunning, so it goes straight to slowing
            // at that cell.
            if (!isRunning && index == finalStopPoint && !isDecrSpeed)
            {
                isDecrSpeed = true;
            }
            if (isDecrSpeed)
            {
                if (curSpeed <= minSpeed)
                {
                    curSpeed = curSpeed + speedThreshold;
                }

                // isDone is set on the step that lands on inputStopPoint; the highlight still
                // moves there below before the loop ends.
                if (steped == fadeStep)
                {
                    isDone = true;
                }
                steped++;
            }

            highlight.transform.position = transform[index].position;

            index++;
            if (index >= transform.Length)
            {
                index = 0;
            }
        }

        if (isDone)
        {
            resetScene();

            GameObject go = Resources.Load("Prefabs/NGUI/ItemUseScene/PopupGif", typeof(UnityEngine.Object)) as GameObject;
            GameObject popup = NGUITools.AddChild(UICamera.currentCamera.gameObject, go);
            popup.GetComponent<PopupGif>().fillData(recieveData, this);

            if (blockView != null)
            {
                Destroy(blockView);
                blockView = null;
            }

            goldMe.text = UserModel.getInstance().gold + "";
        }
    }

    /// <summary>
    /// A second click during a normal spin stops it instead of starting a new one.
    /// </summary>
    public void onNormalClick()
    {
        clickType = Type.NORMAL;

        if (!isRunning) {
            checkRollState();
        } else {
            doOnNormalClick();
        }
    }

    private void doOnNormalClick()
    {
        // Acts as a toggle: the server request is sent only when this starts a spin, while
        // switching from running to stopped just lets startRolling begin slowing.
        isRunning = !isRunning;

        rollButton.enabled = false;
        quickrollButton.enabled = false;

        if (isRunning)
        {
            GGMethod.getInstance ().getRollingResult (0, this);
        }
    }

    public void onSpecialClick()
    {
        clickType = Type.SPECIAL;

        checkRollState();
    }

    private void doOnSpecialClick()
    {
        rollButton.enabled = false;
        quickrollButton.enabled = false;

        GGMethod.getInstance().getRollingResult(1, this);
    }

    public void resetScene()
    {
        isDone = false;
        isRunning = false;
        isDecrSpeed = false;

        rollButton.enabled = true;
        quickrollButton.enabled = true;

        curSpeed = minSpeed;
        // The next spin starts from the cell where this one stopped.
        currentIndex = inputStopPoint;
    }

    /// <summary>
    /// totalRoll counts free rolls plus the rolls the gold can pay for. For example, 2 free rolls,
    /// 350 gold and a fee of 100 give 2 + 3 = 5, so a special spin is allowed but needs gold and
    /// shows the confirmation popup. After one confirmation, isWarning skips the popup until a spin
    /// paid fully by free rolls resets it.
    /// </summary>
    private void checkRollState() {
        int rolls = UserModel.getInstance().miniQuay.lr_rolls;
        int floorGold = (int) (UserModel.getInstance().gold / UserModel.getInstance().miniQuay.lr_rollFee);
        int totalRoll = rolls + floorGold;

        if ((int)clickType > totalRoll) {
            ToastMsg("Không đủ điều kiện để quay");
        } else if (rolls >= (int) clickType) {
            confirmPlayCallback();
            isWarning = false;
        } else if (rolls < (int)clickType && totalRoll >= (int)clickType) {
            if (!isWarning) {
                Clan_PopupConfirm confirm = Util.createConfirmPopup(UICamera.currentCamera.gameObject);
                confirm.title.text = "Số lần quay thưởng miễn phí trong ngày đã hết, bắt đầu từ lần quay này, sẽ trừ thằng vào vàng hiện có. Xác nhận tiếp tục chơi";
                confirm.callback = confirmPlayCallback;
            } else {
                confirmPlayCallback();
            }
        }
    }

    private void confirmPlayCallback() {
        isWarning = true;
        // Free rolls are clamped at 0; gold is reduced by the amount in the rolling reply.
        UserModel.getInstance().miniQuay.lr_rolls = Mathf.Max(0, UserModel.getInstance().miniQuay.lr_rolls - (int)clickType);
        freeRollTimes.text = UserModel.getInstance().miniQuay.lr_rolls.ToString();

        switch (clickType) {
            case Type.NORMAL:
                doOnNormalClick();
                break;
            case Type.SPECIAL:
                doOnSpecialClick();
                break;
        }
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);

        melrano.CommonVector wrapObject = GGMethod.parse<melrano.CommonVector>(data);

        if (actionId == GGMethod.MINIGAME_STATE) {

            // State reply: aLong[0] is the free rolls, aLong[1] the gold and aLong[2] the fee per
            // roll.
            UserModel.getInstance ().miniQuay.lr_rolls = (int) wrapObject.aLong [0];
            UserModel.getInstance ().miniQuay.lr_rollFee = wrapObject.aLong [2];
            UserModel.getInstance ().miniQuay.lastTime = DateTime.Now;
            UserModel.getInstance ().gold = wrapObject.aLong [1];

            feeRoll.text = wrapObject.aLong [2].ToString();
            freeRollTimes.text = UserModel.getInstance ().miniQuay.lr_rolls.ToString ();
            goldMe.text = UserModel.getInstance().gold + "";

        } else if (actionId == GGMethod.MINIGAME_ROLLING) {

            // -1 in the first value means no spin; the panel is reset so the buttons work again.
            if (wrapObject.aLong[0] == -1) {
                resetScene();

                return;
            }

            // Otherwise aLong[0] is subtracted from gold, and aLong[1] is the prize key looked up
            // in rewardList.
            UserModel.getInstance().gold -= wrapObject.aLong[0];
            System.Random random = new System.Random();
            int index = random.Next(0, rewardList[(int)wrapObject.aLong[1]].Count);

            inputStopPoint = rewardList[(int)wrapObject.aLong[1]][index];
            calculatingData();

            // Index 1 is removed before index 0 so the second removal still takes the original
            // first element; the remaining values become the prize data for the popup.
            wrapObject.aLong.RemoveAt(1);
            wrapObject.aLong.RemoveAt(0);
            melrano.CommonVector rewardData = new melrano.CommonVector();
            foreach (long item in wrapObject.aLong) {
                rewardData.aLong.Add(item);
            }
            recieveData = rewardData;

            StartCoroutine(startRolling());

            // Blocking overlay, created only if none exists, and destroyed in startRolling when
            // the spin finishes.
            if (blockView == null)
            {
                UnityEngine.Object go = Resources.Load("Prefabs/NGUI/BlockView", typeof(UnityEngine.Object));
                blockView = NGUITools.AddChild(UICamera.currentCamera.gameObject, go as GameObject);
            }

            goldMe.text = UserModel.getInstance().gold + "";
        }
    }
}
