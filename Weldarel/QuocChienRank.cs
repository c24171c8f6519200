/*
 * Fills one kingdom-war ranking row with a member's rank, screen name, points and hero head;
 * PanelListMember creates these rows and calls initData once per member.
 */
using melrano;
using weldarel;
using weldarel.util;
using UnityEngine;

public class QuocChienRank : MonoBehaviour
{
    public UILabel labelRank;
    public UILabel labelName;
    public UILabel labelPoint;
    public UI2DSprite iconHero;

    public void initData(KingdomMember member)
    {
        labelRank.text = member.rankGame + string.Empty;
        labelName.text = member.screenname;
        labelPoint.text = member.point + string.Empty;
        iconHero.sprite2D = Util.createSpriteHeroHead(member.heroId);
    }


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
