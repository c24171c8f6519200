/*
 * Fills one row of the ranking list from a TopPlayerModel. Which point value and icon it shows
 * depends on the tab type passed in.
 */
using UnityEngine;
using melrano;
using weldarel.model;
using weldarel.database;
using weldarel.util;


public class RankItem : MonoBehaviour
{
    public Transform name;
    public Transform level;
    public Transform avatar;
    public Transform status;

    public UILabel point;

    public UISprite icon;

    public UISprite iconRank;

    public UILabel rank, rankNumber;

    public void updateStatus(int rank, TopPlayerModel mTop, int type) {
        this.name.GetComponent<UILabel>().text = mTop.screen_name;
        this.avatar.GetComponent<UI2DSprite>().sprite2D = Util.createSpriteHeroHead(mTop.heroId);
        
        // The rank badge is cleared first, so rows reused from the trophy tab show no badge on
        // other tabs.
        rankNumber.text = string.Empty;
        iconRank.spriteName = string.Empty;
        if (type == RankScene.TOP_TROPHY)
        {
            // Only the trophy tab shows a badge, and it is derived from the row's list position,
            // not from the player's cup count.
            rankNumber.text = string.Empty + Util.getRankNumber(rank);
            iconRank.spriteName = "mini_" + Util.getRankIcon(rank);
            point.text = mTop.cup.ToString();
            icon.spriteName = "icon_tropy";
        }
        else if (type == RankScene.TOP_LEVEL)
        {
            point.text = "Cấp độ: " + mTop.level.ToString();
            icon.spriteName = string.Empty;
        }
        else if (type == RankScene.TOP_SILVER)
        {
            point.text = mTop.silver.ToString();
            icon.spriteName = "silver";
        }
        else if (type == RankScene.TOP_GOLD)
        {
            point.text = mTop.gold.ToString();
            icon.spriteName = "gold";
        }
        // The position label is set for every type. An unknown type leaves the point text and icon
        // as they were.
        this.rank.text = rank.ToString();
    }
}
