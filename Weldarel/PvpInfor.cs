/*
 * Fills one player's panel in the battle result popup: name, rank number and icon from a level
 * value, four stat labels from the first four point entries, and a row of hero heads. The two
 * initData overloads differ only in how heroes arrive, as raw ids looked up in GGDataBase or as
 * HeroModel objects. Both keep the slot at index 5 for the support hero id sp.
 */
using System;
using weldarel.util;
using weldarel.model;
using weldarel.database;

public class PvpInfor : UnityEngine.MonoBehaviour
{

    public UILabel level;
    public UILabel name;
    public UILabel atk;
    public UILabel def;
    public UILabel hp;
    public UILabel anger;

    public UI2DSprite[] iconHero;
    public UISprite iconRank;

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// An id of zero or less hides its slot, so the heroes after a gap stay in their own positions.
    /// point must hold at least four entries.
    /// </summary>
    public void initData(String name, int level, int[] point, int[] iconHero, int sp) {
        this.name.text = name;
        this.level.text = Util.getRankNumber(level)+string.Empty;
        this.iconRank.spriteName = "mini_"+Util.getRankIcon(level);
        this.atk.text = point[0] + "";
        this.def.text = point[1] + "";
        this.hp.text = point[2] + "";
        this.anger.text = point[3] + "";

        for (int i = 0; i < iconHero.Length; i++) { 
            if(iconHero[i] > 0){
                this.iconHero[i].sprite2D = Util.createSpriteHeroHead(iconHero[i]);
                this.iconHero[i].GetComponentInChildren<UISprite>().spriteName = "hero_border_" + GGDataBase.getInstanse().getHero(iconHero[i]).heroType;
            } else {
                this.iconHero[i].gameObject.SetActive(false);
            }
        }
        // Hides the slots past the given heroes but stops before the last slot. With six slots and
        // three heroes it hides indexes 3 and 4, leaving 5 to the support branch.
        for (int i = iconHero.Length; i < this.iconHero.Length - 1; i++)
        {
            this.iconHero[i].gameObject.SetActive(false);
        }
        // A positive sp shows that hero's head in slot 5; otherwise the slot is hidden.
        if (sp > 0)
        {
            this.iconHero[5].sprite2D = Util.createSpriteHeroHead(sp);
        }
        else {
            this.iconHero[5].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike the id overload, every entry is drawn, and the border comes straight from heroType
    /// without a database lookup.
    /// </summary>
    public void initData(String name, int level, int[] point, HeroModel[] iconHero, int sp)
    {
        this.name.text = name;
        this.level.text = Util.getRankNumber(level) + string.Empty;
        this.iconRank.spriteName = "mini_" + Util.getRankIcon(level);
        this.atk.text = point[0] + "";
        this.def.text = point[1] + "";
        this.hp.text = point[2] + "";
        this.anger.text = point[3] + "";

        for (int i = 0; i < iconHero.Length; i++)
        {
            this.iconHero[i].sprite2D = Util.createSpriteHeroHead(iconHero[i].heroId);
            this.iconHero[i].GetComponentInChildren<UISprite>().spriteName = "hero_border_" + iconHero[i].heroType;
        }
        for (int i = iconHero.Length; i < this.iconHero.Length - 1; i++)
        {
            this.iconHero[i].gameObject.SetActive(false);
        }
        if (sp > 0)
        {
            this.iconHero[5].sprite2D = Util.createSpriteHeroHead(sp);
        }
        else
        {
            this.iconHero[5].gameObject.SetActive(false);
        }
    }
}
