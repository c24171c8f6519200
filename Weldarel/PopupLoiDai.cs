/*
 * Popup that shows one arena opponent and starts a challenge against them. btnChien checks free
 * attacks and gold before it sends the battle request. The battle reply prepares BattleModel to
 * return to ChienTruongScene. The result reply updates gold, trophies and free attacks, then loads
 * BattleScene.
 */
using melrano;
using weldarel.model;
using weldarel;
using weldarel.util;
using UnityEngine;

public class PopupLoiDai : weldarel.ADownload
{
    public UILabel number;
    public UILabel labelName;
    public UILabel labelCupAdd;
    public UILabel labelClan;
    public UISprite iconrank;
    public UI2DSprite iconHero;
    private weldarel.model.LoiDaiModel mModel;


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void initData(weldarel.model.LoiDaiModel mModel)
    {
        this.mModel = mModel;
        number.text = "Hạng: " + mModel.rank;
        labelName.text = string.Empty + mModel.name;
        labelClan.text = mModel.clan;
        // An empty clan is shown as a dash placeholder.
        if (mModel.clan.Length <= 0)
        {
            labelClan.text = "---";
        }

        iconrank.spriteName = weldarel.util.Util.getRankIcon(mModel.rank);
        iconHero.sprite2D = weldarel.util.Util.createSpriteHeroHead(mModel.heroId);
        labelCupAdd.text = string.Empty + mModel.cupCuop;
    }

    public void btnChien()
    {
        // A challenge is allowed if any free attack remains or gold covers the fee; e.g. 0 free
        // attacks, 50 gold and a fee of 100 shows the toast instead.
        if (weldarel.model.UserModel.getInstance().miniLoiDai.freeAtk > 0
            || weldarel.model.UserModel.getInstance().gold >= weldarel.model.UserModel.getInstance().miniLoiDai.feeAtk)
        {
            // The opponent is addressed by its rank, not by its user id.
            GGMethod.getInstance().loiDaiBattle(mModel.rank, false, this);
        }
        else
        {
            ToastMsg("Bạn đã hết lượt khiêu chiến miễn phí hoặc không đủ vàng để khiêu chiến");
        }
    }

    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.LOIDAI_BATTLE)
        {
            weldarel.model.BattleModel.resetData();
            BattleResult result = GGMethod.parse<BattleResult>(data);
            weldarel.model.BattleModel.getInstance().parseData(result);
            weldarel.model.BattleModel.getInstance().backScene = "ChienTruongScene";
        }
        else if (actionId == GGMethod.LOIDAI_RESULT)
        {
            CommonVector resultReward = GGMethod.parse<CommonVector>(data);
            weldarel.model.UserModel.getInstance().gold = resultReward.aLong[0];
            // Entry 1 is the player's overall trophy count and entry 2 is the arena trophy count.
            weldarel.model.UserModel.getInstance().trophy = (int)resultReward.aLong[1];
            weldarel.model.UserModel.getInstance().miniLoiDai.trophy = (int)resultReward.aLong[2];
            weldarel.model.UserModel.getInstance().miniLoiDai.freeAtk = (int)resultReward.aLong[3];
            // Clearing showResult makes LoiDaiPanel show the arena result popup once on its next
            // start; username keeps the opponent's name in the shared arena state.
            weldarel.model.UserModel.getInstance().miniLoiDai.showResult = false;
            weldarel.model.UserModel.getInstance().miniLoiDai.username = mModel.name;
            LoadSceneForWp8("BattleScene");
        }
        else if (actionId == GGMethod.LOIDAI_LIST)
        {
            weldarel.DsonParse.parseListLoiDai(data);
        }
    }

    public void close()
    {
        GameObject.Destroy(this.gameObject);
    }
}
