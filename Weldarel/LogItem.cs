/*
 * Fills one PvP log row from a PvpLogModel and sends the row's server requests. The row can ask
 * for a revenge attack, a battle replay or the opponent's info, each keyed by log.id.
 * downloadComplete turns each reply into the next step: it loads PvpScene for a revenge, loads
 * BattleScene for a replay, or opens a hero-list popup for the info.
 */
using UnityEngine;
using weldarel.model;
using melrano;
using weldarel;
using weldarel.util;

public class LogItem : ADownload {

	public PvpLogModel log;
	public UISprite iconLog;
	public UILabel name;
	public UILabel clan;
	public UILabel cup;
	public UILabel silver;
	public UILabel time;
	public UILabel status;
	public GameObject btnDanhTra;
    public GameObject btnReplay;
    public UI2DSprite[] iconHero;

	public void initData(PvpLogModel log)
	{
		this.log = log;
		// The icon is set only for normal events with logType DEF, or for any other event type.
		// Otherwise the prefab's icon is kept.
		if (log.event_type == PvpLogModel.TYPE_NORMAL)
		{
			if (log.logType == PvpLogModel.DEF)
			{
				iconLog.spriteName = "def";
			}
		}
		else
		{
			iconLog.spriteName = "loidai";
		}
		name.text = log.name;
		// An empty clan name shows as "---".
		clan.text = log.clan.Length == 0?"Liên minh: ---":"Liên minh: " + log.clan;
		cup.text = log.cup + "";
		silver.text = log.silver + "";
		
		time.text = Util.getTimeDisplay(log.time) + "";
		if (!log.isRevenger)
			btnDanhTra.SetActive(false);
        if (!log.replay)
            btnReplay.SetActive(false);
        // A win leaves the status text as the prefab has it. A loss turns it red with "Thua", and
        // an arena event appends its tag in both cases.
        if (!log.isWin)
        {
            status.color = Color.red;
            status.text = "Thua";
        }
        if (log.event_type == PvpLogModel.TYPE_LOIDAI)
            status.text += "(Lôi đài)";
        // Assumes at most six heroes and six iconHero slots. With four heroes, slots 0–3 get heads
        // and slots 4 and 5 are hidden.
        for (int i = 0; i < log.herosId.Length; i++)
        {
            iconHero[i].sprite2D = Util.createSpriteHeroHead(log.herosId[i]);
        }
        for (int i = log.herosId.Length; i < 6; i++)
        {
            iconHero[i].gameObject.SetActive(false);
        }
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void replay()
	{
		GGMethod.getInstance().pvpReplay(log.id, this);
	}

	public void atk()
	{
        GGMethod.getInstance().pvpRevenge(log.id, this);
	}

	public void viewInfor()
	{
		GGMethod.getInstance().logUserInfor(log.id, this);
	}

    public void danhTra()
    {
        // A shield still counting down makes the row ask for confirmation first. The popup's
        // callback is atk, which sends the same revenge request.
        if (UserModel.getInstance().countDownShield > 0)
        {
            Clan_PopupConfirm comf = Util.createConfirmPopup(gameObject);
            comf.callback = atk;
            comf.title.text = "Thách đấu sẽ làm mất khiên bảo vệ của bạn";
        }
        else
            GGMethod.getInstance().pvpRevenge(log.id, this);
    }

	public override void downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
        if (actionId == GGMethod.PVP_REVENGE)
		{
			// Model data is reset before parsing, so nothing is left over from an earlier battle.
			PvpModel.resetData();
			CommonVector cv = GGMethod.parse<CommonVector>(data);
			PvpModel.getInstance().parse(cv);
			PvpModel.getInstance().pvpType = PvpModel.PVP_REVENGER;
			LoadScene("PvpScene");
		}
		else if (actionId == GGMethod.PVP_REPLAY)
		{
			BattleModel.resetData();
			BattleResult br = GGMethod.parse<BattleResult>(data);
			BattleModel.getInstance().parseData(br);
			// Makes the replayed battle return to the inbox scene.
			BattleModel.getInstance().backScene = "InboxScene";
			BattleResultModel.getInstance().reView = true;
			LoadSceneForWp8("BattleScene");
		}
		else if (actionId == GGMethod.LOG_USER_INFOR)
		{
			UserData ud = GGMethod.parse<UserData>(data);
			Object prefab = Resources.Load ("Prefabs/NGUI/RankScene/PopupUserListHero",typeof (Object));
			GameObject go = NGUITools.AddChild(GameObject.Find("Camera"),(GameObject)prefab);
			PopupUserListHero popup = go.GetComponent<PopupUserListHero>();
			popup.initData(ud,0);
		}
	}
}
