/*
 * Shows one hero in the HuyetTe popup, either as a hero with a border by hero type or as a soul
 * with its count. Clicking a soul takes one from the hero's soul count, never below 0, and updates
 * the label. Either way the popup's huyetTeHero then gets the type and hero, even when no soul was
 * left.
 */
using UnityEngine;
using weldarel.util;
using weldarel.model;

public class HeroHT : MonoBehaviour
{
    public static int HERO = 0;
    public static int SOUL = 1;
    public UI2DSprite iconHero;
    public UISprite border;
    public UILabel labelCount;
    PopupHuyetTe popup;
    int type;
    HeroModel mHero;
    public void initData(int type, HeroModel mHero, PopupHuyetTe popup)
    {
        this.mHero = mHero;
        this.type = type;
        this.popup = popup;
        iconHero.sprite2D = Util.createSpriteHeroHead(mHero.heroId);
        if (type == HERO)
        {
            labelCount.text = string.Empty;
            border.spriteName = "hero_border_" + mHero.heroType;
        }
        else
        {
            labelCount.text = string.Empty + mHero.soul;
            border.spriteName = "hero_border_0";
        }
    }

    public void heroClick()
    {
        if (type == SOUL)
        {
            if (mHero.soul > 0)
            {
                mHero.soul--;
            }
            labelCount.text = string.Empty + mHero.soul;
        }
        popup.huyetTeHero(type, mHero);
    }
    void Start()
    {

    }

    void Update()
    {

    }
}
