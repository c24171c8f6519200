/*
 * List row for one clan. onUpdateInfo fills the labels and stores clanId; the rank label is shown
 * with the flag hidden only for ranks above 0. A click passes the stored id to callback when one
 * is set.
 */
using UnityEngine;
using weldarel.model;

public class Clan_ItemInfo : MonoBehaviour {

    public delegate void onClickCallback(int clanID);

    public onClickCallback callback;

    public int clanID;
    
    public UILabel rank;
    public UILabel guild;
    public UILabel name;
    public UILabel member;
    public UILabel point;
    public GameObject flag;

    public void onUpdateInfo(int iRank, ClanModel iModel)
    {
        if (iRank > 0)
        {
            flag.SetActive(false);
            rank.gameObject.SetActive(true);
            rank.text = iRank.ToString(); 
        }
        else
        {
            rank.gameObject.SetActive(false);
        }
        guild.text = iModel.clanname;
        name.text = iModel.owner;
        member.text = string.Format("{0}/{1}", iModel.numberMember, iModel.maxMember);
        point.text = iModel.trophy.ToString();

        clanID = iModel.clanId;
    }

    public void onItemClick()
    {
        if (callback != null)
        {
            callback(clanID);
        }
    }
}
