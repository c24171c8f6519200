using UnityEngine;
using melrano;
using weldarel.model;
using weldarel;
using weldarel.util;
using weldarel.database;

/// <summary>
/// Shows the player's trophy rank and silver from UserModel, and lets the player claim rank silver
/// or open the ranking. When the silver reply arrives, the silver label is updated. If PvpScene is
/// loaded, the silver label found through the "Content_First" object is updated too. close does the
/// same update before destroying the popup. The TOP_PLAYER reply is cached on GGDataBase, so
/// topScene requests it only while that list is empty.
/// </summary>
public class PopupTroPhyInfor : ADownload
{

    public UILabel rank, cup, silverAdd, silverTotal, rankName;
    public UISprite iconRank;

    // Use this for initialization
    void Start()
    {
        rankName.text = "Hạng: " + Util.getRankName(UserModel.getInstance().rankCup) + " " + Util.getRankNumber(UserModel.getInstance().rankCup);
        // The "Xếp thứ" line is written only for a positive rankCup. Otherwise the label keeps its
        // prefab text.
        if (UserModel.getInstance().rankCup > 0)
            rank.text = "Xếp thứ: " + UserModel.getInstance().rankCup;
        iconRank.spriteName = "" + Util.getRankIcon(UserModel.getInstance().rankCup);
        cup.text = "" + UserModel.getInstance().trophy;
        silverAdd.text = "" + UserModel.getInstance().silverAddRank;
        silverTotal.text = UserModel.getInstance().silverAdded + " / " + UserModel.getInstance().totalSilverRank;
    }
    public override void downloadComplete(int actionId, byte[] data)
    {
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.RANK_RECEIVE_SILVER)
        {
            CommonVector cv = GGMethod.parse<CommonVector>(data);
            // The first long in the reply is the new silver total and the second is the amount
            // just received. The pending amount is zeroed locally.
            UserModel.getInstance().silver = cv.aLong[0];
            int silverReceived = (int)cv.aLong[1];
            CloseMsg("Bạn nhận được " + silverReceived + " bạc");
            UserModel.getInstance().silverAdded = 0;
            silverTotal.text = UserModel.getInstance().silverAdded + " / " + UserModel.getInstance().totalSilverRank;
            updateUIInfor();
            if (checkScene("PvpScene"))
            {
                GameObject.Find("Content_First").GetComponent<FindBattle>().labelSilverMe.text = "" + UserModel.getInstance().silver;
            }
        }
        else if (actionId == GGMethod.TOP_PLAYER)
        {
            ListTopUser topData = GGMethod.parse<ListTopUser>(data);
            for (int i = 0; i < topData.aTop.Count; i++)
            {
                ListUser listUser = topData.aTop[i];
                ListTopPlayerModel listTop = new ListTopPlayerModel();
                listTop.topName = topData.aTop[i].name;
                for (int j = 0; j < listUser.aUser.Count; j++)
                {
                    TopPlayerModel toppm = new TopPlayerModel();
                    toppm.updateData(listUser.aUser[j]);
                    toppm.rank = j + 1;
                    listTop.listUser.Add(toppm);

                }
                GGDataBase.getInstanse().listTopCup.Add(listTop);

            }
            LoadScene("RankScene");
        }
    }
    public void close()
    {
        if (checkScene("PvpScene"))
        {
            GameObject.Find("Content_First").GetComponent<FindBattle>().labelSilverMe.text = "" + UserModel.getInstance().silver + "";
        }
        Destroy(gameObject);
    }

    public void topScene()
    {
        if (GGDataBase.getInstanse().listTopCup.Count == 0)
            GGMethod.getInstance().topPlayer(1, this);
        else
            LoadScene("RankScene");
    }

    public void nhanBac()
    {
        // Asks the server only while some silver is pending.
        if (UserModel.getInstance().silverAdded > 0)
            GGMethod.getInstance().rankRecieveSilver(this);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
