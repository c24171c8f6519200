/*
 * Drives the PvP lobby: finding an opponent, showing both teams, choosing the clan support hero
 * and starting a battle. Server replies arrive through downloadComplete, keyed by action id.
 * Shared singletons carry state between scenes: PvpModel holds the current opponent, BattleModel
 * the battle to play, and PvpResultModel the rewards that Start shows in PopupPvp. A typical flow
 * is pvpFind, a PVP_FIND reply filling the opponent, pvpChien, a PVP_BATTLE reply storing the
 * battle, and a later PVP_RESULT reply loading BattleScene.
 */
using UnityEngine;
using melrano;
using weldarel;
using weldarel.model;
using weldarel.database;
using weldarel.util;
public class PvpScene : ADownload
{
    public GameObject contentFirst;
    public GameObject contentSecond;
    public UILabel labelLvlMe, labelLvlEnemy;
    public UISprite iconRankMe, iconRankEnemy;
    public UILabel labelNameMe, labelNameEnemy, labelClanMe, labelClanEnemy;
    public UI2DSprite[] heroIconMe, heroIconEnemy;
    public UILabel labelTrophyAdd, labelSilverAdd, labelTrophySub, labelSilver;

    public UI2DSprite heroIconSP;

    public UIToggle togSp;
    public UILabel silverMe;

    public UILabel fTL, lTL;

    // Use this for initialization
    void Start()
    {
        // isShow is set by the PVP_RESULT reply before BattleScene loads, so returning here after
        // a battle opens the result popup once; PopupPvp.close clears it.
        if (PvpResultModel.getInstance().isShow)
        {
            Object objWarn = UnityEngine.Resources.Load("Prefabs/NGUI/PvpScene/PopupPvp", typeof(UnityEngine.Object));
            GameObject objWindowWarn = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)objWarn);
            PopupPvp windowWarn = objWindowWarn.GetComponent<PopupPvp>();
            windowWarn.initDataPvp();
        }

        // A revenge match always shows the opponent panel at once, because PvpModel already holds
        // the opponent.
        if (PvpModel.getInstance().pvpType == PvpModel.PVP_REVENGER)
        {
            contentSecond.SetActive(true);
            contentFirst.SetActive(false);
            fillData();
        }
        else
        {
            // Outside revenge, the opponent panel is shown only for an opponent that was found but
            // not yet fought. PVP_RESULT sets attacked, so after a battle the panel is hidden
            // until a new search.
            if (!PvpModel.getInstance().attacked && PvpModel.getInstance().name != null)
            {
                contentSecond.SetActive(true);
                contentFirst.SetActive(false);
                fillData();
            }
            else
            {
                contentSecond.SetActive(false);
            }
			
			
            // Shows the silver cost of a search for the player's level, the same value pvpFind
            // checks against the player's silver.
            this.labelSilver.text = GGDataBase.getInstanse().getSilverFindPvp(UserModel.getInstance().level) + "";
            togSp.value = false;
        }
        // A running shield countdown means the player is shielded, so an info popup warns before
        // they challenge anyone.
        if (UserModel.getInstance().countDownShield > 0)
        {
            PopupInfoMsg pinfo = Util.createInfoPopup(GameObject.Find("Camera"), "Thách đấu sẽ làm mất khiên bảo vệ của bạn", 50);
        }
    }

    /// <summary>
    /// Copies the opponent from PvpModel and the local player from UserModel into both panels, and
    /// sets the reward labels and the support toggle.
    /// </summary>
    public void fillData() {
        PvpModel mPvp = PvpModel.getInstance();
        labelLvlEnemy.text = string.Empty + Util.getRankNumber(mPvp.level);
        iconRankEnemy.spriteName = "mini_" + Util.getRankIcon(mPvp.level);
        labelNameEnemy.text = mPvp.name;


        labelLvlMe.text = string.Empty + Util.getRankNumber(UserModel.getInstance().rankCup);
        iconRankMe.spriteName = "mini_" + Util.getRankIcon(UserModel.getInstance().rankCup);
        labelNameMe.text = UserModel.getInstance().screen_name;
		this.silverMe.text = string.Empty + UserModel.getInstance().silver;

        if (UserModel.getInstance().userClan != null && UserModel.getInstance().userClan.clanname.Length>0)
        {
            labelClanMe.text = "Liên minh: " + UserModel.getInstance().userClan.clanname;
        }

        if (mPvp.clanName != null && mPvp.clanName.Length > 0)
        {
            labelClanEnemy.text = "Liên minh: " + mPvp.clanName;
        }
        else { 
            labelClanEnemy.text = "Liên minh: ---";
        }

        // Sets the enemy slots to the placeholder head 0 first, so slots without a hero do not
        // keep heads from an earlier opponent.
        for (int i = 0; i < heroIconMe.Length; i++) {
            heroIconEnemy[i].sprite2D = Util.createSpriteHeroHead(0);
            heroIconEnemy[i].GetComponentInChildren<UISprite>().spriteName = "hero_border_" + 0;
        }

        for (int i = 0; i < mPvp.heroId.Length; i++)
        {
            // Ids of zero or less keep the placeholder set above.
            if (mPvp.heroId[i] > 0)
            {
                heroIconEnemy[i].sprite2D = Util.createSpriteHeroHead(mPvp.heroId[i]);
                heroIconEnemy[i].GetComponentInChildren<UISprite>().spriteName = "hero_border_" + GGDataBase.getInstanse().getHero(mPvp.heroId[i]).heroType;
            }
        }

        HeroModel[] mhMe = UserModel.getInstance().getHeroBattle();
        for (int i = 0; i < mhMe.Length; i++)
        {
            heroIconMe[i].sprite2D = Util.createSpriteHeroHead(mhMe[i].heroId);
            heroIconMe[i].GetComponentInChildren<UISprite>().spriteName = "hero_border_" + mhMe[i].heroType;
        }

        labelTrophyAdd.text = mPvp.troyphyAdd.ToString();
        labelSilverAdd.text = mPvp.silverAdd.ToString();
        labelTrophySub.text = mPvp.troyphySub.ToString();

        // A negative recieveHeroId means no support hero is held, so the toggle is hidden. Any
        // other value shows the toggle with that hero's head.
        if (UserModel.getInstance().recieveHeroId < 0)
        {
            togSp.gameObject.SetActive(false);            
        }
        else
        {
            togSp.gameObject.SetActive(true);
            heroIconSP.sprite2D = Util.createSpriteHeroHead(UserModel.getInstance().recieveHeroId);
        }
    }

    /// <summary>
    /// Only explains with a toast why support cannot be used: the player has no clan, or holds no
    /// support hero. It changes no state.
    /// </summary>
    public void useSp() {
        if (UserModel.getInstance().userClan == null) {
            ToastMsg("Bạn hãy vào liên minh để dùng tướng hỗ trợ");
        }
        else if(UserModel.getInstance().recieveHeroId <= 0)
        {
            ToastMsg("Bạn không có tướng hỗ trợ");
        }
    }

    public void pvpChien() {
        // Zero strength blocks any battle or search and opens the strength popup instead.
        if (UserModel.getInstance().strength <= 0)
        {
            showPopChienLuc();
        }
        else { 
           // The reply arrives in downloadComplete as PVP_BATTLE. The toggle value tells the
           // server whether the support hero joins.
           GGMethod.getInstance().pvpBattle(1, this.togSp.value, this);
        }
    }

    public void pvpDaiChien() {
    }

    public void pvpHuyetChien() {
    }

    /// <summary>
    /// Skips to another opponent. Unlike pvpFind, it does not check the silver cost first.
    /// </summary>
    public void pvpNext() {
        if (UserModel.getInstance().strength <= 0)
        {
            showPopChienLuc();
        }
        else
        {
            GGMethod.getInstance().pvpFind(this);
        }
    }

    public void pvpFind() {
        if (UserModel.getInstance().strength <= 0 )
        {
            showPopChienLuc();
        }
        else 
        {
            // Searches only when the silver cost for the player's level is no more than the silver
            // held; for example, a cost of 500 with 400 held shows the toast.
            if (GGDataBase.getInstanse().getSilverFindPvp(UserModel.getInstance().level) <= UserModel.getInstance().silver)
            {
                GGMethod.getInstance().pvpFind(this);
            }
            else {
                ToastMsg("Bạn không đủ bạc để khiêu chiến");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The support countdown runs only while both timer labels exist and no support hero is
        // held; PVP_BATTLE sets recieveHeroId to -1 when one is spent.
        if (fTL == null || lTL == null) return;
        if (UserModel.getInstance().recieveHeroId != -1) return;

        // Subtracts the time passed since lastTimeSp and then moves lastTimeSp to now, so each
        // frame counts only new time. For example, 90 left with 2 passed gives 88.
        if (UserModel.getInstance().countDownSp > 0 && Util.calculatingTimePass(UserModel.getInstance().lastTimeSp) > 0)
        {
            int timePass = Util.calculatingTimePass(UserModel.getInstance().lastTimeSp);
            UserModel.getInstance().countDownSp -= timePass;
            UserModel.getInstance().lastTimeSp = System.DateTime.Now;
            fTL.text = Util.calculatingTimeDisplay((int)UserModel.getInstance().countDownSp, "mm/ss");
            lTL.text = Util.calculatingTimeDisplay((int)UserModel.getInstance().countDownSp, "mm/ss");
            // When the countdown reaches zero, both labels switch back to the support text in
            // place of the timer.
            if (UserModel.getInstance().countDownSp <= 0)
            {
                fTL.text = "Hỗ trợ";
                lTL.text = "Hỗ trợ";
            }
        }
    }

    /// <summary>
    /// Three cases follow. A held support hero opens its details, fetching them once if they are
    /// not yet cached. A running countdown opens the support-request confirm popup. Otherwise the
    /// request input form opens. All of these need a clan.
    /// </summary>
    public void supportInfor(){
        if (UserModel.getInstance().userClan == null)
        {
            ToastMsg("Bạn phải vào liên minh để sử dụng tướng hỗ trợ");
            return;
        }
        //using sp
        if (UserModel.getInstance().recieveHeroId > 0)
        {
            if (null == UserModel.getInstance().userSP)
            {
                // The SP_HERO_INFOR reply caches userSP and opens the same popup, so the fetch
                // happens only on first use.
                GGMethod.getInstance().getHeroSpInfor(this);
            }
            else
            {
                Object objWarn = UnityEngine.Resources.Load("Prefabs/NGUI/RankScene/PopupUserListHero", typeof(UnityEngine.Object));
                GameObject objWindowWarn = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)objWarn);
                PopupUserListHero windowWarn = objWindowWarn.GetComponent<PopupUserListHero>();
                windowWarn.initDataSp(UserModel.getInstance().userSP);
            }
        }
        else if(UserModel.getInstance().countDownSp > 0){
            Object objWarn = Resources.Load("Prefabs/NGUI/ClanScene/Clan_PopupSupportRequest", typeof(Object));
            GameObject objWindowWarn = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)objWarn);
            Clan_PopupConfirm windowWarn = objWindowWarn.GetComponent<Clan_PopupConfirm>();
            // confirmExternSupportCallback runs when the player answers the confirm popup.
            windowWarn.callback = this.confirmExternSupportCallback;
        }else{
            //request support
            createInputForm();
        }
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.PVP_FIND)
        {
            // Also makes the opponent panel visible when the search starts from the first content
            // view.
            if (!this.contentSecond.activeSelf) {
                contentSecond.SetActive(true);
                contentFirst.SetActive(false);
            }
            // Resets the opponent model before parsing, so fields missing from the reply do not
            // keep values from the previous opponent.
            PvpModel.resetData();
            CommonVector pbTop = GGMethod.parse<CommonVector>(data);
            PvpModel.getInstance().parse(pbTop);
            fillData();
        }
        else if (actionId == GGMethod.PVP_BATTLE)
        {
            BattleModel.resetData();
            BattleResult bResult = GGMethod.parse<BattleResult>(data);
            BattleModel.getInstance().parseData(bResult);
            BattleModel.getInstance().backScene = "PvpScene";
            // When the support toggle was on, the support hero moves into this battle and is taken
            // from the user. recieveHeroId becomes -1, which also lets Update run the support
            // countdown.
            if (this.togSp.value)
            {
                BattleModel.getInstance().supportHeroId = UserModel.getInstance().recieveHeroId;
                UserModel.getInstance().recieveHeroId = -1;
                UserModel.getInstance().recieveHeroOwner = string.Empty;
            }
            //wait for result
        }
        else if (actionId == GGMethod.PVP_RESULT)
        {
            //recieve result
            UserModel.getInstance().countDownShield = -1;
            // Reply fields are read by position: aLong 0 to 6 update the player's silver,
            // trophies, uydanh, strength, strength countdown, level and exp, and 7 to 10 hold this
            // battle's rewards for PopupPvp.
            PvpResultModel.getInstance().isShow = true;
            CommonVector pbTop = GGMethod.parse<CommonVector>(data);
            UserModel.getInstance().silver = pbTop.aLong[0];
            UserModel.getInstance().trophy = (int)pbTop.aLong[1];
            UserModel.getInstance().uydanh = (int)pbTop.aLong[2];
            UserModel.getInstance().strength = (int)pbTop.aLong[3];
            UserModel.getInstance().countDownStrength = (int)pbTop.aLong[4];
            UserModel.getInstance().level = (int)pbTop.aLong[5];
            UserModel.getInstance().exp = (int)pbTop.aLong[6];
            PvpResultModel.getInstance().silver = (int)pbTop.aLong[7];
            PvpResultModel.getInstance().cup = (int)pbTop.aLong[8];
            PvpResultModel.getInstance().sao = (int)pbTop.aLong[9];
            PvpResultModel.getInstance().exp = (int)pbTop.aLong[10];
            // Marks the opponent as fought, so Start will not show its panel on return.
            PvpModel.getInstance().attacked = true;
            PvpModel.getInstance().pvpType = 0;
            this.LoadSceneForWp8("BattleScene");
        }
        else if (actionId == GGMethod.SP_HERO_INFOR)
        {
            // Caches the support hero owner's data, so supportInfor can open the popup without
            // asking the server again.
            UserModel.getInstance().userSP = GGMethod.parse<UserData>(data);
            Object objWarn = UnityEngine.Resources.Load("Prefabs/NGUI/RankScene/PopupUserListHero", typeof(UnityEngine.Object));
            GameObject objWindowWarn = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)objWarn);
            PopupUserListHero windowWarn = objWindowWarn.GetComponent<PopupUserListHero>();
            windowWarn.initDataSp(UserModel.getInstance().userSP);
        }
    }


}
