/*
 * Shows one opponent in the kingdom-war battle panel and handles the server replies that its
 * challenge button sets off. initData fills the labels and icons from a KingdomMember and keeps
 * that member for chienClick. chienClick sends a battle request with this object as the listener,
 * so the replies come back to downloadComplete. A battle reply loads the fight into BattleModel. A
 * result reply writes rank, points, countdown and gold into the shared UserModel and loads
 * BattleScene, and a status reply may announce that the war has ended.
 */
using weldarel;
using melrano;
using weldarel.model;
using weldarel.util;

public class BattleMem : weldarel.ADownload
{
    public UILabel labelName;
    public UILabel labelKD;
    public UILabel labelLevel;
    public UI2DSprite iconHero;
    public UISprite iconRank;
    private KingdomMember member;


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.QUOCCHIEN_BATTLE)
        {
            weldarel.model.BattleModel.resetData();
            BattleResult result = GGMethod.parse<BattleResult>(data);
            weldarel.model.BattleModel.getInstance().parseData(result);
            weldarel.model.BattleModel.getInstance().backScene = "QuocChienScene";
            // A lost battle marks the player as dead in the shared state, which PanelBattle.Start
            // and chienClick check before asking for a revive.
            if (!weldarel.model.BattleModel.getInstance().isWin)
            {
                weldarel.model.UserModel.getInstance().miniQuocChien.status = MiniQuocChien.STATUS_DEATH;
            }
        }
        else if (actionId == GGMethod.QUOCCHIEN_RESULT)
        {
            CommonVector resultReward = GGMethod.parse<CommonVector>(data);
            // The previous rank is kept so that a move into the top five can flag the member list
            // for a refresh; e.g. moving from rank 7 to 4 sets needRefesh, while staying at 3 does
            // not.
            int lastRank = weldarel.model.UserModel.getInstance().miniQuocChien.memberMe.rankGame;
            weldarel.model.UserModel.getInstance().miniQuocChien.memberMe.rankGame = (int)resultReward.aLong[0];
            weldarel.model.UserModel.getInstance().miniQuocChien.memberMe.point = (int)resultReward.aLong[1];
            weldarel.model.UserModel.getInstance().miniQuocChien.countDown = (int)resultReward.aLong[3];
            weldarel.model.UserModel.getInstance().gold = resultReward.aLong[4];
            if (lastRank != weldarel.model.UserModel.getInstance().miniQuocChien.memberMe.rankGame
                && weldarel.model.UserModel.getInstance().miniQuocChien.memberMe.rankGame <= 5)
            {
                weldarel.model.UserModel.getInstance().miniQuocChien.needRefesh = true;
            }

            LoadScene("BattleScene");
        }
        else if (actionId == GGMethod.QUOCCHIEN_STATUS)
        {
            weldarel.DsonParse.parseQuocChienStatus(data);
            if (weldarel.model.UserModel.getInstance().miniQuocChien.status == MiniQuocChien.STATUS_REWARD)
            {
                CloseMsg("Quốc chiến đã kết thúc hãy nhận thưởng");
            }
        }
    }

    public void initData(KingdomMember member)
    {
        this.member = member;
        labelName.text = member.screenname;
        labelKD.text = member.kingdom;
        labelLevel.text = "Cấp " + member.level;
        iconHero.sprite2D = weldarel.util.Util.createSpriteHeroHead(member.heroId);
        iconRank.spriteName = "mini_" + weldarel.util.Util.getRankIcon(member.rankTrophy);
    }

    public void chienClick()
    {
        // Refuses to fight while rewards are waiting or the player is dead. initData must have run
        // first, because member supplies the target userId.
        if (weldarel.model.UserModel.getInstance().miniQuocChien.status == MiniQuocChien.STATUS_REWARD)
        {
            CloseMsg("Quốc chiến đã kết thúc bạn hãy lĩnh thưởng");
        }
        else if (weldarel.model.UserModel.getInstance().miniQuocChien.status == MiniQuocChien.STATUS_DEATH)
        {
            CloseMsg("Bạn đã bị hạ gục hãy hồi sinh lại để tiếp tục chiến đấu");
        }
        else
        {
            GGMethod.getInstance().quocChienBattle(member.userId, this);
        }
    }
}
