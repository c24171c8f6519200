/*
 * Shows one user's hero card: base stats with bonuses, stars, skill, the user's battle lineup
 * icons and a tab panel for items, gems, kungfu or huyet te. initData must be called first. It
 * stores the user, hides the swap and lineup buttons for other users, sorts and draws the lineup,
 * picks the hero, opens the tab for currentMode and fills the card. Lineup icons come back through
 * setHeroData, tabs come back through changeMode, and server replies arrive in downloadComplete.
 */
using System;
using System.Linq;
using UnityEngine;
using melrano;
using weldarel.model;
using weldarel.util;
using weldarel;
using weldarel.database;
public class HeroInfor : ADownload {
    /// <summary>
    /// The field is static, so the chosen tab carries over to the next HeroInfor that is opened.
    /// </summary>
    public static int currentMode = 0;
	// Use this for initialization
	UserModel mUser;
	public HeroModel currentHero;
	public UISprite heroType;
	public UISprite bgrType;
	public UILabel heroName;
	public UI2DSprite heroImg;
	public UILabel labelAttack;
	public UILabel labelDefense;
	public UILabel labelHP;
	public UILabel labelMagic;
	public UI2DSprite skill;
	//5 star1, star 2...
	public UISprite[] listStar;
	public UILabel labelLevel;
	public UILabel userName;
	public UILabel rankName;
	public UISprite iconRank;
	public GameObject[] iconHero;
	public GameObject btnThayTuong;
	public GameObject btnTran;
	public UISprite[]tabs;
	/// <summary>
	/// These mode values are compared with currentMode and also serve as indexes into tabs.
	/// </summary>
	int MODE_ITEM=0;
	int MODE_GEM=1;
	int MODE_KUNGFU=2;
	int MODE_HUYETTE = 3;
	public GameObject currentPanel;
    bool isMe;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//happind at slot 
	public void changeHero(){
        // Without the full hero list, the list is requested first and the HERO_LIST reply opens
        // the popup. Otherwise the popup opens at once. Either way, currentHeroId is set to the
        // hero being shown.
        if (!UserModel.getInstance().getAllHero)
        {
            // falll new data if cant get from server, if get cache by defautl then using it
            GGMethod.getInstance().getHeroList(this);
        }
        else
        {
            UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupListHero");
            GameObject pr = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
            UserModel.getInstance().currentHeroId = currentHero.heroId;
        }
    }
	public void sortScene(){
		LoadScene("SortHeroCard");
	}
	public void changeMode(int index){
		tabs[currentMode].spriteName="tab-shop2";
		currentMode=index;
		tabs[currentMode].spriteName="tab-shop1";
		// The old panel is destroyed before the new prefab is added under this object, so only one
		// panel exists at a time.
		Destroy(currentPanel);
		if(currentMode==MODE_ITEM){
            UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/HeroInfor/Panel_Item");
            GameObject pr = NGUITools.AddChild(gameObject, (GameObject)prefab);
            currentPanel = pr;
		}
		else if(currentMode==MODE_GEM){
            UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/HeroInfor/Panel_Gem");
            GameObject pr = NGUITools.AddChild(gameObject, (GameObject)prefab);
            currentPanel = pr;
		}else if(currentMode==MODE_KUNGFU){
            // The kungfu tab reuses the item panel prefab. fillDataItem switches it over by
            // setting its type to TYPE_KUNGFU.
            UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/HeroInfor/Panel_Item");
            GameObject pr = NGUITools.AddChild(gameObject, (GameObject)prefab);
            currentPanel = pr;
			
		}else if(currentMode==MODE_HUYETTE){
            UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/HeroInfor/Panel_HuyetTe");
            GameObject pr = NGUITools.AddChild(gameObject, (GameObject)prefab);
            currentPanel = pr;
		}
		fillDataItem();
	}
	public void fillDataItem(){
		if(currentMode==MODE_ITEM){
			PanelItem script= currentPanel.GetComponent<PanelItem>();
			script.updateData(currentHero,mUser);
		}else if(currentMode==MODE_GEM){
			PanelGem script= currentPanel.GetComponent<PanelGem>();
			script.updateData(currentHero,mUser);
		}
		else if(currentMode==MODE_KUNGFU){
			PanelItem script= currentPanel.GetComponent<PanelItem>();
			script.type=PanelItem.TYPE_KUNGFU;
			script.updateData(currentHero,mUser);
		}
		else if(currentMode==MODE_HUYETTE){
			// The huyet te panel needs only the user, not the hero.
			PanelHuyetTe script= currentPanel.GetComponent<PanelHuyetTe>();
			script.updateData(mUser);
		}
	}
	public void initData(UserModel mUser,int heroId){
        this.mUser = mUser;
        // isMe stays false unless the user names match. It decides whether setHeroData changes the
        // shared currentHeroId.
        if (mUser.user_name.Equals(UserModel.getInstance().user_name))
        {
            isMe= true;
        }else{
            btnTran.SetActive(false);
            btnThayTuong.SetActive(false);
        }
		userName.text=string.Empty+this.mUser.screen_name;
        labelLevel.text = "Cấp độ:"+ mUser.level;
        iconRank.spriteName = "mini_"+Util.getRankIcon(this.mUser.rankCup);
        rankName.text ="Hạng: " + Util.getFullRankName(this.mUser.rankCup);
		HeroModel[] heroBa=	mUser.getHeroBattle();
		// Exchange sort by number in ascending order. For example, numbers 3, 1, 2 end up as 1, 2,
		// 3.
		for(int i=0;i<heroBa.Length-1;i++)
		{
			for(int j=i+1;j<heroBa.Length;j++)
			{
				if(heroBa[i].number>heroBa[j].number)
				{
					HeroModel temp=heroBa[i];
					heroBa[i]=heroBa[j];
					heroBa[j]=temp;
				}
			}
		}
		for(int i = 0; i<heroBa.Length; i++){
			// At most six icons are filled, with indexes 0 to 5.
			if(i>5) break;//security - just show first 6 hero, dont know why, just following  other..
			iconHero[i].GetComponentInChildren<UI2DSprite>().sprite2D=Util.createSpriteHeroHead(heroBa[i].heroId);
			iconHero[i].GetComponentInChildren<UISprite>().spriteName = "hero_border_" + heroBa[i].heroType;
			iconHero[i].GetComponent<HeroItem>().id=heroBa[i].heroId;
			iconHero[i].GetComponent<HeroItem>().mPop=this;
		}
        // changeMode and fillDataHero both end in fillDataItem, so the panel is filled twice
        // during initData.
        currentHero = mUser.getHero(heroId);
		//now load first mode - item - because mode is save at static of heroinfor class, Action curentMode the same for all user, heropos
		//heroinfor linke when we change slot hero, in one user info, button hero-1234-->to load hero by index
		changeMode(currentMode);
		fillDataHero();
	}
	public void heroInfor(){
        UnityEngine.Object prefab = Resources.Load("Prefabs/NGUI/EquipScene/PopupHeroInfor");
        GameObject pr = NGUITools.AddChild(UICamera.currentCamera.gameObject, (GameObject)prefab);
		PopupHeroInfo pop= pr.GetComponent<PopupHeroInfo>();
		pop.initData(GGDataBase.getInstanse().getHero(currentHero.heroId));
	}
	public void fillDataHero(){
		// Each bonus is the hero's total minus the base value for the user's level.
		int def=currentHero.def-currentHero.getBaseDef(mUser.level);
		int atk=currentHero.atk-currentHero.getBaseAtk(mUser.level);
		int hp=currentHero.health-currentHero.getBaseHp(mUser.level);
        // The label shows the base value, then a green "+bonus" only when the bonus is positive.
        // For example, atk 150 with base 120 gives "120[00ff00]+30".
        labelAttack.text =currentHero.getBaseAtk(mUser.level)+ "[00ff00]"+(atk>0?"+"+atk:string.Empty) ;
        labelDefense.text = currentHero.getBaseDef(mUser.level) + "[00ff00]" + (def > 0 ? "+" + def : string.Empty);
        labelHP.text = currentHero.getBaseHp(mUser.level) + "[00ff00]" + (hp > 0 ? "+" + hp : string.Empty);
		heroName.text=currentHero.heroName;
		labelMagic.text=currentHero.anger+"";
		skill.sprite2D=Util.createSpriteSkill(currentHero.skillfile);
         // All five stars are reset before the first star count are lit, so a weaker hero shows no
         // leftover stars. The star value must not exceed the length of listStar.
         for (int i = 0; i < 5; i++)
            {
                listStar[i].spriteName = "star_off";
            }
			for (int i = 0; i < currentHero.star; i++ )
			    {
				   listStar[i].spriteName = "star_on";
			}
		heroImg.sprite2D=Util.createSpriteHeroCard(currentHero.heroId);
		// MakePixelPerfect resizes the card widget to fit its new sprite.
		UIWidget widget = heroImg.GetComponent<UIWidget>();
		if (widget != null) {
		widget.MakePixelPerfect();
		}
		heroType.spriteName="class_"+currentHero.heroType;
		bgrType.spriteName="card_bgr_"+currentHero.heroType;
        fillDataItem();
	}
	public void setHeroData(int heroId){
        // An id of 0 or less marks a locked lineup slot and only raises a toast.
        if (heroId > 0)
        {
            currentHero = mUser.getHero(heroId);
            fillDataHero();
            if (isMe) {
                // For data of item and gem.
                UserModel.getInstance().currentHeroId = heroId;
                // A hero flagged needUpdate gets updateData with this screen. needUpdate is
                // cleared in the ACTION_GET_CARD_INFO branch below.
                if (currentHero.needUpdate)
                {
                    currentHero.updateData(this);
                }
            }
        }
        else {
            ToastMsg("Ô tướng này chưa mở");
        }
	}
	public override void downloadComplete (int actionId, byte[] data)
	{
        base.downloadComplete(actionId, data);
        if (actionId == GGMethod.ACTION_GET_CARD_INFO)
        {
			melrano.UserData mess=GGMethod.parse<melrano.UserData>(data);
			// Each returned hero is merged into the singleton user's hero and unflagged, and then
			// the card is redrawn.
			for(int i=0; i<mess.aHero.Count;i++)
			{
				PbHero h=mess.aHero[i];
				HeroModel hero=UserModel.getInstance().getHero(h.heroId);
				hero.updateData(h);
                hero.needUpdate = false;
			}

			 fillDataHero();
        }else if (actionId == GGMethod.HERO_LIST)
        {
            // The full list is parsed before the popup opens, matching the cached path in
            // changeHero.
            parseAllHero(data);
            UnityEngine.Object pre=Resources.Load("Prefabs/NGUI/EquipScene/PopupListHero");
            GameObject pr = NGUITools.AddChild(UICamera.currentCamera.gameObject,(GameObject)pre);
            UserModel.getInstance().currentHeroId = currentHero.heroId;
        }
   }
}
