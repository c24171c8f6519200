/*
 * Row component of the card list prefab, used in two modes: loadCardInformation shows an owned
 * hero's stats, and loadSoulInfor shows a soul count with a summon button. Either mode stores
 * heroID, which callHero and onClick then use. callHero sends a summon request; downloadComplete
 * for SOUL_CALL_HERO writes the returned soul count into the user model and label, opens the
 * summon popup under the object named "Camera", adds the hero to the user and hides the button.
 */
using weldarel;
using weldarel.util;
using weldarel.database;
using weldarel.model;
using UnityEngine;

public class CardinfoScript:weldarel.ADownload
{
    bool isActive;
    public int heroID;
    public UILabel attack;
    public UILabel defend;
    public UILabel name;
    public UILabel hp;
    public UILabel burst;
    public UISprite activeFlagSprite;
	public UI2DSprite hero;
	public UISprite icon_class;
	public UISprite border;
	public UISprite bg;
    public UILabel labelSoul;


    public UISprite[] listStar;
    public GameObject contentInfor;
    public GameObject btnCall;

    public void callHero()
    {
        GGMethod.getInstance().soulCallHero(heroID,this);
    }
    
    public override void  downloadComplete (int actionId, byte[] data)
	{
		base.downloadComplete (actionId, data);
		if(actionId == GGMethod.SOUL_CALL_HERO)
		{
            melrano.CommonVector cv = GGMethod.parse<melrano.CommonVector>(data);
            // The first long in the reply is taken as the soul count left after summoning.
            int soulCount = (int)cv.aLong[0];
            UserModel.getInstance().getSoulHero(heroID).soul = soulCount;
            labelSoul.text = "Tàn hồn: " + soulCount + "/10";


            Object prefab = Resources.Load("Prefabs/NGUI/ItemUseScene/HeroCall", typeof(Object));
            GameObject go = NGUITools.AddChild(GameObject.Find("Camera"), (GameObject)prefab);
            PopUpCallHero popUpCallHero = go.GetComponent<PopUpCallHero>();
            popUpCallHero.initData(GGDataBase.getInstanse().getHero(heroID), 1);

            UserModel.getInstance().addHeroNew(heroID);

            btnCall.SetActive(false);
        }
    }

    public void onClick()
    {
        // Shows details of whichever hero this row was last loaded with.
        Object prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupHeroInfor", typeof(Object));
        GameObject go = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
        PopupHeroInfo popupHeroInfo = go.GetComponent<PopupHeroInfo>();
        popupHeroInfo.initData(GGDataBase.getInstanse().getHero(heroID));
    }
    public void loadSoulInfor(int heroId, int count)
    {
        heroID = heroId;
        bg.spriteName = "tanhon_tab";
        contentInfor.SetActive(false);
        btnCall.SetActive(true); 
        // Rows are pooled and reused, so the battle flag and info panel from a previous hero mode
        // are cleared here.
        activeFlagSprite.spriteName = string.Empty;
        labelSoul.text ="Tàn hồn: " + count + "/10";
        name.text = GGDataBase.getInstanse().getHero(heroId).heroName;
        
        hero.sprite2D = Util.createSpriteHeroHead(heroId);
        icon_class.spriteName = "class_" + GGDataBase.getInstanse().getHero(heroId).heroType;
        
        // The button stays only with 10 or more souls and the hero not yet owned; e.g. 12 souls,
        // not owned, shows it.
        if (count < 10 || UserModel.getInstance().hasHero(heroId))
        {
            btnCall.SetActive(false);
        }
        
    }

    public void loadCardInformation(HeroModel data, int bgs, bool isBattle)
    {
        if (isBattle)
        {
            activeFlagSprite.spriteName = "flag_checked";
        }
        else
        {
            activeFlagSprite.spriteName = string.Empty;
        }
        heroID = data.heroId;
        // Hides the summon button and shows the stat panel in case the object was last used as a
        // soul row.
        btnCall.SetActive(false);
        contentInfor.SetActive(true);
        // Stats are computed for the user's level, not the hero's own.
        attack.text = data.getBaseAtk(UserModel.getInstance().level) + string.Empty;
        defend.text = data.getBaseDef(UserModel.getInstance().level) + string.Empty;
        hp.text = data.getBaseHp(UserModel.getInstance().level) + string.Empty;
        burst.text = data.anger + string.Empty;
        labelSoul.text = string.Empty;
        name.text = data.heroName;

        // Every star is reset first because a reused row may still show a previous hero's stars.
        for (int i = 0; i < listStar.Length; i++)
        {
            listStar[i].spriteName = "star_off";
        }

        for (int i = 0; i < data.star; i++)
        {
            listStar[i].spriteName = "star_on";
        }

        hero.sprite2D = Util.createSpriteHeroHead(data.heroId);
        icon_class.spriteName = "class_" + data.heroType;
	    border.spriteName = "hero_border_" + data.heroType;
        
        // Alternates the background by row parity; a negative odd value gives -1, which is
        // non-zero and so also gets tab_1.
        if(bgs%2 == 0)
        {
            bg.spriteName = "tab_2";
        }
        else
        {
            bg.spriteName = "tab_1";
        }
    }
}
