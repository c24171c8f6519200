/*
 * Builds the world-map screen and the popups opened from it: a scrolling row of map tabs, the
 * stage markers of the chosen map, a stage detail popup, and a battle result popup. WorldMapScene
 * fills its tab list through the nested MapPool, which points each tab at its map. Clicking a tab
 * calls back into the scene to rebuild the stage markers. PopUpMission and PopupResult send battle
 * and sweep requests through GGMethod, passing themselves as receiver, and handle the replies in
 * downloadComplete by switching on the action id. All classes share state through the UserModel,
 * BattleModel and BattleResultModel singletons and the GGDataBase lookup, so the order in which
 * flags there are set and cleared matters.
 */
using UnityEngine;
using melrano;
using System.IO;
using ProtoBuf;
using weldarel;

/// <summary>
/// Stage detail popup: it shows one stage's rewards, starts single battles or timed sweeps, and
/// tracks a running sweep and the support-hero cooldown. mapId and stageId must be set before Start
/// runs, because Start looks the mission up with them.
/// </summary>
public class PopUpMission : weldarel.ADownload
{
    public int mapId;
    public int stageId;

    public UILabel txtSilver,txtName,txtExp;
    /// <summary>
    /// Start fills one slot per mission hero and hides slots up to index 4, so this array needs at
    /// least five entries and a mission can list at most five heroes.
    /// </summary>
    public UI2DSprite[] iconHero;
    /// <summary>
    /// Needs at least three entries: Start hides slots up to index 2, and showItem1 to showItem3
    /// read reward indices 0 to 2.
    /// </summary>
    public UI2DSprite[] items;
    public UIToggle toggSp;
    public UI2DSprite heroIconSP;

    public GameObject labelTip;

    public UILabel labelTime;

    public UILabel labelGold;

    public UILabel labelCountAtk;
    public UILabel labelBtn;

    public GameObject contentMission;
    public GameObject contentAuto;
    public GameObject contentSetting;

    public UILabel time;
    public UILabel goldStop;
    public UILabel labelAtk;
    public UILabel btnStop;
    public UILabel labelAutoExp;
    public UILabel labelAutoSilver;

    /// <summary>
    /// Progress of the running sweep, filled from UPDATE_AUTO_STATE replies and shown as
    /// "current/total".
    /// </summary>
    public int autoExp;
    public int autoSilver;
    public int totalAutoExp;
    public int totalAutoSilver;
    /// <summary>
    /// Remaining sweep time, set from server replies and reduced in Update by the units counted
    /// since lastTime.
    /// </summary>
    public float countDown;

    /// <summary>
    /// Shown on labelGold and goldStop; set from entry 3 of the sweep replies.
    /// </summary>
    public int goldFinish;
    /// <summary>
    /// Reference point for the sweep countdown; Update moves it forward by exactly the units it
    /// subtracts.
    /// </summary>
    public System.DateTime lastTime = System.DateTime.Now;
    /// <summary>
    /// Number of sweep runs picked in the settings panel; nextCount and previousCount keep it
    /// between 1 and 30 and not above strength, and autoMap sends it with the sweep request.
    /// </summary>
    private int countAtk = 1;
    // Use this for initialization
    void Start()
    {
        // Start assumes the lookup finds a mission for this map and stage pair.
        weldarel.model.MissionModel missionModel = weldarel.database.GGDataBase.getInstanse().getMission(mapId, stageId);
        txtName.text = missionModel.name;
        // Quyet Dau
        if (stageId % 9 == 0)
        {
            txtName.text = "Quyết đấu " + weldarel.database.GGDataBase.getInstanse().getHero(missionModel.heroId[0]).heroName;
        }
        int numHero = missionModel.heroId.Length;
        
        for (int i = 0; i < numHero; i++)
        {
            this.iconHero[i].sprite2D = weldarel.util.Util.createSpriteHeroHead(missionModel.heroId[i]);
            // The border sprite name comes from the hero type; for example, type 2 gives
            // "hero_border_2".
            this.iconHero[i].GetComponentInChildren<UISprite>().spriteName = "hero_border_" + weldarel.database.GGDataBase.getInstanse().getHero(missionModel.heroId[i]).heroType;
        }
        // Hides the slots left over; with three heroes, slots 3 and 4 are hidden.
        for (int i = numHero; i < 5; i++)
        {
            this.iconHero[i].gameObject.SetActive(false);
        }

        this.txtSilver.text = "" + missionModel.silver;
        this.txtExp.text = "" + missionModel.exp;
        // The support toggle starts off each time the popup opens, so a battle carries no support
        // hero unless the player ticks it.
        this.toggSp.value = false;

        this.labelGold.text = "" + this.goldFinish + "";

        // numHero is reused here as the reward item count.
        numHero = missionModel.listItemId.Length;

        for (int i = 0; i < numHero; i++)
        {
            this.items[i].sprite2D = weldarel.util.Util.createSpriteItem(missionModel.listItemId[i]);
            // The border sprite name is built from the item quality, the same way as the hero
            // borders.
            this.items[i].GetComponentInChildren<UISprite>().spriteName = "boder_" + weldarel.database.GGDataBase.getInstanse().getItem(missionModel.listItemId[i]).quality;

        }

        // With no reward items, the tip object is hidden as well as all three item slots.
        if (numHero == 0)
        {
            this.labelTip.SetActive(false);
        }

        // With one item, slots 1 and 2 are hidden.
        for (int i = numHero; i < 3; i++)
        {
            this.items[i].gameObject.SetActive(false);
        }

        // Removes any object tagged Tutorial before asking the tutorial manager to advance to step
        // "Tut3"; the log only fires when it did advance.
        UnityEngine.Object.Destroy(GameObject.FindWithTag("Tutorial"));
        bool triggered = TutorialMng.GetInstance().MoveToNextTutorial(1, "Tut3");
        if (triggered)
        {
            Debug.Log("--------- Run next tut PopMission 73");
        }

        // The support toggle is shown only while a support hero id is positive, and its icon is
        // built from that id.
        if (weldarel.model.UserModel.getInstance().recieveHeroId <= 0)
        {
            toggSp.gameObject.SetActive(false);
        }
        else
        {
            toggSp.gameObject.SetActive(true);
            heroIconSP.sprite2D = weldarel.util.Util.createSpriteHeroHead(weldarel.model.UserModel.getInstance().recieveHeroId);
        }

        // When a sweep is already running, the popup opens on the auto panel instead of the
        // mission panel, with the remaining time and progress filled in.
        if (weldarel.model.UserModel.getInstance().useAuto)
        {
            this.contentMission.SetActive(false);
            this.contentAuto.SetActive(true);

            this.goldStop.text = "" + this.goldFinish;
            lastTime = System.DateTime.Now;

            long timePass = weldarel.util.Util.calculatingTimePass(lastTime);
            countDown -= timePass;

            lastTime = System.DateTime.Now;
            // formatTime splits this display string on ':' and needs at least three parts.
            this.time.text = formatTime(weldarel.util.Util.calculatingTimeDisplay((int)countDown, "hh/mm/ss"));

            labelAutoExp.text = "" + autoExp + "/" + totalAutoExp;
            labelAutoSilver.text = "" + autoSilver + "/" + totalAutoSilver;
            
            // At or below zero, completion texts replace the timer and the button label, and the
            // attack-count label is cleared.
            if (countDown <= 0)
            {
                this.time.text = "Hoàn thành";
                this.btnStop.text = "Nhận";
                this.labelCountAtk.text = "";

            }
        }
        
        // labelTime shows the support cooldown. It is blank while a support hero is held, counts
        // down while a cooldown is pending, and shows the request text once none is left.
        if (weldarel.model.UserModel.getInstance().recieveHeroId > 0)
        {
            labelTime.text = "";
        }
        else
        {
            // When a cooldown is pending and time has passed since lastTimeSp, the elapsed amount
            // is subtracted and lastTimeSp is reset to now. For example, a cooldown of 90 with 30
            // elapsed leaves 60, shown as minutes and seconds.
            if (weldarel.model.UserModel.getInstance().countDownSp > 0 && weldarel.util.Util.calculatingTimePass(weldarel.model.UserModel.getInstance().lastTimeSp) > 0)
            {
                long mTimePass = weldarel.util.Util.calculatingTimePass(weldarel.model.UserModel.getInstance().lastTimeSp);
                weldarel.model.UserModel.getInstance().countDownSp -= mTimePass;
                weldarel.model.UserModel.getInstance().lastTimeSp = System.DateTime.Now;
                this.labelTime.text = weldarel.util.Util.calculatingTimeDisplay((int)weldarel.model.UserModel.getInstance().countDownSp, "mm/ss");

                if (weldarel.model.UserModel.getInstance().countDownSp <= 0)
                {
                    this.labelTime.text = "Hỗ trợ";
                }
            }
            else
            {
                if (weldarel.model.UserModel.getInstance().recieveHeroId <= 0)
                {
                    this.labelTime.text = "Hỗ trợ";
                }
                else
                {
                    labelTime.text = "";
                }
            }
        }
    }

    /// <summary>
    /// Wraps the three ':'-separated parts in NGUI colour tags, orange for the numbers and white
    /// for the unit words. For example, "01:05:30" yields 01 hours, 05 minutes and 30 seconds.
    /// Input with fewer than three parts throws on the index.
    /// </summary>
    public string formatTime(string timeDis)
    {
        string[] arrString = timeDis.Split(':');
        return "[ff9000]" + arrString[0] + "[ffffff] Giờ [ff9000]" + arrString[1] + "[ffffff] phút [ff9000]" + arrString[2] + "[ffffff] giây";
    }

    public void stopAuto()
    {
        // stopAuto and doneAuto send the same request with mode 1 or 2. This popup is passed as
        // receiver, so the reply comes back through downloadComplete.
        GGMethod.getInstance().autoReceive(1,this);
    }

    public void doneAuto()
    {
        GGMethod.getInstance().autoReceive(2, this);
    }

    public void close()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Each frame, advances the sweep timer while useAuto is set, then the support cooldown unless
    /// a support hero is held or labelTime is unassigned.
    /// </summary>
    void Update()
    {
        if (weldarel.model.UserModel.getInstance().useAuto)
        {
            if (weldarel.util.Util.calculatingTimePass(lastTime) > 0)
            {

                // The countdown is in the same units calculatingTimePass returns; it only moves
                // when at least one whole unit has passed since lastTime, and lastTime moves on by
                // the units counted so no time is counted twice or lost.
                long timePass = weldarel.util.Util.calculatingTimePass(lastTime);
                countDown -= timePass;
                lastTime = lastTime.AddSeconds(timePass);
                this.time.text = formatTime(weldarel.util.Util.calculatingTimeDisplay((int)countDown, "hh/mm/ss"));
                labelAutoExp.text = "" + autoExp + "/" + totalAutoExp;
                labelAutoSilver.text = "" + autoSilver + "/" + totalAutoSilver;
                // Once the time runs out, progress is forced to the totals so the labels read
                // full. Later frames keep subtracting but rewrite the same completion texts.
                if (countDown <= 0)
                {

                    this.time.text = "Hoàn thành";
                    this.btnStop.text = "Nhận";
                    autoExp = totalAutoExp;
                    autoSilver = totalAutoSilver;
                    labelAutoExp.text = "" + autoExp + "/" + totalAutoExp;
                    labelAutoSilver.text = "" + autoSilver + "/" + totalAutoSilver;
                }
            }
        }
        // With no labelTime assigned, the support cooldown is not advanced here at all.
        if (labelTime == null)
        {
            return;
        }

        // While a support hero is held, the cooldown does not tick.
        if (weldarel.model.UserModel.getInstance().recieveHeroId > 0)
        {
            return;
        }


        if (weldarel.model.UserModel.getInstance().countDownSp > 0)
        {
            if (weldarel.util.Util.calculatingTimePass(weldarel.model.UserModel.getInstance().lastTimeSp) > 0)
            {
                long mTimePass = weldarel.util.Util.calculatingTimePass(weldarel.model.UserModel.getInstance().lastTimeSp);
                weldarel.model.UserModel.getInstance().countDownSp -= mTimePass;
                // Unlike Start, lastTimeSp moves forward by the counted units instead of jumping
                // to now, so a partial unit still counts toward the next tick.
                weldarel.model.UserModel.getInstance().lastTimeSp = weldarel.model.UserModel.getInstance().lastTimeSp.AddSeconds(mTimePass);
                this.labelTime.text = weldarel.util.Util.calculatingTimeDisplay((int)weldarel.model.UserModel.getInstance().countDownSp, "mm/ss");

                if (weldarel.model.UserModel.getInstance().countDownSp <= 0)
                {
                    this.labelTime.text = "Hỗ trợ";
                }

            }
        }
        
    }

    /// <summary>
    /// showItem1 to showItem3 differ only in the reward index they open (0, 1 or 2). Each loads the
    /// item info popup under UICamera.currentCamera, which NGUI sets while it handles an input
    /// event. The index must exist in listItemId; slots without an item are hidden by Start.
    /// </summary>
    public void showItem1()
    {
        weldarel.model.MissionModel missionModel = weldarel.database.GGDataBase.getInstanse().getMission(mapId, stageId);
        Object prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupItemInfor", typeof(Object));
        GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);

        weldarel.model.ItemModel itemModel = weldarel.database.GGDataBase.getInstanse().getItem(missionModel.listItemId[0]);
        PopupItemInfor it = go.GetComponent<PopupItemInfor>();
        it.onUpdate(itemModel);
    }

    public void showItem2()
    {
        weldarel.model.MissionModel missionModel = weldarel.database.GGDataBase.getInstanse().getMission(mapId, stageId);
        Object prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupItemInfor", typeof(Object));
        GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);

        weldarel.model.ItemModel itemModel = weldarel.database.GGDataBase.getInstanse().getItem(missionModel.listItemId[1]);
        PopupItemInfor it = go.GetComponent<PopupItemInfor>();
        it.onUpdate(itemModel);
    }

    public void showItem3()
    {
        weldarel.model.MissionModel missionModel = weldarel.database.GGDataBase.getInstanse().getMission(mapId, stageId);
        Object prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupItemInfor", typeof(Object));
        GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);

        weldarel.model.ItemModel itemModel = weldarel.database.GGDataBase.getInstanse().getItem(missionModel.listItemId[2]);
        PopupItemInfor it = go.GetComponent<PopupItemInfor>();
        it.onUpdate(itemModel);

    }
    /// <summary>
    /// After the clan check, one of three cases runs. If a support hero is held, the owner's hero
    /// list opens, built from cached userSP or fetched through getHeroSpInfor, whose SP_HERO_INFOR
    /// reply opens the same popup. If a cooldown is running, a confirmation popup opens with
    /// confirmExternSupportCallback as its callback. Otherwise createInputForm runs.
    /// </summary>
    public void onSpIconClick()
    {
        if (weldarel.model.UserModel.getInstance().userClan == null)
        {
            this.ToastMsg("Bạn phải vào liên minh để sử dụng tướng hỗ trợ");
        }
        else
        {
            if (weldarel.model.UserModel.getInstance().recieveHeroId > 0)
            {
                if (weldarel.model.UserModel.getInstance().userSP != null)
                {
                    Object prefab = Resources.Load("Prefabs/NGUI/RankScene/PopupUserListHero", typeof(Object));
                    // The parent is found by the object name "Camera", so a scene without it gets
                    // a null parent.
                    GameObject go = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
                    PopupUserListHero it = go.GetComponent<PopupUserListHero>();
                    it.initDataSp(weldarel.model.UserModel.getInstance().userSP);
                }
                else
                {
                    GGMethod.getInstance().getHeroSpInfor(this);
                }
            }
            else if (weldarel.model.UserModel.getInstance().countDownSp > 0)
            {
                Object prefab = Resources.Load("Prefabs/NGUI/ClanScene/Clan_PopupSupportRequest", typeof(Object));
                GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);


                Clan_PopupConfirm clanConfirm = go.GetComponent<Clan_PopupConfirm>();
                clanConfirm.callback = confirmExternSupportCallback;
            }
            else
            {
                createInputForm();
            }
        }
    }

    /// <summary>
    /// Only shows a warning toast; it does not change the toggle value.
    /// </summary>
    public void onSp()
    {
        if (weldarel.model.UserModel.getInstance().userClan == null)
        {
            this.ToastMsg("Bạn hãy vào liên minh để dùng tướng hỗ trợ");
        }
        else
        {
            if (weldarel.model.UserModel.getInstance().recieveHeroId <= 0)
            {
                this.ToastMsg("Bạn không có tướng hỗ trợ");
            }
        }
    }

    /// <summary>
    /// A single battle needs strength above zero and sends the support toggle's value; otherwise
    /// the strength popup is shown.
    /// </summary>
    public void onMission()
    {
        if (weldarel.model.UserModel.getInstance().strength > 0)
        {
            GGMethod.getInstance().battleStage(mapId, stageId, toggSp.value,this);
        }
        else
        {
            showPopChienLuc();
        }
    }

    /// <summary>
    /// The cap of 30 is applied first, then strength. With strength 5 and a count of 5, the count
    /// rises to 6 and drops back to 5. With strength 0 it drops to 0.
    /// </summary>
    public void nextCount()
    {
        countAtk++;
        if (countAtk > 30)
        {
            countAtk = 30;
        }
       
        if (countAtk > weldarel.model.UserModel.getInstance().strength)
        {
            countAtk = weldarel.model.UserModel.getInstance().strength;
        }

        labelAtk.text = "" + countAtk;
    }

    /// <summary>
    /// Never goes below 1; from 1 it stays at 1.
    /// </summary>
    public void previousCount()
    {
        countAtk--;
        if (countAtk <= 0)
        {
            countAtk = 1;
        }

        labelAtk.text = "" + countAtk;
    }

    public void backSetting()
    {
        this.contentSetting.SetActive(false);
        this.contentMission.SetActive(true);
    }

    /// <summary>
    /// Repeats the same three checks as onClearMission, because level, progress or strength may
    /// have changed while the settings panel was open. It then hides the panel and sends the sweep
    /// request, whose reply arrives as BATTLE_CLEAR_STAGE_RESULT.
    /// </summary>
    public void autoMap()
    {
        if(weldarel.model.UserModel.getInstance().level < weldarel.util.Util.UNLOCK_MODE_CLEAR_MAP)
        {
            this.ToastMsg("Bạn phải đạt cấp " + weldarel.util.Util.UNLOCK_MODE_CLEAR_MAP);
            return ;
        }

		// Only stages below currentMission count as passed. With currentMission 12, stage 11 can
		// be swept but stage 12 cannot.
		if ( stageId >= weldarel.model.UserModel.getInstance().currentMission )
        {
            this.ToastMsg("Bạn chưa vượt qua ải này");
            return;
        }

        if(weldarel.model.UserModel.getInstance().strength <= 0)
        {
            showPopChienLuc(); return ;
        }

        this.contentSetting.SetActive(false);

        GGMethod.getInstance().battleClearStage(mapId, stageId, countAtk, this);
    }

    /// <summary>
    /// Applies the level, progress and strength checks before switching from the mission panel to
    /// the sweep settings panel.
    /// </summary>
    public void onClearMission()
    {
		if (weldarel.model.UserModel.getInstance().level < weldarel.util.Util.UNLOCK_MODE_CLEAR_MAP)
        {
            this.ToastMsg("Bạn phải đạt cấp " + weldarel.util.Util.UNLOCK_MODE_CLEAR_MAP);
            return;
        }
    
		if ( stageId >= weldarel.model.UserModel.getInstance().currentMission )
        {
            this.ToastMsg("Bạn chưa vượt qua ải này");
            return;
        }

        if (weldarel.model.UserModel.getInstance().strength <= 0)
        {
            showPopChienLuc(); return;
        }

        this.contentMission.SetActive(false);
        this.contentSetting.SetActive(true);
    }

    /// <summary>
    /// Calls the base handler first, then branches on actionId. The stream and serializer are used
    /// only by the battle and receive branches; the other branches parse the raw bytes through
    /// GGMethod.parse.
    /// </summary>
    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);

        MemoryStream stream = new MemoryStream(data);

        PbMethodSerializer pb = new PbMethodSerializer();

        // load battle
        if (actionId == GGMethod.BATTLE_DO_STAGE)
        {
            // The support hero id is copied into BattleModel before the cleared-slot logic below
            // runs on the later result reply.
            weldarel.model.BattleModel.getInstance().supportHeroId = weldarel.model.UserModel.getInstance().recieveHeroId;
            BattleResult result = (BattleResult)pb.Deserialize(stream, null, typeof(BattleResult));

            weldarel.model.BattleModel.getInstance().parseDataWorld(result, stageId, mapId);
        }

        else if (actionId == GGMethod.BATTLE_STAGE_RESULT || actionId == GGMethod.UPDATE_AUTO_RECEIVE)
        {
            // A borrowed hero is used up by the fight, so the local support slot is cleared before
            // the result is shown; this relies on the toggle still holding the value sent with the
            // battle request. A sweep never takes the support hero.
            if (actionId == GGMethod.BATTLE_STAGE_RESULT && toggSp.value == true)
            {
                weldarel.model.UserModel.getInstance().recieveHeroId = -1;
                weldarel.model.UserModel.getInstance().recieveHeroOwner = "";


            }
            CommonVector  commonVector = (CommonVector)pb.Deserialize(stream, null, typeof(CommonVector));

            // show  exp and silver;
            weldarel.model.BattleResultModel.getInstance().initData(commonVector);
            // A normal battle result loads BattleScene and marks the result as not a sweep. A
            // sweep receive ends auto mode, marks a win and a sweep, shows the result at once and
            // removes this popup.
            if (actionId == GGMethod.BATTLE_STAGE_RESULT)
            {
                LoadSceneForWp8("BattleScene");
                weldarel.model.BattleResultModel.getInstance().isClear = false;
            }
            else
            {
                weldarel.model.UserModel.getInstance().useAuto = false;
                weldarel.model.BattleModel.getInstance().isWin = true;
                weldarel.model.BattleResultModel.getInstance().isShow = false;
                weldarel.model.BattleResultModel.getInstance().isClear = true;
                weldarel.model.BattleResultModel.getInstance().showResult();
                Destroy(this.gameObject);
               
            }

        }
        else if (actionId == GGMethod.BATTLE_CLEAR_STAGE_RESULT)
        {
            // Reply layout: aLong[0] is the sweep duration, [1] strength, [2] the strength
            // countdown and [3] gold, so at least four entries are needed.
            CommonVector  commonVector = GGMethod.parse<CommonVector>(data);

            this.countDown = commonVector.aLong[0];

            weldarel.model.UserModel.getInstance().strength = (int)commonVector.aLong[1];
            weldarel.model.UserModel.getInstance().countDownStrength = (int)commonVector.aLong[2];
            goldFinish = (int)commonVector.aLong[3];

            weldarel.model.UserModel.getInstance().useAuto = true;

            this.updateUIInfor();
            // lastTime is reset so the countdown starts from when the reply arrived.
            lastTime = System.DateTime.Now;

            if (!weldarel.model.UserModel.getInstance().useAuto)
            {
                this.contentAuto.SetActive(false);
                return;
            }

            this.contentMission.SetActive(false);
            this.contentAuto.SetActive(true);

            this.goldStop.text = "" + this.goldFinish;
            lastTime = System.DateTime.Now;

            long timePass = weldarel.util.Util.calculatingTimePass(lastTime);
            countDown -= timePass;

            lastTime = System.DateTime.Now;
            this.time.text = formatTime(weldarel.util.Util.calculatingTimeDisplay((int)countDown, "hh/mm/ss"));

            
        }
        else if (actionId == GGMethod.UPDATE_AUTO_STATE)
        {
            // Reply layout: [0] stage, [1] state, [2] countdown and [3] gold. When state is
            // positive, entries 5 to 8 hold exp and silver progress with their totals, so at least
            // nine entries are needed then.
            CommonVector commonVector = GGMethod.parse<CommonVector>(data);
          
            int stage = (int)commonVector.aLong[0];
            int state = (int)commonVector.aLong[1];

            countDown = commonVector.aLong[2];
            goldFinish = (int)commonVector.aLong[3];
            
            // When state is zero or below, the progress fields keep their old values but are still
            // written to the labels.
            if (state > 0)
            {
                this.autoExp = (int)commonVector.aLong[5];
                this.totalAutoExp = (int)commonVector.aLong[6];

                this.autoSilver = (int)commonVector.aLong[7];
                this.totalAutoSilver = (int)commonVector.aLong[8];

            }
            this.labelAutoExp.text = "" + autoExp + "/" + totalAutoExp;
            this.labelAutoSilver.text = "" + autoSilver + "/" + totalAutoSilver;
            // A positive state turns auto mode on, and any other value turns it off, before the UI
            // refresh.
            if (state > 0)
            {
                weldarel.model.UserModel.getInstance().useAuto = true;
               

            }else{
                weldarel.model.UserModel.getInstance().useAuto = false;

            }

            this.updateUIInfor();
        }
        else if (actionId == GGMethod.SP_HERO_INFOR)
        {
            // The fetched data is cached in userSP, so later clicks in onSpIconClick open the
            // popup without a new request.
            weldarel.model.UserModel.getInstance().userSP = GGMethod.parse<melrano.UserData>(data);
            Object prefab = Resources.Load("Prefabs/NGUI/RankScene/PopupUserListHero", typeof(Object));
            GameObject go = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
            PopupUserListHero it = go.GetComponent<PopupUserListHero>();
            it.initDataSp(weldarel.model.UserModel.getInstance().userSP);
        }
    }
}











/// <summary>
/// Result popup: it reads the win flag from BattleModel and the rewards, items and sweep flag from
/// BattleResultModel, which must be filled before it starts. Its buttons fight again, replay or
/// close.
/// </summary>
public class PopupResult : weldarel.ADownload
{
 
    public UILabel labelExp;
    public UILabel labelSilver;
    public UILabel Hint;
    public UILabel title;
    public UIGrid gridItem;
    public GameObject reAtkBtn;

    // Use this for initialization
    void Start()
    {
        // The title is changed only on a loss, and the hint is cleared only on a win.
        if (!weldarel.model.BattleModel.getInstance().isWin)
        {
            this.title.text = "Thua cuộc";
        }
        else
        {
            this.Hint.text = "";
        }

        this.labelExp.text = "" + weldarel.model.BattleResultModel.getInstance().exp.ToString();
    
        this.labelSilver.text = weldarel.model.BattleResultModel.getInstance().silver.ToString();

        // Item rows are placed 120 apart on x; for example, the third item (i = 2) sits at 240.
        for (int i = 0; i < weldarel.model.BattleResultModel.getInstance().listItem.Count; i++)
        {
            weldarel.model.ItemResultModel itemResultModel = weldarel.model.BattleResultModel.getInstance().listItem[i];
            Object prefab = Resources.Load("Prefabs/NGUI/WorldMapScene/ItemResult", typeof(Object));
            GameObject go = NGUITools.AddChild(gridItem.gameObject, (GameObject)prefab);
            ItemResult it = go.GetComponent<ItemResult>();
            it.initData(itemResultModel);
            // set position 
            go.transform.localPosition = new Vector3((120 * i), 0);
         }

        // Sweep results hide the fight-again button, and reAtk and replay also check the sweep
        // flag.
        if (weldarel.model.BattleResultModel.getInstance().isClear)
        {
            this.reAtkBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Only for results that are not sweeps. It sends a battle for the stored map and stage without
    /// a support hero, and the reply comes back to this popup's downloadComplete.
    /// </summary>
    public void reAtk()
    {
        if (!weldarel.model.BattleResultModel.getInstance().isClear)
        {

            if (weldarel.model.UserModel.getInstance().strength <= 0)
            {
                showPopChienLuc(); return;
            }
           
            GGMethod.getInstance().battleStage(weldarel.model.BattleResultModel.getInstance().mapId, weldarel.model.BattleResultModel.getInstance().stageId,false,this);

        }
    }


    /// <summary>
    /// Sets reView before reloading BattleScene; a sweep result shows a toast instead.
    /// </summary>
    public void replay()
    {
        
        if (!weldarel.model.BattleResultModel.getInstance().isClear)
        {
            // play lai
            weldarel.model.BattleResultModel.getInstance().reView = true;
            LoadSceneForWp8("BattleScene");

        }
        else
        {
            ToastMsg("Bạn không thể xem lại trận đấu càn quét");
        }
    }
   
    

    /// <summary>
    /// Needs an object named "Menu-top" in the scene, because its component is looked up without a
    /// null check.
    /// </summary>
    public void closeResult()
    {
        // update coin and silver
        GameObject go = GameObject.Find("Menu-top");
        MenuTopScript menu = go.GetComponentInChildren<MenuTopScript>();
        if (menu != null)
        {
            menu.updateUserData();
        }

        // At most one follow-up popup opens, with level-up taking priority over new map. Each flag
        // is cleared so its popup shows once.
        if (weldarel.model.BattleResultModel.getInstance().levelUp)
        {
            weldarel.model.BattleResultModel.getInstance().levelUp = false;

            Object prefab = Resources.Load("Prefabs/NGUI/WorldMapScene/LevelUp", typeof(Object));
            GameObject gol = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
        }
        else if (weldarel.model.BattleResultModel.getInstance().nextMap)
        {
            weldarel.model.BattleResultModel.getInstance().nextMap = false;
            Object prefab = Resources.Load("Prefabs/NGUI/WorldMapScene/Map_new", typeof(Object));
            GameObject gol = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
        }
        // Battle data and the item list are cleared so the next result starts empty. The tutorial
        // then moves to step "Tut4".
        weldarel.model.BattleModel.resetData();
        weldarel.model.BattleResultModel.getInstance().listItem.Clear();

        Destroy(this.gameObject);

        Destroy(GameObject.FindWithTag("Tutorial"));
        bool triggered = TutorialMng.GetInstance().MoveToNextTutorial(1, "Tut4");
        if (triggered)
        {
            Debug.Log("--------- Run next tut PopupResult 87");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Handles the replies to reAtk. A battle reply is parsed with the map and stage stored in
    /// BattleResultModel, and a result reply loads BattleScene.
    /// </summary>
    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        
        MemoryStream stream = new MemoryStream(data);

        PbMethodSerializer pb = new PbMethodSerializer();

        // load battle
        if (actionId == GGMethod.BATTLE_DO_STAGE)
        {
            BattleResult result = (BattleResult)pb.Deserialize(stream, null, typeof(BattleResult));

            weldarel.model.BattleModel.getInstance().parseDataWorld(result, weldarel.model.BattleResultModel.getInstance().stageId, weldarel.model.BattleResultModel.getInstance().mapId);
           

        }


        else if (actionId == GGMethod.BATTLE_STAGE_RESULT)
        {
            CommonVector commonVector = (CommonVector)pb.Deserialize(stream, null, typeof(CommonVector));

            // show  exp and silver;
            weldarel.model.BattleResultModel.getInstance().initData(commonVector);

           
            if (actionId == GGMethod.BATTLE_STAGE_RESULT)
            {
                LoadSceneForWp8("BattleScene");
                weldarel.model.BattleResultModel.getInstance().isClear = false;

            }
            else
            {
                weldarel.model.BattleModel.getInstance().isWin = true;
                weldarel.model.BattleResultModel.getInstance().isShow = false;
                weldarel.model.BattleResultModel.getInstance().isClear = true;
                weldarel.model.BattleResultModel.getInstance().showResult();
                Destroy(this.gameObject);

            }

        }
        
    }
}

/// <summary>
/// One map tab in the WorldMapScene list. MapPool.SetItemData sets its id, label and lock state.
/// </summary>
public class TabMapScript : weldarel.ADownload
{
    public int id;
    public UISprite bgr;
    public UILabel labelName;

    /// <summary>
    /// Locked by default until SetItemData unlocks it.
    /// </summary>
    public bool lockTab = true;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Finds the object named "Script" to reach WorldMapScene, rebuilds the map content, then moves
    /// the highlight. deActiveTab must run before currentTab is reassigned, or the old tab would
    /// stay shown as active.
    /// </summary>
    public void tabMapOnclicked()
    {
        if (!lockTab)
        {

            GameObject script = GameObject.Find("Script");
            WorldMapScene worldScript = script.GetComponent<WorldMapScene>();
            worldScript.updateMapContent(id);
            worldScript.deActiveTab();
            worldScript.currentTab = bgr;
            worldScript.activeTab();
        }
        else
        {
            ToastMsg("Bản đồ này chưa được mở");
        }
    }

}

/// <summary>
/// Holds the mission objects and map name for one map; it has no behaviour of its own.
/// </summary>
public class WorldMapGen : MonoBehaviour {

	public GameObject[] listMission;
	public string MapName = "map1";

	public string folder = "/Volumes/Data";
}

/// <summary>
/// Scene controller that fills the map tab list, picks the map to show, and builds that map's stage
/// markers.
/// </summary>
public class WorldMapScene : MonoBehaviour
{


    private MapPool poolMap;
    public UIScrollView parentGrid;
    private UIGrid mGrid;

    public GameObject parentMap;

    public UISprite currentTab;
    public GameObject tmpTab;
    private bool first = false;


    /// <summary>
    /// An index into listMaps, not a map id; it stays 0 when no map matches.
    /// </summary>
    private int currentId = 0;

    // Use this for initialization
    void Start()
    {
        mGrid = parentGrid.GetComponent<UIGrid>();

        poolMap = new MapPool();
        poolMap.world = this;

        poolMap.InitPool(parentGrid, poolMap.TYPE_HOR);


        // The focused map is the last battle's map when isReAtk is set, otherwise the player's
        // current map. For example, map id 3 stored at index 2 gives currentId 2.
        for (int i = 0; i < weldarel.database.GGDataBase.getInstanse().listMaps.Count; i++)
        {
            weldarel.model.MapModel map = weldarel.database.GGDataBase.getInstanse().listMaps[i];
            if (weldarel.model.BattleResultModel.getInstance().isReAtk)
            {
                if (map.id == weldarel.model.BattleResultModel.getInstance().mapId)
                {
                    currentId = i;
                }

            }
            else
            {
                if (map.id == weldarel.model.UserModel.getInstance().currentMap)
                {
                    currentId = i;
                }
            }

        }

        // The pending battle result is shown before the map content is built.
        weldarel.model.BattleResultModel.getInstance().showResult();

        if (weldarel.model.BattleResultModel.getInstance().isReAtk)
        {
            updateMapContent(weldarel.model.BattleResultModel.getInstance().mapId);
        }
        else
        {
            updateMapContent(weldarel.model.UserModel.getInstance().currentMap);
        }

        Destroy(GameObject.FindWithTag("Tutorial"));
        bool triggered = TutorialMng.GetInstance().MoveToNextTutorial(1, "Tut2");
        if (triggered)
        {
            Debug.Log("--------- Run next tut WorldMapScene 63");
        }

        weldarel.model.UserModel.getInstance().speedGame = 1;

        // The pool is filled and scrolled to currentId. activeTab runs after this because
        // SetItemData is where currentTab is pointed at the focused map's tab.
        poolMap.SetListData(weldarel.database.GGDataBase.getInstanse().listMaps, currentId);
        poolMap.setFirstItemIndex(currentId);
        activeTab();
    }

    public void RepositionList()
    {
    }

    public void OnGUI()
    {
        if (!first)
        {
        }
    }

    #region Poolmap
    /// <summary>
    /// Scroll-list pool of TabMap prefabs, each 263 units wide; world must be set so SetItemData
    /// can record the focused tab.
    /// </summary>
    private class MapPool : BaseScrollListPoolNew<weldarel.model.MapModel>
    {

        public WorldMapScene world;

        public override float GetItemSize()
        {
            return 263.0f;
        }

        public override string GetPrefabName()
        {
            return "Prefabs/NGUI/WorldMapScene/TabMap";
        }

        public override void SetItemData(GameObject go, weldarel.model.MapModel mItem)
        {
            TabMapScript tab = go.GetComponent<TabMapScript>();
            tab.id = mItem.id;
            UILabel label = tab.labelName;
            label.text = mItem.name;

            // The tab matching the focused map, chosen by the same rule as in Start, becomes
            // currentTab and tmpTab.
            if (weldarel.model.BattleResultModel.getInstance().isReAtk)
            {
                if (tab.id == weldarel.model.BattleResultModel.getInstance().mapId)
                {
                    world.currentTab = tab.bgr;
                    world.tmpTab = go;

                }
            }
            else if (tab.id == weldarel.model.UserModel.getInstance().currentMap)
            {
                world.currentTab = tab.bgr;
                world.tmpTab = go;
            }

            // Maps with ids up to currentMap are unlocked. With currentMap 3, ids 3 and below are
            // unlocked and higher ids show the lock sprite.
            if (tab.id <= weldarel.model.UserModel.getInstance().currentMap)
            {
                
                tab.lockTab = false;
                tab.bgr.spriteName = "tab_off";
            }
            else
            {

                
                tab.lockTab = true;
                tab.bgr.spriteName = "tab_lock";
            }

        }
    }
    #endregion

    public void deActiveTab()
    {
        this.currentTab.spriteName = "tab_off";
    }

    public void activeTab()
    {
        this.currentTab.spriteName = "tab_on";
        
    }
    /// <summary>
    /// Old content is destroyed first. Unity's Destroy takes effect at the end of the frame, so the
    /// loop over childCount still sees every child.
    /// </summary>
    public void updateMapContent(int id)
    {
        for (int i = 0; i < parentMap.transform.childCount; i++)
        {
            Destroy(parentMap.transform.GetChild(i).gameObject);
        }



        weldarel.model.MapModel map = weldarel.database.GGDataBase.getInstanse().getMap(id);
        // The map prefab is loaded by the map's prefab name, and its MapContent must list at least
        // as many mission objects as map.listMission.
        Object prefab = Resources.Load("Prefabs/NGUI/WorldMapScene/Maps/" + map.prefableName, typeof(Object));


        GameObject go = NGUITools.AddChild(parentMap, (GameObject)prefab);

        MapContent content = go.GetComponent<MapContent>();


        for (int a = 0; a < map.listMission.Count; a++)
        {
            MissionItem mission = content.listMission[a].GetComponent<MissionItem>();
            mission.id = map.listMission[a].id;
            mission.mapId = id;
            // Missions with ids up to currentMission are unlocked. The current one gets sprite "1"
            // and an attacking marker. The last mission in the list gets the boss icon, and the
            // rest get the trooper icon. Higher ids keep the prefab's look and lock state.
            // MakePixelPerfect resizes each widget to its new sprite.
            if (mission.id <= weldarel.model.UserModel.getInstance().currentMission)
            {
                mission.isLock = false;
                if (mission.id == weldarel.model.UserModel.getInstance().currentMission)
                {
                    mission.GetComponent<UISprite>().spriteName = "1";

                    UIWidget widget = mission.GetComponent<UIWidget>();


                    Object attacking = Resources.Load("Prefabs/NGUI/WorldMapScene/Mission_attacking", typeof(Object));
                    NGUITools.AddChild(mission.gameObject, (GameObject)attacking);

                    if (widget != null)
                    {
                        widget.MakePixelPerfect();
                    }


                }
                else if (a == map.listMission.Count - 1)
                {
                    mission.GetComponent<UISprite>().spriteName = "icon_boss_1";
                    UIWidget widget = mission.GetComponent<UIWidget>();
                    if (widget != null)
                    {
                        widget.MakePixelPerfect();
                    }
                }
                else
                {
                    mission.GetComponent<UISprite>().spriteName = "icon_trooper_1";
                    UIWidget widget = mission.GetComponent<UIWidget>();
                    if (widget != null)
                    {
                        widget.MakePixelPerfect();
                    }
                }
                
            }
        }

    }
}
